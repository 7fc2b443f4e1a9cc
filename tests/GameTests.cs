/*
 * Runs whole normal-mode stages and checks the scene objects, the saved progress and the lines the
 * run printed. Each test starts through Normal, which has Start and Normal tapped ahead of its own
 * commands. Play.More then goes on with the same run, so a test can act, assert, and act again.
 * Objects are read back through Only and Play.Find once the commands have run.
 */
using System.Linq;
using NekoKaidan;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
	public class GameTests
	{
		/// <summary>
		/// FindObjectOfType gives a single match, so these tests read each type this way as if the
		/// scene held only one.
		/// </summary>
		static T Only<T>() where T : Object { return Object.FindObjectOfType<T>(); }

		/// <summary>
		/// The test's commands follow "tap Start" and "tap Normal", so they run inside the game
		/// scene of the stage given.
		/// </summary>
		static string Normal(int stageNo, params string[] commands)
		{
			return Play.From(Play.NormalStage(stageNo), new[] { "tap Start", "tap Normal" }.Concat(commands).ToArray());
		}

		[Fact]
		public void TheStageStartsFromItsData()
		{
			// Normal stage 2: runs of 2 and 3, a blind block at index 2.
			Play.From(Play.NormalStage(2), "tap Start");
			// Emptying the UID first is what lets the check after the tap show that entering the
			// game stores a new one.
			PlayerPrefsManager.Instance.SetLobiUID("");
			var output = Play.More("tap Normal");
			Assert.NotEqual("", PlayerPrefsManager.Instance.GetLobiUID());
			var creator = Only<BlockCreator>();
			Assert.Equal(5, creator.totalBlock);
			// The blind block sits at index 2, as in the stage data, and the last index, 4 = 2 + 3
			// - 1, is the goal.
			var types = new[] { BlockType.Normal, BlockType.Normal, BlockType.Blind, BlockType.Normal, BlockType.Goal };
			Assert.Equal(types, Enumerable.Range(0, 5).Select(i => creator.GetBlock(i).type));
			Assert.Equal(2, Only<BackgroundController>().transform.childCount);
			Assert.Equal(4, Only<Road>().transform.childCount);
			// Matches takes a regular expression, so [12] accepts either bgm_game1 or bgm_game2,
			// whichever the game picks.
			Assert.Matches("audio: bgm_game[12]", output);
			Assert.Equal("2", Play.Find<Text>("StageText").text);
			Assert.Null(GameObject.Find("TutorialPanel"));
		}

		[Fact]
		public void ClimbAndTurnStepUpTheStairsAndTheViewFollows()
		{
			// Normal stage 200: runs 2,2,1,2,5,3,1,4,2,1, 23 blocks; whole runs up to 20 blocks are made at the start.
			Normal(200);
			var creator = Only<BlockCreator>();
			// 2+2+1+2+5+3+1+4 = 20, so the first eight runs are built, and the ninth, a run of 2,
			// would pass 20.
			Assert.Equal(20, creator.spawnCounter);
			var camera = GameObject.Find("Main Camera").transform.position;

			Play.More("tap Climb", "tap Climb", "tap Turn");
			Assert.Equal(3, Only<GameController>().stepCount);
			var player = Only<Player>().transform.position;
			Assert.Equal(-0.64f, player.x, 3);
			Assert.Equal(-0.32f, player.y, 3);
			// After three steps, the ninth run of 2 has been added: 20 + 2 = 22.
			Assert.Equal(22, creator.spawnCounter);
			Assert.Equal(3, Only<BackgroundController>().transform.childCount);
			Assert.True(Only<BackgroundController>().transform.position.y > 0);
			Assert.True((GameObject.Find("Main Camera").transform.position - player).magnitude < (camera - player).magnitude);
			Assert.NotNull(GameObject.Find("FastEffect"));
			Play.More("wait 0.1");
			// The bar's width follows the steps taken out of the stage's 23 blocks: 3 × 400 / 23 ≈
			// 52.174, checked to three decimals.
			Assert.Equal(3 * 400f / 23, ((RectTransform)GameObject.Find("Bar").transform).sizeDelta.x, 3);
		}

		[Theory]
		[InlineData(1, "tap Turn", "wait 1")]
		[InlineData(1, "tap Climb", "wait 4")]
		[InlineData(4, "tap Climb", "tap Climb", "tap Turn", "wait 1.5")]
		public void AMissAFallOrFireEndsTheGame(int stageNo, params string[] commands)
		{
			// A turn where the stairs go on; standing until the block falls; the flame of stage 4's fire block.
			var output = Normal(stageNo, commands);
			Assert.Contains("audio: se_game_death", output);
			Assert.Contains("audio: se_result_fail", output);
			Assert.Contains("scene: Result", output);
			Assert.False(GameManager.Instance.isStageCleared);
			Assert.Equal(0, Time.timeScale);
			// A failed stage adds no clear, so stage 1 leaves 0 cleared and stage 4 leaves 3.
			Assert.Equal(stageNo - 1, StageManager.Instance.GetClearedNum(Mode.Normal));
		}

		[Fact]
		public void TheGoalRecordsTheClearOpensTheNextStageAndSendsTheCount()
		{
			// Normal stage 3: runs of 2 and 3, a front block at index 3.
			var output = Normal(3, "tap Climb", "tap Climb", "tap Turn", "tap Climb", "tap Climb", "wait 1");
			Assert.Contains("audio: se_game_goal", output);
			Assert.Contains("scene: Result", output);
			Assert.True(GameManager.Instance.isStageCleared);
			var states = PlayerPrefsX.GetIntArray(PlayerPrefsConstants.Stage + Mode.Normal, 0, 200);
			// After clearing stage 3, entries 0 to 2 read 2, entry 3 (stage 4) reads 1 and entry 4
			// reads 0.
			Assert.Equal(new[] { 2, 2, 2, 1, 0 }, states.Take(5));
			Assert.Equal(1, PlayerPrefsManager.Instance.GetClearedStageNum());
			Play.More("tap Pause");
			// Pause is tapped on the Result scene, where no PauseMenu comes up.
			Assert.Null(GameObject.Find("PauseMenu"));
			Assert.Contains("lobi: ranking count_clear=1", Play.More("tap Home", "tap Rank"));
		}

		[Fact]
		public void TheBlindBlockClosesTheView()
		{
			var output = Normal(2, "tap Climb", "tap Climb", "tap Turn", "wait 0.2");
			Assert.Contains("audio: se_game_blind", output);
			Assert.True(GameObject.Find("Blind").transform.localScale.x < 2);
		}

		[Fact]
		public void TheFrontBlockSendsAnObstacleThatFadesOutPastItsEnd()
		{
			Normal(3, "tap Climb", "tap Climb", "tap Turn", "tap Climb");
			var obstacles = Only<ObstacleController>().transform;
			Assert.Equal(1, obstacles.childCount);
			var obstacle = obstacles.GetChild(0);
			Assert.Equal("cloud", obstacle.GetComponent<SpriteRenderer>().sprite.name);
			// Moving the obstacle to x = -3.5 puts it past its end, so half a second is enough for
			// it to fade and be removed.
			obstacle.position = new Vector3(-3.5f, obstacle.position.y, 0);
			Play.More("wait 0.5");
			Assert.Equal(0, obstacles.childCount);
		}

		[Fact]
		public void PauseAndResumeByButtonAndBackKey()
		{
			Normal(1, "tap Climb");
			Assert.Contains("audio: se_button_pause", Play.More("tap Pause"));
			Assert.Equal(0, Time.timeScale);
			// Five seconds is longer than the four after which stage 1 ends by a fall in
			// AMissAFallOrFireEndsTheGame, so no Result scene here shows the pause holds the game.
			Assert.DoesNotContain("scene: Result", Play.More("wait 5"));
			Play.More("tap Resume");
			Assert.Equal(1, Time.timeScale);
			Assert.Null(GameObject.Find("PauseMenu"));
			// The back key opens the pause menu when none is shown and closes it when it is.
			Play.More("key escape");
			Assert.NotNull(GameObject.Find("PauseMenu"));
			Play.More("key escape");
			Assert.Null(GameObject.Find("PauseMenu"));
		}

		[Fact]
		public void HomeLeavesTheGameThroughTheInterstitial()
		{
			Normal(1);
			var output = Play.More("tap Home");
			Assert.Contains("ad: banner off", output);
			// Comparing positions in the output checks that the interstitial line comes before the
			// Home scene line.
			Assert.True(output.IndexOf("ad: interstitial") < output.IndexOf("scene: Home"));
		}
	}
}
