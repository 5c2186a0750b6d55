// Stand-in for the engine's Component, Behaviour and MonoBehaviour: parts of a GameObject that get the engine's messages.
using System.Collections;

namespace UnityEngine
{
    public class Component : Object
    {
        internal GameObject _gameObject;
        internal bool _awoken;
        internal bool _onEnableCalled;
        internal bool _started;

        public GameObject gameObject => _gameObject;

        public Transform transform => _gameObject.transform;

        public T GetComponent<T>()
        {
            return _gameObject.GetComponent<T>();
        }

        public T[] GetComponents<T>()
        {
            return _gameObject.GetComponents<T>();
        }

        public T GetComponentInChildren<T>()
        {
            return _gameObject.GetComponentInChildren<T>();
        }

        public T[] GetComponentsInChildren<T>()
        {
            return _gameObject.GetComponentsInChildren<T>();
        }

        public T GetComponentInParent<T>()
        {
            return _gameObject.GetComponentInParent<T>();
        }

        internal virtual bool IsEnabled => true;
    }

    public class Behaviour : Component
    {
        internal bool _enabled = true;

        public bool enabled
        {
            get => _enabled;
            set
            {
                if (_enabled != value)
                {
                    _enabled = value;
                    Engine.OnEnabledChanged(this);
                }
            }
        }

        public bool isActiveAndEnabled => _enabled && _gameObject.activeInHierarchy;

        internal override bool IsEnabled => _enabled;
    }

    public class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            // Unlike the engine, which refuses with an error when the object is inactive, this
            // always starts the routine and runs it to its first yield.
            return Engine.StartCoroutine(this, routine);
        }
    }

    /// <summary>
    /// A running coroutine; yielding one waits for it to finish.
    /// </summary>
    public sealed class Coroutine
    {
        /// <summary>
        /// Unlike the engine's Coroutine, this class does not derive from YieldInstruction.
        /// </summary>
        internal MonoBehaviour _owner;
        internal System.Collections.Generic.Stack<IEnumerator> _stack = new System.Collections.Generic.Stack<IEnumerator>();
        internal float _resumeTime;
        internal int _startFrame;
        internal Coroutine _waitFor;
        internal bool _done;
    }

    public class YieldInstruction
    {
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float _seconds;

        public WaitForSeconds(float seconds)
        {
            _seconds = seconds;
        }
    }
}
