using System;
using System.Collections.Generic;
using System.Reflection;

namespace Mango
{
    /// <summary>
    /// Event dispatch: listeners keyed by event name, typed (0 to 2 arguments) or taking the arguments as object[].
    /// A trigger reaches the typed listeners of its key whose arguments match (a listener of other types is logged as an
    /// error), and every _Objects listener of the key.
    /// </summary>
    public static class EventDispatcher
    {
        static readonly Dictionary<string, List<Delegate>> listeners = new Dictionary<string, List<Delegate>>();
        static readonly Dictionary<string, List<Action<object[]>>> objectListeners = new Dictionary<string, List<Action<object[]>>>();

        /// <summary>
        /// Adds a listener without arguments.
        /// </summary>
        public static void AddEventListener(string eventType, Action handler)
        {
            Add(eventType, handler);
        }

        /// <summary>
        /// Adds a listener with one argument.
        /// </summary>
        public static void AddEventListener<T>(string eventType, Action<T> handler)
        {
            Add(eventType, handler);
        }

        /// <summary>
        /// Adds a listener with two arguments.
        /// </summary>
        public static void AddEventListener<T, U>(string eventType, Action<T, U> handler)
        {
            Add(eventType, handler);
        }

        /// <summary>
        /// Removes a listener without arguments.
        /// </summary>
        public static void RemoveEventListener(string eventType, Action handler)
        {
            Remove(eventType, handler);
        }

        /// <summary>
        /// Removes a listener with one argument.
        /// </summary>
        public static void RemoveEventListener<T>(string eventType, Action<T> handler)
        {
            Remove(eventType, handler);
        }

        /// <summary>
        /// Removes a listener with two arguments.
        /// </summary>
        public static void RemoveEventListener<T, U>(string eventType, Action<T, U> handler)
        {
            Remove(eventType, handler);
        }

        /// <summary>
        /// Adds a listener that receives any event of the key, its arguments as object[].
        /// </summary>
        public static void AddEventListener_Objects(string eventType, Action<object[]> handler)
        {
            List<Action<object[]>> list;
            if (!objectListeners.TryGetValue(eventType, out list))
            {
                list = new List<Action<object[]>>();
                objectListeners[eventType] = list;
            }
            list.Add(handler);
        }

        /// <summary>
        /// Removes an _Objects listener.
        /// </summary>
        public static void RemoveEventListener_Objects(string eventType, Action<object[]> handler)
        {
            List<Action<object[]>> list;
            if (objectListeners.TryGetValue(eventType, out list))
            {
                list.Remove(handler);
                if (list.Count == 0)
                {
                    objectListeners.Remove(eventType);
                }
            }
        }

        /// <summary>
        /// Triggers an event without arguments.
        /// </summary>
        public static void TriggerEvent(string eventType)
        {
            foreach (Delegate d in Snapshot(eventType))
            {
                Action handler = d as Action;
                if (handler != null)
                {
                    Call(eventType, () => handler());
                }
                else
                {
                    Mismatch(eventType, d);
                }
            }
            TriggerObjects(eventType, new object[0]);
        }

        /// <summary>
        /// Triggers an event with one argument.
        /// </summary>
        public static void TriggerEvent<T>(string eventType, T arg1)
        {
            foreach (Delegate d in Snapshot(eventType))
            {
                Action<T> handler = d as Action<T>;
                if (handler != null)
                {
                    Call(eventType, () => handler(arg1));
                }
                else
                {
                    Mismatch(eventType, d);
                }
            }
            TriggerObjects(eventType, new object[] { arg1 });
        }

        /// <summary>
        /// Triggers an event with two arguments.
        /// </summary>
        public static void TriggerEvent<T, U>(string eventType, T arg1, U arg2)
        {
            foreach (Delegate d in Snapshot(eventType))
            {
                Action<T, U> handler = d as Action<T, U>;
                if (handler != null)
                {
                    Call(eventType, () => handler(arg1, arg2));
                }
                else
                {
                    Mismatch(eventType, d);
                }
            }
            TriggerObjects(eventType, new object[] { arg1, arg2 });
        }

        /// <summary>
        /// Triggers an event with three arguments.
        /// </summary>
        public static void TriggerEvent<T, U, V>(string eventType, T arg1, U arg2, V arg3)
        {
            foreach (Delegate d in Snapshot(eventType))
            {
                Action<T, U, V> handler = d as Action<T, U, V>;
                if (handler != null)
                {
                    Call(eventType, () => handler(arg1, arg2, arg3));
                }
                else
                {
                    Mismatch(eventType, d);
                }
            }
            TriggerObjects(eventType, new object[] { arg1, arg2, arg3 });
        }

        /// <summary>
        /// Triggers an event with untyped arguments (from Lua): the _Objects listeners get them as they are, the typed
        /// listeners with as many parameters get them converted to their parameter types.
        /// </summary>
        public static void TriggerEvent_Objects(string eventType, object[] args)
        {
            if (args == null)
            {
                args = new object[0];
            }
            foreach (Delegate d in Snapshot(eventType))
            {
                ParameterInfo[] parameters = d.Method.GetParameters();
                if (parameters.Length != args.Length)
                {
                    continue;
                }
                object[] converted = new object[args.Length];
                for (int i = 0; i < args.Length; i++)
                {
                    Type type = parameters[i].ParameterType;
                    converted[i] = args[i] == null || type.IsInstanceOfType(args[i]) ? args[i] : Utils.ConvertValue(args[i].ToString(), type);
                }
                Delegate handler = d;
                Call(eventType, () => handler.DynamicInvoke(converted));
            }
            TriggerObjects(eventType, args);
        }

        static void TriggerObjects(string eventType, object[] args)
        {
            List<Action<object[]>> list;
            if (objectListeners.TryGetValue(eventType, out list))
            {
                foreach (Action<object[]> handler in list.ToArray())
                {
                    Call(eventType, () => handler(args));
                }
            }
        }

        static void Mismatch(string eventType, Delegate listener)
        {
            LoggerHelper.Error(string.Format("event {0}: a listener takes ({1}), not the arguments triggered", eventType,
                string.Join(", ", Array.ConvertAll(listener.Method.GetParameters(), p => p.ParameterType.Name))));
        }

        static void Add(string eventType, Delegate handler)
        {
            List<Delegate> list;
            if (!listeners.TryGetValue(eventType, out list))
            {
                list = new List<Delegate>();
                listeners[eventType] = list;
            }
            list.Add(handler);
        }

        static void Remove(string eventType, Delegate handler)
        {
            List<Delegate> list;
            if (listeners.TryGetValue(eventType, out list))
            {
                list.Remove(handler);
                if (list.Count == 0)
                {
                    listeners.Remove(eventType);
                }
            }
        }

        static Delegate[] Snapshot(string eventType)
        {
            List<Delegate> list;
            return listeners.TryGetValue(eventType, out list) ? list.ToArray() : new Delegate[0];
        }

        static void Call(string eventType, Action call)
        {
            try
            {
                call();
            }
            catch (Exception e)
            {
                LoggerHelper.Except(e is TargetInvocationException && e.InnerException != null ? e.InnerException : e, "event " + eventType);
            }
        }
    }
}
