/*
 * Boots with saved data prepared for each case, then sets the mode and stage directly and loads
 * scene 4 additively. It checks which result dialog appears, if any, and whether it offers a
 * review.
 */
using NekoKaidan;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
	public class ResultTests
	{
		[Fact]
		public void ClearingAReviewStageAsksForAReviewThatOpensTheReviewPage()
		{
			// Normal stage 5: runs of 2 and 3.
			Play.From(Play.NormalStage(5), "tap Start", "tap Normal", "tap Climb", "tap Climb", "tap Turn", "tap Climb", "tap Climb", "wait 1");
			Assert.Equal("レビューのお願い", Play.Find<Text>("Title").text);
			// The Review button prints the Android native call, records the review and closes the
			// dialog.
			Assert.Contains("android: jp.garlaren.superstairs.NativePlugin.showReviewPage()", Play.More("tap Review"));
			Assert.True(PlayerPrefsManager.Instance.DidReview());
			Assert.Null(GameObject.Find("ResultDialog"));
		}

		/// <summary>
		/// Columns are mode, stages cleared in it, whether the next mode is already open, the stage
		/// just played, the reviewed flag and the iPhone platform. Then come the expected title,
		/// the start of the message and the Review button; a null title means no dialog.
		/// </summary>
		[Theory]
		[InlineData(Mode.Normal, 200, false, 7, false, false, "素晴らしい!", "ノーマルの最終ステージクリアです！", true)]
		[InlineData(Mode.Normal, 200, false, 7, true, false, "素晴らしい!", "ノーマルの最終ステージクリアです！", false)]
		[InlineData(Mode.Hard, 100, false, 7, false, false, "おめでとうございます!", "ベリーハードが解放されました！", true)]
		[InlineData(Mode.Normal, 100, true, 7, false, false, null, null, false)]
		[InlineData(Mode.UltraHard, 150, false, 7, false, false, null, null, false)]
		[InlineData(Mode.Hard, 3, false, 20, false, false, "レビューのお願い", "ご利用ありがとうございます。", true)]
		[InlineData(Mode.Hard, 3, false, 20, true, false, null, null, false)]
		[InlineData(Mode.Normal, 3, false, 50, false, true, "ハードモード解放チャンス!", "アプリを評価して「ハードモード」を解放しましょう！", true)]
		public void TheDialogIsChosenByClearsModeAndStage(Mode mode, int cleared, bool nextOpen, int stageNo, bool reviewed, bool iPhone,
		                                                   string title, string message, bool reviewButton)
		{
			Play.From(() => {
				Play.Cleared(mode, cleared);
				// mode + 1 is the next mode in enum order, so Normal gives Hard.
				if (nextOpen) GameManager.Instance.OpenMode(mode + 1);
				PlayerPrefsManager.Instance.SetReviewed(reviewed);
				if (iPhone) Application.platform = RuntimePlatform.IPhonePlayer;
			});
			GameManager.Instance.mode = mode;
			GameManager.Instance.stageNo = stageNo;
			SceneManager.LoadScene(4, LoadSceneMode.Additive);
			Play.More("wait 0");
			Assert.Equal(title != null, GameObject.Find("ResultDialog") != null);
			if (title != null) {
				Assert.Equal(title, Play.Find<Text>("Title").text);
				// Only the start of the message is compared, because dialogs offering a review
				// append text containing ☆5評価.
				Assert.StartsWith(message, Play.Find<Text>("Message").text);
				Assert.Equal(reviewButton, Play.Find<Text>("Message").text.Contains("☆5評価"));
			}
			Assert.Equal(reviewButton, GameObject.Find("Review") != null);
		}
	}
}
