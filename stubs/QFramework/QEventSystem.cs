// Stand-in for QFramework's QEventSystem: a global event bus keyed by an enum (or any integral) value. Handlers
// registered for a key are called, in order of registration, by every SendEvent with a key of the same int value.
using System;
using System.Collections.Generic;

namespace QFramework
{
    public delegate void QEventHandler(int key, params object[] param);

    public static class QEventSystem
    {
        static readonly Dictionary<int, List<QEventHandler>> handlers = new Dictionary<int, List<QEventHandler>>();

        public static void RegisterEvent<T>(T key, QEventHandler fun) where T : IConvertible
        {
            int id = key.ToInt32(null);
            if (!handlers.TryGetValue(id, out List<QEventHandler> list))
            {
                list = new List<QEventHandler>();
                handlers[id] = list;
            }
            list.Add(fun);
        }

        public static void UnRegisterEvent<T>(T key, QEventHandler fun) where T : IConvertible
        {
            int id = key.ToInt32(null);
            if (handlers.TryGetValue(id, out List<QEventHandler> list))
            {
                list.Remove(fun);
                if (list.Count == 0) handlers.Remove(id);
            }
        }

        public static void SendEvent<T>(T key, params object[] param) where T : IConvertible
        {
            int id = key.ToInt32(null);
            if (handlers.TryGetValue(id, out List<QEventHandler> list))
            {
                foreach (QEventHandler fun in list.ToArray()) fun(id, param);
            }
        }
    }
}
