namespace NekoKaidan
{
	public static class Constants
	{
		/// <summary>The play modes' names as the dialogs show them, indexed by Mode.</summary>
		public static readonly string[] GameModeNames = { "ノーマル", "ハード", "ベリーハード", "ウルトラハード" };

		/// <summary>Stage numbers after which the review request shows.</summary>
		public static readonly int[] ReviewDialogStages = { 5, 20, 50 };
	}
}
