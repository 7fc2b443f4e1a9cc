/*
 * Draws the mode-select buttons as open or locked. UpdateButtonsAppearance asks GameManager which
 * modes are locked, and SetupButton then applies either the open or the locked sprite and text
 * colour to the button that the Mode's integer value indexes. Start also restarts the menu music
 * and resets Time.timeScale to 1. When the app resumes, the Hard button is refreshed again.
 */
using UnityEngine;
using UnityEngine.UI;
using Belravio;

namespace NekoKaidan
{
	public class ModeSelectController : MonoBehaviour
	{
		/// <summary>
		/// Indexed by (int)Mode, so the array must list the Normal, Hard, VeryHard and UltraHard
		/// buttons in enum order.
		/// </summary>
		public GameObject[] buttons;

		// Appearance of open button
		public Sprite openedButtonSprite;
		public Color openedTextColor;
		
		// Appearance of locked button
		public Sprite lockedButtonSprite;
		public Color lockedTextColor;

		// Use this for initialization
		void Start ()
		{
			UpdateButtonsAppearance ();
            Belravio.Singleton<SoundManager>.Instance.PlayBGM("bgm_others");

			// Restores normal time speed in case an earlier scene changed it.
			Time.timeScale = 1;
		}

		public void UpdateButtonsAppearance ()
		{
			SetupButton (Mode.Normal, false); //ノーマルモードは常に解放
			SetupButton (Mode.Hard, Belravio.Singleton<GameManager>.Instance.IsLockedMode (Mode.Hard));
			SetupButton (Mode.VeryHard, Belravio.Singleton<GameManager>.Instance.IsLockedMode (Mode.VeryHard));
			SetupButton (Mode.UltraHard, Belravio.Singleton<GameManager>.Instance.IsLockedMode (Mode.UltraHard));
		}

		// Unlockしている場合は通常ボタンのように見せる
		public void SetupButton (Mode mode, bool isLocked)
		{
			// Each entry needs a Button component, and its first child needs a Text component, as
			// used in the two appearance methods below.
			var button = buttons [(int)mode].GetComponent<Button> ();
			if (isLocked) {
				SetupLockedButtonAppearance (button);
			} else {
				SetupOpenedButtonAppearance (button);
			}
		}

		private void SetupOpenedButtonAppearance (Button button)
		{
			button.image.sprite = openedButtonSprite;
			// Only the sprite and the text colour change; the button stays interactable, so taps
			// on a locked mode still reach the GUI handler, which shows the locked dialog.
			var text = button.transform.GetChild (0).GetComponent<Text> ();
			text.color = openedTextColor;
		}

		private void SetupLockedButtonAppearance (Button button)
		{
			button.image.sprite = lockedButtonSprite;
			var text = button.transform.GetChild (0).GetComponent<Text> ();
			text.color = lockedTextColor;
		}

		void OnApplicationPause (bool pauseStatus)
		{
			if (pauseStatus == false) {
				// レビュー促進系は必ず表示される状態では他アプリ選択時にアンロックされている場合があるので。
				SetupButton (Mode.Hard, Belravio.Singleton<GameManager>.Instance.IsLockedMode (Mode.Hard));
			}
		}
	}
}
