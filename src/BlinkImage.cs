/*
 * Blinks the attached UI Image forever: it stays fully opaque for about one second, turns
 * invisible for about a quarter second, then repeats. Update compares Time.time against the last
 * switch time, and isWaiting selects which of the two phases is running.
 */
using UnityEngine;
using UnityEngine.UI;

namespace NekoKaidan
{
	public class BlinkImage : MonoBehaviour
	{
		Image image;
		int dir;
		float waitTime;
		bool isWaiting;
		
		// Use this for initialization
		void Start ()
		{
			// The Image must be on the same GameObject. Start forces alpha to 1 so that the first
			// phase is always the visible one.
			image = gameObject.GetComponent<Image> ();
			dir = 1;
			waitTime = Time.time;
			isWaiting = true;
			Color color = image.color;
			color.a = 1;
			image.color = color;
		}
		
		void Update ()
		{
			//1秒間待機
			if (isWaiting) {
				// Both phases compare against waitTime, so each switch has to reset it; otherwise
				// the next phase would end at once.
				if (Time.time - waitTime > 1) {
					isWaiting = false;
					waitTime = Time.time;
					Color color = image.color;
					color.a = 0;
					image.color = color;
				}
			} else {
				//点滅
				if (Time.time - waitTime > 0.25f) {
					isWaiting = true;
					waitTime = Time.time;
					Color color = image.color;
					color.a = 1;
					image.color = color;
				}
				// Logs every frame while the image is hidden.
				Belravio.Log.D("not waiting a:" + image.color.a + " diff:" + (Time.time - waitTime));
			}
		}
	}
}
