using System;
using System.IO;
using System.Linq;
using Example;
using NekoKaidan;
using UnityEngine;
using Xunit;

// The engine is static: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
	/// <summary>Runs the game from a fresh engine as the example does, and returns what it printed.</summary>
	static class Play
	{
		/// <summary>Fresh engine; prepare runs before the Home scene loads (saved data, say).</summary>
		public static string From(Action prepare, params string[] commands)
		{
			return Capture(() => {
				Scenes.Register();
				Engine.Reset();
				if (prepare != null) prepare();
				Engine.Boot(0);
				Run(commands);
			});
		}

		public static string Start(params string[] commands) { return From(null, commands); }

		public static string More(params string[] commands) { return Capture(() => Run(commands)); }

		public static string Capture(Action action)
		{
			var before = Console.Out;
			var output = new StringWriter();
			Console.SetOut(output);
			try {
				action();
			} finally {
				Console.SetOut(before);
			}
			return output.ToString();
		}

		static void Run(string[] commands)
		{
			foreach (var command in commands) Host.Run(command);
		}

		public static T Find<T>(string name) { return GameObject.Find(name).GetComponent<T>(); }

		public static void Cleared(Mode mode, int count)
		{
			PlayerPrefsX.SetIntArray(PlayerPrefsConstants.Stage + mode, Enumerable.Range(0, 200).Select(i => i < count ? 2 : 0).ToArray());
		}

		/// <summary>Saved data with which Normal's button starts this stage: the tutorial shown, the stages before cleared.</summary>
		public static Action NormalStage(int stageNo)
		{
			return () => {
				PlayerPrefsManager.Instance.SetShownTutorial();
				Cleared(Mode.Normal, stageNo - 1);
			};
		}
	}
}
