using UnityEngine;
using System.Collections;

namespace NekoKaidan
{
	/// <summary>
	/// This controller spawns obstacles as its own children and removes any that leave the camera
	/// view.
	/// </summary>
	public class ObstacleController : MonoBehaviour
	{
		public Obstacle obstacle;
		public GameObject block;
		public Sprite[] area1;
		public Sprite[] area4;
		public Sprite[] area5;
		public Sprite[] area6;
		public Sprite[] area7;

		private ArrayList areaSprites;
		public CameraController cameraController;
		private Vector3 blockSize;

		void Awake ()
		{
			// The list is indexed by area number. Indices 0 through 3 all reuse the area1 sprites,
			// so areaNo must stay within 0..7.
			areaSprites = new ArrayList ();
			areaSprites.Add (area1);
			areaSprites.Add (area1);
			areaSprites.Add (area1);
			areaSprites.Add (area1);
			areaSprites.Add (area4);
			areaSprites.Add (area5);
			areaSprites.Add (area6);
			areaSprites.Add (area7);

			SpriteRenderer blockSr = block.GetComponent<SpriteRenderer> ();
			// The block's world-space size converts an obstacle's startPosition, given in block
			// units, into world offsets.
			blockSize = blockSr.bounds.size;
		}

		void Update ()
		{
			//if any obstacle is outside viewport , destroy it to release resources
			foreach (Transform child in transform) {
				if (cameraController.isOutsideViewport (child.position)) {
					Destroy (child.gameObject);
					// At most one child is destroyed per frame. Breaking out of the loop also
					// avoids iterating the transform after the destroy has been requested.
					break;
				}
			}
		}

		public void CreateObstacle (Transform targetTransform, int areaNo)
		{
			Obstacle obstacleInstance = Instantiate (obstacle, targetTransform.position, Quaternion.identity) as Obstacle;

			// make it child of this to make it moves together
			obstacleInstance.transform.parent = transform;

			// depends on the blocksize , calculate its starting position from it's offset (obstacle which starts from left means negative offset)
			Vector3 offset;
			// For example, a startPosition of (-2, 1) with a block size of (0.64, 0.32) gives an
			// offset of (-1.28, 0.32).
			offset.x = obstacleInstance.startPosition.x * blockSize.x;
			offset.y = obstacleInstance.startPosition.y * blockSize.y;
			offset.z = 0;
			obstacleInstance.transform.position += offset;

			// random change sprite
			Sprite[] sprites = (Sprite[])areaSprites [areaNo];
			// Random.Range with int arguments excludes the maximum, so any index in the array can
			// be picked. An empty array would throw here.
			int rNum = UnityEngine.Random.Range (0, sprites.Length);
			ChangeSprite (obstacleInstance, sprites [rNum]);
		}

		void ChangeSprite (Obstacle obstacle, Sprite sprite)
		{
			//change sprite
			SpriteRenderer sr = obstacle.GetComponent<SpriteRenderer> ();
			sr.sprite = sprite;
		}
	}
}
