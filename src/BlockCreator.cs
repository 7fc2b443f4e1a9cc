/*
 * Builds the staircase of blocks from stage data. Setup totals the stage's row lengths, then
 * creates whole rows until at least min(20, total) blocks exist. Each row climbs diagonally one
 * block width and height per block, and the direction flips after every row. OnCreateBlock adds
 * another row whenever fewer than 20 blocks remain ahead of the player's step count. spawnCounter,
 * the zero-based index of the next block, is checked against the stage's fire, blind and front
 * index lists to pick each block's kind; the final index becomes the goal.
 */
using UnityEngine;
using Belravio;

namespace NekoKaidan
{
	/// <summary>
	/// ブロックの生成
	/// </summary>
	public class BlockCreator : MonoBehaviour
	{
		/// <summary>初期の進行方向</summary>
		private const int DefaultDirection = -1;

		/// <summary>生成されるブロックの進行方向</summary>
		private int direction = DefaultDirection;

		/// <summary>ブロック落下待ち時間(計算用) min</summary>
		private float fallWaitTimeMin;
		/// <summary>ブロック落下待ち時間(計算用) max</summary>
		private float fallWaitTimeMax;

		/// <summary>生成通常ブロックprefab</summary>
		public Block blockNormal;
		/// <summary>炎ブロックprefab</summary>
		public BlockFire blockFire;
		/// <summary>目隠しブロックprefab</summary>
		public Block blockBlind;
		/// <summary>ゴールブロックprefab</summary>
		public Block blockGoal;
		public int totalBlock {get;private set;}
		public int spawnCounter {get;private set;}

		/// <summary>生成開始位置</summary>
		public Vector3 startPosition;
		/// <summary>ブロックのサイズ</summary>
		private Vector3 blockSize;

		/// <summary>ブロック落下待ち時間(下限)</summary>
		public float[] minFallTime;
		/// <summary>ブロック落下待ち時間(上限)</summary>
		public float[] maxFallTime;
		/// <summary>ブロック画像</summary>
		public Sprite[] blockSprites;

		/// <summary>生成地点</summary>
		private Vector3 spawnPosition ;

		/// <summary>実行中Stage</summary>
		private Stage stage;
		/// <summary>Stageデータの指しているブロック列</summary>
		private int blockDataIndex;

		/// <summary>ブロック画像の種類</summary>
		private int blockType;

		void Awake()
		{
			// The normal prefab's size sets the spacing for every kind of block.
			var spriteRenderer = blockNormal.GetComponent <SpriteRenderer> ();
			blockSize = spriteRenderer.bounds.size;
			// The game mode selects which entry of the min and max fall time arrays applies.
			var modeIndex = (int)GameManager.Instance.mode;
			this.fallWaitTimeMin	= minFallTime [modeIndex];
			this.fallWaitTimeMax	= maxFallTime [modeIndex];

			spawnCounter = 0;
		}

		private float GetFallTime()
		{
			// This is the float Random.Range, so either bound can be returned.
			return Random.Range (this.fallWaitTimeMin, this.fallWaitTimeMax);
		}

		/// <summary>足場ブロックの生成座標を移動</summary>
		private void UpdateSpawnPosition()
		{
			spawnPosition.x += blockSize.x * direction;
			spawnPosition.y += blockSize.y;
		}

		private void TurnDirection()
		{
			direction *= -1;
		}

		/// <summary>Setup</summary>
		public void Setup(Stage stage, int type)
		{
			this.stage = stage;
			this.blockType = type;
			// The first row always goes left (-1).
			this.direction = DefaultDirection;

			spawnPosition = startPosition;

			this.blockDataIndex = 0;

			spawnCounter = 0;

			SetupTotalBlockNum ();
			
			SetupFirstBlocks();
		}

		private void SetupTotalBlockNum()
		{
			totalBlock = 0;
			// E.g. rows {3, 2} give totalBlock 5.
			foreach (var stageBlockCount in stage.blocks) {
				totalBlock += stageBlockCount;
			}
		}

		/// <summary>初回のブロック作成</summary>
		private void SetupFirstBlocks()
		{
			var createNum = Mathf.Min (20, totalBlock);
			// Rows are created whole, so spawnCounter can pass 20 by part of a row; with rows of 8
			// it stops at 24.
			while (spawnCounter < createNum) {
				CreateBlocks();
			}
			Log.D("SetupFirstBlocks: spawnCounter=" + spawnCounter);
		}

