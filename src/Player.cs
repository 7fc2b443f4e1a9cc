/*
 * Drives the climbing character one block per tap. OnClickClimb and OnClickTurn run Turn, Climb
 * and Move; Move shifts the transform one block diagonally, counts the step and probes below the
 * feet through UpdatePlay. A block found there applies its effects once per step through
 * HitGround. No block starts ReadyFall, which notifies GameController, and from then on Update
 * pushes any block below into falling. The state field gates input, so taps are ignored in Goal
 * and Fall.
 */
using UnityEngine;
using Belravio;

namespace NekoKaidan
{
	public class Player : MonoBehaviour
	{
		enum State
		{
			None,
			Climb,
			Turn,
			Move,
			Fall,
			Goal
		}

		/// <summary>
		/// Either -1 or 1. Turn flips it, and Move multiplies the block width by it.
		/// </summary>
		private int direction = -1;
		public LayerMask groundLayer;
		public Block block;
		public GameController gameController;
		public BackgroundController backgroundController;
		public CameraController cameraController;
		/// <summary>
		/// Compared for equality in IsSpace, so the Space animator flag is set only at that exact
		/// step count.
		/// </summary>
		public int changeSpaceSteps;

		private Transform linecastStart;
		private Transform linecastEnd;
		private State state; //自分の状態

		private Vector3 blockSize;
		private Animator animator;
		/// <summary>
		/// Set by each Move and cleared by HitGround, so block effects apply once per step.
		/// </summary>
		private bool triggerMoved;

		// スピードアップのエフェクト
		public FastEffect fastEffect;

		// 落下時に使用
		Rigidbody2D rigidBody;

		void Start ()
		{
			animator = GetComponent<Animator> ();

			SpriteRenderer blockSr = block.GetComponent<SpriteRenderer> ();
			blockSize = blockSr.bounds.size;

			rigidBody = GetComponent<Rigidbody2D> ();

			// Both children must exist, because the segment between them is the ground probe.
			linecastStart = transform.FindChild ("LinecastStart");
			linecastEnd = transform.FindChild ("LinecastEnd");

			state = State.None;
			triggerMoved = false;

			animator.SetInteger ("Direction", direction);
		}

		void Update ()
		{
			if (state == State.Fall) {
				// GoundLayerに触れたら、地面が落下するアニメーションにする
				CheckFallCollision ();
			}
		}

		void UpdatePlay ()
		{
			//床との当たり判定
			Block collidedBlock = null;
			// Only colliders on groundLayer count. A hit object without a Block component is
			// treated the same as no ground.
			RaycastHit2D hit = Physics2D.Linecast (linecastStart.position, linecastEnd.position, groundLayer);
			if (hit.transform != null) {
				collidedBlock = hit.transform.GetComponent<Block> ();
			}
			
			if (collidedBlock != null) {
				//何らかのブロックにあたっている
				HitGround (collidedBlock);
			} else {
				// A player who is already falling does not start a second fall sequence.
				if (state != State.Fall) {
					NoGround ();
				}
			}
		}

		void CheckFallCollision ()
		{
			//床との当たり判定
			Block collidedBlock = null;
			RaycastHit2D hit = Physics2D.Linecast (linecastStart.position, linecastEnd.position, groundLayer);
			if (hit.transform != null) {
				collidedBlock = hit.transform.GetComponent<Block> ();
			}
			
			// While falling, the player forces any block it reaches to fall and makes its own
			// collider a trigger, so it passes through instead of landing.
			if (collidedBlock != null) {
				//何らかのブロックにあたっている
				collidedBlock.ForceFall ();
                Collider2D playerCollider = GetComponent<BoxCollider2D>();
                playerCollider.isTrigger = true;
			}
		}

		void Move ()
		{
			Vector3 pos = transform.position;
			// For example, with block size (1, 0.5) and direction -1, one step moves x by -1 and y
			// by +0.5.
			pos.x += blockSize.x * direction;
			pos.y += blockSize.y;
			transform.position = pos;
			state = State.None;//replace climb or turn
			//ブロックステップ数
			gameController.stepCount++;
			triggerMoved = true;
			// The ground check runs straight after the step, so a landing effect or a fall follows
			// from the same tap.
			UpdatePlay ();
		}

		void Climb ()
		{
			animator.SetTrigger ("Climb");
			Belravio.Log.D ("set trigger Climb");

			// Within this one call the state goes from Climb to Move and then to None, because
			// Move resets it.
			state = State.Move;
			gameController.OnCreateBlock ();
			Move ();
		}

