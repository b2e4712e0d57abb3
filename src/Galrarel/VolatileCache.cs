/*
 * A least-recently-used cache: the table maps the joined key to its node in the order list, so a
 * lookup, a move to the front and an eviction each need no search. Get and Push move an entry to
 * the front, while Contains leaves its place unchanged. Each node keeps its key beside the value,
 * so eviction from the list's tail can also remove the matching table entry.
 */
using System.Collections.Generic;

namespace Galrarel
{
    /// <summary>
    /// Keeps at most capacity entries keyed by bundle and name. Pushing past the capacity drops
    /// the entry used longest ago; Get counts as a use.
    /// </summary>
    public class VolatileCache<T> where T : class
    {
        readonly int capacity;
        readonly Dictionary<string, LinkedListNode<KeyValuePair<string, T>>> table = new Dictionary<string, LinkedListNode<KeyValuePair<string, T>>>();
        // Most recently used first.
        readonly LinkedList<KeyValuePair<string, T>> order = new LinkedList<KeyValuePair<string, T>>();

        public VolatileCache(int capacity)
        {
            this.capacity = capacity;
        }

        static string Key(string bundle, string name)
        {
            return bundle + "|" + name;
        }

        public bool Contains(string bundle, string name)
        {
            return table.ContainsKey(Key(bundle, name));
        }

        public T Get(string bundle, string name)
        {
            LinkedListNode<KeyValuePair<string, T>> node;
            if (!table.TryGetValue(Key(bundle, name), out node))
            {
                return null;
            }
            // Moving the node itself to the front keeps the table's reference to it valid and
            // allocates nothing.
            order.Remove(node);
            order.AddFirst(node);
            return node.Value.Value;
        }

        public void Push(string bundle, string name, T item)
        {
            string key = Key(bundle, name);
            LinkedListNode<KeyValuePair<string, T>> node;
            if (table.TryGetValue(key, out node))
            {
                // A repeated key drops its old node first, so the list never holds two entries for
                // one key.
                order.Remove(node);
            }
            node = order.AddFirst(new KeyValuePair<string, T>(key, item));
            table[key] = node;
            // With a capacity of 0 or less, the item just pushed is itself evicted, so nothing
            // stays cached.
            while (order.Count > capacity)
            {
                table.Remove(order.Last.Value.Key);
                order.RemoveLast();
            }
        }
    }
}
