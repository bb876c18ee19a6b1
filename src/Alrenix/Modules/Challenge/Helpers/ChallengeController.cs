using System;
using Alrenix.Framework;
using Alrenix.Framework.Events;
using Alrenix.Framework.Rewards;
using Alrenix.Framework.Stats;
using Alrenix.Framework.Utility;
using UnityEngine;
using VoxelBusters.NativePlugins.UI;


namespace Alrenix.Module.Challenge
{
	// Challenge controller
	public class ChallengeController
	{
		private ChallengeManager challengeManager;

		private IChallengeModel challengeModel;
		private ChallengeView[] challengeViews;

		private int challengeCompleted;
		private int challengeTries; // Counts the completion checks of the current challenge, reset when a new challenge starts.

        public string RecentChallengeDescription = string.Empty;

		private GameObject skipButton; // A reference to the "Skip" button for the challenge, hidden after a successful skip.
		
		public ChallengeController (IChallengeModel challengeModel, ChallengeView[] challengeViews)
		{
			this.challengeManager = Singleton<ChallengeManager>.Instance;
			// we have created a new controller we assign the singleton manager to this so e.g., to assign views again
			challengeManager.challengeController = this;

			this.challengeModel = challengeModel;
			this.challengeViews = challengeViews;
            SetChallengeCounter(challengeModel.GetChallengeNumber()-1);
			if (challengeViews == null || challengeViews.Length == 0) {
				this.challengeViews = new ChallengeView[]{new ChallengeDebugView () };
			}

			//Helper events that are called from every challenge type
			GameEventManager.Instance.Subscribe ("OnProgressChangedEvent",HandleProgressChangedEvent);
			GameEventManager.Instance.Subscribe ("OnInGameChallengeCompleteEvent",HandleInGameCompletionEvent);
			GameEventManager.Instance.Subscribe ("OnChallengeCompleted",HandleCompletionEvent);
			GameEventManager.Instance.Subscribe ("OnChallengeCreatedEvent",HandleChallengeCreatedEvent);
			GameEventManager.Instance.Subscribe ("OnCompletionCheckEvent",HandleCompletionCheckEvent);
			GameEventManager.Instance.Subscribe ("OnHandleSkipEvent",HandleSkipEvent);

			
			InitializeChallengeViews();
			IntializeChallengeModel ();
		}

		private void IntializeChallengeModel()
		{
			challengeTries = 0;
			CreateChallengeModelEvents ();
			if (!challengeManager.AllChallengesComplete ()) {
				challengeModel.StartChallenge ();
			}
			foreach (ChallengeView view in challengeViews) {
				
				if (!String.IsNullOrEmpty (view.GetSkipButtonEvent ())) {
					GameEventManager.Instance.Notify( view.GetSkipButtonEvent (),
						new GameEventArgs(false));
					}
			}
			if(challengeManager.challengeSettings.EnableSkipChallenge)
			{
				HandleCheckSkip (challengeModel.GetChallengeIndex ());
			}
			if (challengeManager.AllChallengesComplete()) {
				SetViewsAllChallengesComplete();
			}
		}

		public void InitializeChallengeViews()
		{
			CreateChallengeViewEvents ();
		}
		
		public	IChallengeModel GetCurrentModel()
		{
			return challengeModel;
		}

