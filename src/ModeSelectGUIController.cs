/*
 * Handles input on the mode-select screen. On Awake it opens each mode whose preceding mode
 * StageManager reports as complete enough, checking them in order. Button handlers either select
 * an open mode or explain in lockedDialog why it is locked, and every one plays the select sound.
 * The back handler shows an interstitial ad and returns to the title scene from the ad's
 * completion callback.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using Belravio;

namespace NekoKaidan
{
	public class ModeSelectGUIController : MonoBehaviour
	{
		public ModeSelectController modeSelectController;
		public BaseDialog lockedDialog;
		public GameObject blackPanel;

		void Awake ()
		{
			// Checked in ascending order, so opening Hard in this pass happens before VeryHard is
			// checked.
			UnlockMode (Mode.Hard);
			UnlockMode (Mode.VeryHard);
			UnlockMode (Mode.UltraHard);

            NativePlugin.SendAnalyticsScreen("モード選択");
		}

		private void UnlockMode (Mode mode)
		{
			// The previous mode is mode - 1; for example, VeryHard (2) checks Hard (1). This
			// relies on consecutive Mode values and is never called for Normal.
			int preModeNo = (int)mode - 1;
			if (Belravio.Singleton<StageManager>.Instance.ShouldUnlockNextMode ((Mode)preModeNo)) {
				Belravio.Singleton<GameManager>.Instance.OpenMode (mode);
			}
		}

		public void OnClickNormalButton ()
		{
			Belravio.Singleton<GameManager>.Instance.SelectMode (Mode.Normal);
			Belravio.Singleton<SoundManager>.Instance.PlaySE (SoundManager.SEType.SelectButton);
		}

		public void OnClickHardButton ()
		{
			if (Belravio.Singleton<GameManager>.Instance.IsLockedMode (Mode.Hard)) {
				ShowLockedDialog (Mode.Hard);
			} else {
				Belravio.Singleton<GameManager>.Instance.SelectMode (Mode.Hard);
			}
			// The sound plays whether or not the mode was locked.
			Belravio.Singleton<SoundManager>.Instance.PlaySE (SoundManager.SEType.SelectButton);
		}

		public void OnClickVeryHardButton ()
		{
			if (Belravio.Singleton<GameManager>.Instance.IsLockedMode (Mode.VeryHard)) {
				ShowLockedDialog (Mode.VeryHard);
			} else {
				Belravio.Singleton<GameManager>.Instance.SelectMode (Mode.VeryHard);
			}
			Belravio.Singleton<SoundManager>.Instance.PlaySE (SoundManager.SEType.SelectButton);
		}

		public void OnClickUltraHardButton ()
		{
			if (Belravio.Singleton<GameManager>.Instance.IsLockedMode (Mode.UltraHard)) {
				ShowLockedDialog (Mode.UltraHard);
			} else {
				Belravio.Singleton<GameManager>.Instance.SelectMode (Mode.UltraHard);
			}
			Belravio.Singleton<SoundManager>.Instance.PlaySE (SoundManager.SEType.SelectButton);
		}

		public void OnClickBackButton ()
		{
			Belravio.Singleton<SoundManager>.Instance.PlaySE (SoundManager.SEType.SelectButton);
			// The first callback hides the scene behind the black panel, stops the music and hides
			// the banner before the ad shows.
			Belravio.Singleton<AdManager>.Instance.ShowInterstitialTop((AdConfig adConfig) => {
                blackPanel.SetActive (true);
                Belravio.Singleton<SoundManager>.Instance.StopBGM ();
				Belravio.Singleton<GameManager>.Instance.HideBannerAd ();
			}, (AdConfig adConfig, bool result, bool isSkipped) => {
				SceneManager.LoadScene (SceneNames.Top);
				Belravio.Singleton<GameManager>.Instance.ShowBannerAd ();
			});
		}

		void ShowLockedDialog (Mode mode)
		{
			int modeNo = (int)mode;
			// Uses mode - 1 for the requirement text, so this must be called only for modes above
			// Normal.
			int preModeNo = modeNo - 1;
			string modeName = Constants.GameModeNames [modeNo];
			string preModeName = Constants.GameModeNames [preModeNo];

			lockedDialog.SetTitle ("ロックされています");
			string message = string.Empty;
			// The review option is offered only for Hard on an iPhone release build; every other
			// case states the 100-stage requirement and hides the review button.
			if (Application.platform == RuntimePlatform.IPhonePlayer && 
                Belravio.ReleaseState.IsReleased() && mode == Mode.Hard) {
				message = string.Format ("{0}に挑戦するには、レビューにご協力いただくか、{1}を{2}ステージクリアする必要があります。{3}", modeName, preModeName, 100, "\n今後も無料でアプリを提供できるよう、☆5評価をしていただけると幸いです。");
			} else {
				// For example, VeryHard produces a message naming GameModeNames[2] that requires
				// 100 stages of GameModeNames[1].
				message = string.Format ("{0}に挑戦するには、{1}を{2}ステージクリアする必要があります。", modeName, preModeName, 100);
				lockedDialog.HideReviewButton ();
			}
			lockedDialog.SetMessage (message);
			lockedDialog.Show ();
		}
	}
}
