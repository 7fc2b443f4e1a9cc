/*
 * Stacks background sprites upward as the player climbs and eases the whole background toward a
 * target that Move shifts each step. Setup places the first two images. After that,
 * CreateBackground adds one image every interval steps, picks it through NextImageIndex and stacks
 * it at spawnPosition. Awake computes interval, skyPlaceNo and spacePlaceNo, which both image
 * selection and GetAreaNo use, so Awake must run before Setup.
 */
using UnityEngine;
using Belravio;

namespace NekoKaidan
{
	/// <summary>
	/// バックグラウンド画像生成と移動
	/// </summary>
	public class BackgroundController : MonoBehaviour
	{
		/// <summary>画像prefab</summary>
		public GameObject background;

		public int sky;
		public int space;
		public int maxBgType;

		private int placeNo;

		/// <summary>生成位置</summary>
		private Vector3 spawnPosition;
		/// <summary>生成開始位置</summary>
		public Vector3 startPosition;
		/// <summary>1ステップあたりの移動量</summary>
		public Vector3 stepMove;
		/// <summary>目標位置</summary>
		private Vector3 targetPosition;
		public GameObject block;

		private int interval;

		private int type;

		private int totalPlaceNum;
		private int skyPlaceNo;
		private int spacePlaceNo;

		public Road road;
		
		void Awake()
		{
			var blockBounds = block.GetComponent<SpriteRenderer>().bounds;
			var bgBounds = background.GetComponent<SpriteRenderer> ().bounds;
			// Steps covered by one background image: image height divided by the per-step climb.
			// E.g. height 10, block height 1.5 and stepMove.y 0.5 give 10 / 1.0 = 10, truncated to
			// an int.
			interval = (int)(bgBounds.size.y / (blockBounds.size.y - stepMove.y));
		
			Log.D ("interval:"+interval);
			stepMove.x = blockBounds.size.x;

			totalPlaceNum = 0;
			// Step thresholds become image counts; sky 100 with interval 10 gives 10.
			skyPlaceNo = sky / interval;
			spacePlaceNo = space / interval;
			Log.D ("sky:"+skyPlaceNo + " space:"+spacePlaceNo);
		}
		
		void Start()
		{
			targetPosition = this.transform.position;	
		}
		
		void Update()
		{
			this.transform.position = Vector3.Lerp(this.transform.position,
			                                    targetPosition,
			                                    0.25f);
		}
		
		public void CreateBackground(int stepCount)
		{
			if (stepCount % interval != 0)
				return;

			placeNo = NextImageIndex();
			
			var bounds = AddBackground(type, placeNo, spawnPosition);
			// The next image sits directly above the one just placed.
			spawnPosition.y += bounds.y;
			totalPlaceNum ++;
		}

		private int NextImageIndex()
		{
			// Images up to 4 advance one per call. Image 4 repeats until totalPlaceNum reaches
			// skyPlaceNo, 5 moves to 6 at once, 6 repeats until spacePlaceNo, and 7 then repeats
			// for good.
			if ( placeNo <= 3 || (placeNo == 4 && totalPlaceNum >= skyPlaceNo) || placeNo == 5 || (placeNo == 6 && totalPlaceNum >= spacePlaceNo) )
				return placeNo + 1;

			return placeNo;
		}
		
		public void Setup(int type)
		{
			this.type = type;
			spawnPosition = startPosition;

			var bounds = AddBackground(type, 1, spawnPosition);
			spawnPosition.y += bounds.y;

			bounds = AddBackground(type, 2, spawnPosition);
			spawnPosition.y += bounds.y;

			this.placeNo = 2;
			totalPlaceNum = 2;

			road.Setup (type);
		}
		
		/// <summary>画像生成</summary>
		private Vector3 AddBackground(int type, int place, Vector3 bgPosition)
		{
			var instance 				= GameObject.Instantiate(background,new Vector3(0,0,0),Quaternion.identity) as GameObject;
			instance.transform.parent 	= this.transform;
			instance.transform.localPosition	= bgPosition;
			
			var renderer = instance.GetComponent<SpriteRenderer>();
			var sprite = LoadSprite(type, place);
			renderer.sprite = sprite;
			return sprite.bounds.size;
		}

		private Sprite LoadSprite(int type, int place)
		{
			var path = "Background/bg" + place;
			// Only images 1 to 3 have a variant per type, e.g. place 2 with type 1 loads
			// "Background/bg2_1"; later places share one sprite.
			if (place <= 3)
				path += "_" + type;

			var sprite = Resources.Load<Sprite>(path);
			return sprite;
		}
		
		public void Move(int direction)
		{
			targetPosition.x += stepMove.x * direction;
			// Update eases toward this target a quarter of the way each frame.
			targetPosition.y += stepMove.y;
		}

		public int GetAreaNo(int stepNum)
		{
			int section = stepNum / interval;
			// With interval 10, sky 100 and space 200: step 5 gives 1, 25 gives 2, 50 gives 4, 105
			// gives 5, 150 gives 6 and 250 gives 7.
			if(section == 0) return 1;
			if(section <= 3) return section;


			if(stepNum < sky) return 4;
			if((stepNum - sky) / interval < 1) return 5;

			if(stepNum < space) return 6;
			return 7;
		}
	}
}
