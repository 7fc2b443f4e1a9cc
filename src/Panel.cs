/*
 * Caps a UI panel's height at MaxHeight, once, at start.
 */
using UnityEngine;
using Belravio;

namespace NekoKaidan
{
	public class Panel : MonoBehaviour
	{
		public float MaxHeight = 1920.0f;

		private void Start()
		{
			RectTransform rectTransform = GetComponent<RectTransform>();
			Log.D ("panel rect height:"+rectTransform.rect.height);
			// E.g. a rect 2200 high gets centred anchors and becomes 1920 high at its current
			// width.
			if(MaxHeight < rectTransform.rect.height)
			{
				Log.D ("apply MaxHeight");
				rectTransform.anchorMin = new Vector2(0.5f, 0.5f);
				rectTransform.anchorMax = new Vector2(0.5f, 0.5f);
				rectTransform.sizeDelta = new Vector2(rectTransform.rect.width, MaxHeight);
			}
		}
	}
}
