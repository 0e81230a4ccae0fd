/*
 * Loads a versioned table of shortcut entries from a byte buffer or a stream into a flat array.
 * Each entry holds a slot index, a kind, an id and, from format version 1, an emotion id. create
 * disposes the previous table first, so calling it again replaces the data instead of adding to
 * it.
 */
using Avabel;

public class DefaultShortcutData
{
    public int element_count;
    public DefaultShortcutElement[] elements;

    public DefaultShortcutData()
    {
        this.element_count = 0;
        this.elements = null;
    }

    public bool create(byte[] bytes, int size)
    {
        ByteArrayInputStream stream = new ByteArrayInputStream(bytes, size);
        if (stream == null)
            return false;
        // The byte overload only wraps the buffer; all parsing happens in the stream overload.
        bool ret_create = create(stream);
        stream = null;
        return ret_create;
    }

    public bool create(InputStream ist)
    {
        dispose();

        FileDataInputStream fdis = new FileDataInputStream(ist);
        short version;
        fdis.readHeader(out version);
										
        this.element_count = fdis.readInt();
        // With a count of zero or less, elements stays null and the loop below does not run.
        if (this.element_count > 0)
        {
            this.elements = new DefaultShortcutElement[this.element_count];
        }
        for (int i = 0; i < this.element_count; ++i)
        {
            fdis.seekElementAt(i);

            this.elements[i] = new DefaultShortcutElement();
            this.elements[i].index = fdis.readByte();
            this.elements[i].kind = fdis.readByte();
            this.elements[i].id   = fdis.readInt();

            // Version 0 files have no emoId field, so those entries keep the property default of
            // 0.
            if (version >= 1)
            {
                this.elements[i].emoId = fdis.readInt();
            }
        }

        return true;
    }

    public void dispose()
    {
        if (this.elements != null)
        {
            for (int i = 0; i < this.element_count; i++)
            {
                this.elements[i].index = 0;
                this.elements[i].kind = 0;
                this.elements[i].id = 0;
            }
            this.elements = null;
            this.element_count = 0;
        }
    }
}

public class DefaultShortcutElement : IEmotionShortcutElement, IShortcutElement
{
    public byte index { get; set; }

    public byte kind { get; set; }

    public int id { get; set; }

    public int emoId { get; set; }
}
