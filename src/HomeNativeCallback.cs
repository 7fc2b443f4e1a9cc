/*
 * Receives the native quit confirmation and closes the application; its empty OnLevelWasLoaded
 * does nothing.
 */
using UnityEngine;
using Belravio;

namespace NekoKaidan
{
	public class HomeNativeCallback : MonoBehaviour
	{
		// Called by android native
		public void OnSelectQuitApp() {
			Application.Quit ();
		}

		void OnLevelWasLoaded (int level) {
		}

	}
}
