/*
 * Loads pairs of a UI id and a help book id, one byte each, from a versioned binary stream into a
 * struct array. It then finds the pair for a UI id. A pair counts as enabled when its help book id
 * is nonzero, so a zero id marks a UI with no invitation.
 */
using System;

/// <summary>
/// UIIDに対応するUIの他要素への招待チュートリアル情報
/// </summary>
public class ContentInviteData
{
    public ContentInviteData()
    {
        element_count = 0;
        elements = null;
    }
    
    public bool create(byte[] bytes, int size)
    {
        ByteArrayInputStream ist = new ByteArrayInputStream(bytes, size);
        if(ist == null) return false;
        
        bool rv = create(ist);
        
        ist = null;
        
        return rv;
    }
    
    public bool create(InputStream ist)
    {
        dispose();
        
        FileDataInputStream dis = new FileDataInputStream(ist);
        short version;
        dis.readHeader(out version);
        element_count = dis.readInt();
        if(element_count > 0)
        {
            // A new struct array starts zeroed, so the fields can be written in place without
            // creating each element.
            elements = new ContentInviteElement[element_count];
        }
        for(int i=0; i<element_count; i++)
        {
            dis.seekElementAt(i);
            // Both ids are single bytes, so a lookup id outside 0–255 never matches.
            elements[i].ui_id = dis.readByte();
            elements[i].help_book_id = dis.readByte();
        }

        return true;
    }
    
    public void dispose()
    {
        if(null != elements)
        {
            for(int i=0; i<element_count; i++)
            {
                // The pairs are zeroed before the array is dropped, and the count is reset with
                // it.
                elements[i].ui_id = (byte)0;
                elements[i].help_book_id = (byte)0;
            }
            elements = null;
            element_count = 0;
        }
    }

    public ContentInviteElement? Find(UiWindowNameEnum uiid)
    {
        // The enum value is cast to short and searched the same way as a raw id.
        return Find((short)uiid);
    }

    public ContentInviteElement? Find(short uiid)
    {
        if (elements == null)
            return null;

        // The first pair with that UI id wins. Because the element is a struct, the caller gets a
        // copy.
        int index = System.Array.FindIndex(elements, item => item.ui_id == uiid);
        if (index < 0)
            return null;
        else
            return elements[index];
    }

#region データメンバ

    private int element_count;
    private ContentInviteElement[] elements;

#endregion
}

public struct ContentInviteElement
{
    public byte ui_id;
    public byte help_book_id;

    /// <summary>
    /// A help book id of 0 means no invitation.
    /// </summary>
    public bool isEnable { get { return help_book_id != 0; } }
}
