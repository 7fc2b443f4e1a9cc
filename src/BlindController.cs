/*
 * Shows the child blind for a fixed duration. Calling StartBlind again cancels the pending stop,
 * so the duration restarts from the latest call.
 */
using UnityEngine;

namespace NekoKaidan
{
	public class BlindController : MonoBehaviour
	{
		private Blind blind;

		/// <summary>blindの時間</summary>
		public float duration;

		void Awake()
		{
			blind = this.transform.FindChild("Blind").GetComponent<Blind>();
			// Stays hidden until the first StartBlind.
			blind.gameObject.SetActive (false);
		}

		/// <summary>目隠しを開始する</summary>
		public void StartBlind()
		{
			blind.gameObject.SetActive (true);
			blind.StartBlind();
			CancelInvoke("StopBlind");
			Invoke("StopBlind", duration);
		}
	
		public void StopBlind()
		{
			blind.StopBlind();
		}
	}
}
