/*
 * Sizes a UI bar to show progress as the share of steps done.
 */
using UnityEngine;

namespace NekoKaidan
{
	public class StatusBar : MonoBehaviour
	{
		public RectTransform barRectTransform;
		public int maxWidth;
		public int maxSteps;
		public int currentSteps;
		
		// Use this for initialization
		void Start ()
		{
			// Both counts start at zero, so the bar stays empty until UpdateSteps provides values.
			maxSteps = 0;
			currentSteps = 0;
		}

		void Update ()
		{
			var size = barRectTransform.sizeDelta;
			// Recomputed every frame, so a single UpdateSteps call is enough to move the bar.
			size.x = barWidth ();
			barRectTransform.sizeDelta = size;
		}

		public void UpdateSteps (int maxSteps, int currentSteps)
		{
			this.maxSteps = maxSteps;
			this.currentSteps = currentSteps;
		}

		private float barWidth ()
		{
			// A maximum of zero yields width 0 instead of dividing by zero.
			if (maxSteps == 0)
				return 0;

			// For example, 30 of 120 steps with maxWidth 400 gives 0.25 × 400 = 100. Counts above
			// the maximum produce a bar wider than maxWidth.
			return (float)currentSteps / (float)maxSteps * maxWidth;
		}
	}
}
