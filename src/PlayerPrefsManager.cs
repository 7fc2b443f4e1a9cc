/*
 * Keeps the game's saved flags and values in PlayerPrefs, either directly or through PlayerPrefsX
 * for booleans, and exposes them through a singleton. Each value has its own fixed key and
 * persists across launches, so changing a key string leaves data saved under the old key unread.
 * PlayerPrefsConstants holds further key names, and its Stage value is a prefix that StageManager
 * joins with a mode name.
 */
using UnityEngine;
using Belravio;

namespace NekoKaidan
{
    public class PlayerPrefsManager : Singleton<PlayerPrefsManager>
    {
#region チュートリアル
        private const string KeyTutorial = "shown_tutorial";

        public void SetShownTutorial()
        {
            PlayerPrefsX.SetBool(KeyTutorial, true);
        }

        public bool IsShownTutorial()
        {
            return PlayerPrefsX.GetBool(KeyTutorial);
        }
#endregion

        #region ランキング
        private const string KeyLobiUID = "lobi_uid";
        private string lobiUID;

        public void SetLobiUID(string uid)
        {
            PlayerPrefs.SetString(KeyLobiUID, uid);
        }

        public string GetLobiUID()
        {
            // PlayerPrefs.GetString returns an empty string when no uid has been saved yet.
            return PlayerPrefs.GetString(KeyLobiUID);
        }
        #endregion
		private const string KeyClearedStageNum = "cleared_stage_num";

		public int GetClearedStageNum()
		{
			// Returns 0 until a count has been stored.
			return PlayerPrefs.GetInt (KeyClearedStageNum, 0);
		}

		public void SetClearedStageNum(int num)
		{
			PlayerPrefs.SetInt (KeyClearedStageNum, num);
		}


		private const string KeyReviewed = "reviewed";




		public void SetReviewed (bool reviewed)
		{
			PlayerPrefsX.SetBool (KeyReviewed, reviewed);
		}

		public bool DidReview ()
		{
			return PlayerPrefsX.GetBool (KeyReviewed);
		}

        private const string KeySoundVolume = "sound_volume";

        public void SetSoundVolume(bool isOn)
        {
            PlayerPrefsX.SetBool(KeySoundVolume, isOn);
        }

        public bool GetSoundVolume()
        {
            return PlayerPrefsX.GetBool(KeySoundVolume);
        }

        private const string KeyAlreadyLaunched = "already_launched";

        /// <summary>
        /// The defaults are applied only once. Sound is turned on, then the launched flag is set,
        /// so later calls leave the player's sound choice alone.
        /// </summary>
        public void SetupFirstTimeLaunch()
        {
            if (false == PlayerPrefsManager.Instance.IsAlreadyLaunched()) {
                PlayerPrefsManager.Instance.SetSoundVolume(true);
                PlayerPrefsManager.Instance.SetAlreadyLaunched();
            }
        }

        public void SetAlreadyLaunched()
        {
            PlayerPrefsX.SetBool(KeyAlreadyLaunched, true);
        }

        public bool IsAlreadyLaunched()
        {
            return PlayerPrefsX.GetBool(KeyAlreadyLaunched);
        }
    }

    public class PlayerPrefsConstants
    {
        public const string RemoveAds = "remove_ads";
        public const string GameMode = "game_mode";
        public const string Stage = "stage_";
    }
}