		private void CreateChallengeModelEvents()
		{
			ChallengeEventFactory<IChallengeModel>.DeleteAll ();
			ChallengeData data = challengeModel.GetChallengeData();
			if (data != null) {

				ChallengeSettings settings =data.GetSettings();
				//Objective Events
				string objectiveEvent = settings.GetChallengeObjectiveEvent(data
					.GetObjective());


				ChallengeEventFactory<IChallengeModel>.CreateEvent (objectiveEvent,
					new ObjectiveEventHandler(), challengeModel);


				//Condition Events
				ChallengeCondition condition = settings.GetChallengeCondition (data.GetCondition ());
				switch(condition.GetConditionType())
				{
				case ChallengeConditionType.During:
					ChallengeEventFactory<IChallengeModel>.CreateEvent (condition.GetActiveEvent (), 
						new DuringActiveConditionEventHandler(), 
						challengeModel);
					ChallengeEventFactory<IChallengeModel>.CreateEvent (condition.GetExpireEvent (),
						new DuringExpireConditionEventHandler(), 
						challengeModel);
					break;
				case ChallengeConditionType.Failure:
					ChallengeEventFactory<IChallengeModel>.CreateEvent (condition.GetConditionEvent (), 
						new FailureConditionEventHandler(), 
						challengeModel);
					break;
				case ChallengeConditionType.Required:
					ChallengeEventFactory<IChallengeModel>.CreateEvent (condition.GetConditionEvent (), 
						new RequiredConditionEventHandler(), 
						challengeModel);
					break;
				}

				//Completion Check Event
				ChallengeEventFactory<IChallengeModel>.CreateEvent (settings.GetCompletionCheckEvent (),
					new OnCompletionCheckEventHandler (challengeModel), challengeModel);
				
				ChallengeEventFactory<IChallengeModel>.RegisterAll ();
			}
		}
		private void CreateChallengeViewEvents()
		{
			ChallengeEventFactory<ChallengeView>.DeleteAll ();

			foreach (ChallengeView view in challengeViews) {
				if (!String.IsNullOrEmpty (view.GetViewEnabledEvent ())) {
					ChallengeEventFactory<ChallengeView>.CreateEvent (view.GetViewEnabledEvent (),
						new ToggleViewEnabledEventHandler (), view);
				}

				if (!String.IsNullOrEmpty (view.GetSkipButtonEvent ())) {
					GameEventManager.Instance.Subscribe (view.GetSkipButtonEvent (), 
						new ToggleSkipButtonEventHandler (view).ExecuteEvent);
				}
			}
			ChallengeEventFactory<ChallengeView>.RegisterAll ();
		}

		private void HandleSkipEventAlert(string _buttonPressed)
		{
			switch (_buttonPressed)
			{
			case "OK":
			case "Cancel":
				break;
			case "Buy":
				HandleSkipEventContinue();
				break;
			}
		}
		private int GetChallengePrice()
		{
			return challengeManager.challengeSettings.ChallengePriceSettings.GetPrice ("SkipChallengePrice") + (challengeManager.challengeSettings.ChallengePriceSettings.GetPrice("SkipChallengePriceIncrease") * challengeManager.GetChallengeNumber());

		}

		private void HandleSkipEvent(object sender, GameEventArgs args)
		{
			string title = "Skip Challenge " + challengeModel.GetChallengeNumber ();
			string message = GetChallengePrice().ToString()+" gems";
			NPBinding.UI.ShowAlertDialogWithMultipleButtons (title, message, new string[]{"Buy", "Cancel"}, HandleSkipEventAlert);
			skipButton = args.GetArg (0) as GameObject;

		}

		private void HandleSkipEventContinue()
		{
			int gemCost = GetChallengePrice();
			if (!StatManager.Instance.GetStatFromName ("TotalCurrency").TrySpendCurrency (gemCost))
			{
				return;
			}
			skipButton.SetActive (false);

			challengeTries = 0; //Resets fail counter

			int challengeNumber = challengeModel.GetChallengeNumber();
			int index = challengeModel.GetChallengeIndex ();
			int iteration = challengeModel.GetChallengeIteration();

			Reward reward = challengeManager.challengeSettings.GetReward (challengeNumber);
			if (reward != default(Reward) && reward.GetRewardType() != "Currency") {
				
				challengeManager.InvokeChallengeReward (challengeNumber);
			}
			if (challengeNumber >= challengeManager.GetChallengeTotal ()) { // ALL challenges now complete
				challengeCompleted = challengeNumber;
				challengeManager.SetAllChallengesComplete (true);
				SetViewsAllChallengesComplete ();
				challengeModel = new EmptyChallengeModel (0, string.Empty);
				challengeManager.SaveChallenge (index + 1, iteration, 0, 0, challengeNumber + 1);
				return;
			}
			challengeModel = challengeManager.GetNewChallengeModel (index+1, iteration, challengeNumber + 1, 0,0);
			Debug.Log ("Challenge Number : "+ challengeNumber);
			challengeCompleted = challengeNumber;

			IntializeChallengeModel ();
		}
		/// after choosing a challenge from the current challenges in case of a completed challenge
		/// initialize the model
		/// 
		public void HandleGoToChallenge(int id, int iteration) { 
			int challengeNumber = id;
			int index = id;

			challengeModel = challengeManager.GetNewChallengeModel (index, iteration, challengeNumber, 0, 0);
			IntializeChallengeModel ();
		}
		
