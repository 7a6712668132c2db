/*
 * Keyed cache, bounded by a capacity, that evicts the least-read entry when it is full. Put, Get
 * and Clear lock a private object, so one instance can be shared between threads.
 */
using System;
using System.Collections.Generic;


namespace Agilent.MassSpectrometry.DataAnalysis.Quantitative
{
  public class Cache<TKey, TValue>
  {
    public const int DEFAULT_CAPACITY = 10;
    public const int MIN_CAPACITY = 1;

    Dictionary<TKey, CachedItem<TValue>> cache;

    int capacity;
    private object lockObj = new object ();

    public Cache():this(DEFAULT_CAPACITY)
    {
    }

    public Cache(int capacity)
    {
      // Capacities below 1 are raised to 1, so a Put always has room after one eviction.
      this.capacity = Math.Max ( capacity, MIN_CAPACITY );
      cache = new Dictionary<TKey, CachedItem<TValue>>(this.capacity);
    }

    #region Properties
    public int Capacity
    {
      get
      {
        return capacity;
      }
    }
    #endregion

    public void Put(TKey key, TValue value)
    {
      lock ( lockObj )
      {
        // Removing an existing key first means that replacing a value resets its access count and
        // never triggers an eviction.
        if (cache.ContainsKey(key))
        {
          cache.Remove(key);
        }

        if (cache.Count >= capacity)
        {
          Recycle();
        }

        cache.Add(key, new CachedItem<TValue>(value));
      }
    }

    /// <summary>
    /// A miss returns default(TValue), the same as a stored default value; each hit counts as one
    /// access.
    /// </summary>
    public TValue Get(TKey key)
    {
      TValue result = default(TValue);
      lock ( lockObj )
      {
        if (cache.ContainsKey(key))
        {
          result = cache[ key ].Value;
        }
      }

      return result;
    }

    public void Clear()
    {
      lock ( lockObj )
      {
        cache.Clear();
      }
    }

    /// <summary>
    /// Runs inside Put's lock. Because the comparison is strict, it picks the first entry in
    /// enumeration order with the lowest count. Example: with capacity 2, a read three times and b
    /// never read, putting c evicts b.
    /// </summary>
    internal virtual void Recycle() {
      int leastAccessCount = int.MaxValue;
      TKey leastFrequentlyUsedKey = default(TKey);

      //find the least frequently accessed key
      int accessCount;
      foreach(KeyValuePair<TKey, CachedItem<TValue>> kvPair in cache) {
        accessCount = kvPair.Value.AccessCount;
        if (accessCount < leastAccessCount) {
          leastAccessCount = accessCount;
          leastFrequentlyUsedKey = kvPair.Key;
        }
      }

      if (leastFrequentlyUsedKey != null) {
        cache.Remove(leastFrequentlyUsedKey);
      }
    }
  }




  internal class CachedItem<TValue>
  {
    private TValue value;
    private int accessCount;
    internal CachedItem(TValue value)
    {
      this.value = value;
      accessCount = 0;
    }

    internal TValue Value
    {
      get
      {
        // Only reads count; the initial store leaves the count at zero.
        accessCount++;
        return value;
      }
    }

    internal Int32 AccessCount {
      get {
        return accessCount;
      }
    }
  }
}
