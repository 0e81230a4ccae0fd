/*
 * Keeps keys and values in two parallel lists at matching indices and finds them by a linear scan
 * with the default equality comparer. Each lookup, set, add and remove therefore costs time in
 * proportion to Count. Keys and Values wrap the live lists without copying them. GetEnumerable
 * copies the pairs into an array first. GenericDictionaryExtention holds those wrapper structs.
 */
using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// A dictionary kept as two parallel lists in insertion order, small in memory for master data.
/// </summary>
public class CompactDictionary<K, V>
{
    List<K> m_keys = new List<K>();
    List<V> m_values = new List<V>();
    IEqualityComparer<K> m_comparer = EqualityComparer<K>.Default;

    /// <summary>
    /// Every member goes through this scan. Add and the setter never let a key appear twice, so at
    /// most one index matches.
    /// </summary>
    int IndexOf(K key)
    {
        for (int i = 0; i < m_keys.Count; i++)
        {
            if (m_comparer.Equals(m_keys[i], key)) return i;
        }
        return -1;
    }

    public V this[K key]
    {
        get
        {
            int index = IndexOf(key);
            // A missing key throws with the key's text as the message; TryGetValue is the path
            // that does not throw.
            if (index < 0) throw new KeyNotFoundException(key.ToString());
            return m_values[index];
        }
        set
        {
            int index = IndexOf(key);
            // An unknown key is appended to the end of both lists. A known key keeps its position,
            // and only its value changes.
            if (index < 0)
            {
                m_keys.Add(key);
                m_values.Add(value);
            }
            else
            {
                m_values[index] = value;
            }
        }
    }

    public int Count { get { return m_keys.Count; } }

    public bool TryGetValue(K key, out V value)
    {
        int index = IndexOf(key);
        value = index < 0 ? default(V) : m_values[index];
        return index >= 0;
    }

    public bool ContainsKey(K key)
    {
        return IndexOf(key) >= 0;
    }

    public void Add(K key, V value)
    {
        if (IndexOf(key) >= 0) throw new ArgumentException("An item with the same key has already been added.");
        m_keys.Add(key);
        m_values.Add(value);
    }

    public bool Remove(K key)
    {
        int index = IndexOf(key);
        if (index < 0) return false;
        // Removing the same index from both lists keeps them aligned, and the later pairs shift
        // down by one, so insertion order holds.
        m_keys.RemoveAt(index);
        m_values.RemoveAt(index);
        return true;
    }

    public void Clear()
    {
        m_keys.Clear();
        m_values.Clear();
    }

    /// <summary>
    /// These views see later changes to the dictionary. Changing it during a foreach over a view
    /// throws, as List enumeration does.
    /// </summary>
    public GenericDictionaryExtention.MyCollection<K> Keys { get { return new GenericDictionaryExtention.MyCollection<K>(m_keys); } }
    public GenericDictionaryExtention.MyCollection<V> Values { get { return new GenericDictionaryExtention.MyCollection<V>(m_values); } }

    /// <summary>
    /// Enumerates a snapshot, so the dictionary may be changed while the items are walked.
    /// </summary>
    public GenericDictionaryExtention.Enumerable<K, V> GetEnumerable()
    {
        KeyValuePair<K, V>[] items = new KeyValuePair<K, V>[m_keys.Count];
        for (int i = 0; i < items.Length; i++)
        {
            items[i] = new KeyValuePair<K, V>(m_keys[i], m_values[i]);
        }
        return new GenericDictionaryExtention.Enumerable<K, V>(items);
    }
}

public static class GenericDictionaryExtention
{
    /// <summary>
    /// A read-only view of a dictionary's keys or values.
    /// </summary>
    public struct MyCollection<T> : IEnumerable<T>
    {
        List<T> m_list;

        public MyCollection(List<T> list)
        {
            m_list = list;
        }

        public int Count { get { return m_list.Count; } }
        public T this[int index] { get { return m_list[index]; } }

        /// <summary>
        /// The public struct enumerator lets foreach over the view run without boxing. The two
        /// interface versions serve LINQ and other IEnumerable users.
        /// </summary>
        public List<T>.Enumerator GetEnumerator() { return m_list.GetEnumerator(); }
        IEnumerator<T> IEnumerable<T>.GetEnumerator() { return m_list.GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return m_list.GetEnumerator(); }
    }

    public struct Enumerable<K, V> : IEnumerable<KeyValuePair<K, V>>
    {
        KeyValuePair<K, V>[] m_items;

        public Enumerable(KeyValuePair<K, V>[] items)
        {
            m_items = items;
        }

        /// <summary>
        /// The array is cast to the generic interface so that it yields typed KeyValuePair items.
        /// The plain array enumerator below yields them as object.
        /// </summary>
        public IEnumerator<KeyValuePair<K, V>> GetEnumerator() { return ((IEnumerable<KeyValuePair<K, V>>)m_items).GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return m_items.GetEnumerator(); }
    }
}