		private void HandleChallengeCreatedEvent (object sender, GameEventArgs args)
		{
			
			int index = (int)args.GetArg(0);
			int iteration = (int)args.GetArg(1);
			int dynamicValue = (int)args.GetArg(2);
			int progress = (int)args.GetArg(3);
			int challengeNumber = (int)args.GetArg(4);
			
			string description = (string)args.GetArg(5);

            foreach (ChallengeView view in challengeViews)
            {
                RecentChallengeDescription = description;
                view.SetChallenge(description, challengeNumber); }
			
			challengeManager.SaveChallenge(index,iteration, dynamicValue , progress, challengeNumber);
		}
		private void HandleInGameCompletionEvent (object sender, GameEventArgs args)
		{
			foreach (ChallengeView view in challengeViews) {
				view.ShowInGameChallengeComplete();
			}
		}
		private void HandleCompletionEvent (object sender, GameEventArgs args)
		{
			foreach (ChallengeView view in challengeViews) {
				view.ShowChallengeComplete ();
			}
			int index = (int)args.GetArg(1);
			int iteration = (int)args.GetArg(2);
			int challengeNumber = (int)args.GetArg(3);

			challengeCompleted = challengeNumber;


			challengeManager.InvokeChallengeReward (challengeNumber);



			if (challengeNumber >= challengeManager.GetChallengeTotal ()) { // ALL challenges now complete
                Singleton<ChallengeManager>.Instance.SetAllChallengesComplete(true);
				SetViewsAllChallengesComplete();

				challengeModel = new EmptyChallengeModel (0, string.Empty);
				challengeManager.SaveChallenge (index + 1, iteration, 0, 0, challengeNumber+1);
			} else { 
				challengeModel = challengeManager.GetNewChallengeModel (index + 1, iteration, challengeNumber + 1, 0, 0);
				IntializeChallengeModel ();
			}
			GameEventManager.Instance.Notify ("Challenge", new GameEventArgs(challengeCompleted, challengeManager.challengeSettings.GetMaxChallengeAmount()) );
		}
		private void HandleProgressChangedEvent (object sender, GameEventArgs args)
		{
			int progressNum = (int)args.GetArg(0);
			int progressDen = (int)args.GetArg(1);
			bool isSpecial = (bool)args.GetArg(2);

			foreach (ChallengeView view in challengeViews) {
				view.SetProgress (progressNum, progressDen,isSpecial);
			}
		}

		private void HandleCompletionCheckEvent(object sender, GameEventArgs args)
		{
			challengeTries ++;
			int index = (int)args.GetArg(0);
			int iteration = (int)args.GetArg(1);
			int dynamicValue = (int)args.GetArg(2);
			int progress = (int)args.GetArg(3);
			int challengeNumber = (int)args.GetArg(4);
			challengeManager.SaveChallenge(index, iteration, dynamicValue, progress , challengeNumber);
			if(challengeManager.challengeSettings.EnableSkipChallenge)
				HandleCheckSkip(index);


		}

		private void HandleCheckSkip(int cid)
		{
			ChallengeData data = challengeManager.challengeSettings.challenges [cid];

			string debugString = "Challenge skip check: ";
			if (cid < challengeManager.challengeSettings.MinimumChallengeNumber) {
				debugString += $"failed, too low challenge number {cid}, required {challengeManager.challengeSettings.MinimumChallengeNumber}";
				Debug.Log (debugString);
				return;
			}
			if (data.GetValueZ (0) > 0 && challengeTries < challengeManager.challengeSettings.AmountOfTimesChallengeTries ) {
				debugString += $"failed, too low try amount number {challengeTries}, required {challengeManager.challengeSettings.AmountOfTimesChallengeTries}";
				Debug.Log (debugString);
				return;
			}

			if (data.IsInARow () && challengeTries < challengeManager.challengeSettings.InARowChallengeTries ) {
				debugString += $"failed, too low in a row try number {challengeTries}, required {challengeManager.challengeSettings.InARowChallengeTries}";
				Debug.Log (debugString);  
				return;
			}
			if ( challengeTries < challengeManager.challengeSettings.OtherChallengeTries ) {
				debugString += $"failed, too low try number {challengeTries}, required {challengeManager.challengeSettings.OtherChallengeTries}";
				Debug.Log (debugString);
				return;
			}
			debugString += "success!";
			foreach (ChallengeView view in challengeViews) {
				if (!String.IsNullOrEmpty (view.GetSkipButtonEvent ())) {
					GameEventManager.Instance.Notify( view.GetSkipButtonEvent (),
						new GameEventArgs(true));
				}
			}

		}

		public int GetChallengeCompleted()
		{
			return challengeCompleted;
		}
		
        public void SetChallengeCounter(int i)
        {
            challengeCompleted = i;
        }

		public void SetViewsAllChallengesComplete ()
		{
			foreach (ChallengeView view in challengeViews) {
				view.ShowAllChallengesComplete ();
			}
		}
	}
}
