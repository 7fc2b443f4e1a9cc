// Stand-in for the Unity engine (UnityEngine): sprites, renderers, the camera, the animator and Resources.Load.
// Nothing is drawn; sizes and colours are kept so that the scripts can read them back.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public class Texture2D : Object
	{
		public int width, height;
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
	}

	public class Sprite : Object
	{
		public Rect rect;
		public float pixelsPerUnit;
		public Bounds bounds { get { return new Bounds(Vector3.zero, new Vector3(rect.width / pixelsPerUnit, rect.height / pixelsPerUnit)); } }

		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit = 100)
		{
			return new Sprite { rect = rect, pixelsPerUnit = pixelsPerUnit, name = texture.name ?? "" };
		}
	}

	public class Material : Object
	{
		public Color color = Color.white;
	}

	public class Renderer : Component
	{
		public Material material = new Material();
		public string sortingLayerName = "Default";
		public virtual Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }
		internal override void OnCopied() { material = new Material { color = material.color }; }
	}

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
		public Color color = Color.white;

		/// <summary>The sprite's size times the lossy scale, around the position.</summary>
		public override Bounds bounds
		{
			get {
				var size = sprite == null ? Vector3.zero : Vector3.Scale(sprite.bounds.size, transform.lossyScale);
				return new Bounds(transform.position, new Vector3(Math.Abs(size.x), Math.Abs(size.y)));
			}
		}
	}

	public class Camera : Behaviour
	{
		public float orthographicSize = 5, aspect = 1;

		/// <summary>Orthographic: (0,0) is the view's lower left corner, (1,1) the upper right.</summary>
		public Vector3 WorldToViewportPoint(Vector3 position)
		{
			var p = transform.position;
			return new Vector3((position.x - p.x) / (2 * orthographicSize * aspect) + 0.5f, (position.y - p.y) / (2 * orthographicSize) + 0.5f, position.z - p.z);
		}
	}

	/// <summary>Keeps the parameters it is given; plays no animation.</summary>
	public class Animator : Behaviour
	{
		readonly Dictionary<string, object> parameters = new Dictionary<string, object>();
		public void SetInteger(string name, int value) { parameters[name] = value; }
		public void SetBool(string name, bool value) { parameters[name] = value; }
		public void SetTrigger(string name) { parameters[name] = true; }
		public void ResetTrigger(string name) { parameters.Remove(name); }
	}

	public class TextAsset : Object
	{
		public string text;
	}

	/// <summary>Files under Resources/ beside the running program: PATH.json or PATH.txt as a TextAsset, PATH.png as a
	/// Sprite sized from the PNG header at 100 pixels a unit; null when there is none.</summary>
	public static class Resources
	{
		public static Object Load(string path)
		{
			var file = Path.Combine(AppContext.BaseDirectory, "Resources", path);
			foreach (var ext in new[] { ".json", ".txt" }) {
				if (File.Exists(file + ext)) return new TextAsset { text = File.ReadAllText(file + ext), name = Path.GetFileName(path) };
			}
			if (!File.Exists(file + ".png")) return null;
			var header = new byte[24];
			using (var stream = File.OpenRead(file + ".png")) stream.ReadExactly(header, 0, 24);
			var texture = new Texture2D(BigEndian(header, 16), BigEndian(header, 20)) { name = Path.GetFileName(path) };
			return Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0.5f, 0.5f), 100);
		}

		public static T Load<T>(string path) where T : Object { return Load(path) as T; }

		static int BigEndian(byte[] b, int i) { return b[i] << 24 | b[i + 1] << 16 | b[i + 2] << 8 | b[i + 3]; }
	}
}
