// Stand-in for Unity's trigger physics: Collider and BoxCollider. Every frame, when a trigger's world box
// and another collider's world box start to overlap, both objects get OnTriggerEnter(other); when they
// stop, OnTriggerExit(other). A box of zero scale overlaps nothing.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Collider : Component
    {
        private static HashSet<KeyValuePair<Collider, Collider>> s_Touching = new HashSet<KeyValuePair<Collider, Collider>>();

        public bool isTrigger;

        internal virtual bool Bounds(out Vector3 min, out Vector3 max)
        {
            min = max = transform.position;
            return false;
        }

        internal static void Step(List<GameObject> scene)
        {
            List<Collider> all = new List<Collider>();
            foreach (GameObject go in scene)
            {
                foreach (Component c in go.m_Components)
                {
                    if (c is Collider)
                    {
                        all.Add((Collider)c);
                    }
                }
            }
            HashSet<KeyValuePair<Collider, Collider>> now = new HashSet<KeyValuePair<Collider, Collider>>();
            for (int i = 0; i < all.Count; i++)
            {
                for (int j = i + 1; j < all.Count; j++)
                {
                    // No Rigidbody is needed on either object in this stub, whereas Unity sends
                    // trigger messages only when at least one of the pair has a Rigidbody.
                    if ((all[i].isTrigger || all[j].isTrigger) && Overlap(all[i], all[j]))
                    {
                        now.Add(new KeyValuePair<Collider, Collider>(all[i], all[j]));
                    }
                }
            }
            foreach (KeyValuePair<Collider, Collider> pair in s_Touching)
            {
                if (!now.Contains(pair) && pair.Key != null && pair.Value != null && pair.Key.gameObject.activeInHierarchy && pair.Value.gameObject.activeInHierarchy)
                {
                    Tell(pair.Key, pair.Value, "OnTriggerExit");
                }
            }
            foreach (KeyValuePair<Collider, Collider> pair in now)
            {
                if (!s_Touching.Contains(pair))
                {
                    Tell(pair.Key, pair.Value, "OnTriggerEnter");
                }
            }
            s_Touching = now;
        }

        private static void Tell(Collider a, Collider b, string message)
        {
            foreach (MonoBehaviour m in a.GetComponents())
            {
                PlayerLoop.Send(m, message, b);
            }
            foreach (MonoBehaviour m in b.GetComponents())
            {
                PlayerLoop.Send(m, message, a);
            }
        }

        private List<MonoBehaviour> GetComponents()
        {
            List<MonoBehaviour> list = new List<MonoBehaviour>();
            foreach (Component c in gameObject.m_Components)
            {
                if (c is MonoBehaviour)
                {
                    list.Add((MonoBehaviour)c);
                }
            }
            return list;
        }

        private static bool Overlap(Collider a, Collider b)
        {
            Vector3 aMin, aMax, bMin, bMax;
            if (!a.Bounds(out aMin, out aMax) || !b.Bounds(out bMin, out bMax))
            {
                return false;
            }
            return aMin.x < bMax.x && bMin.x < aMax.x && aMin.y < bMax.y && bMin.y < aMax.y && aMin.z < bMax.z && bMin.z < aMax.z;
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 size = new Vector3(1, 1, 1);

        /// <summary>
        /// In this stub the box stays aligned to the world axes, ignoring rotation, and has no
        /// centre offset; Unity's BoxCollider turns with its transform and has a center.
        /// </summary>
        internal override bool Bounds(out Vector3 min, out Vector3 max)
        {
            Vector3 scale = transform.lossyScale;
            Vector3 c = transform.position;
            Vector3 half = Vector3.Scale(scale, size) * 0.5f;
            half = new Vector3(Mathf.Abs(half.x), Mathf.Abs(half.y), Mathf.Abs(half.z));
            min = c - half;
            max = c + half;
            return half.x > 0 && half.y > 0 && half.z > 0;
        }
    }
}
