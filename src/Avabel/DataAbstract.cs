/*
 * Splits a packed binary table into per-element byte slices and passes each slice to a subclass
 * through SaveElementBytes, keyed by a value read from the start of that slice. Values are not
 * decoded here. Create clears the old contents, stores the three reader delegates, reads the
 * header to get element offsets, then cuts out and saves each slice in order. Subclasses later
 * decode the saved bytes with readElementAction and match keys with mainKeyGetAction. Element
 * count and versions come from headerInfo.
 */
using System;
using System.IO;

namespace Avabel
{
    public abstract class DataAbstract<TKey, TVal> where TKey : IComparable
    {
        public abstract bool Create(byte[] bytes);
        protected abstract void SaveElementBytes(TKey key, byte[] value);

        public abstract void Clear();

        protected DataAbstract() { }
        protected DataAbstract(byte[] bytes) { Create(bytes); }
        protected DataAbstract(byte[] bytes, Func<BinaryStreamReader, TKey> readKeyAct, Func<BinaryStreamReader, TVal> readElementAct, Func<TVal, TKey> mainKeyGetAct)
        {
            // In C#, subclass field initializers run before this base constructor body, so the
            // subclass storage that Create fills already exists here.
            Create(bytes, readKeyAct, readElementAct, mainKeyGetAct);
        }

        protected struct HeaderInfo
        {
            public HeaderInfo(int count, int ver, int fver, int[] offsets)
            {
                elementCount = count;
                version = ver;
                formatVersion = fver;
                elementOffsets = offsets;
            }
            public int elementCount { get; set; }
            public int version { get; set; }
            public int formatVersion { get; set; }
            public int[] elementOffsets { get; set; }
        }

        /// <summary>
        /// Holds the last parsed header; the public count and version properties read through it.
        /// </summary>
        protected virtual HeaderInfo headerInfo { get; set; }

        public int elementCount { get { return headerInfo.elementCount; } }
        public int version { get { return headerInfo.version; } }
        public int formatVersion { get { return headerInfo.formatVersion; } }

        protected virtual Func<BinaryStreamReader, TKey> readKeyAction { get; set; }
        protected virtual Func<BinaryStreamReader, TVal> readElementAction { get; set; }
        protected virtual Func<TVal, TKey> mainKeyGetAction { get; set; }

        protected virtual bool Create(byte[] bytes, Func<BinaryStreamReader, TKey> readKeyAct, Func<BinaryStreamReader, TVal> readElementAct, Func<TVal, TKey> mainKeyGetAct)
        {
            Clear();

            // A null delegate is replaced by one that returns the default value, so later calls
            // never invoke null. With no key reader, every element is saved under default(TKey).
            readKeyAction = readKeyAct ?? (item => default(TKey));
            readElementAction = readElementAct ?? (item => default(TVal));
            mainKeyGetAction = mainKeyGetAct ?? (item => default(TKey));

            // Null input still leaves the object cleared and its delegates set, and it returns
            // false without reading a header.
            if (bytes == null) return false;

            using (var reader = new BinaryStreamReader(bytes))
            {
                headerInfo = ReadHeader(reader);

                int[] offsets = headerInfo.elementOffsets;
                int elementCount = headerInfo.elementCount;

                for (int i = 0; i < elementCount; i++)
                {
                    byte[] elementBytes = ReadElementBytes(reader, offsets, i);
                    // The key is read from a separate reader over the slice, so it always starts
                    // at the slice's first byte whatever the outer reader's position.
                    using (var elementReader = new BinaryStreamReader(elementBytes))
                    {
                        var mainKey = readKeyAction(elementReader);
                        SaveElementBytes(mainKey, elementBytes);
                    }
                }
            }

            return true;
        }

        protected static byte[] ReadElementBytes(BinaryStreamReader reader, int[] offsets, int index)
        {
            var offset = offsets[index];
            // The last element runs to the end of the stream. For example, offsets 20, 30, 45 with
            // length 60 give sizes 10, 15 and 15.
            var next = (index + 1) < offsets.Length ? offsets[index + 1] : reader.length;
            var size = next - offset;
            byte[] bytes = new byte[size];
            // Seeks to an absolute offset, so slices can be read in any order.
            reader.Seek(offset, SeekOrigin.Begin);
            reader.Read(bytes, 0, (int)size, 1, true);

            return bytes;
        }

        protected static HeaderInfo ReadHeader(BinaryStreamReader reader)
        {
            reader.ReadByte();
            reader.ReadByte();
            reader.ReadByte();
            // The first three bytes are skipped unread.
            var formatVersion = reader.ReadByte();   // ヘッダフォーマットバージョン

            // Two bytes are combined as major*100+minor; bytes 1 and 5 give 105.
            int version = reader.ReadByte() * 100 + reader.ReadByte();
            int headerSize = reader.ReadInt();
            int count = reader.ReadInt();
            int[] offsets = new int[count];
            if (count > 0)
            {
                // The first element starts right after the header. Each following offset adds one
                // short size from the table, so the table holds count-1 entries. With headerSize
                // 16 and sizes 10 and 12, the offsets are 20, 30 and 42.
                offsets[0] = headerSize + 4;
                int i = 1;
                while (i < count)
                {
                    offsets[i] = offsets[i - 1] + reader.ReadShort();
                    i++;
                }
            }
            return new HeaderInfo(count, version, formatVersion, offsets);
        }
    }
}
