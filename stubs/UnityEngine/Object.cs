// Stand-in for UnityEngine.Object: names, lifetime (a destroyed object equals null), Instantiate and
// the Find functions over the running scene.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        [NonSerialized]
        internal bool m_Destroyed;
        [NonSerialized]
        private string m_Name = string.Empty;

        public virtual string name
        {
            get { return m_Name; }
            set { m_Name = value; }
        }

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = (object)a == null || a.m_Destroyed;
            bool bNull = (object)b == null || b.m_Destroyed;
            if (aNull || bNull)
            {
                return aNull && bNull;
            }
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public static implicit operator bool(Object o)
        {
            return o != null;
        }

        public override bool Equals(object other)
        {
            return other is Object && this == (Object)other;
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        /// <summary>
        /// Unity adds the type in parentheses after the name; this stub gives only the name.
        /// </summary>
        public override string ToString()
        {
            return name;
        }

        public static void Destroy(Object obj)
        {
            PlayerLoop.s_PendingDestroy.Add(obj);
        }

        public static void DestroyImmediate(Object obj)
        {
            if (obj == null)
            {
                return;
            }
            GameObject go = obj as GameObject;
            if (go != null)
            {
                Transform parent = go.transform.m_Parent;
                if (parent != null)
                {
                    parent.m_Children.Remove(go.transform);
                    go.transform.m_Parent = null;
                }
                Scene.Roots.Remove(go);
                foreach (GameObject child in Scene.Walk(go, true))
                {
                    foreach (Component c in child.m_Components)
                    {
                        PlayerLoop.Send(c, "OnDestroy");
                        c.m_Destroyed = true;
                    }
                    child.m_Destroyed = true;
                }
            }
            else if (obj is Component)
            {
                // Unity refuses to destroy a Transform; this stub removes it like any other
                // component.
                Component c = (Component)obj;
                PlayerLoop.Send(c, "OnDestroy");
                c.gameObject.m_Components.Remove(c);
                c.m_Destroyed = true;
            }
            else
            {
                obj.m_Destroyed = true;
            }
        }

        /// <summary>
        /// This does nothing here; Unity keeps the object alive across scene loads.
        /// </summary>
        public static void DontDestroyOnLoad(Object target)
        {
        }

        public static Object FindObjectOfType(Type type)
        {
            Object[] found = FindObjectsOfType(type);
            return found.Length > 0 ? found[0] : null;
        }

        // The array has the requested element type, so `as CheckPoint[]` works on the result.
        public static Object[] FindObjectsOfType(Type type)
        {
            List<Object> found = new List<Object>();
            foreach (GameObject go in Scene.All())
            {
                if (type == typeof(GameObject))
                {
                    found.Add(go);
                    continue;
                }
                foreach (Component c in go.m_Components)
                {
                    if (type.IsInstanceOfType(c))
                    {
                        found.Add(c);
                    }
                }
            }
            Array result = Array.CreateInstance(type, found.Count);
            for (int i = 0; i < found.Count; i++)
            {
                result.SetValue(found[i], i);
            }
            return (Object[])result;
        }

        // Copies the whole hierarchy; references that pointed inside the original point to the copies.
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            GameObject source = original is Component ? ((Component)original).gameObject : (GameObject)original;
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            GameObject copy = CopyHierarchy(source, null, map);
            copy.name = source.name + "(Clone)";
            // The rotation is ignored here; Unity applies it to the copy.
            copy.transform.position = position;
            foreach (KeyValuePair<Object, Object> pair in map)
            {
                if (pair.Key is Component && !(pair.Key is Transform))
                {
                    CopyFields(pair.Key, pair.Value, pair.Key.GetType(), map);
                }
            }
            Scene.Roots.Add(copy);
            if (copy.activeInHierarchy)
            {
                PlayerLoop.Activate(copy);
            }
            return map[original];
        }

        private static GameObject CopyHierarchy(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            GameObject copy = new GameObject(source.name, source.transform.GetType(), false);
            copy.m_Active = source.m_Active;
            map[source] = copy;
            map[source.transform] = copy.transform;
            copy.transform.m_Parent = parent;
            if (parent != null)
            {
                parent.m_Children.Add(copy.transform);
            }
            source.transform.CopyTo(copy.transform);
            foreach (Component c in source.m_Components)
            {
                if (!(c is Transform))
                {
                    Component cc = (Component)Activator.CreateInstance(c.GetType(), true);
                    copy.Attach(cc);
                    map[c] = cc;
                }
            }
            foreach (Transform child in source.transform.m_Children)
            {
                CopyHierarchy(child.gameObject, copy.transform, map);
            }
            return copy;
        }

        private static void CopyFields(object from, object to, Type type, Dictionary<Object, Object> map)
        {
            for (Type t = type; t != null && t != typeof(Component) && t != typeof(object); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    // Private fields are copied too unless marked NonSerialized; Unity copies them
                    // only with SerializeField.
                    if (f.IsDefined(typeof(NonSerializedAttribute), false) || f.IsInitOnly)
                    {
                        continue;
                    }
                    object value = CopyValue(f.GetValue(from), map, out bool copied);
                    if (copied)
                    {
                        f.SetValue(to, value);
                    }
                }
            }
        }

        // Copies what Unity would serialize: objects (remapped), structs and plain values. Other
        // references keep the value the new component was constructed with.
        private static object CopyValue(object value, Dictionary<Object, Object> map, out bool copied)
        {
            copied = true;
            if (value == null || value is string || value.GetType().IsPrimitive || value.GetType().IsEnum)
            {
                return value;
            }
            if (value is Object)
            {
                Object mapped;
                return map.TryGetValue((Object)value, out mapped) ? mapped : value;
            }
            if (value.GetType().IsValueType)
            {
                object boxed = value;
                CopyFields(value, boxed, value.GetType(), map);
                return boxed;
            }
            // Arrays and lists end up here, so they are not copied, whereas Unity copies them.
            copied = false;
            return null;
        }
    }
}
