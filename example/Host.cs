// The Unity player's part: the commands a user types stand for taps, the back key, time passing, messages from
// the device's Java side and the app going to the background.
using System;
using System.Globalization;
using System.IO;
using UnityEngine;
using UnityEngine.UI;

namespace Example
{
	public static class Host
	{
		/// <summary>Registers the scenes, resets the engine, keeps PlayerPrefs in playerprefs.json beside the program (this
		/// copy's device), loads build index 0 and runs a frame.</summary>
		public static void Start()
		{
			Scenes.Register();
			Engine.Reset();
			PlayerPrefs.UseFile(Path.Combine(AppContext.BaseDirectory, "playerprefs.json"));
			Engine.Boot(0);
		}

		public static void Run(string line)
		{
			line = line.Trim();
			if (line.Length == 0 || line.StartsWith("#")) return;
			Console.WriteLine("> " + line);
			var words = line.Split(' ', 4, StringSplitOptions.RemoveEmptyEntries);
			string arg = words.Length > 1 ? words[1] : "";
			switch (words[0]) {
			case "tap":
				var target = GameObject.Find(arg);
				var button = target == null ? null : target.GetComponent<Button>();
				if (button == null) {
					Console.WriteLine("no button: " + arg);
					return;
				}
				button.onClick.Invoke();
				break;
			case "key":
				if (arg != "escape") {
					Console.WriteLine("no key: " + arg);
					return;
				}
				Engine.Press(KeyCode.Escape);
				break;
			case "wait":
				for (int frames = (int)Math.Round(float.Parse(arg, CultureInfo.InvariantCulture) * 60); frames > 1 && !Engine.quit; frames--) {
					Engine.Frame();
				}
				break;
			case "native":
				var receiver = GameObject.Find(arg);
				if (receiver == null || words.Length < 3) {
					Console.WriteLine("no object: " + arg);
					return;
				}
				receiver.SendMessage(words[2], words.Length > 3 ? words[3] : null);
				break;
			case "pause":
			case "resume":
				Engine.Broadcast("OnApplicationPause", words[0] == "pause");
				break;
			case "show":
				Show();
				return;
			default:
				Console.WriteLine("unknown command: " + line);
				return;
			}
			if (!Engine.quit) Engine.Frame();
		}

		static void Show()
		{
			foreach (var graphic in UnityEngine.Object.FindObjectsOfType<Graphic>()) {
				var text = graphic as Text;
				var image = graphic as Image;
				if (text != null) {
					Console.WriteLine("show: " + text.name + " \"" + text.text.Replace("\n", "\\n") + "\"");
				} else if (image != null) {
					var rect = image.transform as RectTransform;
					Console.WriteLine("show: " + image.name + " [" + (image.sprite == null ? "" : image.sprite.name) + "] " + (rect == null ? 0 : rect.sizeDelta.x));
				}
			}
		}
	}
}
