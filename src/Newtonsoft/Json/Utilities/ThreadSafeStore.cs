/*
 * Caches one creator-built value per key. Reads use the current dictionary without locking, while
 * writes run under a lock that copies the dictionary, adds the key and swaps the copy in, so a
 * reader never sees a dictionary being changed.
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
        throw new ArgumentNullException("creator");
      this._creator = creator;
    }

    public TValue Get(TKey key)
    {
      if (this._store != null)
      {
        TValue value;
        if (this._store.TryGetValue(key, out value))
          return value;
        return this.AddValue(key);
      }
      return this.AddValue(key);
    }

    private TValue AddValue(TKey key)
    {
      // The creator runs outside the lock, so concurrent misses on one key may each build a value;
      // whichever is stored first is returned to all of them.
      TValue value = this._creator(key);
      lock (this._lock)
      {
        if (this._store == null)
        {
          this._store = new Dictionary<TKey, TValue>();
          this._store[key] = value;
        }
        else
        {
          TValue stored;
          if (this._store.TryGetValue(key, out stored))
            return stored;
          Dictionary<TKey, TValue> dictionary = new Dictionary<TKey, TValue>(this._store);
          dictionary[key] = value;
          this._store = dictionary;
        }
        return value;
      }
    }
  }
}
