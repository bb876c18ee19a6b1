using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace FloorIsLava.Play
{
	// The host's command loop: one command a line on standard input, see README.md.
	public static class Program
	{
		public const float FrameTime = 1f / 30f;

		public static int Main(string[] args)
		{
			int seed = 0;
			for (int i = 0; i + 1 < args.Length; i++)
				if (args[i] == "--seed")
					seed = int.Parse(args[i + 1], CultureInfo.InvariantCulture);

			Scenes.Start(seed);
			string line;
			while ((line = Console.ReadLine()) != null)
			{
				int hash = line.IndexOf('#');
				string command = (hash >= 0 ? line.Substring(0, hash) : line).Trim();
				if (command.Length == 0)
					continue;
				Console.WriteLine("> " + command);
				if (!Run(command))
					break;
			}
			Host.Shutdown();
			return 0;
		}

		// Runs one command and the frames it asks for; false on quit.
		public static bool Run(string command)
		{
			string[] words = command.Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
			string arg = words.Length > 1 ? words[1].Trim() : "";
			switch (words[0])
			{
				case "frames":
					Frames(int.Parse(arg, CultureInfo.InvariantCulture));
					break;
				case "wait":
					Frames((int)Math.Ceiling(float.Parse(arg, CultureInfo.InvariantCulture) / FrameTime - 0.001f));
					break;
				case "tap":
					Host.Tap();
					Frames(1);
					break;
				case "key":
					if (!Enum.TryParse(arg, true, out KeyCode key))
						Console.WriteLine("unknown key: " + arg);
					else
					{
						Host.PressKey(key);
						Frames(1);
					}
					break;
				case "click":
					Button button = Clickable<Button>(arg).FirstOrDefault(b => b.interactable);
					if (button == null)
						Console.WriteLine("no active button named " + arg);
					else
					{
						button.onClick.Invoke();
						Frames(1);
					}
					break;
				case "toggle":
					string[] parts = arg.Split(' ');
					Toggle toggle = parts.Length == 2 ? Clickable<Toggle>(parts[0]).FirstOrDefault(t => t.interactable) : null;
					if (toggle == null || (parts[1] != "on" && parts[1] != "off"))
						Console.WriteLine("no active toggle named " + arg);
					else
					{
						toggle.isOn = parts[1] == "on";
						Frames(1);
					}
					break;
				case "answer":
					if (!NPBinding.UI.AnswerAlert(arg))
						Console.WriteLine("no open alert with " + arg);
					Frames(1);
					break;
				case "ad":
					if ((arg != "watched" && arg != "closed") || !Heyzap.HZIncentivizedAd.HostFinish(arg == "watched"))
						Console.WriteLine("no rewarded ad showing to end " + arg);
					Frames(1);
					break;
				case "screen":
					Screen();
					break;
				case "quit":
					return false;
				default:
					Console.WriteLine("unknown command: " + words[0]);
					break;
			}
			return true;
		}

		public static void Frames(int count)
		{
			for (int i = 0; i < count; i++)
				Host.Step(FrameTime);
		}

		// The named, active objects of type T that a touch can reach (their canvas takes touches).
		static System.Collections.Generic.IEnumerable<T> Clickable<T>(string name) where T : Component
		{
			return UnityEngine.Object.FindObjectsOfType<T>().Where(c => c.gameObject.name == name
				&& c.GetComponentsInParent<GraphicRaycaster>(true).All(r => r.enabled));
		}

		static void Screen()
		{
			foreach (Text text in UnityEngine.Object.FindObjectsOfType<Text>())
				if (!string.IsNullOrEmpty(text.text))
					Console.WriteLine(text.gameObject.name + ": " + text.text.Replace("\n", " / "));
			foreach (Toggle toggle in UnityEngine.Object.FindObjectsOfType<Toggle>())
				Console.WriteLine(toggle.gameObject.name + ": " + (toggle.isOn ? "on" : "off"));
			string floor = LavaFloorController._ ? LavaFloorController._.CurrentState + ", fog " + LavaFloorController._.fogScript.alpha.ToString("0.00", CultureInfo.InvariantCulture) : "-";
			string player = PlayerController._ ? PlayerController._.name + " at " + PlayerController._.transform.position : "-";
			bool running = ScoreController._ && ScoreController._.isInGame;
			Console.WriteLine("floor: " + floor + " | player: " + player + " | run: " + (running ? "on" : "off"));
		}
	}
}
