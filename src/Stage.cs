/*
 * Holds one stage's layout as deserialised by LitJson, whose mapper fills the public properties
 * whose names match the JSON keys. StageLoader reads the text asset for a mode and stage number
 * from Resources.
 */
using UnityEngine;
using LitJson;

namespace NekoKaidan
{
	public class Stage
	{
		public int no { get; set; }
		public bool left { get; set; }
		public int fall { get; set; }
		public int[] blocks { get; set; }
		public int[] blind { get; set; }
		public int[] fire { get; set; }
		public int[] front { get; set; }
	}

	public static class StageLoader
	{
		public static Stage load (Mode mode, int stageNo)
		{
			// The path is built from the enum name and the number; for example, Mode.Hard, stage 5
			// gives "StageData/Hard/Stage5". A missing asset makes json null, and then json.text
			// throws a NullReferenceException.
			TextAsset json = Resources.Load ("StageData/" + mode.ToString () + "/Stage" + stageNo) as TextAsset;
			Stage stage = JsonMapper.ToObject<Stage> (json.text);
			return stage;
		}
	}
}
