/*
 * Holds the chosen mode and stage number for the game scene and passes game-wide actions to other
 * managers. Mode locks are PlayerPrefsX bools keyed by the GameMode prefix plus the mode's name,
 * stage progress goes to StageManager, the running cleared count to RankingManager, and banners to
 * AdManager. Setup runs once, from the first instance's Awake. SelectMode sets mode and stageNo
 * before it requests the Game scene, so later scenes can read them.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Belravio;

namespace NekoKaidan
{
	public class GameManager : Singleton<GameManager>
	{
		public Mode mode;
		public int stageNo;
		public bool isStageCleared;
		public bool isShownTopScreen;

		protected override void Setup ()
		{
			PlayerPrefsManager.Instance.SetupFirstTimeLaunch ();
		}

		/// <summary>
		/// Normal is always open; another mode is locked until OpenMode has saved it.
		/// </summary>
		public bool IsLockedMode (Mode mode)
		{
			if (mode == Mode.Normal) {
				return false;
			}
			return false == PlayerPrefsX.GetBool (PlayerPrefsConstants.GameMode + mode);
		}

		public void OpenMode (Mode mode)
		{
			PlayerPrefsX.SetBool (PlayerPrefsConstants.GameMode + mode, true);
		}

		/// <summary>
		/// Plays the tutorial first while it has not been shown, then the first stage not cleared.
		/// </summary>
		public void SelectMode (Mode mode)
		{
			this.mode = PlayerPrefsManager.Instance.IsShownTutorial () ? mode : Mode.Tutorial;
			StageManager.Instance.InitStage (this.mode);
			stageNo = 1;
			// Skips cleared stages from 1: if stages 1 and 2 are Cleared and 3 is not, stageNo
			// ends at 3. The loop never goes past 200, even when 200 is cleared.
			while (stageNo < 200 && StageManager.Instance.GetStageState (stageNo) == StageState.Cleared) {
				stageNo++;
			}
			SceneManager.LoadScene (SceneNames.Game);
		}

		public void ClearStage ()
		{
			StageManager.Instance.SetCleared (stageNo);
			StageManager.Instance.OpenStage (stageNo + 1);
			StageManager.Instance.PutStates (mode);

			int clearedNum = PlayerPrefsManager.Instance.GetClearedStageNum () + 1;
			PlayerPrefsManager.Instance.SetClearedStageNum (clearedNum);
			RankingManager.Instance.Send (clearedNum);
		}

		public void SetSound (bool isOn)
		{
			PlayerPrefsManager.Instance.SetSoundVolume (isOn);
			AudioListener.volume = isOn ? 1 : 0;
		}

		public void ShowBannerAd ()
		{
			AdManager.Instance.ShowBanner ();
		}

		public void HideBannerAd ()
		{
			AdManager.Instance.HideBanner ();
		}
	}
}
