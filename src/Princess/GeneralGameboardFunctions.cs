/*
 * Listens for animation start and stop events on the listed LocalEvents components and handles
 * both kinds the same way for two keys. The key CompletedGameboard spawns ten balloons with a
 * completion sound, and the key FinishedGameboard calls the CompletedGameboard method after
 * completionDelay seconds. Each balloon gets a reference back to this component. When
 * BalloonPopped brings the live-balloon count to zero or below, the CompletedGameboard method
 * raises a global GameboardCompletionEvent.
 */
using UnityEngine;

namespace Princess
{
	public class GeneralGameboardFunctions : MonoBehaviour {
		#region Properties

		#region Public

		#endregion
		
		#region Private
		
		[SerializeField]
		private Utils.LocalEvents[] localEvents;

		[SerializeField]
		private bool logStopEvents;

		[SerializeField]
		private bool logStartEvents;

		[SerializeField]
		private GameObject balloon;

		Utils.AudioManager manager;

		[SerializeField]
		private Utils.AudioAsset completionAudioAsset;

		Utils.Fade fade;

		[SerializeField]
		private float completionDelay;

		/// <summary>
		/// Counts balloons spawned and not yet popped; each call to SpawnBalloons adds ten.
		/// </summary>
		private int balloons;

		#endregion
		
		#endregion
		
		#region Methods
		
		#region Unity
		
		private void Start()
		{
			// The audio manager is fetched in Start, so SpawnBalloons depends on Start having run
			// first.
			manager = Utils.Dependencies.Get<Utils.AudioManager>();
		}

		protected void OnEnable()
		{
			for (int i = 0; i < localEvents.Length; i++)
			{
				localEvents[i].AddListener<Utils.AnimationStartEvent>(AnimationStartEvents);
				localEvents[i].AddListener<Utils.AnimationStopEvent>(AnimationStopEvents);
			}
		}
		
		protected void OnDisable()
		{
			for (int i = 0; i < localEvents.Length; i++)
			{
				localEvents[i].RemoveListener<Utils.AnimationStartEvent>(AnimationStartEvents);
				localEvents[i].RemoveListener<Utils.AnimationStopEvent>(AnimationStopEvents);
			}
		}
		
		#endregion
		
		#region Private
		
		private void AnimationStopEvents(Utils.AnimationStopEvent evt)
		{
			if (logStopEvents == true)
			{
				Debug.Log ("[Animation Stop Event] " + evt.Key);
			}

			switch (evt.Key)
			{
				case "CompletedGameboard" :
				{
					SpawnBalloons();
				}
				break;
			case "FinishedGameboard" :
			{
				// MonoBehaviour.Invoke calls the CompletedGameboard method by its name. This path
				// skips the balloons and raises the completion event directly, and renaming that
				// method breaks the string.
				Invoke ("CompletedGameboard", completionDelay);
			}
			break;
			}
		}
		
		private void AnimationStartEvents(Utils.AnimationStartEvent evt)
		{
			if (logStartEvents == true)
			{
				Debug.Log ("[Animation Start Event] " + evt.Key);
			}

			switch (evt.Key)
			{
			case "CompletedGameboard" :
			{
				SpawnBalloons();
			}
				break;
			case "FinishedGameboard" :
			{
				Invoke ("CompletedGameboard", completionDelay);
			}
				break;
			}
		}
		
		public void SpawnBalloons()
		{
			manager.Play(completionAudioAsset, false);
			for (int i = 0; i < 10; i++)
			{
				balloons++;
				// x falls in -10..10 and y in -16.5..-9.5. For example, random values 0.5 and 0.5
				// give (0, -13).
				GameObject newBalloon = Instantiate (balloon, new Vector2 ((Random.value - 0.5f) * 20, -9.5f - Random.value * 7), balloon.transform.rotation) as GameObject;
				newBalloon.GetComponent<Utils.BalloonController>().gameboardFunctions = this;
			}
		}

		public void BalloonPopped()
		{
			balloons--;
			// The <= test means the event is raised on every pop that leaves the count at or below
			// zero, not only the pop that reaches zero.
			if (balloons <= 0)
			{
				CompletedGameboard();
			}
		}

		public void CompletedGameboard()
		{
			Utils.GlobalEvents.Invoke(new Utils.GameboardCompletionEvent());
		}

		#endregion
		
		#endregion
	}
}
