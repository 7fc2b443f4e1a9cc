using UnityEngine;
using UnityEngine.UI;
using Belravio;

namespace NekoKaidan
{
	public class ScaleButton : MonoBehaviour 
	{
		private Button targetButton;

		public float changeScale = 0.5f;
		public float accel = 16.0f;
		private int deg = 0;
		
		private bool enableScaling = false;

		void Start()
		{
			// The button is expected on the parent object; the pulse plays on every click.
			targetButton = this.transform.parent.GetComponent<Button>();
			targetButton.onClick.AddListener(StartScaling);
			ResetScaling();
		}
		
		void Update()
		{
			if(!enableScaling)
				return;
			 
			// One pulse is a half sine wave: deg counts frames, and deg * accel is the angle in
			// degrees. With accel 16 it ends after about 12 frames.
			float scale = Mathf.Sin(Mathf.Deg2Rad * deg++ * accel);
			var ls = targetButton.transform.localScale;
			ls.x = 1.0f + scale * changeScale;
			ls.y = 1.0f + scale * changeScale;

			targetButton.transform.localScale = ls;
			
			// Restores the exact scale of 1 at the end so rounding leaves no residual scale.
			if(deg * accel > 180.0f)
			{
				targetButton.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
				enableScaling = false;
			}
		}

		public void StartScaling()
		{
			enableScaling = true;
			deg = 0;
		}

		public void ResetScaling()
		{
			enableScaling = false;
			targetButton.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
			deg = 0;
		}
	}
}
