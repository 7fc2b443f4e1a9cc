// Stand-in for the Unity engine's UI (UnityEngine.UI, UnityEngine.Events): graphics keep their colour, sprite and
// text; a button's onClick calls its listeners. Nothing is drawn.
using System.Collections.Generic;

namespace UnityEngine.Events
{
	public delegate void UnityAction();

	public class UnityEvent
	{
		readonly List<UnityAction> listeners = new List<UnityAction>();
		public void AddListener(UnityAction call) { listeners.Add(call); }
		public void Invoke() { foreach (var call in listeners.ToArray()) call(); }
	}
}

namespace UnityEngine.UI
{
	using UnityEngine.Events;

	public class VertexHelper
	{
		readonly List<Vector3> vertices = new List<Vector3>();
		public int currentVertCount { get { return vertices.Count; } }
		public void Clear() { vertices.Clear(); }
		public void AddVert(Vector3 position) { vertices.Add(position); }
	}

	public class Graphic : MonoBehaviour
	{
		public Color color = Color.white;

		/// <summary>Puts the quad of the object's rect into the mesh.</summary>
		protected virtual void OnPopulateMesh(VertexHelper vh)
		{
			vh.Clear();
			var rt = transform as RectTransform;
			var r = rt == null ? new Rect() : rt.rect;
			vh.AddVert(new Vector3(r.x, r.y));
			vh.AddVert(new Vector3(r.x, r.y + r.height));
			vh.AddVert(new Vector3(r.x + r.width, r.y + r.height));
			vh.AddVert(new Vector3(r.x + r.width, r.y));
		}
	}

	public class Image : Graphic
	{
		public Sprite sprite;
	}

	public class Text : Graphic
	{
		public string text = "";
	}

	public class Button : MonoBehaviour
	{
		public class ButtonClickedEvent : UnityEvent { }

		public ButtonClickedEvent onClick = new ButtonClickedEvent();
		/// <summary>The Image beside the button.</summary>
		public Image image { get { return GetComponent<Image>(); } }
	}
}
