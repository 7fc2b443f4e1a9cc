/*
 * Shows a fading left or right arrow when the player climbs again within fastClimbTime of the
 * previous climb. ShowEffect checks the timing and switches to the arrow for the given direction.
 * Update then fades that arrow's alpha linearly from 1 to 0 over transrateTime; when the fade
 * ends, StopEffect hides both arrows and this object.
 */
using UnityEngine;
using Belravio;

namespace NekoKaidan
{
	public class FastEffect : MonoBehaviour
	{
		/// <summary>矢印 0 = 左 1 = 右</summary>
		public GameObject[] effects;
		private SpriteRenderer[] renderers = new SpriteRenderer[2];

		/// <summary>現在アクティブな矢印のインデックス</summary>
		private int enableIndex;

		/// <summary>高速と判定されるまでの時間(秒)</summary>
		public float fastClimbTime;
		
		/// <summary>最後にエフェクトを再生した時間</summary>
		private float oldClimbTime;
		private float startTime;
		/// <summary>透明になるまでの時間</summary>
		public float transrateTime;

		void Start()
		{
			renderers[0] = effects[0].GetComponent<SpriteRenderer>();
			renderers[1] = effects[1].GetComponent<SpriteRenderer>();

			enableIndex = -1;
			// With -1, the first call's interval is the elapsed time plus one second.
			oldClimbTime = -1.0f;
			startTime = -1.0f;
			this.gameObject.SetActive (false);
		}
		
		void Update()
		{
			if (!this.gameObject.activeSelf)
				return;

			if (enableIndex < 0)
				return;

			// E.g. 0.15 s after the start, with transrateTime 0.3, t is 0.5 and alpha is 0.5.
			var t = (Time.fixedTime - startTime) / transrateTime;

			if(t > 1.0f)
			{
				StopEffect();
				return;
			}

			var alpha = Mathf.Lerp(1.0f, 0.0f, t);
			ChangeAlpha(enableIndex, alpha); 
		}

		private void ChangeAlpha(int index, float alpha)
		{
			var color = renderers [index].color;
			color.a = alpha;
			renderers[index].color = color;
		}
		
		public void StopEffect()
		{
			enableIndex = -1;
			ChangeAlpha(0, 0);
			ChangeAlpha(1, 0);
			effects [0].SetActive (false);
			effects [1].SetActive (false);
			this.gameObject.SetActive (false);
		}

		/// <summary>エフェクトの表示を開始する</summary>
		private void StartEffect(int index)
		{
			enableIndex = index;

			// Picks the other arrow: index 0 gives 1, and 1 gives 0.
			var negativeIndex = (~index) & 1;
			effects [enableIndex].SetActive (true);
			effects [negativeIndex].SetActive (false);
			ChangeAlpha(index, 1.0f);
			this.gameObject.SetActive (true);
			startTime = Time.fixedTime;
		}

		public void ShowEffect(int direction)
		{
			if(!isFast())
				return;

			var index = direction < 0 ? 0 : 1;
			// The same direction restarts the fade without stopping first.
			if(enableIndex != index)
			{
				StopEffect();
			}
			StartEffect (index);
		}

		/// <summary>高速判定したければこれを呼ぶ</summary>
		private bool isFast()
		{
			var runTime = Time.fixedTime - oldClimbTime;
			// Every call records the time, whether fast or not, so each climb is measured from the
			// one before.
			oldClimbTime = Time.fixedTime;
			return (runTime <= fastClimbTime);
		}
	}
}
