/*
 * A static publish/subscribe hub keyed by message type. Listeners are kept per type in one shared
 * dictionary: Register adds them, UnRegister removes them, and SendMessage calls Handle on each
 * one in registration order. The dictionary lives for the whole application, so each listener must
 * unregister when it is destroyed.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

namespace UnityEventAggregator
{
    public static class Extensions
    {
        /// <summary>
        /// A null sequence is treated as empty.
        /// </summary>
        public static void Each<T>(this IEnumerable<T> enumerable, System.Action<T> action)
        {
            if (enumerable == null)
            {
                return;
            }
            foreach (var item in enumerable)
            {
                action(item);
            }
        }
    }

    public static class EventAggregator
    {
        private static readonly Dictionary<System.Type, List<object>> _cache = 
            new Dictionary<System.Type, List<object>>();

        /// <summary>
        /// Adding the listeners after initial Load
        /// </summary>
        public static void Register<T>(this object obj)
        {
            if (!_cache.ContainsKey(typeof(T)))
            {
                _cache[typeof(T)] = new List<object>();
            }
            
            // There is no duplicate check, so registering the same object twice makes it handle
            // each message twice.
            _cache[typeof(T)].Add(obj);
        }

        public static void UnRegister<T>(this object obj)
        {
            if (!_cache.ContainsKey(typeof(T)))
            {
                return;
            }
            _cache[typeof(T)].Remove(obj);
        }

        /// <summary>
        /// Adding the listeners after initial Load
        /// </summary>
        public static void Register(object obj, System.Type listener)
        {
            if (!_cache.ContainsKey(listener))
            {
                _cache[listener] = new List<object>();
            }

            _cache[listener].Add(obj);
        }

        public static void UnRegister(object obj, System.Type listener)
        {
            if (!_cache.ContainsKey(listener))
            {
                return;
            }
            _cache[listener].Remove(obj);
        }

        public static void SendMessage<T>(T message)
        {
            // Listeners are found by message.GetType() but cast to IListener<T>; the two match
            // when T is the exact runtime type. Sending with no listeners for that type does
            // nothing.
            if (!_cache.ContainsKey(message.GetType()))
            {
                return;
            }
            _cache[message.GetType()].Each(x =>
            {
                ((IListener<T>)x).Handle(message);
            });
        }

        /// <summary>
        /// Rebuilds the list for T from scratch. It takes every type in the executing assembly that
        /// implements IListener&lt;T&gt;, then every live MonoBehaviour of exactly that type. The
        /// result replaces any registrations made with Register.
        /// </summary>
        public static void UpdateCache<T>()
        {
            var type = typeof(IListener<T>);
            var list = new List<object>();
            Assembly.GetExecutingAssembly().GetTypes().Where(x => x.GetInterfaces().Contains(type))
                .Each(t =>
                {
                    var runTimeObjects = GameObject.FindObjectsOfType<MonoBehaviour>();
                    runTimeObjects.Where(a => a.GetType() == t).Each(tn =>
                    {
                        list.Add(tn);
                    });

                });
            _cache[typeof(T)] = list;
        }
    }
}
