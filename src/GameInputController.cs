/*
 * Maps the Escape key, which is the Android back button, to the in-game pause button handler.
 */
using UnityEngine;

namespace NekoKaidan
{
	public class GameInputController : MonoBehaviour
	{
		/// <summary>
		/// Assigned in the Inspector; it is required, or the Escape press fails.
		/// </summary>
		public GameGUIController GUIController;

		void Update () {
			// when press back button
			if (Input.GetKeyDown(KeyCode.Escape)) {
				GUIController.OnClickPauseButton();
        	}
		}
	}
}
