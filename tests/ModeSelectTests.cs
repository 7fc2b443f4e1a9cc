/*
 * Drives the mode-select screen with text commands on a freshly booted engine. Each test checks
 * lock state, scene loads, dialogs and ads from the printed output and the scene objects. Lock
 * state is read both from GameManager and from each button's sprite name.
 */
using NekoKaidan;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
	public class ModeSelectTests
	{
		/// <summary>
		/// Lock state shows on screen only as the name of the sprite on the button's Image.
		/// </summary>
		static string Sprite(string button) { return Play.Find<Image>(button).sprite.name; }

		[Fact]
		public void EnteringUnlocksTheModeAfterHundredClearsOfTheOneBefore()
		{
			// The first 100 Normal stages are saved as cleared before Home loads. Hard opens,
			// while VeryHard stays locked because Hard has no clears.
			Play.From(() => Play.Cleared(Mode.Normal, 100), "tap Start");
			Assert.False(GameManager.Instance.IsLockedMode(Mode.Hard));
			Assert.True(GameManager.Instance.IsLockedMode(Mode.VeryHard));
			Assert.Equal("button_opened", Sprite("Hard"));
			Assert.Equal("button_locked", Sprite("VeryHard"));
		}

		[Fact]
		public void AnOpenModeStartsTheTutorialFirstThenItsFirstStageNotCleared()
		{
			// With no saved data, the first tap on Normal loads the Game scene in Tutorial mode
			// and records the tutorial as shown.
			Assert.Contains("scene: Game", Play.Start("tap Start", "tap Normal"));
			Assert.Equal(Mode.Tutorial, GameManager.Instance.mode);
			Assert.NotNull(GameObject.Find("TutorialPanel"));
			Assert.True(PlayerPrefsManager.Instance.IsShownTutorial());

			// Stages 1 and 2 are cleared and the tutorial is marked shown, so the button starts
			// stage 3, the first stage not cleared.
			Play.From(Play.NormalStage(3), "tap Start", "tap Normal");
			Assert.Equal(Mode.Normal, GameManager.Instance.mode);
			Assert.Equal(3, GameManager.Instance.stageNo);
			Assert.Equal("3", Play.Find<Text>("StageText").text);
			Assert.Null(GameObject.Find("TutorialPanel"));
		}

		[Fact]
		public void ALockedModeShowsTheLockedDialogAndCancelClosesIt()
		{
			Assert.DoesNotContain("scene: Game", Play.Start("tap Start", "tap Hard"));
			Assert.Equal("ロックされています", Play.Find<Text>("Title").text);
			Assert.Equal("ハードに挑戦するには、ノーマルを100ステージクリアする必要があります。", Play.Find<Text>("Message").text);
			Assert.Null(GameObject.Find("Review"));
			Play.More("tap Cancel");
			Assert.Null(GameObject.Find("LockedDialog"));
		}

		[Theory]
		[InlineData("tap Back")]
		[InlineData("key escape")]
		public void BackShowsTheInterstitialAndReturnsHome(string command)
		{
			Play.Start("tap Start");
			var manager = GameManager.Instance;
			var output = Play.More(command);
			Assert.Contains("ad: interstitial", output);
			// The ad must print before the Home scene loads. The GameManager captured before the
			// command must still be the instance afterwards.
			Assert.True(output.IndexOf("ad: interstitial") < output.IndexOf("scene: Home"));
			Assert.Same(manager, GameManager.Instance);
		}

		[Fact]
		public void TheCompletedAppPageOpensAllModes()
		{
			Play.Start("tap Start", "native ModeSelectNativeCallback OnCompleteShowAppPage");
			Assert.False(GameManager.Instance.IsLockedMode(Mode.UltraHard));
			foreach (var mode in new[] { "Hard", "VeryHard", "UltraHard" }) {
				Assert.Equal("button_opened", Sprite(mode));
			}
		}

		[Fact]
		public void ResumeRefreshesTheHardButton()
		{
			Play.Start("tap Start");
			// OpenMode alone does not redraw the buttons. Hard keeps its locked sprite through
			// pause and changes only on resume, while VeryHard's button stays locked though it was
			// opened too.
			GameManager.Instance.OpenMode(Mode.Hard);
			GameManager.Instance.OpenMode(Mode.VeryHard);
			Play.More("pause");
			Assert.Equal("button_locked", Sprite("Hard"));
			Play.More("resume");
			Assert.Equal("button_opened", Sprite("Hard"));
			Assert.Equal("button_locked", Sprite("VeryHard"));
		}
	}
}
