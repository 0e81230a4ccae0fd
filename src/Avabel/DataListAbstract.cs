/*
 * Works like the dictionary variant but keeps every element under a key rather than one. Slices
 * with the same key are gathered in stream order into a list, and a lookup decodes the whole list
 * at once. Decoded lists move to elementDictionary and their bytes entry is dropped, so each slice
 * is parsed once. Enumeration decodes everything still pending.
 */
using System;
using System.Collections.Generic;

namespace Avabel
{
    public abstract class DataListAbstract<TKey, TVal> : DataAbstract<TKey, TVal> where TKey : IComparable
    {
        protected DataListAbstract() : base() { }
        protected DataListAbstract(byte[] bytes) : base(bytes) { }
        protected DataListAbstract(byte[] bytes, Func<BinaryStreamReader, TKey> readKeyAct, Func<BinaryStreamReader, TVal> readElementAct, Func<TVal, TKey> mainKeyGetAct)
            : base(bytes, readKeyAct, readElementAct, mainKeyGetAct)
        {

        }

        CompactDictionary<TKey, List<TVal>> _elementDictionary = new CompactDictionary<TKey, List<TVal>>();
        CompactDictionary<TKey, List<byte[]>> _elementBytesDictionary = new CompactDictionary<TKey, List<byte[]>>();
        protected virtual CompactDictionary<TKey, List<TVal>> elementDictionary { get { return _elementDictionary; } }
        protected virtual CompactDictionary<TKey, List<byte[]>> elementBytesDictionary { get { return _elementBytesDictionary; } }

        protected override void SaveElementBytes(TKey key, byte[] value)
        {
            List<byte[]> list = null;
            // The first slice for a key creates its list; later slices with that key are appended.
            if (!elementBytesDictionary.TryGetValue(key, out list)) elementBytesDictionary[key] = list = new List<byte[]>();
            list.Add(value);
        }

        public override void Clear()
        {
            elementDictionary.Clear();
            elementBytesDictionary.Clear();
        }
        /// <summary>
        /// Misses return this one shared empty list, so every caller gets the same instance for
        /// every missing key.
        /// </summary>
        List<TVal> _zeroResultList = new List<TVal>();
        protected virtual List<TVal> zeroResultList { get{ return _zeroResultList; } }

        List<TKey> _removeKeys = new List<TKey>();
        protected virtual List<TKey> removeKeys { get { return _removeKeys; } }
        
        protected virtual void ReadAllElement()
        {
            foreach(var kv in elementBytesDictionary.GetEnumerable())
            {
                var valList = kv.Value;
                List<TVal> elementList = null;
                // If the key already has a decoded list, newly decoded values are appended to it.
                if (!elementDictionary.TryGetValue(kv.Key, out elementList)) elementDictionary[kv.Key] = elementList = new List<TVal>();
                foreach (byte[] bytes in valList)
                {
                    using (BinaryStreamReader reader = new BinaryStreamReader(bytes))
                    {
                        elementList.Add(readElementAction(reader));
                    }
                }
            }
            elementBytesDictionary.Clear();
        }

        protected virtual List<TVal> FindInternal(TKey key)
        {
            List<TVal> retVal = null;
            // A decoded list is returned as the stored instance, so changes a caller makes to it
            // show up in later lookups.
            if (elementDictionary.TryGetValue(key, out retVal)) return retVal;
            return FindFromBytesInternal(key);
        }

        protected virtual List<TVal> FindFromBytesInternal(TKey key)
        {
            List<byte[]> resultBytes = new List<byte[]>();
            List<TVal> retVal = new List<TVal>();
            if (!elementBytesDictionary.TryGetValue(key, out resultBytes)) return zeroResultList;
            // ConvertAll keeps the order of the slices, so values stay in stream order.
            elementDictionary[key] = retVal = resultBytes.ConvertAll<TVal>(item =>
                {
                    using (BinaryStreamReader reader = new BinaryStreamReader(item)) { return readElementAction(reader); }
                });
            elementBytesDictionary.Remove(key);
            return retVal;
        }

        public virtual GenericDictionaryExtention.Enumerable<TKey, List<TVal>> GetEnumerable()
        {
            ReadAllElement();
            return elementDictionary.GetEnumerable();
        }
    }
}
