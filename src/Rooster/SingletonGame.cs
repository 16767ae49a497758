using UnityEngine;

namespace Rooster {
	/// <summary>
	/// Instance is the scene's T or, where the scene has none, a new object named after T holding a
	/// new T. It is kept until destroyed, then looked up again.
	/// </summary>
	public class SingletonGame<T> : MonoBehaviour where T : MonoBehaviour {
		private static T instance;
		
		public static T Instance {
			get {
				if (instance == null) {
					instance = FindObjectOfType<T>();
					if (instance == null)
						instance = new GameObject(typeof(T).Name).AddComponent<T>();
				}
				return instance;
			}
		}
	}
}
