/*
 * Builds a stack of block rows under this object. Setup calls MakeLineRoad lineNum times, places
 * each row on its own y level and parents it here. Each row is a new empty GameObject that holds
 * one block per entry in xPositions, all using the sprite chosen by type, and carries a
 * BoxCollider2D and a kinematic Rigidbody2D.
 */
using UnityEngine;

namespace NekoKaidan
{
	public class Road : MonoBehaviour
	{
		public GameObject block;

		public float[] xPositions;
		public float yStart;
		public float yInterval;
		public int lineNum;

		/// <summary>
		/// Rows go downward from yStart. For example, yStart 0, yInterval 1 and lineNum 3 give rows
		/// at 0, -1 and -2.
		/// </summary>
		public void Setup(int type) {
			float yPos = yStart;
			for (int i = 0; i < lineNum; i++) {
				GameObject lineRoad = MakeLineRoad (type);
				Vector3 pos = lineRoad.transform.position;
				pos.y = yPos;
				lineRoad.transform.position = pos;
				// Only y is set on the row; the row keeps its x, and its child blocks keep the x
				// values from xPositions.
				lineRoad.transform.parent = transform;
				
				yPos -= yInterval;
			}
		}

		// ノーマル、隠れ、火の３種類
		public Sprite[] blockSprites;

		GameObject MakeLineRoad (int type)
		{
			GameObject parentBlock = new GameObject ();
			// type must be a valid index into blockSprites; all blocks in a row share that one
			// sprite.
			Sprite sprite = blockSprites [type];
			foreach (float xpos in xPositions) {
				GameObject normalBlock = Instantiate (block) as GameObject;
				Vector3 pos = normalBlock.transform.position;
				pos.x = xpos;
				normalBlock.transform.position = pos;
				normalBlock.transform.parent = parentBlock.transform;

				SpriteRenderer sr = normalBlock.GetComponent<SpriteRenderer> ();
				sr.sprite = sprite;
			}
			
			//add rigidbody
			parentBlock.AddComponent<BoxCollider2D> ();
			Rigidbody2D rd = parentBlock.AddComponent<Rigidbody2D> ();
			// Kinematic, so the row does not respond to gravity or collisions but can still take
			// part in physics queries.
			rd.bodyType = RigidbodyType2D.Kinematic;
			
			return parentBlock;
		}
	}
}
