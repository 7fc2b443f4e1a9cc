using UnityEngine;

namespace NekoKaidan
{
	/// <summary>
	/// The tutorial panel of the game scene.
	/// </summary>
	public class TutorialGUIController : MonoBehaviour
	{
		public GameObject tutorialPanel;

		private static TutorialGUIController current;

		void Awake ()
		{
			current = this;
		}

		public static void Show ()
		{
			current.tutorialPanel.SetActive (true);
			PlayerPrefsManager.Instance.SetShownTutorial ();
		}
	}
}
