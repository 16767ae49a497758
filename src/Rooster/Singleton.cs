namespace Rooster {
	/// <summary>
	/// Keeps the first instance; a later copy, such as the one in a scene loaded again, destroys its
	/// own object.
	/// </summary>
	public class Singleton<T> : SingletonGame<T> where T : UnityEngine.MonoBehaviour {
		public virtual void Awake() {
			if (Instance != this)
				Destroy(gameObject);
		}
	}
}
