/*
 * Maps the Escape key, which is the Android back button, on the title screen to the native
 * quit-confirmation dialog.
 */
using UnityEngine;

namespace NekoKaidan
{
	public class HomeInputController : MonoBehaviour
	{
		void Update () {
			// when press back button
			if (Input.GetKeyDown(KeyCode.Escape)) {
				NativePlugin.ShowQuitDialog ();
        	}
		}
	}
}
