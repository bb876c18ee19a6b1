// Stand-in for Voxel Busters Native Plugins: NPBinding, the entry to the native services, in the global namespace
// (ChallengeController.cs reaches it with only VoxelBusters.NativePlugins.UI imported). Native alerts print
// "[alert] title | message | button, button" and stay open until the host answers one.
using System;
using System.Collections.Generic;
using VoxelBusters.NativePlugins;
using VoxelBusters.NativePlugins.UI;

public static class NPBinding
{
	public static readonly Utility Utility = new Utility();
	public static readonly Sharing Sharing = new Sharing();
	public static readonly Billing Billing = new Billing();
	public static readonly GameServices GameServices = new GameServices();

	public static class UI
	{
		// Open alerts, the newest last (on top).
		static readonly List<(string[] buttons, AlertDialogCompletion completion)> alerts = new List<(string[], AlertDialogCompletion)>();

		public static void ShowAlertDialogWithSingleButton(string title, string message, string button, AlertDialogCompletion completion)
		{
			ShowAlertDialogWithMultipleButtons(title, message, new[] { button }, completion);
		}

		public static void ShowAlertDialogWithMultipleButtons(string title, string message, string[] buttons, AlertDialogCompletion completion)
		{
			Console.WriteLine("[alert] " + title + " | " + message + " | " + string.Join(", ", buttons));
			alerts.Add((buttons, completion));
		}

		internal static void CloseAll() => alerts.Clear();

		// Popovers point nowhere on this screen.
		public static void SetPopoverPointAtLastTouchPosition() { }

		// Host-facing: presses the button with this label on the alert on top, which closes and gets the
		// label; false when no alert is open or it has no such button.
		public static bool AnswerAlert(string label)
		{
			if (alerts.Count == 0 || Array.IndexOf(alerts[alerts.Count - 1].buttons, label) < 0)
				return false;
			AlertDialogCompletion completion = alerts[alerts.Count - 1].completion;
			alerts.RemoveAt(alerts.Count - 1);
			completion?.Invoke(label);
			return true;
		}
	}
}

namespace VoxelBusters.NativePlugins.UI
{
	public delegate void AlertDialogCompletion(string buttonPressed);
}
