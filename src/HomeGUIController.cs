/*
 * Runs the title screen. On load it reports the screen to analytics, applies the stored sound
 * setting, starts the background music and shows the banner ad. Its public handlers are wired to
 * buttons. Each one plays the select sound and then starts the game flow, shares, opens the
 * ranking, toggles sound or opens the store page, and most also send a click event to analytics.
 * SetupSound keeps GameManager's sound state and the button icon in step.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using Belravio;

namespace NekoKaidan
{
	public class HomeGUIController : MonoBehaviour
	{
		public Image soundButtonIcon;
		/// <summary>
		/// Index 0 is the icon for sound off and index 1 is the icon for sound on, so at least two
		/// sprites are needed.
		/// </summary>
		public Sprite[] soundButtonSprite;

		void Awake ()
		{
			NativePlugin.SendAnalyticsScreen("トップ");
		}

		// Use this for initialization
		void Start ()
		{
		    // The stored value is treated as an on/off flag and sets both the audio state and the
		    // icon on entry.
		    SetupSound(Belravio.Singleton<PlayerPrefsManager>.Instance.GetSoundVolume());
            Belravio.Singleton<SoundManager>.Instance.PlayBGM("bgm_others");
			Belravio.Singleton<GameManager>.Instance.ShowBannerAd();
		
			if (Belravio.Singleton<GameManager>.Instance.isShownTopScreen) {
		    }
		} 

		public void OnClickStartButton ()
		{
            Belravio.Singleton<SoundManager>.Instance.PlaySE(SoundManager.SEType.SelectButton);
            SceneManager.LoadScene (SceneNames.Mode);
		    // The flag is set after LoadScene is requested; the new scene is loaded later in the
		    // frame, so the order has no effect on its loading.
		    Belravio.Singleton<GameManager>.Instance.isShownTopScreen = true;
		}

		public void OnClickShareButton ()
		{
			Belravio.Singleton<SoundManager>.Instance.PlaySE (SoundManager.SEType.SelectButton);
            NativePlugin.Share("暇つぶしに良い！(๑╹ω╹๑ )\n「無料アクションゲーム！スーパー階段ダッシュ」\r#スーパー階段ダッシュ https://link.example/app", "https://media.example/share/photo1");
		    NativePlugin.SendAnalyticsClick("トップ", "シェア");
		}

		public void OnClickRankButton ()
		{
			Belravio.Singleton<SoundManager>.Instance.PlaySE (SoundManager.SEType.SelectButton);
			Belravio.Singleton<RankingManager>.Instance.PresentRanking ();
		    NativePlugin.SendAnalyticsClick("トップ", "順位");
		}

		public void OnClickSoundButton ()
		{
		    // Reads the stored flag and negates it. For example, stored true becomes false, which
		    // mutes sound and shows sprite 0.
		    SetupSound(!Belravio.Singleton<PlayerPrefsManager>.Instance.GetSoundVolume());
			Belravio.Singleton<SoundManager>.Instance.PlaySE (SoundManager.SEType.SelectButton);
		    NativePlugin.SendAnalyticsClick("トップ", "音量");
		}

		public void OnClickAppsButton ()
		{
			Belravio.Singleton<SoundManager>.Instance.PlaySE (SoundManager.SEType.SelectButton);
            NativePlugin.OpenSuperBoysSeriesPage();
		    NativePlugin.SendAnalyticsClick("トップ", "ストア");
		}
		
		void SetupSound(bool enableSounds) {
			Belravio.Singleton<GameManager>.Instance.SetSound (enableSounds);
			UpdateSoundButtonSprite (enableSounds);
		}
		
		void UpdateSoundButtonSprite(bool enable) {
			// true maps to 1 and false maps to 0.
			int iconIndex = enable ? 1 : 0;
			soundButtonIcon.sprite = soundButtonSprite [iconIndex];
		}
	}
}
