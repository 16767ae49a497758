// Stand-in for Prime31's CharacterController2D plug-in: move() slides the object's box through the
// solid boxes of platformMask, x then y, stopping at the first box it would enter.
using System;
using System.Linq;
using UnityEngine;

namespace Prime31
{
    public class CharacterController2D : MonoBehaviour
    {
        public LayerMask platformMask;
        [HideInInspector]
        public bool ignoreOneWayPlatformsThisFrame;
        public bool isGrounded;
        public Vector3 velocity;

        public event Action<RaycastHit2D> onControllerCollidedEvent;
        public event Action<Collider2D> onTriggerEnterEvent;
        public event Action<Collider2D> onTriggerExitEvent;

        /// <summary>
        /// This stub has no one-way platforms, slopes or skin width and fires
        /// onControllerCollidedEvent at most once per axis with only the collider set, whereas the
        /// plug-in casts rays and reports every hit.
        /// </summary>
        public void move(Vector3 deltaMovement)
        {
            Vector3 start = transform.position;
            isGrounded = false;
            transform.position += new Vector3(Sweep(0, deltaMovement.x), 0);
            float dy = Sweep(1, deltaMovement.y);
            transform.position += new Vector3(0, dy);
            if (Time.deltaTime > 0) velocity = (transform.position - start) / Time.deltaTime;
            ignoreOneWayPlatformsThisFrame = false;
        }

        // How far the box can go along one axis (0 x, 1 y) before it enters a solid box.
        float Sweep(int axis, float d)
        {
            var box = GetComponent<BoxCollider2D>();
            BoxCollider2D stop = null;
            foreach (BoxCollider2D o in Physics2D.Boxes().Where(o => !o.isTrigger && o.gameObject != gameObject && (platformMask >> o.gameObject.layer & 1) != 0))
            {
                Vector2 v = box.Overlap(o);
                if ((axis == 0 ? v.y : v.x) <= 0.001f) continue;
                float gap = axis == 0 ? (d > 0 ? o.Min.x - box.Max.x : box.Min.x - o.Max.x) : (d > 0 ? o.Min.y - box.Max.y : box.Min.y - o.Max.y);
                if (gap > -0.001f && gap < Math.Abs(d))
                {
                    d = Math.Sign(d) * Math.Max(gap, 0);
                    stop = o;
                }
            }
            if (stop == null) return d;
            if (axis == 1 && d <= 0) isGrounded = true;
            if (onControllerCollidedEvent != null) onControllerCollidedEvent(new RaycastHit2D { collider = stop });
            return d;
        }

        void OnTriggerEnter2D(Collider2D col)
        {
            if (onTriggerEnterEvent != null) onTriggerEnterEvent(col);
        }

        void OnTriggerExit2D(Collider2D col)
        {
            if (onTriggerExitEvent != null) onTriggerExitEvent(col);
        }
    }
}
