using System;
using System.Text;

/// <summary>
/// Reads a master-data table (big-endian): 3 unread bytes, format version, version major and
/// minor, header size H, element count N, then N-1 shorts with the byte size of elements 0..N-2.
/// Element 0 starts at H + 4.
/// </summary>
public class FileDataInputStream
{
    InputStream m_stream;
    int[] m_offsets;
    int m_elementEnd;

    public FileDataInputStream(InputStream ist)
    {
        m_stream = ist;
        m_elementEnd = ist.length;
    }

    public void readHeader()
    {
        short version;
        readHeader(out version);
    }

    /// <summary>
    /// Reads up to and including the header size; the caller reads the element count next.
    /// </summary>
    public void readHeader(out short version)
    {
        m_stream.read();
        m_stream.read();
        m_stream.read();
        m_stream.read();
        int major = m_stream.read();
        int minor = m_stream.read();
        version = (short)(major * 100 + minor);
        int headerSize = readInt();

        int countPosition = m_stream.position;
        int count = readInt();
        m_offsets = new int[Math.Max(count, 0)];
        if (count > 0)
        {
            m_offsets[0] = headerSize + 4;
            for (int i = 1; i < count; i++)
            {
                m_offsets[i] = m_offsets[i - 1] + readShortAsUnsigned();
            }
        }
        m_stream.position = countPosition;
    }

    public void seekElementAt(int index)
    {
        m_stream.position = m_offsets[index];
        m_elementEnd = (index + 1 < m_offsets.Length) ? m_offsets[index + 1] : m_stream.length;
    }

    /// <summary>
    /// Bytes left in the current element.
    /// </summary>
    public int available()
    {
        return Math.Max(m_elementEnd - m_stream.position, 0);
    }

    public byte readByte()
    {
        return m_stream.read();
    }

    public int readByteAsInt()
    {
        return m_stream.read();
    }

    public bool readBool()
    {
        return m_stream.read() != 0;
    }

    public bool readByteAsBool()
    {
        return m_stream.read() != 0;
    }

    public short readShort()
    {
        return (short)readShortAsUnsigned();
    }

    public int readShortAsInt()
    {
        return readShort();
    }

    int readShortAsUnsigned()
    {
        int high = m_stream.read();
        return (high << 8) | m_stream.read();
    }

    public int readInt()
    {
        int value = 0;
        for (int i = 0; i < 4; i++)
        {
            value = (value << 8) | m_stream.read();
        }
        return value;
    }

    public long readLongLong()
    {
        long value = 0;
        for (int i = 0; i < 8; i++)
        {
            value = (value << 8) | m_stream.read();
        }
        return value;
    }

    public float readFloat()
    {
        return BitConverter.Int32BitsToSingle(readInt());
    }

    public string readUtf8Len1()
    {
        return readUtf8(m_stream.read());
    }

    public string readUtf8Len2()
    {
        return readUtf8(readShortAsUnsigned());
    }

    /// <summary>
    /// A 1-byte-length string read as a number; blank or unparsable text gives the default.
    /// </summary>
    public int readUtf8Len1AsInt(int defaultValue)
    {
        int value;
        return int.TryParse(readUtf8Len1().Trim(), out value) ? value : defaultValue;
    }

    public float readUtf8Len1AsFloat(float defaultValue)
    {
        float value;
        return float.TryParse(readUtf8Len1().Trim(), System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out value) ? value : defaultValue;
    }

    string readUtf8(int length)
    {
        byte[] bytes = new byte[length];
        m_stream.read(bytes, 0, length);
        return Encoding.UTF8.GetString(bytes);
    }
}
