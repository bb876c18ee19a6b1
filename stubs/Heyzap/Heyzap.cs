// Stand-in for the Heyzap ads SDK (Heyzap): plain; prints the ads it shows ("[ad] kind tag"). A rewarded ad
// stays on until the host ends it with HZIncentivizedAd.HostFinish(watched).
using System;

namespace Heyzap
{
	public delegate void AdDisplayListener(string state, string tag);

	public static class HeyzapAds
	{
		public const int FLAG_NO_OPTIONS = 0;

		// Starting the SDK starts it clean: nothing fetched, shown or listened to.
		public static void Start(string publisherId, int flags)
		{
			HZBannerAd.Clear();
			HZInterstitialAd.Clear();
			HZIncentivizedAd.Clear();
		}

		public static void ShowMediationTestSuite() => Console.WriteLine("[ad] mediation test suite");
	}

	public class HZShowOptions
	{
		public string Tag = "default";
	}

	public class HZBannerShowOptions : HZShowOptions
	{
		public string Position = "bottom";
	}

	public class HZIncentivizedShowOptions : HZShowOptions
	{
	}

	public static class HZBannerAd
	{
		static AdDisplayListener listener;
		static string showing;

		internal static void Clear()
		{
			listener = null;
			showing = null;
		}

		public static void SetDisplayListener(AdDisplayListener displayListener) => listener = displayListener;

		// A banner already up stays as it is.
		public static void ShowWithOptions(HZBannerShowOptions options)
		{
			if (showing != null)
				return;
			showing = options.Tag;
			Console.WriteLine("[ad] banner " + options.Tag + " " + options.Position);
			listener?.Invoke("show", options.Tag);
		}

		public static void Hide()
		{
			if (showing == null)
				return;
			string tag = showing;
			showing = null;
			Console.WriteLine("[ad] banner hidden");
			listener?.Invoke("hide", tag);
		}
	}

	public static class HZInterstitialAd
	{
		static AdDisplayListener listener;
		static bool available;

		internal static void Clear()
		{
			listener = null;
			available = false;
		}

		public static void SetDisplayListener(AdDisplayListener displayListener) => listener = displayListener;

		public static void Fetch() => available = true;

		public static bool IsAvailable() => available;

		public static void ShowWithOptions(HZShowOptions options)
		{
			if (!available)
			{
				listener?.Invoke("failed", options.Tag);
				return;
			}
			available = false;
			Console.WriteLine("[ad] interstitial " + options.Tag);
			listener?.Invoke("show", options.Tag);
		}
	}

	public static class HZIncentivizedAd
	{
		static AdDisplayListener listener;
		static bool available;
		static string showing;

		internal static void Clear()
		{
			listener = null;
			available = false;
			showing = null;
		}

		public static void SetDisplayListener(AdDisplayListener displayListener) => listener = displayListener;

		public static void Fetch() => available = true;

		public static bool IsAvailable() => available;

		public static void ShowWithOptions(HZIncentivizedShowOptions options)
		{
			if (!available || showing != null)
			{
				listener?.Invoke("failed", options.Tag);
				return;
			}
			available = false;
			showing = options.Tag;
			Console.WriteLine("[ad] rewarded " + options.Tag);
			listener?.Invoke("show", options.Tag);
		}

		// Host-facing: the rewarded ad that is showing ends, watched to the end or closed before;
		// false when none is showing.
		public static bool HostFinish(bool watched)
		{
			if (showing == null)
				return false;
			string tag = showing;
			showing = null;
			listener?.Invoke(watched ? "incentivized_result_complete" : "incentivized_result_incomplete", tag);
			return true;
		}
	}
}
