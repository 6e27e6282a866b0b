// Stand-ins for the Unity engine's UnityEvent types.
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        private readonly List<UnityAction> calls = new List<UnityAction>();

        public void AddListener(UnityAction call)
        {
            calls.Add(call);
        }

        public void RemoveListener(UnityAction call)
        {
            calls.Remove(call);
        }

        public void Invoke()
        {
            foreach (UnityAction call in calls.ToArray())
            {
                call();
            }
        }
    }

    /// <summary>
    /// Empty in this stub, unlike Unity, whose generic events take listeners and invoke them.
    /// </summary>
    public class UnityEvent<T0>
    {
    }

    public class UnityEvent<T0, T1>
    {
    }
}
