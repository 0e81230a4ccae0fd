using System;

/// <summary>
/// A byte source read front to back, with a position that can be moved.
/// </summary>
public abstract class InputStream
{
    public abstract int position { get; set; }
    public abstract int length { get; }

    /// <summary>
    /// Reads one byte; throws past the end of the data.
    /// </summary>
    public abstract byte read();

    public void read(byte[] dst, int offset, int count)
    {
        for (int i = 0; i < count; i++)
        {
            dst[offset + i] = read();
        }
    }
}

public class ByteArrayInputStream : InputStream
{
    byte[] m_bytes;
    int m_size;
    int m_position;

    public ByteArrayInputStream(byte[] bytes, int size)
    {
        m_bytes = bytes;
        m_size = Math.Min(size, bytes.Length);
        m_position = 0;
    }

    public override int position
    {
        get { return m_position; }
        set { m_position = value; }
    }

    public override int length { get { return m_size; } }

    public override byte read()
    {
        if (m_position >= m_size)
        {
            throw new System.IO.EndOfStreamException();
        }
        return m_bytes[m_position++];
    }
}
