using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Rooster {
	/// <summary>
	/// Copies of the scene's prefabs, by name: Spawn reuses a despawned copy or makes one, Despawn
	/// deactivates it back into the pool.
	/// </summary>
	public class PoolUtils : SingletonGame<PoolUtils> {
		public GameObject[] prefabs;
		private readonly List<Transform> despawned = new List<Transform>();
		private readonly Dictionary<Transform, int> spawnCount = new Dictionary<Transform, int>();
		
		public static Transform Spawn(string name, Vector3 position, Quaternion rotation) {
			Transform trans = Instance.despawned.FirstOrDefault(d => d != null && d.name == name);
			if (trans == null)
				trans = Instantiate(Instance.prefabs.First(p => p.name == name)).transform;
			Instance.despawned.Remove(trans);
			Instance.spawnCount[trans] = Count(trans) + 1;
			trans.position = position;
			trans.gameObject.SetActive(true);
			return trans;
		}
		
		public static T Spawn<T>(string name, Vector3 position, Quaternion rotation) {
			return Spawn(name, position, rotation).GetComponent<T>();
		}
		
		public static void Despawn(Transform trans) {
			trans.gameObject.SetActive(false);
			if (!Instance.despawned.Contains(trans))
				Instance.despawned.Add(trans);
		}
		
		public static void Despawn(Transform trans, float delay) {
			Instance.StartCoroutine(Instance.DespawnLater(trans, delay, Count(trans)));
		}
		
		private static int Count(Transform trans) {
			int count;
			return Instance.spawnCount.TryGetValue(trans, out count) ? count : 0;
		}
		
		// Skipped when the copy has been despawned and spawned again meanwhile.
		private IEnumerator DespawnLater(Transform trans, float delay, int spawn) {
			yield return new WaitForSeconds(delay);
			if (Count(trans) == spawn)
				Despawn(trans);
		}
	}
}
