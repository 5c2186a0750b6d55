// Stand-in for the engine's Object: names, destroyed-is-null comparison, Instantiate, Destroy and scene-wide look-ups.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        private string _name = "";

        internal bool _destroyed;

        public string name
        {
            get => this is Component component && component.gameObject != null ? component.gameObject.name : _name;
            set
            {
                if (this is Component component && component.gameObject != null)
                {
                    component.gameObject.name = value;
                }
                else
                {
                    _name = value ?? "";
                }
            }
        }

        public static implicit operator bool(Object obj)
        {
            return !ReferenceEquals(obj, null) && !obj._destroyed;
        }

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = !a;
            bool bNull = !b;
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

        public override bool Equals(object other)
        {
            return other is Object obj ? this == obj : other == null && !this;
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        /// <summary>
        /// The engine puts the type's full name, namespace included, in the brackets; this stub
        /// uses the short type name.
        /// </summary>
        public override string ToString()
        {
            return name + " (" + GetType().Name + ")";
        }

        public static T Instantiate<T>(T original) where T : Object
        {
            return (T)Engine.Clone(original, null, null, null);
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            return (T)Engine.Clone(original, position, rotation, null);
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object
        {
            return (T)Engine.Clone(original, position, rotation, parent);
        }

        public static void Destroy(Object obj)
        {
            Engine.Destroy(obj, 0f);
        }

        public static void Destroy(Object obj, float delay)
        {
            Engine.Destroy(obj, delay);
        }

        /// <summary>
        /// The engine keeps only root objects or components on them, and warns for a child. Here a
        /// child or its component marks its root as kept.
        /// </summary>
        public static void DontDestroyOnLoad(Object target)
        {
            GameObject gameObject = target as GameObject ?? (target as Component)?.gameObject;
            if (gameObject != null)
            {
                gameObject.transform.root.gameObject._persistent = true;
            }
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            foreach (T found in Engine.Live<T>())
            {
                return found;
            }
            return null;
        }

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            return new List<T>(Engine.Live<T>()).ToArray();
        }
    }
}
