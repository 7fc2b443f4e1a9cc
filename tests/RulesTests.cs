/*
 * Calls the managers directly after boot to check stage states and saving, mode unlocking, block
 * layout, stage data, background areas, ranking callbacks and sound.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using NekoKaidan;
using UnityEngine;
using Xunit;

namespace Tests
{
	public class RulesTests
	{
		[Fact]
		public void InitStageOpensTheFirstThreeStagesAndNeverDowngrades()
		{
			// Hard's saved states are 0, 2 and then 198 zeros, 200 entries in all.
			Play.From(() => PlayerPrefsX.SetIntArray(PlayerPrefsConstants.Stage + Mode.Hard, new[] { 0, 2 }.Concat(new int[198]).ToArray()));
			var stages = StageManager.Instance;
			stages.InitStage(Mode.Hard);
			var opened = new[] { StageState.Opened, StageState.Cleared, StageState.Opened, StageState.Closed };
			// Stage numbers are 1-based. InitStage opens stages 1 and 3, keeps stage 2 Cleared and
			// leaves stage 4 Closed.
			Assert.Equal(opened, new[] { 1, 2, 3, 4 }.Select(stages.GetStageState));
			// Opening a cleared stage keeps it Cleared, and stage 201, past the 200 stored, raises
			// no exception.
			stages.OpenStage(2);
			stages.OpenStage(201);
			Assert.Equal(StageState.Cleared, stages.GetStageState(2));
			stages.SetCleared(3);
			// GetClearedNum counts saved data, so SetCleared shows only after PutStates: first 1,
			// then 2.
			Assert.Equal(1, stages.GetClearedNum(Mode.Hard));
			stages.PutStates(Mode.Hard);
			Assert.Equal(2, stages.GetClearedNum(Mode.Hard));
		}

		[Fact]
		public void TheNextModeUnlocksAtHundredClearsWhileItIsLocked()
		{
			Play.From(() => Play.Cleared(Mode.Normal, 99));
			var stages = StageManager.Instance;
			// 99 clears do not unlock and 100 do. Once Hard is open the check is false again, and
			// UltraHard has no next mode, so even 200 clears give false.
			Assert.False(stages.ShouldUnlockNextMode(Mode.Normal));
			Play.Cleared(Mode.Normal, 100);
			Assert.True(stages.ShouldUnlockNextMode(Mode.Normal));
			GameManager.Instance.OpenMode(Mode.Hard);
			Assert.False(stages.ShouldUnlockNextMode(Mode.Normal));
			Play.Cleared(Mode.UltraHard, 200);
			Assert.False(stages.ShouldUnlockNextMode(Mode.UltraHard));
		}

		[Fact]
		public void BlockKindsGoFireOverBlindOverFrontOverGoalAndTheStairsTurnAfterEachRun()
		{
			Play.From(Play.NormalStage(1), "tap Start", "tap Normal");
			var creator = UnityEngine.Object.FindObjectOfType<BlockCreator>();
			int before = creator.transform.childCount;
			// Block 0 is in fire, blind and front and becomes Fire; block 1 is Blind; blocks 2 and
			// 3 are Front, so front beats goal on the last block. The second stage has no specials
			// and gives Normal, then Goal.
			creator.Setup(new Stage { blocks = new[] { 2, 2 }, fire = new[] { 0 }, blind = new[] { 0, 1 }, front = new[] { 0, 1, 2, 3 } }, 0);
			creator.Setup(new Stage { blocks = new[] { 1, 1 } }, 0);
			var made = Enumerable.Range(before, 6).Select(creator.GetBlock).ToList();
			var kinds = new[] { BlockType.Fire, BlockType.Blind, BlockType.Front, BlockType.Front, BlockType.Normal, BlockType.Goal };
			Assert.Equal(kinds, made.Select(b => b.type));
			// Each block moves 0.64 on x, with the first run going left and every new run
			// reversing. The second Setup starts again from the origin.
			var xs = new[] { -0.64f, -1.28f, -0.64f, 0f, -0.64f, 0f };
			Assert.Equal(xs, made.Select(b => (float)Math.Round(b.transform.position.x, 2)));
		}

		[Fact]
		public void EveryStageLoadsAndBuilds()
		{
			Play.From(Play.NormalStage(1), "tap Start", "tap Normal");
			var creator = UnityEngine.Object.FindObjectOfType<BlockCreator>();
			var stages = new[] { Mode.Normal, Mode.Hard, Mode.VeryHard, Mode.UltraHard }
				.SelectMany(mode => Enumerable.Range(1, 200).Select(no => StageLoader.load(mode, no)))
				.Concat(new[] { StageLoader.load(Mode.Tutorial, 1) });
			foreach (var stage in stages) {
				Assert.All(stage.blocks, run => Assert.True(run >= 1));
				int total = stage.blocks.Sum();
				// Special indices must lie between 0 and total − 2, so the last block is never
				// marked.
				Assert.All(new[] { stage.fire, stage.blind, stage.front }.Where(s => s != null).SelectMany(s => s), i => Assert.InRange(i, 0, total - 2));
				creator.Setup(stage, 0);
				Assert.Equal(total, creator.totalBlock);
				// spawnCounter is compared only up to 20: a 12-block stage must spawn all 12, and
				// a longer one at least 20.
				Assert.Equal(Math.Min(total, 20), Math.Min(creator.spawnCounter, 20));
			}
		}

		[Fact]
		public void AreaNumbersFollowTheBackgroundBands()
		{
			// Interval 20 steps a background, sky at 100 steps, space at 140.
			Play.From(Play.NormalStage(1), "tap Start", "tap Normal");
			var backgrounds = UnityEngine.Object.FindObjectOfType<BackgroundController>();
			var steps = new[] { 0, 19, 20, 40, 79, 80, 99, 100, 119, 120, 139, 140 };
			// Steps 0 to 20 read area 1 and step 40 reads 2. From 80 on, each multiple of 20
			// starts the next number, so 99 is 4, 100 is 5 and 140 is 7.
			Assert.Equal(new[] { 1, 1, 1, 2, 3, 4, 4, 5, 5, 6, 6, 7 }, steps.Select(backgrounds.GetAreaNo));
		}

		[Fact]
		public void TheRankingAnswerSucceedsOnlyWithTheUid()
		{
			Play.Start();
			var ranking = RankingManager.Instance;
			var results = new List<bool>();
			ranking.LobiGetRanking(results.Add);
			ranking.gameObject.SendMessage("LobiGetRankingCallback", "{\"status_code\":\"0\",\"result\":{}}");
			ranking.gameObject.SendMessage("LobiGetRankingCallback", "{\"status_code\":\"1\"}");
			ranking.gameObject.SendMessage("LobiGetRankingCallback", "{\"status_code\":\"0\",\"result\":{\"self_order\":{\"uid\":\"u2\"}}}");
			Assert.Equal(new[] { true, false, false, true }, results);
			ranking.gameObject.SendMessage("LobiSignupCallback", "{\"status_code\":\"1\"}");
			// A failed signup answer leaves in place the uid stored from the successful ranking
			// answer.
			Assert.Equal("u2", PlayerPrefsManager.Instance.GetLobiUID());
		}

		[Fact]
		public void SoundIgnoresUnknownNamesAndLeavesTheClipPlaying()
		{
			Play.Start();
			var sound = SoundManager.Instance;
			// Asking again for the clip already playing prints nothing, and unknown names neither
			// print nor stop it. Only after StopBGM does the same request print again.
			Assert.Equal("", Play.Capture(() => {
				sound.PlayBGM("bgm_others");
				sound.PlayBGM("none");
				sound.PlaySE("none");
			}));
			sound.StopBGM();
			Assert.Contains("audio: bgm_others", Play.Capture(() => sound.PlayBGM("bgm_others")));
		}
	}
}
