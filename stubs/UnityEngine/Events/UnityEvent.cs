// Stand-in for UnityEngine.Events: UnityAction and UnityEvent, whose listeners run in the order they were added.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public delegate void UnityAction<T0>(T0 arg0);

    [Serializable]
    public abstract class UnityEventBase
    {
        internal List<object> targets = new List<object>();
        internal List<Delegate> calls = new List<Delegate>();

        internal void Add(Delegate call)
        {
            targets.Add(call.Target);
            calls.Add(call);
        }

        // Instantiate moves a listener's target into the cloned tree, as with a listener wired in the inspector; the call follows it.
        // A listener on a destroyed object is skipped.
        internal List<Delegate> Live()
        {
            List<Delegate> res = new List<Delegate>();
            for (int i = 0; i < calls.Count; i++)
            {
                if (!ReferenceEquals(calls[i].Target, targets[i])) calls[i] = Delegate.CreateDelegate(calls[i].GetType(), targets[i], calls[i].Method);
                if (!(targets[i] is Object o) || o != null) res.Add(calls[i]);
            }
            return res;
        }
    }

    [Serializable]
    public class UnityEvent : UnityEventBase
    {
        public void AddListener(UnityAction call) { Add(call); }

        public void Invoke()
        {
            foreach (UnityAction call in Live()) call();
        }
    }

    [Serializable]
    public abstract class UnityEvent<T0> : UnityEventBase
    {
        public void AddListener(UnityAction<T0> call) { Add(call); }

        public void Invoke(T0 arg0)
        {
            foreach (UnityAction<T0> call in Live()) call(arg0);
        }
    }
}