		/// <summary>Stageデータ通りにブロックを作成する</summary>
		private void CreateBlocks()
		{
			// Past the last row nothing more is created.
			if (this.blockDataIndex >= stage.blocks.Length)
				return;
			
			// E.g. a row of 3 going left places each block one width left and one height up from
			// the previous one.
			for (var i = 0; i < stage.blocks[this.blockDataIndex]; i++)
			{
				UpdateSpawnPosition();
				Spawn();
			}
			TurnDirection();
			this.blockDataIndex++;
		}
		
		///<summary>ブロックを1つ生成する</summary>
		private void Spawn()
		{
			Log.D("Spawn block");

			switch (GetSpawnBlockType()) 
			{
			case BlockType.Fire: CreateFireBlock(); break;
			case BlockType.Blind: CreateBlindBlock(); break;
			case BlockType.Front: CreateObstacleBlock(); break;
			case BlockType.Goal: CreateGoalBlock(); break;
			default: CreateNormalBlock(); break;
			}

			this.spawnCounter ++;
		}

		/// <summary>生成するブロックの種類を取得</summary>
		private BlockType GetSpawnBlockType()
		{
			// Order sets priority: an index in several lists becomes fire first, then blind, then
			// front. The last index becomes the goal only if no list claims it.
			if(ContainsTargetIndex(spawnCounter, stage.fire)) return BlockType.Fire;
			if(ContainsTargetIndex(spawnCounter, stage.blind)) return BlockType.Blind;
			if(ContainsTargetIndex(spawnCounter, stage.front)) return BlockType.Front;
			if(spawnCounter == totalBlock - 1) return BlockType.Goal;

			return BlockType.Normal;
		}

		/// <summary>通常ブロックを生成</summary>
		private Block CreateNormalBlock()
		{
			var instance 			= Instantiate (blockNormal, spawnPosition, Quaternion.identity) as Block;
			instance.transform.parent 	= this.transform;
			instance.Setup (GetFallTime(), BlockType.Normal);
		
			// Every kind except blind takes its sprite from blockSprites by the chosen visual
			// type; blind keeps its prefab's sprite.
			instance.GetComponent<SpriteRenderer> ().sprite = blockSprites [blockType];

			return instance;
		}

		/// <summary>火属性を持ったブロックを生成</summary>
		private BlockFire CreateFireBlock()
		{
			var instance 			= Instantiate (blockFire, spawnPosition, Quaternion.identity) as BlockFire;
			instance.transform.parent 	= this.transform;
			instance.Setup (GetFallTime(), BlockType.Fire);
			
			instance.GetComponent<SpriteRenderer> ().sprite = blockSprites [blockType];

			return instance;
		}

		/// <summary>目隠しを発動するブロックを生成</summary>
		private Block CreateBlindBlock()
		{
			var instance 			= Instantiate (blockBlind, spawnPosition, Quaternion.identity) as Block;
			instance.transform.parent 	= this.transform;
			instance.Setup (GetFallTime(), BlockType.Blind);
			return instance;
		}

		/// <summary>足場前障害物ブロックを生成</summary>
		private Block CreateObstacleBlock()
		{
			// Front blocks reuse the normal prefab; only their type differs.
			var instance 			= Instantiate (blockNormal, spawnPosition, Quaternion.identity) as Block;
			instance.transform.parent 	= this.transform;
			instance.Setup (GetFallTime(), BlockType.Front);
			
			instance.GetComponent<SpriteRenderer> ().sprite = blockSprites [blockType];

			return instance;
		}

		/// <summary>ゴールブロックを生成</summary>
		private Block CreateGoalBlock()
		{
			var instance 			= Instantiate (blockGoal, spawnPosition, Quaternion.identity) as Block;
			instance.transform.parent 	= this.transform;
			instance.Setup (GetFallTime(), BlockType.Goal);
			
			instance.GetComponent<SpriteRenderer> ().sprite = blockSprites [blockType];
			return instance;
		}

		/// <summary>データに指定があるか</summary>
		private bool ContainsTargetIndex(int dataIndex, int[] targetData)
		{
			// A missing list means no block of that kind.
			if (targetData == null)
				return false;

			foreach (var targetIndex in targetData) 
			{
				if(targetIndex == dataIndex ) return true;
			}
			return false;
		}

		public void OnCreateBlock(int stepCount)
		{
			// Counts blocks ahead of the player. spawnCounter 25 at step 6 leaves 19, so a row is
			// added; at step 5 it leaves 20 and nothing is added.
			if (spawnCounter - stepCount < 20) {
				Log.D("CreateBlock");
				CreateBlocks();
			}
		}

		public Block GetBlock(int blockIndex)
		{
			// Looks up by position among this object's children, where blocks were parented in
			// spawn order.
			return transform.GetChild(blockIndex).gameObject.GetComponent<Block>();
		}
	}
}
