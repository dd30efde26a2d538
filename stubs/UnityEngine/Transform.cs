// Stand-in for UnityEngine.Transform and RectTransform. World position = parent position + parent
// scale x local position; rotation is kept but moves nothing.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component, IEnumerable
    {
        internal Transform m_Parent;
        internal List<Transform> m_Children = new List<Transform>();
        private Vector3 m_LocalPosition;
        private Vector3 m_LocalScale = new Vector3(1, 1, 1);
        private Vector3 m_LocalEulerAngles;

        public Vector3 localPosition
        {
            get { return m_LocalPosition; }
            set { m_LocalPosition = value; }
        }

        public Vector3 localScale
        {
            get { return m_LocalScale; }
            set { m_LocalScale = value; }
        }

        public Vector3 localEulerAngles
        {
            get { return m_LocalEulerAngles; }
            set { m_LocalEulerAngles = value; }
        }

        internal Vector3 lossyScale
        {
            get { return m_Parent == null ? m_LocalScale : Vector3.Scale(m_Parent.lossyScale, m_LocalScale); }
        }

        public Vector3 position
        {
            get { return m_Parent == null ? m_LocalPosition : m_Parent.position + Vector3.Scale(m_Parent.lossyScale, m_LocalPosition); }
            set { m_LocalPosition = m_Parent == null ? value : Divide(value - m_Parent.position, m_Parent.lossyScale); }
        }

        public Transform parent
        {
            get { return m_Parent; }
            set { SetParent(value, true); }
        }

        public void SetParent(Transform parent)
        {
            SetParent(parent, true);
        }

        /// <summary>
        /// Only the world position is carried over when worldPositionStays is true; Unity also
        /// adjusts the local rotation and scale so they stay the same in world space.
        /// </summary>
        public void SetParent(Transform parent, bool worldPositionStays)
        {
            Vector3 world = position;
            bool wasActive = gameObject.activeInHierarchy;
            if (m_Parent != null)
            {
                m_Parent.m_Children.Remove(this);
            }
            else
            {
                Scene.Roots.Remove(gameObject);
            }
            m_Parent = parent;
            if (parent != null)
            {
                parent.m_Children.Add(this);
            }
            else if (!gameObject.m_Destroyed)
            {
                Scene.Roots.Add(gameObject);
            }
            if (worldPositionStays)
            {
                position = world;
            }
            if (!wasActive && gameObject.activeInHierarchy)
            {
                PlayerLoop.Activate(gameObject);
            }
        }

        /// <summary>
        /// Only a direct child whose name equals the whole string is found here; Unity reads '/' in
        /// the name as a path down the hierarchy.
        /// </summary>
        public Transform Find(string name)
        {
            return m_Children.Find(child => child.name == name);
        }

        public IEnumerator GetEnumerator()
        {
            return new List<Transform>(m_Children).GetEnumerator();
        }

        internal void CopyTo(Transform other)
        {
            other.m_LocalPosition = m_LocalPosition;
            other.m_LocalScale = m_LocalScale;
            other.m_LocalEulerAngles = m_LocalEulerAngles;
            RectTransform rect = this as RectTransform;
            if (rect != null)
            {
                ((RectTransform)other).sizeDelta = rect.sizeDelta;
            }
        }

        // A zero scale would make the local position infinite; that axis keeps the plain offset.
        private static Vector3 Divide(Vector3 v, Vector3 scale)
        {
            return new Vector3(scale.x == 0 ? v.x : v.x / scale.x, scale.y == 0 ? v.y : v.y / scale.y, scale.z == 0 ? v.z : v.z / scale.z);
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta;

        /// <summary>
        /// This rect and the corners below treat the pivot as the centre and ignore rotation; Unity
        /// places them by the pivot and rotates the corners.
        /// </summary>
        public Rect rect
        {
            get { return new Rect(-sizeDelta.x / 2, -sizeDelta.y / 2, sizeDelta.x, sizeDelta.y); }
        }

        public void GetWorldCorners(Vector3[] fourCornersArray)
        {
            Vector3 half = Vector3.Scale(lossyScale, new Vector3(sizeDelta.x / 2, sizeDelta.y / 2, 0));
            Vector3 p = position;
            fourCornersArray[0] = new Vector3(p.x - half.x, p.y - half.y, p.z);
            fourCornersArray[1] = new Vector3(p.x - half.x, p.y + half.y, p.z);
            fourCornersArray[2] = new Vector3(p.x + half.x, p.y + half.y, p.z);
            fourCornersArray[3] = new Vector3(p.x + half.x, p.y - half.y, p.z);
        }
    }
}
