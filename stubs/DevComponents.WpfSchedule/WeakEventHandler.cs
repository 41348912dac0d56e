// Stand-ins for the vendor's weak event helpers (absent from this commit), written from the calls
// in DevComponents.WpfSchedule: a handler that holds its target weakly, and the event that calls
// such handlers.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace DevComponents.WpfSchedule
{
    public class WeakEventHandler<T> where T : EventArgs
    {
        private readonly WeakReference _Target;
        private readonly MethodInfo _Method;

        public WeakEventHandler(EventHandler<T> handler)
        {
            _Target = new WeakReference(handler.Target);
            _Method = handler.Method;
        }

        /// <summary>Calls the handler; returns false once its target has been collected.</summary>
        public bool Invoke(object sender, T e)
        {
            object target = _Target.Target;
            if (target == null && !_Method.IsStatic)
                return false;
            _Method.Invoke(target, new object[] { sender, e });
            return true;
        }
    }

    public class WeakEvent<T> where T : EventArgs
    {
        private readonly List<WeakEventHandler<T>> _Handlers = new List<WeakEventHandler<T>>();

        public void AddHandler(WeakEventHandler<T> handler)
        {
            lock (_Handlers)
                _Handlers.Add(handler);
        }

        public void Raise(object sender, T e)
        {
            WeakEventHandler<T>[] handlers;
            lock (_Handlers)
                handlers = _Handlers.ToArray();
            foreach (WeakEventHandler<T> handler in handlers)
            {
                if (!handler.Invoke(sender, e))
                    lock (_Handlers)
                        _Handlers.Remove(handler);
            }
        }
    }
}
