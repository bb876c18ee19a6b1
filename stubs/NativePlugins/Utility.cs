// Stand-in for Voxel Busters Native Plugins (VoxelBusters.NativePlugins, VoxelBusters.Utility): the app's
// settings, store links, sharing and ResumeUnity.
using System;
using UnityEngine;

namespace VoxelBusters.NativePlugins
{
	public static class NPSettings
	{
		public static string BundleIdentifier = "com.example.game";
		public static BillingSettings Billing = new BillingSettings();
	}

	public class Utility
	{
		public void OpenStoreLink(string applicationId) => Console.WriteLine("[store] " + applicationId);

		public string GetBundleIdentifier() => NPSettings.BundleIdentifier;
	}

	public enum eShareResult { CLOSED }

	public class ShareSheet
	{
		public string Text;
		public string ImagePath;

		public void AttachImageAtPath(string path) => ImagePath = path;
	}

	public class Sharing
	{
		// The sheet closes at once.
		public void ShowView(ShareSheet sheet, Action<eShareResult> completion)
		{
			Console.WriteLine("[share] " + sheet.Text + " | " + sheet.ImagePath);
			completion?.Invoke(eShareResult.CLOSED);
		}
	}
}

namespace VoxelBusters.Utility
{
	public static class MonoBehaviourExtensions
	{
		// Unity is never paused by the stand-in's native views.
		public static void ResumeUnity(this MonoBehaviour behaviour) { }
	}
}
