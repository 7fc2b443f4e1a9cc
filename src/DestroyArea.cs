/*
 * Tracks the camera's height while keeping its own x and z, and destroys any object that enters
 * its trigger.
 */
using UnityEngine;

namespace NekoKaidan
{
	public class DestroyArea : MonoBehaviour
	{
		public Camera targetCamera;
		public GameController gameController;

		void Update()
		{
			var pos = transform.position;
			pos.y = targetCamera.transform.position.y;
			transform.position = pos;
		}

		private void OnTriggerEnter2D(Collider2D other)
		{
			Destroy(other.gameObject);
		}
	}
}
