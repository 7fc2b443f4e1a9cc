/*
 * Connects the game to the Lobi ranking SDK. It signs the player up during Setup, sends the
 * cleared-stage count to one ranking, and looks up the player's own ranking entry. The SDK answers
 * asynchronously by calling this object's GameObject by name, using method names passed as
 * strings, so those strings must keep matching the private callback methods. Each callback
 * receives JSON in which a status_code of "0" means success, and any uid it finds is saved through
 * PlayerPrefsManager.
 */
using System;
using LitJson;
using Kayac.Lobi.SDK;
using Belravio;

namespace NekoKaidan
{
    public class RankingManager : Singleton<RankingManager>
    {
        public delegate void ActionGetRanking(bool success);

        private const String LobiRankingID = "count_clear";
        private ActionGetRanking actionRanking;

        protected override void Setup()
        {
            LobiCoreAPIBridge.SignupWithBaseName(name, "LobiSignupCallback", "Super"); 
        }

        private void LobiSignupCallback(string message)
        {
            JsonData jsonData = JsonMapper.ToObject(message);
            string status   = (string)jsonData["status_code"];
            if (status == "0") {
                JsonData result = jsonData["result"];
                if (JSONUtil.JsonDataContainsKey(result, "uid")) {
                    string uid = (string)result["uid"];

                    PlayerPrefsManager.Instance.SetLobiUID(uid);
					Log.D("Lobi uid: " + uid);
                }
            }
        }

        public void PresentRanking()
        {
            LobiRankingBridge.PresentRanking();
        }

		public void Send(int clearedNum)
		{
			// Nothing is sent when the player is not signed in, and no callback follows in that
			// case.
			if (LobiCoreBridge.IsSignedIn()) {
				//ランキングのデータ送信
				LobiRankingAPIBridge.SendRanking(name, "LobiSendRankingCallback", LobiRankingID, clearedNum);
			}
		}

        private void LobiSendRankingCallback(string message)
        {
        }

        public void LobiGetRanking(ActionGetRanking action)
        {
            // Only one callback is held. If a second request starts before the first answer
            // arrives, the new action replaces the old one and receives both answers.
            actionRanking = action;
			LobiRankingAPIBridge.GetRanking(name, "LobiGetRankingCallback", LobiRankingID, 
                                                  LobiRankingAPIBridge.RankingRange.All,
                                                  LobiRankingAPIBridge.RankingCursorOrigin.Self,
                                                  1,
                                                  1);
        }

        private void LobiGetRankingCallback(string message)
        {
            string uid = null;
			JsonData jsonData = JsonMapper.ToObject(message);
			string status   = (string)jsonData["status_code"];
            if (status == "0") {
				JsonData result = jsonData["result"];
				if (JSONUtil.JsonDataContainsKey(result, "self_order")) {
					JsonData selfOrder = result["self_order"];
					if (JSONUtil.JsonDataContainsKey(selfOrder, "uid")) {
						uid = (string)selfOrder["uid"];

						PlayerPrefsManager.Instance.SetLobiUID(uid);
						Log.D("Lobi uid: " + uid);
					}
				}
            }

			if (actionRanking != null) {
				// Success means a uid was read from self_order. A failed status or a missing key
				// leaves uid null, so the action gets false.
				bool success = false == String.IsNullOrEmpty(uid);
				actionRanking(success);
			}
        }
    }
}
