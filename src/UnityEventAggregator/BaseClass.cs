/*
 * A MonoBehaviour base class that finds every IListener<T> its concrete class implements. It
 * registers for each T in Start and unregisters in OnDestroy, so subclasses need no per-type
 * Register calls.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace UnityEventAggregator
{
    public class BaseClass : MonoBehaviour {

        private Type[] _typeCache;

        private void Start() {
            GetListenerTypes().Each(x => {
               EventAggregator.Register(this, x);
            });
        }

        private void OnDestroy() {
            GetListenerTypes().Each(x => {
                EventAggregator.UnRegister(this, x);
            });
        }

        /// <summary>
        /// Caches the type arguments of every IListener&lt;&gt; interface of the class; none for a
        /// class that implements none.
        /// </summary>
        private IEnumerable<Type> GetListenerTypes() {
            if (_typeCache != null) {
                return _typeCache;
            }
            // GetType returns the derived class, so a subclass implementing IListener<A> and
            // IListener<B> yields [A, B].
            var types =
                GetType()
                .GetInterfaces()
                .Where(x => x.IsGenericType)
                .Where(x => x.GetGenericTypeDefinition() == typeof(IListener<>))
                .SelectMany(x => x.GetGenericArguments())
                .ToArray();
            _typeCache = types;
            return types;
        }
    }
}
