// Stand-in for the engine's GameObject: a named, layered, activatable holder of components in a hierarchy.
using System;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> _components = new List<Component>();
        internal bool _activeSelf = true;
        internal bool _isAsset;
        internal bool _persistent;
        internal int _sceneHandle;
        internal bool _live;

        public int layer;

        public GameObject(string name)
        {
            this.name = name;
            _components.Add(new Transform { _gameObject = this });
            Engine.Register(this);
        }

        public Transform transform => (Transform)_components[0];

        public GameObject gameObject => this;

        public bool activeInHierarchy => _activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public Scene scene => new Scene(transform.root.gameObject._persistent ? Engine.PersistentSceneHandle : _sceneHandle);

        public void SetActive(bool value)
        {
            if (_activeSelf == value)
            {
                return;
            }
            bool wasActive = activeInHierarchy;
            _activeSelf = value;
            Engine.OnActivityChanged(this, wasActive);
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type type)
        {
            Component component = (Component)Activator.CreateInstance(type, true);
            component._gameObject = this;
            _components.Add(component);
            Engine.OnComponentAdded(component);
            return component;
        }

        public T GetComponent<T>()
        {
            foreach (Component component in _components)
            {
                if (component is T found && !component._destroyed)
                {
                    return found;
                }
            }
            return default;
        }

        public T[] GetComponents<T>()
        {
            List<T> results = new List<T>();
            Collect(results, false, false);
            return results.ToArray();
        }

        public T GetComponentInChildren<T>()
        {
            T[] all = GetComponentsInChildren<T>();
            return all.Length > 0 ? all[0] : default;
        }

        public T[] GetComponentsInChildren<T>()
        {
            return GetComponentsInChildren<T>(false);
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            List<T> results = new List<T>();
            Collect(results, true, includeInactive);
            return results.ToArray();
        }

        /// <summary>
        /// The engine's GetComponentInParent skips inactive objects unless asked to include them,
        /// but this stub searches this object and every ancestor whether or not they are active.
        /// </summary>
        public T GetComponentInParent<T>()
        {
            for (Transform current = transform; current != null; current = current.parent)
            {
                T found = current.gameObject.GetComponent<T>();
                if (found != null)
                {
                    return found;
                }
            }
            return default;
        }

        private void Collect<T>(List<T> results, bool children, bool includeInactive)
        {
            foreach (Component component in _components)
            {
                if (component is T found && !component._destroyed)
                {
                    results.Add(found);
                }
            }
            if (children)
            {
                foreach (Transform child in transform._children)
                {
                    if (includeInactive || child.gameObject._activeSelf)
                    {
                        child.gameObject.Collect(results, true, includeInactive);
                    }
                }
            }
        }
    }
}
