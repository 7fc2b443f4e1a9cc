/*
 * Keeps a scaled cover centred on the camera and animates its scale. StartBlind shrinks it toward
 * minScale, and StopBlind grows it back to maxScale and then deactivates the object. Each frame
 * the scale closes interpolatePosition of the remaining gap, 30% by default, until
 * Mathf.Approximately reports arrival.
 */
using UnityEngine;
using Belravio;

namespace NekoKaidan
{
	public class Blind : MonoBehaviour
	{
		/// <summary>基準となるカメラ</summary>
		public Camera targetCamera;
		
		/// <summary>最小倍率</summary>
		public float minScale;
		
		/// <summary>最大倍率</summary>
		public float maxScale;
		
		/// <summary>0&lt;=t&lt;1</summary>
		public float interpolatePosition = 0.3f;

		private int direction;	// 縮小方向 1 = 拡大 -1 = 縮小
		private bool isChanging;
		
		void Awake()
		{
			isChanging = false;	
			direction = -1;
			// Starts fully expanded, so the first StartBlind shrinks from maxScale.
			transform.localScale = new Vector3(maxScale, maxScale, 1.0f);
		}

		void Update()
		{
			Move();
			
			if(isChanging)
				ChangeScale();
		}

		/// <summary>transformをカメラの座標に連動させる</summary>
		private void Move()
		{
			var pos = targetCamera.transform.position;

			// そのままだとカメラとそれよりも前に表示されるオブジェクトの間に表示されるので奥側へ持っていく
			pos.z = transform.position.z;

			transform.position = pos;
		}

		/// <summary>transformの倍率を変化させる</summary>
		private void ChangeScale()
		{
			var s = transform.localScale.x;
			float t = 1.0f;

			if(direction < 0)	// 縮小
			{
				t = Mathf.Lerp(s, minScale, interpolatePosition);
				// Updating stops once the scale is within float tolerance of the target.
				isChanging = !Mathf.Approximately(t, minScale);
			}
			else				// 拡大
			{
				t = Mathf.Lerp(s, maxScale, interpolatePosition);
				isChanging = !Mathf.Approximately(t, maxScale);
				// The object hides only after it has fully expanded back.
				if(!isChanging)
					gameObject.SetActive(false);
			}

			// 倍率の適用
			transform.localScale = new Vector3(t, t, 1.0f);
		}
		
		/// <summary>blindを開始する</summary>
		public void StartBlind()
		{
			// 縮小する方向に設定
			direction = -1;
			isChanging = true;
		}
		
		/// <summary>blindを終了する</summary>
		public void StopBlind()
		{
			// 拡大する方向に設定
			direction = 1;
			isChanging = true;
			
			Log.D ("stop blind");
		}
	}
}
