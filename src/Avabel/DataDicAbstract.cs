/*
 * Keeps one value per key while decoding each stored slice only when it is needed. Raw bytes wait
 * in elementBytesDictionary. A key lookup, a predicate search, enumeration, or the keys and values
 * properties decodes them with readElementAction. The decoded value is then cached in
 * elementDictionary and its bytes entry is dropped, so a slice is decoded once. Because Create
 * clears both dictionaries before filling the bytes side, a key is normally held on only one side
 * at a time.
 */
using System;
using System.Collections.Generic;

namespace Avabel
{
    public abstract class DataDicAbstract<TKey, TVal> : DataAbstract<TKey, TVal> where TKey : IComparable
    {
        protected DataDicAbstract() : base() { }
        protected DataDicAbstract(byte[] bytes) : base(bytes) { }
        protected DataDicAbstract(byte[] bytes, Func<BinaryStreamReader, TKey> readKeyAct, Func<BinaryStreamReader, TVal> readElementAct, Func<TVal, TKey> mainKeyGetAct)
            : base(bytes, readKeyAct, readElementAct, mainKeyGetAct)
        {

        }

        CompactDictionary<TKey, TVal> _elementDictionary = new CompactDictionary<TKey, TVal>();
        CompactDictionary<TKey, byte[]> _elementBytesDictionary = new CompactDictionary<TKey, byte[]>();
        protected virtual CompactDictionary<TKey, TVal> elementDictionary { get { return _elementDictionary; } }
        protected virtual CompactDictionary<TKey, byte[]> elementBytesDictionary { get { return _elementBytesDictionary; } }

        /// <summary>
        /// Both properties decode every pending slice first, so they return the complete set.
        /// </summary>
        public virtual GenericDictionaryExtention.MyCollection<TKey> keys { get { ReadAllElement(); return elementDictionary.Keys; } }
        public virtual GenericDictionaryExtention.MyCollection<TVal> values { get { ReadAllElement(); return elementDictionary.Values; } }

        protected override void SaveElementBytes(TKey key, byte[] value)
        {
            // A repeated key replaces the earlier slice, so the last element in the stream wins.
            elementBytesDictionary[key] = value;
        }

        public override void Clear()
        {
            elementDictionary.Clear();
            elementBytesDictionary.Clear();
        }

        List<TKey> _removeKeys = new List<TKey>();
        protected virtual List<TKey> removeKeys { get { return _removeKeys; } }

        protected virtual void ReadAllElement()
        {
            // Decodes every pending slice into the cache, then empties the bytes side in one step
            // after the loop.
            foreach(var kv in elementBytesDictionary.GetEnumerable())
            {
                BinaryStreamReader reader = new BinaryStreamReader(kv.Value);
                using(reader)
                {
                    elementDictionary[kv.Key] = readElementAction(reader);
                }
            }
            elementBytesDictionary.Clear();
        }

        /// <summary>
        /// Checks the decoded cache first, then falls back to decoding the stored bytes. A missing
        /// key returns default(TVal), which looks the same as a stored default value.
        /// </summary>
        protected virtual TVal FindInternal(TKey key)
        {
            TVal retVal;
            if (elementDictionary.TryGetValue(key, out retVal)) return retVal;
            return FindFromBytesInternal(key);
        }

        protected virtual TVal FindInternal(Predicate<TVal> predicate)
        {
            // Decoded values are searched before any bytes are decoded, so a match already in the
            // cache costs no parsing.
            foreach(var kv in elementDictionary.GetEnumerable())
            {
                if (predicate(kv.Value)) return kv.Value;
            }
            return FindFromBytesInternal(predicate);
        }

        protected virtual TVal FindFromBytesInternal(TKey key)
        {
            byte[] resultBytes = null;
            TVal retVal = default(TVal);
            if (!elementBytesDictionary.TryGetValue(key, out resultBytes)) return default(TVal);
            using (BinaryStreamReader reader = new BinaryStreamReader(resultBytes))
            {
                // The value is cached before its bytes entry is removed, so later lookups hit the
                // cache.
                elementDictionary[key] = retVal = readElementAction(reader);
            }
            elementBytesDictionary.Remove(key);
            return retVal;
        }

        protected virtual TVal FindFromBytesInternal(Predicate<TVal> predicate)
        {
            TVal retVal = default(TVal);

            
            // Every slice visited is decoded and cached, even when it doesn't match. The search
            // stops at the first match, and unvisited slices stay pending.
            foreach (var kv in elementBytesDictionary.GetEnumerable())
            {
                using (BinaryStreamReader reader = new BinaryStreamReader(kv.Value))
                {
                    removeKeys.Add(kv.Key);
                    var val = elementDictionary[kv.Key] = readElementAction(reader);
                    if (predicate(val))
                    {
                        retVal = val;
                        break;
                    }
                }
            }
            // Keys are removed only after the loop ends, so the bytes dictionary isn't changed
            // while it is being enumerated.
            foreach (var key in removeKeys) elementBytesDictionary.Remove(key);
            // The list is a shared field, so it is emptied to keep the next search from removing
            // stale keys.
            removeKeys.Clear();
            return retVal;
        }

        protected virtual List<TVal> FindAllInternal(TKey key)
        {
            // Matches on the main key each value reports through mainKeyGetAction, not on the key
            // it is stored under.
            return FindAllInternal(item => mainKeyGetAction(item).CompareTo(key) == 0);
        }

        protected virtual List<TVal> FindAllInternal(Predicate<TVal> predicate)
        {
            // A null predicate matches nothing, but every pending slice is still decoded and
            // cached.
            predicate = predicate ?? (item => false);
            List<TVal> resultList = new List<TVal>();
            foreach (var kv in elementDictionary.GetEnumerable())
            {
                if (predicate(kv.Value)) resultList.Add(kv.Value);
            }
            foreach (var kv in elementBytesDictionary.GetEnumerable())
            {
                using (BinaryStreamReader reader = new BinaryStreamReader(kv.Value))
                {
                    var val = elementDictionary[kv.Key] = readElementAction(reader);
                    if (predicate(val)) resultList.Add(val);
                }
            }
            // The pass has decoded every pending slice, so the whole bytes side can be emptied.
            elementBytesDictionary.Clear();

            return resultList;
        }

        public virtual GenericDictionaryExtention.Enumerable<TKey, TVal> GetEnumerable()
        {
            ReadAllElement();
            return elementDictionary.GetEnumerable();
        }
    }
}
