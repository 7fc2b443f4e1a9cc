/*
 * Tracks stage progress for one game mode at a time as an array of 200 StageState ints. The array
 * is saved in PlayerPrefsX under the Stage prefix plus the mode name. InitStage loads the array
 * and must run before the get and set methods, and PutStates writes it back. Stage numbers are
 * 1-based, and stage n is stored at index n - 1.
 */
using UnityEngine;
using Belravio;

namespace NekoKaidan
{
	public class StageManager : Singleton<StageManager>
	{
        //ステージ状態の配列
        private int[] stageStates;

        protected override void Setup()
        {

        }

		public void InitStage(Mode mode)
		{
            string key = PlayerPrefsConstants.Stage + mode.ToString();
			stageStates = PlayerPrefsX.GetIntArray(key, 0, 200);
			// Stages 1 to 3 are opened whenever they are still closed, so they can be played from
			// the start.
			for (int stageNo = 1; stageNo <= 3; stageNo++) {
				if (GetStageState(stageNo) == StageState.Closed) {
					OpenStage(stageNo);
				}
			}
		}

        public void PutStates(Mode mode)
        {
            string key = PlayerPrefsConstants.Stage + mode.ToString();
            PlayerPrefsX.SetIntArray(key, stageStates);
        }

		public StageState GetStageState(int stageNo)
		{
            return (StageState)stageStates[stageNo - 1];
		}

		public void OpenStage(int stage)
		{
			// Numbers above 200 fall outside the array and are ignored.
			if (stage > 200) {
				return;
			}

			int index = stage - 1;
			if (stageStates[index] == (int)StageState.Closed) {
                stageStates[index] = (int)StageState.Opened;
			}
		}

		public void SetStageState(int stageNo, StageState state)
		{
			if (stageNo > 200) {
				return;
			}
			int index = stageNo - 1;
            stageStates[index] = (int)state;
		}

		public void SetCleared(int stageNo)
		{
			SetStageState(stageNo, StageState.Cleared);
		}

		public int GetClearedNum(Mode gameMode)
		{
			int count = 0;
			string key = PlayerPrefsConstants.Stage + gameMode.ToString();
			// Reads the saved array rather than the loaded one, so states changed since the last
			// PutStates are not counted.
			int [] states = PlayerPrefsX.GetIntArray(key, 0, 200);
			foreach (int state in states) {
				if (state == (int)StageState.Cleared) {
					count++;
				}
			}
			return count;
		}

        /// <summary>
        /// 次のモードが解禁される条件を満たしているかどうか
        /// </summary>
        /// <returns><c>true</c>、解禁される<c>false</c>。</returns>
        /// <param name="now">Now.</param>
        public bool ShouldUnlockNextMode(Mode now)
        {
            if (now == Mode.UltraHard) {
                return false;
            }
            // Relies on the next mode following now in the enum. The next mode unlocks only while
            // it is still locked and once at least 100 stages of the current mode are cleared.
            Mode next = now + 1;
            if (false == GameManager.Instance.IsLockedMode(next)) {
                return false;
            }
            int num = StageManager.Instance.GetClearedNum(now);
            return num >= 100;
        }
    }
}
