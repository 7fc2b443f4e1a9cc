/*
 * Runs one play session. Start loads the stage for the current mode and number, picks one random
 * visual type for both blocks and background, and starts the music. Button handlers move the state
 * from Ready to Playing, and Pause toggles it while saving the previous state. A fall, a game over
 * or a clear ends in Result. Pause and both results stop time with Time.timeScale 0, which Awake
 * and resume set back to 1.
 */
using UnityEngine;
using Belravio;

namespace NekoKaidan
{
	public class GameController : MonoBehaviour
	{
		/// <summary>ゲームの状態</summary>
		public enum GameState
		{
			Ready,
			Playing,
			Pause,
			Falling,
			Result
		}

		/// <summary>ゲームの状態</summary>
		public GameState gameState{get;private set;}

		public BlockCreator blockCreator;
		public GameObject fallEffect;
		public Player player;
		public BlindController blindController;
		public ObstacleController obstacleController;
		public BackgroundController backgroundController;
		public GameGUIController guiController;
		public float fallEffectPositionY;
		private GameState oldGameState;

		private Stage currentStage;
		
		public int stepCount;

		public Block startBlock;

		public int maxBlockType;
		
		void Awake()
		{
			// A new session must undo the zero time scale left by pause or a result.
			Time.timeScale = 1.0f;
			gameState = GameState.Ready;
		}

		void Start()
		{
			stepCount = 0;
			
			currentStage = StageLoader.load (GameManager.Instance.mode, GameManager.Instance.stageNo);

			// バックグラウンド表示
			var type = Random.Range(0, maxBlockType);
			blockCreator.Setup(currentStage, type);
			backgroundController.Setup(type);

			// BGM
			SoundManager.Instance.StopBGM();
			SoundManager.Instance.PlayBGM (SoundManager.Instance.GetRandomBGM ());

			ShowTutorial ();
		}

		public void OnFallPlayer()
		{
			// 落下エフェクト表示
			ShowFallEffect();
			gameState = GameState.Falling;
			blindController.StopBlind();
			// Invoke uses scaled time, so a pause delays the game over.
			Invoke("OnGameOver", 0.5f);
		}
		
		private void ShowFallEffect()
		{
			var instPos = player.transform.position;
			instPos.y +=fallEffectPositionY;
			var instance = Instantiate (fallEffect, instPos, Quaternion.identity) as GameObject;
			// Parented to the player so the effect moves with it.
			instance.transform.parent = player.transform;
		}
		
		/// <summary>ブロックと背景を生成する</summary>
		public void OnCreateBlock()
		{
			blockCreator.OnCreateBlock(stepCount);
			// Both use stepCount: blocks are added when fewer than 20 remain ahead, background
			// every interval steps.
			backgroundController.CreateBackground(stepCount);
		}
		
		/// <summary>目隠し発動</summary>
		public void OnTouchBlindBlock()
		{
			blindController.StartBlind();
		}
		
		/// <summary>足場前障害物発動</summary>
		public void OnTouchObstacleBlock(Transform touchTransform)
		{
			var areaNo = backgroundController.GetAreaNo(stepCount);
			Log.D ("areaNo:" + areaNo + " step:" + stepCount);
			obstacleController.CreateObstacle (touchTransform, areaNo);
		}
		
		/// <summary>Climbボタン押下時</summary>
		public void OnClickClimbButton()
		{
			if(gameState == GameState.Ready)
			{
				gameState = GameState.Playing;
				var rb = startBlock.GetComponent<Rigidbody2D>();
				// The first climb also releases the start block to physics. The same press then
				// climbs at once, because the state is now Playing.
				rb.isKinematic = false; 
			}
			if(gameState == GameState.Playing)
				player.OnClickClimb();
		}

		/// <summary>Turnボタン押下時</summary>
		public void OnClickTurnButton()
		{
			if(gameState == GameState.Ready)
			{
				// Turn starts play without releasing the start block.
				gameState = GameState.Playing;
			}
			if(gameState == GameState.Playing)
				player.OnClickTurn();
		}

		public void OnClickPauseButton()
		{
			if(gameState == GameState.Result)
				return;
			
			if(gameState == GameState.Pause)
			{
				OnClickResumeButton();
				return;
			}

			Time.timeScale = 0.0f;
			// Saved so resume returns to whichever state was active, e.g. Ready, Playing or
			// Falling.
			oldGameState = gameState;
			gameState = GameState.Pause;
			guiController.SetPauseMenuActive(true);
		}
		
		/// <summary>ポーズを解除してゲームに戻る</summary>
		public void OnClickResumeButton()
		{
			guiController.SetPauseMenuActive(false);
			Time.timeScale = 1.0f;
			gameState = oldGameState;
		}

		public void OnGameOver()
		{
			this.gameState = GameState.Result;
			// Time stops before the result scene is added over the game.
			Time.timeScale = 0.0f;

			GameManager.Instance.HideBannerAd ();
			// gameoverSE
			SoundManager.Instance.PlaySE(SoundManager.SEType.GameOver);
			SoundManager.Instance.StopBGM();
			GameManager.Instance.isStageCleared = false;

			guiController.ShowGameResult();
		}

		public void OnGameClear()
		{
			this.gameState = GameState.Result;
			Time.timeScale = 0.0f;

			GameManager.Instance.ClearStage ();
			SoundManager.Instance.PlaySE (SoundManager.SEType.ClearStage);
			
			GameManager.Instance.HideBannerAd();
			SoundManager.Instance.StopBGM();
			GameManager.Instance.isStageCleared = true;
			guiController.ShowGameResult();
		}

		public int GetStageSteps()
		{
			return blockCreator.totalBlock;
		}

		private void ShowTutorial()
		{
			if (GameManager.Instance.mode == Mode.Tutorial && GameManager.Instance.stageNo == 1)
				TutorialGUIController.Show ();
		}
	}
}
