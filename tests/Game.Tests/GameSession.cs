using System;
using System.IO;
using System.Reflection;
using System.Reflection.Emit;
using Alrenix.Framework.Events;
using Alrenix.Framework.Utility;
using Alrenix.Module.Challenge;
using FloorIsLava.Play;
using UnityEngine;
using Xunit;

// The engine stand-in is one static world: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace FloorIsLava.Tests
{
	// The game as play/ starts it, in this process: a save folder of its own, the scenes play/ builds, the
	// stand-in's frame loop, and play/'s commands. Restart() is a restart of the program on the same saves.
	public sealed class GameSession : IDisposable
	{
		public readonly string SaveDir;
		public bool Quit;

		public GameSession(bool boot = true, string saveDir = null)
		{
			SaveDir = saveDir ?? Directory.CreateTempSubdirectory("floorislava-").FullName;
			if (boot)
				Restart();
			else
				Fresh();
		}

		void Fresh()
		{
			Host.Reset();
			ResetStatics();
			Host.SetPersistentDataPath(SaveDir);
			Host.QuitHandler = () => Quit = true;
		}

		// Starts the program again on the same save folder and waits past the preload.
		public string Restart(int seed = 1)
		{
			Fresh();
			StringWriter output = new StringWriter();
			TextWriter console = Console.Out;
			Console.SetOut(output);
			try
			{
				Scenes.Start(seed);
				Program.Frames(180);
			}
			finally
			{
				Console.SetOut(console);
			}
			return output.ToString();
		}

		// Runs play/ commands; returns what they printed.
		public string Run(params string[] commands)
		{
			StringWriter output = new StringWriter();
			TextWriter console = Console.Out;
			Console.SetOut(output);
			try
			{
				foreach (string command in commands)
					Program.Run(command);
			}
			finally
			{
				Console.SetOut(console);
			}
			return output.ToString();
		}

		public void Dispose()
		{
			Host.Reset();
			VoxelBusters.NativePlugins.Billing.TestAnswersPaid = false;
			try { Directory.Delete(SaveDir, true); } catch (IOException) { }
		}

		// A new process starts with the game's statics at their initial values: put them back.
		static void ResetStatics()
		{
			foreach (Type type in typeof(PlayerController).Assembly.GetTypes())
				if (!type.ContainsGenericParameters)
					ResetStatics(type);
			ResetStatics(typeof(SingletonClass<GameEventManager>));
			ResetStatics(typeof(ChallengeEventFactory<ChallengeView>));
			ResetStatics(typeof(ChallengeEventFactory<IChallengeModel>));
		}

		static void ResetStatics(Type type)
		{
			foreach (FieldInfo field in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				if (!field.IsLiteral && !field.IsInitOnly)
					field.SetValue(null, field.FieldType.IsValueType ? Activator.CreateInstance(field.FieldType) : null);
			if (type.TypeInitializer == null)
				return;
			// Invoking a type initializer that already ran through reflection does nothing: call it from IL.
			DynamicMethod cctor = new DynamicMethod("cctor", null, Type.EmptyTypes, type.Module, true);
			ILGenerator il = cctor.GetILGenerator();
			il.Emit(OpCodes.Call, type.TypeInitializer);
			il.Emit(OpCodes.Ret);
			cctor.Invoke(null, null);
		}
	}
}
