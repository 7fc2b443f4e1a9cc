using UnityEngine;

namespace NekoKaidan
{
	public class GameNativeCallback : MonoBehaviour
	{
		public GameGUIController guiController;
	
		/// <summary>
		/// This is a callback for the ranking request, presumably invoked by name from native code.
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
