/*
 * Sends the Escape (Android back) key to the same path as the on-screen back button, including the
 * interstitial ad.
 */
using UnityEngine;

namespace NekoKaidan
{
	public class ModeSelectInputController : MonoBehaviour
	{
		public ModeSelectGUIController GUIController;

		void Update () {
			// when press back button
			if (Input.GetKeyDown(KeyCode.Escape)) {
				GUIController.OnClickBackButton ();
        	}
		}

	}
}
