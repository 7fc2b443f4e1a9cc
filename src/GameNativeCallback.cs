using UnityEngine;

namespace NekoKaidan
{
	public class GameNativeCallback : MonoBehaviour
	{
		public GameGUIController guiController;

		void Start () {
			RankingManager.Instance.LobiGetRanking (LobiGetRankingCallback);
		}
	
		/// <summary>
		/// This is the callback for the ranking request made when the game scene starts.
		/// A failure is only logged.
		/// </summary>
		void LobiGetRankingCallback (bool success) {
			if (success == false) {
				ShowLobiError ();
			}
		}

		void ShowLobiError() {
			Belravio.Log.D("LobiError");
		}

		/// <summary>
		/// This empty handler still receives Unity's scene-loaded message.
		/// </summary>
		void OnLevelWasLoaded (int level) {
		}
	}
}
