/*
 * Picks and shows at most one dialog when the result scene starts. Start calls SetupDialog, which
 * uses GetDialogType to choose a case, fills reviewDialog's title and message, and returns whether
 * anything should appear; only then does ShowDialog display it. The decision reads shared
 * singletons: StageManager for the cleared count, GameManager for the current mode and stage, and
 * PlayerPrefsManager and ReleaseState for whether a review may be requested.
 */
using UnityEngine;
using UnityEngine.UI;
using Belravio;

namespace NekoKaidan
{
	public class GameResultDialogController : MonoBehaviour
	{
		/// <summary>
		/// One dialog object is reused for every case; only its title, message and review-button
		/// visibility change.
		/// </summary>
		public BaseDialog reviewDialog;

		/// <summary>
		/// Listed roughly in the priority order that GetDialogType checks them.
		/// </summary>
		enum DialogType
		{
			None,               //何も表示しない
			AllStagesCleared,   //モードの全ステージをクリアした
			UnlockedMode,       //モードを解放した
			Review,             //レビュー依頼
			ReviewUnlock        //レビューを促しつつモードを解放する
		}

		void Start ()
		{
			// ShowDialog is reached only after SetupDialog has filled in the text, so the dialog
			// never appears with stale content.
			if (SetupDialog ()) {
				ShowDialog ();
			}
		}

		public bool SetupDialog ()
		{
			DialogType type = GetDialogType ();
			if (type == DialogType.None) {
				return false;
			}

			bool ret = false; //ダイアログを作成できたかどうか
			switch (type) {
			case DialogType.AllStagesCleared:
				SetupClearAllStagesDialog ();
				ret = true;
				break;
			case DialogType.UnlockedMode:
				SetupUnlockNextModeDialog ();
				ret = true;
				break;
			case DialogType.Review:
				SetupReviewDialog ();
				ret = true;
				break;
			case DialogType.ReviewUnlock:
				SetupReviewUnlockDialog ();
				ret = true;
				break;
			default:
				break;
			}

			return ret;
		}

		public void ShowDialog ()
		{
			reviewDialog.Show ();
		}

		// ダイアログの種類を決める
		DialogType GetDialogType ()
		{
			// The count is for the current mode only; the checks below depend on it.
			int clearedNum = Belravio.Singleton<StageManager>.Instance.GetClearedNum (Belravio.Singleton<GameManager>.Instance.mode);
			// Clearing exactly 200 stages wins over every other case.
			if (clearedNum == 200)
			{
				return DialogType.AllStagesCleared;
			}
			
			// UltraHard is skipped because the code treats it as the last mode, so mode + 1 would
			// have no next entry; this assumes the Mode values are consecutive.
			if (Belravio.Singleton<GameManager>.Instance.mode != Mode.UltraHard) {
				int nextModeNum = (int)Belravio.Singleton<GameManager>.Instance.mode + 1;
				Mode nextMode = (Mode)nextModeNum;
				// With 100 or more stages cleared and the next mode still locked, the unlock
				// message wins over any review request. For example, 120 Normal stages cleared
				// with Hard locked gives UnlockedMode.
				if (clearedNum >= 100 && Belravio.Singleton<GameManager>.Instance.IsLockedMode (nextMode)) {
					return DialogType.UnlockedMode;
				}
			}

			if (ShouldShowReviewDialog ()) {
				// Only Normal on iPhone gets the combined review-and-unlock wording; every other
				// mode and platform gets the plain request.
				if (Belravio.Singleton<GameManager>.Instance.mode == Mode.Normal && Application.platform == RuntimePlatform.IPhonePlayer) {
					return DialogType.ReviewUnlock;
				} else {
					return DialogType.Review;
				}
			}
			
			return DialogType.None;
		}

		// ダイアログを表示するタイミングかどうか
		bool ShouldShowReviewDialog ()
		{
			// A player who already reviewed, or a build for which ReleaseState.IsReleased is
			// false, is never asked.
			if (Belravio.Singleton<PlayerPrefsManager>.Instance.DidReview () || !Belravio.ReleaseState.IsReleased())
				return false;

			bool shouldShow = false;
			// Asks only when the current stage number appears in Constants.ReviewDialogStages; a
			// stage that is not in the list returns false.
			foreach (int no in Constants.ReviewDialogStages) {
				if (Belravio.Singleton<GameManager>.Instance.stageNo == no) {
					shouldShow = true;
					break;
				}
			}
			return shouldShow;
		}

        void SetupClearAllStagesDialog ()
        {
            int modeIndex = (int)Belravio.Singleton<GameManager>.Instance.mode;
            string message = string.Format ("{0}の最終ステージクリアです！", Constants.GameModeNames [modeIndex]);
            // The same review condition decides here whether the review button is hidden or
            // whether the request is appended to the message.
            if (Belravio.Singleton<PlayerPrefsManager>.Instance.DidReview () || !Belravio.ReleaseState.IsReleased()) {
                reviewDialog.HideReviewButton ();
            } else {
                message += "\n今後も無料でアプリを提供できるよう、☆5評価をしていただけると幸いです。";
            }
            reviewDialog.SetTitle("素晴らしい!");
            reviewDialog.SetMessage(message);
        }

        void SetupUnlockNextModeDialog ()
        {
            // Indexes GameModeNames by mode + 1; GetDialogType reaches this case only when the
            // mode is below UltraHard.
            int nextModeIndex = (int)Belravio.Singleton<GameManager>.Instance.mode + 1;
            string message = string.Format ("{0}が解放されました！", Constants.GameModeNames [nextModeIndex]);
            if (Belravio.Singleton<PlayerPrefsManager>.Instance.DidReview () || !Belravio.ReleaseState.IsReleased()) {
                reviewDialog.HideReviewButton ();
            } else {
                message += "\n今後も無料でアプリを提供できるよう、☆5評価をしていただけると幸いです。";
            }
            reviewDialog.SetTitle("おめでとうございます!");
            reviewDialog.SetMessage(message);
        }

        void SetupReviewDialog ()
        {
            reviewDialog.SetTitle ("レビューのお願い");
            reviewDialog.SetMessage ("ご利用ありがとうございます。\n今後も無料でアプリを提供できるよう、☆5評価をしていただけると幸いです。");
        }

		void SetupReviewUnlockDialog ()
		{
            // Reached only from Normal mode, so this resolves to index 1 in GameModeNames.
            int nextModeIndex = (int)Belravio.Singleton<GameManager>.Instance.mode + 1;
            reviewDialog.SetTitle (string.Format("{0}モード解放チャンス!", Constants.GameModeNames [nextModeIndex]));
            reviewDialog.SetMessage (string.Format("アプリを評価して「{0}モード」を解放しましょう！{1}", Constants.GameModeNames [nextModeIndex], "\n今後も無料でアプリを提供できるよう、☆5評価をしていただけると幸いです。"));
		}
	}
}
