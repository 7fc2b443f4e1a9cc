/*
 * A fire block type whose Start only runs the base Block setup.
 */
using UnityEngine;
using Belravio;

namespace NekoKaidan
{
	/// <summary>
	/// 火ブロックの挙動
	/// </summary>
	public class BlockFire : Block
	{
		protected override void Start()
		{
			base.Start();
		}
	}
}