		void Turn ()
		{
			// The direction is flipped before climbing, so the diagonal step goes the other way.
			direction *= -1;
			animator.SetInteger ("Direction", direction);

			animator.SetTrigger ("Turn");
			Belravio.Log.D ("set trigger Turn");

			state = State.Climb;
			Climb ();
		}

		void Fall ()
		{
			Belravio.Log.D ("Fall");

			// ReadyFall made the body kinematic; clearing that here hands the player over to
			// gravity.
			rigidBody.isKinematic = false;

			Vector3 pos = linecastEnd.position;
			// Lowers the probe end by 0.5 units so CheckFallCollision detects blocks further
			// below.
			pos.y += -0.5f;
			linecastEnd.position = pos;
		}

		bool IsSpace ()
		{
			return gameController.stepCount == changeSpaceSteps;
		}

		void OnSpace ()
		{
			animator.SetBool ("Space", true);
		}

		public void OnClickClimb ()
		{
			if (state == State.Goal || state == State.Fall) {
				return;
			}

			// If a step is still marked as pending, any scheduled Move is cancelled and the step
			// is completed at once.
			if (state == State.Move || state == State.Climb) {
				CancelInvoke ("Move");
				Move ();
			}

			// Checked before this tap's own Climb adds a step.
			if (IsSpace ()) {
				OnSpace ();
			}

			state = State.Climb;
			Climb ();
		}

		public void OnClickTurn ()
		{
			if (state == State.Goal || state == State.Fall) {
				return;
			}

			if (state == State.Move || state == State.Climb) {
				CancelInvoke ("Move");
				Move ();
			}

			if (IsSpace ()) {
				OnSpace ();
			}
			
			state = State.Turn;
			Turn ();
		}

		// ブロックの落下に巻き込まれて落下
		public void StartFallWithBlock ()
		{
			ReadyFall ();

			// 落ちる
			Fall ();
		}
		
		void ReadyFall ()
		{
			// Clearing queued Turn and Climb triggers stops them from firing after Fall.
			animator.ResetTrigger ("Turn");
			animator.ResetTrigger ("Climb");

			animator.SetTrigger ("Fall");
			Belravio.Log.D ("set trigger Fall");

			// Fall later clears this flag; paths that call only ReadyFall, such as NoGround and
			// HitFireBlock, leave the body kinematic.
			rigidBody.isKinematic = true;
			state = State.Fall;

			gameController.OnFallPlayer ();

            Belravio.Singleton<SoundManager>.Instance.PlaySE(SoundManager.SEType.Fail);

			fastEffect.StopEffect();
		}

		void NoGround ()
		{
			Belravio.Log.D ("No Ground :" + state);
			ReadyFall ();
		}

		// moveが終わるタイミングで自分の足元にいるブロックに影響を受ける
		void HitGround (Block block)
		{
			// A null block, or ground contact that did not follow a Move, only clears
			// triggerMoved.
			if (block != null && triggerMoved) {
				if (block.type == BlockType.Goal) {
					HitGoalBlock();
				} else if (block.type == BlockType.Blind) {
					HitBlindBlock ();
				} else if (block.type == BlockType.Front) {
					HitObstacleBlock ();
				} 
				
				// Every landed block starts falling after its type effect, goal blocks included.
				block.StartFall ();

				// background
				backgroundController.Move (direction);

				// camera
				cameraController.SetTargetPosition (transform.position);

				// ゴールした時はゴールの音を鳴らすので、分岐させる
				if (block.type != BlockType.Goal) {
                    Belravio.Singleton<SoundManager>.Instance.PlaySE(SoundManager.SEType.Climb);
				}

				fastEffect.ShowEffect (direction);
			}

			//床判定終了
			triggerMoved = false;
		}

		// ゴール用ブロックにあたった
		void HitGoalBlock ()
		{
			state = State.Goal;
			// OnGameClear runs after 0.5 seconds; meanwhile the Goal state blocks taps.
			Invoke ("ShowGameClear", 0.5f);
            Belravio.Singleton<SoundManager>.Instance.PlaySE(SoundManager.SEType.Goal);
		}

		//ブラインド用ブロックにあたった
		public void HitBlindBlock ()
		{
			gameController.OnTouchBlindBlock ();
            Belravio.Singleton<SoundManager>.Instance.PlaySE(SoundManager.SEType.Blind);
		}

		//火床にあたった
		public void HitFireBlock ()
		{
			// The early return makes ReadyFall, with its sound and OnFallPlayer call, run only
			// once per fall.
			if (state == State.Fall) {
				return;
			}
			
			ReadyFall ();
		}

		//障害物床にあたった
		public void HitObstacleBlock ()
		{
			gameController.OnTouchObstacleBlock (transform);
		}

		void ShowGameClear ()
		{
			gameController.OnGameClear ();
		}
	}
}
