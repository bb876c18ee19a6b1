using UnityEngine;
using System.Collections.Generic;
using Alrenix.Framework.Utility;
using Alrenix.Framework.Events;
using System;
using Alrenix.Framework.Rewards;
using Alrenix.Framework.Stats;

namespace Alrenix.Module.Challenge
{
	public static class ChallengeEventFactory<T>
	{
		private static Dictionary<string, List<IChallengeEventHandler<T>>> challengeEventsList =new Dictionary<string, List<IChallengeEventHandler<T>>> ();

		public static void CreateEvent(string eventName, 
			IChallengeEventHandler<T> eventHandler, T receiver)
		{
			if(eventName==null) return;

			List<IChallengeEventHandler<T>> handlers;
			if (challengeEventsList.TryGetValue (eventName, out handlers)) {
				handlers.Add(eventHandler);
			} else {
				handlers = new List<IChallengeEventHandler<T>>();
				handlers.Add(eventHandler);
				challengeEventsList[eventName] = handlers;
			}
			eventHandler.CreateEvent (receiver);
		}
		public static void DeleteEvent(string eventName)
		{
			UnregisterEvent (eventName);
			challengeEventsList.Remove (eventName);
		}
		public static void DeleteAll()
		{
			UnregisterAll ();
			challengeEventsList = new Dictionary<string, List<IChallengeEventHandler<T>>>();
		}

		public static void RegisterEvent(string eventName)
		{
			List<IChallengeEventHandler<T>> handlers;

			if (challengeEventsList.TryGetValue (eventName, out handlers)) {
				foreach (IChallengeEventHandler<T> handler in handlers)
				{
					GameEventManager.Instance.Subscribe(eventName, handler.ExecuteEvent);
				}
			}
		}
		public static void RegisterAll()
		{
			foreach (KeyValuePair<string, List<IChallengeEventHandler<T>>> kvp in challengeEventsList) {
				List<IChallengeEventHandler<T>> handlers = kvp.Value;

				foreach (IChallengeEventHandler<T> handler in handlers)
				{
					GameEventManager.Instance.Subscribe(kvp.Key,handler.ExecuteEvent);
				}
			}
		}
		public static void UnregisterEvent(string eventName)
		{
			List<IChallengeEventHandler<T>> handlers;
			
			if (challengeEventsList.TryGetValue (eventName, out handlers)) {
				foreach (IChallengeEventHandler<T> handler in handlers) {
					GameEventManager.Instance.Unsubscribe(eventName, handler.ExecuteEvent);
				}
			}
		}
		public static void UnregisterAll()
		{
			foreach (KeyValuePair<string, List<IChallengeEventHandler<T>>> kvp in challengeEventsList) {
				List<IChallengeEventHandler<T>> handlers = kvp.Value;
				
				foreach (IChallengeEventHandler<T> handler in handlers) {
					GameEventManager.Instance.Unsubscribe(kvp.Key,handler.ExecuteEvent);
				}
			}
		}
	}

	public class DuringActiveConditionEventHandler : IChallengeEventHandler<IChallengeModel>
	{	private IChallengeModel challengeModel;
	
		public DuringActiveConditionEventHandler(){}

		
		public void CreateEvent(IChallengeModel receiver)
		{
			challengeModel = receiver;
			challengeModel.SetDefaultProgressAllowed (false);
		}
		public void ExecuteEvent(object sender, GameEventArgs args)
		{
			challengeModel.ToggleProgressAllowed (true);
		}
	}

	public class DuringExpireConditionEventHandler : IChallengeEventHandler<IChallengeModel>
	{	private IChallengeModel challengeModel;
	
		public DuringExpireConditionEventHandler(){}

		public void CreateEvent(IChallengeModel receiver)
		{
			challengeModel = receiver;
			challengeModel.SetDefaultProgressAllowed (false);
		}
		public void ExecuteEvent(object sender, GameEventArgs args)
		{
			challengeModel.ToggleProgressAllowed (false);
		}
	}

	public class FailureConditionEventHandler : IChallengeEventHandler<IChallengeModel>
	{	private IChallengeModel challengeModel;
		public FailureConditionEventHandler(){}

		public void CreateEvent(IChallengeModel receiver)
		{
			challengeModel = receiver;
			challengeModel.SetDefaultConditionValue (true);

		}
		public void ExecuteEvent(object sender, GameEventArgs args)
		{
			challengeModel.SetConditionReached (false);
		}
	}

	public class ObjectiveEventHandler : IChallengeEventHandler<IChallengeModel>
	{	private IChallengeModel challengeModel;

		public ObjectiveEventHandler(){}
		public void CreateEvent(IChallengeModel receiver)
		{
			challengeModel = receiver;
		}
		public void ExecuteEvent(object sender, GameEventArgs args)
		{
			object[] argsObj = args.GetArgs ();

			int progressAmount = 1;

			if (argsObj != null && argsObj.Length > 0) {
				int? progressArg = argsObj [0] as int?;
				if (progressArg.HasValue) {
					progressAmount = progressArg.Value;
				}
				if (argsObj.Length > 1) {
					int? code = argsObj [1] as int?;
					if (code.HasValue && code.Value == Stat.RewardCode) {
						return;
					}
				}
			}

			challengeModel.UpdateProgress (progressAmount);
		}
	}

	public class OnCompletionCheckEventHandler : IChallengeEventHandler<IChallengeModel>
	{	private IChallengeModel challengeModel;
		public OnCompletionCheckEventHandler(IChallengeModel receiver)
		{
			challengeModel = receiver;
		}


		public void CreateEvent(IChallengeModel receiver)
		{
			challengeModel = receiver;
		}
		public void ExecuteEvent(object sender, GameEventArgs args)
		{
			challengeModel.CompletionCheck ();
		}
	}

	public class RequiredConditionEventHandler : IChallengeEventHandler<IChallengeModel>
	{	private IChallengeModel challengeModel;
		public RequiredConditionEventHandler(){}

		public void CreateEvent(IChallengeModel receiver)
		{
			challengeModel = receiver;
			challengeModel.SetDefaultConditionValue (false);
		}
		public void ExecuteEvent(object sender, GameEventArgs args)
		{
			challengeModel.SetConditionReached (true);
		}
	}
		
	public class ToggleSkipButtonEventHandler : IChallengeEventHandler<ChallengeView>
	{	private ChallengeView view;
	
		public ToggleSkipButtonEventHandler (ChallengeView receiver)
		{
			this.view = receiver;
		}
		public void CreateEvent(ChallengeView receiver)
		{
			view = receiver;
		}
		public void ExecuteEvent(object sender, GameEventArgs args)
		{
			bool enableButton = (bool)args.GetArgs ()[0];
			view.ToggleSkipButton (enableButton);
		}
	}
	public class ToggleViewEnabledEventHandler : IChallengeEventHandler<ChallengeView>
	{	private ChallengeView view;
		public ToggleViewEnabledEventHandler(){}

		public void CreateEvent(ChallengeView receiver)
		{
			view = receiver;
		}
		public void ExecuteEvent(object sender, GameEventArgs args)
		{
			bool inView = (bool)args.GetArgs ()[0];
			view.ToggleEnabled (inView);
		}
	}
}
