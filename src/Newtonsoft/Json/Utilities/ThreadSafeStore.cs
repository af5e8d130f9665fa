/*
 * Caches one value per key, built on first request by the creator function. Reads take no lock.
 * Additions run under a lock, and the first one creates the dictionary. On a miss, the creator
 * runs outside the lock, so two threads may both build a value for the same key; the first one
 * stored is kept and returned to both.
 */
using System;
using System.Collections.Generic;

namespace Newtonsoft.Json.Utilities
{
    internal class ThreadSafeStore<TKey, TValue>
    {
        private Dictionary<TKey, TValue> _store;
        private readonly Func<TKey, TValue> _creator;
        private readonly object _lock = new object();

        public ThreadSafeStore(Func<TKey, TValue> creator)
        {
            if (creator == null)
            {
                throw new ArgumentNullException(nameof(creator));
            }

            _creator = creator;
        }

        public TValue Get(TKey key)
        {
            if (_store == null) return AddValue(key);
            if (!_store.TryGetValue(key, out var value))
            {
                return AddValue(key);
            }

            return value;
        }

        private TValue AddValue(TKey key)
        {
            var value = _creator(key);

            lock (_lock)
            {
                if (_store == null)
                {
                    _store = new Dictionary<TKey, TValue>();
                    _store[key] = value;
                }
                else
                {
                    // double check locking
                    if (_store.TryGetValue(key, out var val))
                    {
                        return val;
                    }

                    // Readers still holding the old dictionary never see it change; the copy costs
                    // time proportional to the store's size on each new key.
                    var storeCopy = new Dictionary<TKey, TValue>(_store);
                    storeCopy[key] = value;

                    _store = storeCopy;
                }

                return value;
            }
        }
    }
}
