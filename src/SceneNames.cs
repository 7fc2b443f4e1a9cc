/*
 * Holds scene names for SceneManager.LoadScene; Top is used when leaving a game.
 */
using UnityEngine;
using NekoKaidan;

namespace NekoKaidan
{
	public class SceneNames : MonoBehaviour
	{
		public const string Top = "Home";
		public const string Mode = "ModeSelect";
		public const string Stage = "StageSelect";
		public const string Tutorial = "Tutorial";
		public const string Game = "Game";
	}
}
