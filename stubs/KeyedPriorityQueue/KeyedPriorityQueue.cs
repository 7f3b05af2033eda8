// Stand-in for MS.KeyedPriorityQueue (outside code, not its source): the members the project calls, written from its callers.
using System;
using System.Collections.Generic;

namespace MS
{
    /// <summary>
    /// Values with a key and a priority; Peek and Dequeue give the lowest priority first (equal priorities in the
    /// order they were enqueued).
    /// </summary>
    public class KeyedPriorityQueue<K, V, P> where P : IComparable<P>
    {
        readonly List<KeyValuePair<K, KeyValuePair<V, P>>> items = new List<KeyValuePair<K, KeyValuePair<V, P>>>();

        /// <summary>
        /// The number of values.
        /// </summary>
        public int Count
        {
            get { return items.Count; }
        }

        /// <summary>
        /// Adds the value under the key with the priority.
        /// </summary>
        public void Enqueue(K key, V value, P priority)
        {
            int index = items.Count;
            while (index > 0 && items[index - 1].Value.Value.CompareTo(priority) > 0)
            {
                index--;
            }
            items.Insert(index, new KeyValuePair<K, KeyValuePair<V, P>>(key, new KeyValuePair<V, P>(value, priority)));
        }

        /// <summary>
        /// The value of lowest priority, left in the queue; default when empty.
        /// </summary>
        public V Peek()
        {
            return items.Count == 0 ? default(V) : items[0].Value.Key;
        }

        /// <summary>
        /// Removes and returns the value of lowest priority; default when empty.
        /// </summary>
        public V Dequeue()
        {
            V value = Peek();
            if (items.Count > 0)
            {
                items.RemoveAt(0);
            }
            return value;
        }

        /// <summary>
        /// Removes and returns the value of the key; default when absent.
        /// </summary>
        public V Remove(K key)
        {
            int index = items.FindIndex(item => EqualityComparer<K>.Default.Equals(item.Key, key));
            if (index < 0)
            {
                return default(V);
            }
            V value = items[index].Value.Key;
            items.RemoveAt(index);
            return value;
        }
    }
}
