/*
 * Drives a step block: after StartFall it shakes during the last second of its wait, then turns on
 * physics so it drops. At the drop, a linecast between two child markers looks for a player
 * standing on the block. That player is made to fall with it; if none is found, the block becomes
 * a trigger so the player passes through. The spawner calls Setup to supply the wait time and
 * type.
 */
using UnityEngine;
using Belravio;

namespace NekoKaidan
{
	/// <summary>
	/// 足場ブロックの挙動
	/// </summary>
	public class Block : MonoBehaviour
	{
		/// <summary>ブロックが判定に入ってから落ちるまでの時間</summary>
		private float fallTime;

		/// <summary>落下開始しているか</summary>
		private bool isFalling;
		
		/// <summary>プレイヤーとの判定用始点</summary>
		protected Transform linecastStart;
		/// <summary>プレイヤーとの判定用終点</summary>
		protected Transform linecastEnd;
		/// <summary>Playerのレイヤーマスク</summary>
		public LayerMask playerLayer;
		
		/// <summary>揺れる方向</summary>
		private int shakeDirection;
		/// <summary>揺れのカウント</summary>
		private int shakeTime;
		/// <summary>揺れ中かどうか</summary>
		private bool isShaking;

		/// <summary>RigidBody</summary>
		private Rigidbody2D rigidBody;
		/// <summary>BoxCollider2D</summary>
		private BoxCollider2D boxCollider;

		/// <summary>
		/// Goal blocks never fall.
		/// </summary>
		public BlockType type {get;private set;}

		protected virtual void Start()
		{
			isFalling = false;
			linecastStart	= this.transform.FindChild("LinecastStart");
			linecastEnd 	= this.transform.FindChild("LinecastEnd");
			InitShake();
			rigidBody = GetComponent<Rigidbody2D>();
			boxCollider = GetComponent<BoxCollider2D>();
		}

		/// <summary>BlockCreator.Spawnでセットされる</summary>
		public void Setup(float fallTime, BlockType blockType)
		{
			this.fallTime = fallTime;
			this.type = blockType;
			this.isFalling = false;
		}
		
		private void Update()
		{
			Shake();
		}
		
		/// <summary>ブロックの落下を開始する
		/// プレイヤーがブロックに乗った時に呼ばれる
		/// </summary>
		public void StartFall()
		{
			// Once the timer is running, further calls are ignored.
			if(isFalling || type == BlockType.Goal)
				return;

			isFalling = true;
			// Shaking begins one second before the drop, clamped at zero. fallTime 3 shakes at 2 s
			// and drops at 3 s; fallTime 0.5 shakes at once.
			var shakeTime = Mathf.Max(0.0f, fallTime - 1.0f);
			StartFall(fallTime, shakeTime);
		}
		
		/// <summary>ブロックが落ちるまでのシーケンス</summary>
		private void StartFall(float fallTime, float shakeTime)
		{
			isFalling = true;
			// Both timers are invoked by method name, so renaming StartShake or Fall breaks them.
			Invoke ("StartShake", shakeTime);
			Invoke("Fall", fallTime);	// fallTimeが経過したらFallを呼ぶ
		}
		
		/// <summary>ブロックを強制的にすり抜けさせる</summary>
		public void ForceFall()
		{
			// The block is already under physics, i.e. dropping, so it is left alone.
			if(!rigidBody.isKinematic)	// ブロックが落下中だったら
				return;
			
			// Force fallなのでコライダーの判定をなくして、フラグをたてる
			boxCollider.isTrigger = true;
			isFalling = true;
		}
		
		/// <summary>ブロックを落とす</summary>
		private void Fall()
		{
			StopShake();
			// The linecast runs before physics is enabled, while the block is still at rest.
			CheckHitPlayer();
			EnablePhysics();
		}

		/// <summary>プレイヤーがブロック上にいるかの判定</summary>
		private void CheckHitPlayer()
		{
			RaycastHit2D hit = Physics2D.Linecast(linecastStart.position, linecastEnd.position, playerLayer.value);
			if(hit.transform != null)
			{
				HitPlayer(hit.transform);
			}
			else
			{ // プレイヤーが上になければすり抜ける
				boxCollider.isTrigger = true;
			}
		}
		
		/// <summary>ブロック上のプレイヤーをブロックと一緒に落下させる</summary>
		private void HitPlayer(Transform targetTransform)
		{
			var player = targetTransform.GetComponent<Player>();
			if(player == null)
				return;

			var collider = player.GetComponent<Collider2D> ();
			if(collider != null)
				collider.isTrigger = false;
			
			// プレイヤーに落下通知
			player.StartFallWithBlock();
		}
		
		private void EnablePhysics()
		{
			// RigidBodyの物理演算ON
			rigidBody.isKinematic = false;
		}

		private void InitShake()
		{
			shakeTime = 0;
			shakeDirection = 1;
			isShaking = false;
		}
		
		private void StartShake()
		{
			shakeTime = 0;
			shakeDirection = 1;
			isShaking = true;
		}
		
		/// <summary>ぶるぶる震えるみたいなアレ</summary>
		private void Shake()
		{
			if(!isShaking)
				return;
			
			// Direction flips every 4 frames, starting on the first frame, so the block jitters
			// 0.04 units down, then up.
			if(shakeTime++ % 4 == 0)
			{
				shakeDirection *= -1;
			}
			var pos = this.transform.position;
			pos.y += shakeDirection * 0.01f;
			this.transform.position = pos;
		}
		
		private void StopShake()
		{
			isShaking = false;
			shakeTime = 0;
		}
	}
}
