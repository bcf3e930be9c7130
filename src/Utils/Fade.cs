/*
 * Builds and wraps its own fade helper object. The constructor creates a GameObject holding an
 * overlay-only camera, a FadeHelper that draws the black overlay and an AudioFade, and relays the
 * helper's completion to onFadeCompleteEvent. Start fades the overlay alpha and optionally the
 * audio, Alpha sets the alpha at once, and Dispose unsubscribes and destroys the object.
 */
using System;
using UnityEngine;

namespace Utils
{
	public class Fade : IDisposable, IDependency
	{
		#region Public delegates

		public delegate void OnFadeComplete();

		#endregion

		#region Public events

		public event OnFadeComplete onFadeCompleteEvent = delegate {};

		#endregion

		#region Private variables

		FadeHelper fadeHelper;
		AudioFade audioFade;

		#endregion

		#region Public methods

		public Fade ()
		{
			GameObject fadeHelperGO = new GameObject("Fade Helper");
			Camera camera = fadeHelperGO.AddComponent<Camera>();
			camera.clearFlags = CameraClearFlags.Depth;
			// Only the Overlay layer is rendered. Depth 2 draws this camera after cameras with
			// lower depth, and CameraClearFlags.Depth keeps their image beneath the overlay.
			camera.cullingMask = 1 << LayerMask.NameToLayer("Overlay");
			camera.orthographic = true;
			camera.orthographicSize = 5.0f;
			camera.nearClipPlane = -1.0f;
			camera.farClipPlane = 1.0f;
			camera.depth = 2.0f;
			camera.useOcclusionCulling = false;
			
			this.fadeHelper = fadeHelperGO.AddComponent<FadeHelper>();
			this.audioFade = fadeHelperGO.AddComponent<AudioFade>();
			
			fadeHelper.onFadeCompleteEvent += OnFadeCompleteInternal;
		}

		public float Alpha
		{
			get
			{
				return fadeHelper.Alpha;
			}
			set
			{
				fadeHelper.Alpha = value;
			}
		}
		
		public void Dispose()
		{
			fadeHelper.onFadeCompleteEvent -= OnFadeCompleteInternal;
			UnityEngine.Object.Destroy(fadeHelper.gameObject);
		}

		public void Start(float destAlpha, float speed, bool fadeAudio)
		{
			fadeHelper.StartFade(destAlpha, speed);
			if (fadeAudio)
			{
				// Any non-zero target alpha fades the audio toward -80, and a target of 0 fades it
				// back toward 0.
				if (destAlpha != 0)
				{
					audioFade.StartFade(-80, speed, false);
				}
				else
				{
					audioFade.StartFade(0, speed, false);
				}
			}
		}

		public void Stop()
		{
			fadeHelper.StopFade();
		}

		#endregion

		#region Private methods

		private void OnFadeCompleteInternal()
		{
			onFadeCompleteEvent();
		}

		#endregion
	}
}
