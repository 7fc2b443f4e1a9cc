/*
 * Forwards the game's button presses to GameController, adding sound effects, and refreshes the
 * step display every frame. The home button plays an interstitial through AdManager, blacks out
 * the screen while it runs, and loads the top scene when it ends.
 */
using Belravio;
using NekoKaidan;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace NekoKaidan
{
	public class GameGUIController : MonoBehaviour
	{

		public GameController gameController;
		public StatusBar statusBar;
		public Text stageText;
		public GameObject pauseMenu;
		public GameObject blackPanel;
		
		private void Awake()
		{
			NativePlugin.SendAnalyticsScreen("ゲーム");
		}
		
		private void Start()
		{
			setupStageText();	// Stage番号
		}
		
		private void Update()
		{
			updateStepText();	// Step数
		}

		private void updateStepText()
		{
			// The total comes from the stage's block count, the current value from the
			// controller's stepCount.
			statusBar.UpdateSteps (gameController.GetStageSteps(), gameController.stepCount);
		}
		
		private void setupStageText()
		{
			stageText.text = string.Format("{0}", GameManager.Instance.stageNo);
		}
		
		/// <summary>
		/// Button:Climb
		/// プレイヤーが上るメソッド
		/// </summary>
		public void OnClickClimbButton()
		{
			gameController.OnClickClimbButton();
		}
		
		public void OnClickTurnButton()
		{
			gameController.OnClickTurnButton();
		}

		public void OnClickPauseButton()
		{
			// The controller's pause both pauses and resumes, so this sound plays in either case.
			gameController.OnClickPauseButton();
			
			// SE
			SoundManager.Instance.PlaySE(SoundManager.SEType.Pause);
		}

		public void OnClickHomeButton()
		{
			SoundManager.Instance.PlaySE(SoundManager.SEType.SelectButton);
			// The first callback runs as the ad starts, the second when it ends, with its result
			// and a skipped flag.
			AdManager.Instance.ShowInterstitialTop(adConfig =>
			{
				// 広告再生中
				blackPanel.SetActive(true);
				SoundManager.Instance.StopBGM();
				GameManager.Instance.HideBannerAd();
			}, (adConfig, result, isSkipped) =>
			{
				// 広告再生終了時
				SceneManager.LoadScene(SceneNames.Top);
				GameManager.Instance.ShowBannerAd();
			});
		}
		
		public void OnClickResumeButton()
		{
			gameController.OnClickResumeButton();
			
			// SE
			SoundManager.Instance.PlaySE(SoundManager.SEType.SelectButton);
		}

		public void SetPauseMenuActive(bool active)
		{
			pauseMenu.SetActive(active);
		}
		
		public void ShowGameResult()
		{
			// Adds the scene at build index 4 on top of the game scene without unloading it.
			SceneManager.LoadScene(4, LoadSceneMode.Additive);
		}
	}
}
