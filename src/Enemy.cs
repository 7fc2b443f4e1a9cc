/*
 * Fades a sprite in and out on a loop and hurts the player only while it is fully opaque. FadeIn
 * and FadeOut schedule each other with Invoke, hitDuration and disappearDuration apart. Update
 * moves alpha in the current direction, and each frame a linecast between the parent's marker
 * children looks for the player.
 */
using UnityEngine;

namespace NekoKaidan
{
	public class Enemy : MonoBehaviour
	{
		/// <summary>通常時のフェードスピード</summary>
		public float fadeSpeed = 5f;

		/// <summary>エネミーの描画on状態の時間</summary>
		public float hitDuration = 5f;
		/// <summary>エネミーの描画off状態の時間</summary>
		public float disappearDuration = 5f;
		
		/// <summary>当たり判定が可能かどうか</summary>
		public bool enableHitCheck {get;private set;}

		/// <summary>スプライト</summary>
		private SpriteRenderer sprite;
		
		/// <summary>フェード方向 1 : フェードイン -1 : フェードアウト</summary>
		private int direction = 1;

		private Transform linecastStart;
		private Transform linecastEnd;
		public LayerMask playerLayer;
		
		void Start()
		{
			sprite = GetComponent<SpriteRenderer>();
			enableHitCheck = false;
			linecastStart = transform.parent.FindChild("LinecastStart");
			linecastEnd = transform.parent.FindChild("LinecastEnd");
			
			// ランダムなタイミングで再生開始
			Invoke ("FadeIn", Random.Range(0.1f, 1.0f));
		}
		
		void Update()
		{
			UpdateFadeAlpha();
			CheckHit();
		}
		
		/// <summary>透明度の設定</summary>
		private void UpdateFadeAlpha()
		{
			var alpha = sprite.color.a;
			// At fadeSpeed 5, a full fade takes 0.2 s.
			alpha += direction * fadeSpeed * Time.deltaTime;
			alpha = Mathf.Clamp01(alpha);
			
			Color fadeColor = new Color(1f, 1f, 1f, alpha);
			sprite.color = fadeColor;
			
			// Hits count only at exactly full alpha, which Clamp01 reaches and holds.
			enableHitCheck = (alpha == 1f);
		}
		
		private void FadeOut()
		{
			direction = -1;
			enableHitCheck = false;
			Invoke("FadeIn", disappearDuration);
		}
		
		private void FadeIn()
		{
			direction = 1;
			Invoke("FadeOut", hitDuration);
		}

		/// <summary>炎とプレイヤーの当たり判定</summary>
		private void CheckHit()
		{
			RaycastHit2D hit = Physics2D.Linecast(linecastStart.position, linecastEnd.position, playerLayer.value);
			if(hit.transform != null)
			{
				if(enableHitCheck)
					CollidePlayer(hit.transform);
				// While the player overlaps the line, the sprite draws on the "Effects" layer even
				// when it cannot hit.
				sprite.sortingLayerName = "Effects";
			}
			else
			{
				sprite.sortingLayerName = "Enemy";
			}
		}

		/// <summary>プレイヤーと炎が重なった時の処理</summary>
		private void CollidePlayer(Transform targetTransform)
		{
			var player = targetTransform.GetComponent<Player>();
			if(player != null)
			{
				player.HitFireBlock();
			}
		}
	}
}
