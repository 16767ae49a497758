/*
 * Caches its transform in Awake and offers empty virtual 2D trigger and collision handlers for
 * subclasses to override.
 */
using UnityEngine;

namespace Rooster {
	public class MonoBase : MonoBehaviour {
	
		[HideInInspector]
		public Transform trans;

		void Awake()
		{
			trans = transform;
		}
		
		public virtual void OnTriggerEnter2D(Collider2D col)
		{
			
		}

		public virtual void OnTriggerExit2D(Collider2D col)
		{
		
		}

		public virtual void OnCollisionEnter2D(Collision2D col)
		{
		
		}
		
		public virtual void OnCollisionExit2D(Collision2D col)
		{
		}
	}
}
