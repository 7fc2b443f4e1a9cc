/*
 * Opens every higher mode at once and redraws the mode buttons when the app page has been shown.
 */
using UnityEngine;
using Belravio;

namespace NekoKaidan
{
	public class ModeSelectNativeCallback : MonoBehaviour
	{
		/// <summary>
		/// Needed so the buttons switch to the open look without reloading the scene.
		/// </summary>
		public ModeSelectController modeSelect;

		void OnCompleteShowAppPage() {
			Belravio.Singleton<GameManager>.Instance.OpenMode (Mode.Hard);
			Belravio.Singleton<GameManager>.Instance.OpenMode (Mode.VeryHard);
			Belravio.Singleton<GameManager>.Instance.OpenMode (Mode.UltraHard);
			modeSelect.UpdateButtonsAppearance ();
		}
	}
}
