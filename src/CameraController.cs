/*
 * Eases the camera toward a follow point set from outside, a quarter of the remaining distance per
 * frame, and tests how far left a world point lies.
 */
using UnityEngine;
using Belravio;

namespace NekoKaidan
{
	public class CameraController : MonoBehaviour
	{
		/// <summary>カメラ座標(固定)</summary>
		private Vector3 followPosition;

		private Camera camera;

		private void Start()
		{
			camera = GetComponent<Camera>();
			followPosition = transform.position;
		}
		
		private void Update()
		{
			Follow();
		}
		
		/// <summary>固定している場所に移動する</summary>
		private void Follow()
		{
			var targetPos = Vector3.Lerp (transform.position, followPosition, 0.25f);
			// Depth is pinned at -10 whatever the target's z.
			targetPos.z = -10.0f;
			transform.position = targetPos;
		}

		/// <summary>指定した座標を追従させる</summary>
		public void SetTargetPosition(Vector3 target)
		{
			followPosition = target;
		}

		public bool isOutsideViewport(Vector3 position)
		{
			var screenPosition = camera.WorldToViewportPoint (position);
			// The visible viewport x runs from 0 to 1, so this is true only a full viewport width
			// or more left of the left edge.
			return screenPosition.x <= -1;
		}
	}
}
