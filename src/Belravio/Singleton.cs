using UnityEngine;

namespace Belravio
{
	/// <summary>
	/// One live instance per type: the one alive, else one found in the scene, else a new GameObject named
	/// after T. The first is kept across scene loads and runs Setup once; a second destroys its object.
	/// </summary>
	public class Singleton<T> : MonoBehaviour where T : MonoBehaviour
	{
		private static T instance;

		public static T Instance
		{
			get {
				if (instance == null) {
					instance = FindObjectOfType<T> ();
				}
				if (instance == null) {
					instance = new GameObject (typeof(T).Name).AddComponent<T> ();
				}
				return instance;
			}
		}

		protected virtual void Awake ()
		{
			if (instance == null) {
				instance = this as T;
			} else if (instance != this) {
				Destroy (gameObject);
				return;
			}
			DontDestroyOnLoad (gameObject);
			Setup ();
		}

		protected virtual void Setup ()
		{
		}
	}
}
