// The Unity player's part: starts the game at build index 0 and turns typed commands into taps and frames.
using System;
using UnityEngine;

namespace Example
{
	public static class Program
	{
		public static void Main()
		{
			Console.OutputEncoding = System.Text.Encoding.UTF8;
			Host.Start();
			string line;
			while (!Engine.quit && (line = Console.ReadLine()) != null) {
				Host.Run(line);
			}
		}
	}
}
