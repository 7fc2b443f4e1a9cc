/*
 * Moves one obstacle sprite sideways at a random speed while it bobs on a sine wave around its
 * spawn height. Each frame it also fades in or out. The obstacle fades in at spawn; once its x
 * position passes destroyXPos it fades out, and it destroys itself when alpha reaches zero.
 * alphaDirection links UpdateAlpha and CheckDestroy so that each of these steps happens only once.
 */
using UnityEngine;

namespace NekoKaidan
{
	public class Obstacle : MonoBehaviour
	{
		public Vector3 startPosition;
		/// <summary>
		/// A lower bound; Start randomises the speed to between this value and 0.015 more, so the
		/// default of 0.01 gives 0.01 to 0.025 units per physics step.
		/// </summary>
		public float moveSpeed = 0.01f;
		public int direction = -1;
		int alphaDirection = 1;//1 to fadein , -1 to fadeout
		/// <summary>
		/// Alpha change per rendered frame. At 0.05 a full fade takes 20 frames.
		/// </summary>
		public float fadeSpeed = 0.05f;
		public float destroyXPos;
		Renderer spriteRenderer;
		float baseY;
		int frameCounter;
		
		//swing tuner
		float swingAdjustment = 0.25f;
		float sinAdjustment = 0.1f;

		void Start ()
		{
			spriteRenderer = GetComponent<SpriteRenderer>();
			baseY = transform.position.y;
			frameCounter = 0;

			// These values override the field initialisers: amplitude is 0 to 0.2 units, and
			// frequency is 0.05 to 0.1 radians per physics step.
			swingAdjustment = Random.Range(0,0.2f);
			sinAdjustment = Random.Range(0.05f, 0.1f);
			moveSpeed = Random.Range(moveSpeed, moveSpeed + 0.015f);

			FadeIn ();
		}
		
		void FixedUpdate ()
		{
			Vector3 pos = transform.position;
			pos.x += direction * moveSpeed;
			// Height is always recomputed from baseY rather than added to, so the swing never
			// drifts. frameCounter counts physics steps, not time.
			pos.y = baseY + Mathf.Sin (frameCounter++ * sinAdjustment) * swingAdjustment;
			transform.position = pos;
		}

		void Update ()
		{
			UpdateAlpha ();
			CheckDestroy ();
		}

		void UpdateAlpha ()
		{
			Color color = spriteRenderer.material.color;
			// Clamping keeps alpha within 0 to 1, so the exact comparison with 0 in CheckDestroy
			// can become true.
			color.a = Mathf.Clamp01(color.a + alphaDirection * fadeSpeed);
			spriteRenderer.material.color = color;
		}

		void FadeIn ()
		{
			Color color = spriteRenderer.material.color;
			color.a = 0.0f;
			spriteRenderer.material.color = color;

			alphaDirection = 1;
		}

		void FadeOut ()
		{
			alphaDirection = -1;
		}

		void CheckDestroy ()
		{
			// if outside viewpoint, fade out
			if (transform.position.x < destroyXPos && alphaDirection > 0) {
				FadeOut ();
			// if fully faded out, destroy it
			} else if (spriteRenderer.material.color.a == 0 && alphaDirection < 0) {
				Destroy (gameObject);
			}
		}
	}
}
