/*
 * On Start it reads the current board number, builds an ad key of the form AD{n}B and, if the ads
 * data has that key, creates an interstitial. When a global GameboardCompletionEvent arrives, it
 * resolves the configured state-event type and shows the interstitial where applicable. It then
 * marks the board completed, stores a lvl{n} flag, advances the current board and raises the state
 * event on the registered dispatcher.
 */
using System;
using UnityEngine;

namespace Utils
{	
	public class GameboardCompletion : MonoBehaviour, ICommunicant
	{
		#region Properties

		#region Public

		#endregion

		#region Private

		[SerializeField]
		[TypeDropdown(typeof(IStateEvent))]
		private string eventOnCompletion;

		IEventDispatcher eventDispatcher;

		GetAdsData adsData;

		AdMobScript admobScript;

		int gbNumber;

		string interstitialName;

		#endregion

		#endregion
		
		#region Methods

		#region Unity Callbacks

		private void Start()
		{
			gbNumber = GameboardStatus.currentGameboard;

			admobScript = Dependencies.Get<AdMobScript>();
			adsData = Dependencies.Get<GetAdsData>();

			interstitialName = "AD" + gbNumber.ToString() + "B";

			if (adsData.CheckIfAdExistByString(interstitialName))
			{
				// Boards above 20 reuse the slots of boards 1 to 20; for example, board 23 gives 3
				// + 16 = 19.
				admobScript.InterstitialCreator((gbNumber > 20 ? gbNumber - 20 : gbNumber) + 16, adsData.GetAdCodeByString(interstitialName));
			}
		}

		protected void OnEnable()
		{
			GlobalEvents.AddListener<GameboardCompletionEvent>(OnCompletionEvent);
		}
		
		protected void OnDisable()
		{
			GlobalEvents.RemoveListener<GameboardCompletionEvent>(OnCompletionEvent);
		}

		#endregion

		#region ICommunicant

		public void RegisterEventDispatcher(IEventDispatcher eventDispatcher)
		{
			this.eventDispatcher = eventDispatcher;
		}

		#endregion

		#region Private

		private void OnCompletionEvent(GameboardCompletionEvent evt)
		{
			Type type = Type.GetType(eventOnCompletion);
			if (type == null)
			{
				Debug.LogError("[GameboardCompletion] Unknown event type: " + eventOnCompletion, this);
			}
			else
			{
				CheckInterstitial();

				Dependencies.Get<Alverix.GameboardStatusManager>().SetCompleted(GameboardStatus.currentGameboard);
				PlayerPrefs.SetInt("lvl" + GameboardStatus.currentGameboard, 1);
				GameboardStatus.currentGameboard++;
				// Activator.CreateInstance needs a parameterless constructor, and
				// RegisterEventDispatcher must have run before this point.
				eventDispatcher.Invoke(type, Activator.CreateInstance(type));
			}
		}

		private void CheckInterstitial()
		{
			// Shifts gbNumber in place so it matches the index created in Start; for example,
			// board 25 becomes 5 and shows index 21.
			if (gbNumber > 20)
			{
				gbNumber -= 20;
			}

			if (gbNumber <= 16)
			{
				if (adsData.CheckIfAdExistByString(interstitialName))
				{
					admobScript.ShowInterstitial(gbNumber + 16);
				}
			}
		}

		#endregion
		
		#endregion
	}
}
