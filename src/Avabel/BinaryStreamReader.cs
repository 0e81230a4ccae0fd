/*
 * Reads typed values from a byte array in big-endian order, with one cursor that every read, Seek
 * and Skip share. Each read pulls its bytes through Next, which throws EndOfStreamException once
 * the cursor reaches the end. Seek and Skip only move the cursor, so a bad position shows up at
 * the next read. After Dispose, length and reads throw.
 */
using System;
using System.IO;
using System.Text;

namespace Avabel
{
    /// <summary>
    /// Big-endian reader over a byte array, the same byte order as FileDataInputStream. Short
    /// strings are UTF-8 behind a 2-byte (short) length.
    /// </summary>
    public class BinaryStreamReader : IDisposable
    {
        byte[] m_bytes;
        long m_position;

        public BinaryStreamReader(byte[] bytes)
        {
            m_bytes = bytes;
            m_position = 0;
        }

        public long length { get { return m_bytes.Length; } }

        public long Seek(long offset, SeekOrigin origin)
        {
            // Any origin other than Begin or Current counts from the end. For example, with the
            // cursor at 10, Seek(-4, Current) gives 6, and Seek(-4, End) on a 20-byte array gives
            // 16.
            long basePosition = origin == SeekOrigin.Begin ? 0 : origin == SeekOrigin.Current ? m_position : m_bytes.Length;
            m_position = basePosition + offset;
            return m_position;
        }

        public void Skip(int count)
        {
            m_position += count;
        }

        byte Next()
        {
            if (m_position >= m_bytes.Length)
            {
                throw new EndOfStreamException();
            }
            return m_bytes[m_position++];
        }

        /// <summary>
        /// Reads count bytes into buffer at offset. With isBigEndian, each unit of unitSize bytes
        /// is turned into this machine's (little-endian) order.
        /// </summary>
        public int Read(byte[] buffer, int offset, int count, int unitSize, bool isBigEndian)
        {
            for (int i = 0; i < count; i++)
            {
                buffer[offset + i] = Next();
            }
            // Bytes are swapped only on a little-endian machine, and a trailing run shorter than
            // unitSize stays as read. For example, count 8 with unitSize 4 reverses bytes 0-3 and
            // 4-7.
            if (isBigEndian && unitSize > 1 && BitConverter.IsLittleEndian)
            {
                for (int i = 0; i + unitSize <= count; i += unitSize)
                {
                    Array.Reverse(buffer, offset + i, unitSize);
                }
            }
            return count;
        }

        public byte ReadByte()
        {
            return Next();
        }

        public sbyte ReadSByte()
        {
            return (sbyte)Next();
        }

        public bool ReadBool()
        {
            return Next() != 0;
        }

        public short ReadShort()
        {
            int high = Next();
            // The first byte is the high one. Bytes 0x12 0x34 give 0x1234, and 0xFF 0xFE give -2
            // after the cast.
            return (short)((high << 8) | Next());
        }

        public int ReadInt()
        {
            int value = 0;
            for (int i = 0; i < 4; i++)
            {
                value = (value << 8) | Next();
            }
            return value;
        }

        public float ReadFloat()
        {
            return BitConverter.Int32BitsToSingle(ReadInt());
        }

        public string ReadShortString()
        {
            // The cast to ushort keeps lengths from 32768 to 65535 from turning negative.
            int size = (ushort)ReadShort();
            byte[] bytes = new byte[size];
            Read(bytes, 0, size, 1, false);
            return Encoding.UTF8.GetString(bytes);
        }

        public void SkipShortString()
        {
            Skip((ushort)ReadShort());
        }

        public void Dispose()
        {
            m_bytes = null;
        }
    }
}
