/*
 * Draws a black overlay on the camera it sits on. StartFade records the start alpha, target, speed
 * and time, and Update recomputes the current alpha with Easing.Linear from the elapsed time
 * multiplied by speed. OnPostRender then draws a large quad at that alpha. Once the current alpha
 * equals the target, Update raises onFadeCompleteEvent once per StartFade. StopFade and the Alpha
 * setter jump straight to the target without raising it.
 */
using UnityEngine;

namespace Utils
{
	public class FadeHelper : MonoBehaviour
	{
		#region Public delegates
		
		public delegate void OnFadeComplete();
		
		#endregion
		
		#region Public events
		
		public event OnFadeComplete onFadeCompleteEvent = delegate {};
		
		#endregion
		
		#region Private constants

		private const string MATERIAL_NAME = "fade_material";

		#endregion
		
		#region Private variables
		
		private Material material;
		private Mesh mesh;
		private float startTime;
		private float srcAlpha;
		private float destAlpha;
		private float currentAlpha;
		private float speed;
		private bool sendEvent;
		
		#endregion
		
		public float Alpha
		{
			get
			{
				return currentAlpha;
			}
			set
			{
				StopFade();
				currentAlpha = value;
				destAlpha = value;
			}
		}
		
		#region Unity callbacks

		/// <summary>
		/// Awakes this instance.
		/// </summary>
		protected void Awake()
		{
			mesh = new Mesh();
			// The vertices span ±100 units, well beyond the ±5 vertical view of the orthographic
			// size-5 camera that Fade builds. The triangles 0-1-2 and 0-3-2 form the quad.
			mesh.vertices = new Vector3[] { 
				new Vector3(-100,-100), 
				new Vector3(-100,100), 
				new Vector3(100, 100), 
				new Vector3(100, -100) 
			};
			
			mesh.triangles = new int[] { 0, 1, 2, 0, 3, 2 };
			material = Resources.Load<Material>(MATERIAL_NAME);
		}

		/// <summary>
		/// Advances the fade and reports its completion.
		/// </summary>
		protected void Update()
		{
			if (currentAlpha != destAlpha)
			{
				// For example, speed 2 with 0.25 s elapsed gives t = 0.5.
				float t = (Time.time - startTime) * speed;
				currentAlpha = Easing.Linear(srcAlpha, destAlpha, t);
			}
			else if (sendEvent)
			{
				sendEvent = false;
				onFadeCompleteEvent();
			}
		}

		/// <summary>
		/// Raises the post render event.
		/// </summary>
		protected void OnPostRender()
		{
			// Nothing is drawn at zero alpha, so a completed fade back to clear issues no draw
			// call.
			if (currentAlpha > 0)
			{
				material.SetColor("_Color", new Color(0, 0, 0, currentAlpha));
				material.SetPass(0);
				
				Graphics.DrawMeshNow(mesh, Vector3.zero, Quaternion.identity);
			}
		}

		#endregion

		#region Public methods

		/// <summary>
		/// Starts the fade.
		/// </summary>
		/// <param name="destAlpha">Destination alpha.</param>
		/// <param name="speed">Speed.</param>
		public void StartFade(float destAlpha, float speed)
		{
			srcAlpha = currentAlpha;
			this.destAlpha = destAlpha;
			this.speed = speed;
			startTime = Time.time;
			// A fade always starts from the present alpha, so a StartFade issued mid-fade
			// continues from wherever the previous fade had reached.
			currentAlpha = srcAlpha;
			sendEvent = true;

			Debug.Log(currentAlpha);
		}
		
		/// <summary>
		/// Stops the fade.
		/// </summary>
		public void StopFade()
		{
			currentAlpha = destAlpha;
			sendEvent = false;
		}

		#endregion
	}
}
