namespace NekoKaidan
{
	/// <summary>
	/// The play modes in order of difficulty, then the tutorial. The values index the mode names, the mode
	/// buttons and the fall-time arrays.
	/// </summary>
	public enum Mode
	{
		Normal,
		Hard,
		VeryHard,
		UltraHard,
		Tutorial
	}

	public enum StageState
	{
		Closed,
		Opened,
		Cleared
	}

	public enum BlockType
	{
		Normal,
		Fire,
		Blind,
		Front,
		Goal
	}
}
