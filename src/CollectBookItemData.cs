/*
 * Reads collection book item records from a versioned master data stream. Only the item id and,
 * from version 2 on, the category id are kept; every other field is read and discarded to move
 * past it. find returns the record for an item id.
 */
using UnityEngine;
public class CollectBookItemData : MasterData<CollectBookItemElement>
{
    public CollectBookItemData():base() {
    }

    public new CollectBookItemElement[] elements
    {
        get { return base.elements; }
    }

    /// <summary>
    /// Fields are gated by version. Version 0 reads only the base fields, so category_id stays 0
    /// there. Versions 1 and 3 add only fields that are skipped.
    /// </summary>
    protected override void Create(FileDataInputStream dis, short version, int element_count)
    {
        base.elements = new CollectBookItemElement[element_count];
        CollectBookItemElement[] es = base.elements;

        for (int i = 0; i < element_count; i++)
        {
            CollectBookItemElement e;

            // Each record is positioned by seeking, so a miscount in the skipped fields cannot
            // shift the records that follow.
            dis.seekElementAt(i);
            es[i] = e = new CollectBookItemElement();

            e.item_id = dis.readInt();
            dis.readByte();
            dis.readByte();
            dis.readUtf8Len1();
            dis.readInt();
            dis.readInt();
            dis.readInt();
            dis.readInt();
            dis.readInt();
            if (1 <= version)
            {
                dis.readUtf8Len1();
                dis.readUtf8Len1();
            }
            if (2 <= version)
            {
                e.category_id = dis.readShort();
            }
            if (3 <= version)
            {
                dis.readUtf8Len2();
            }
        }
    }

    public CollectBookItemElement find(int id)
    {
        CollectBookItemElement[] es = elements;
        if (es == null)
        {
            return null;
        }

        // The search runs from the end, so when an id repeats, the last record wins.
        for (int i = es.Length - 1; 0 <= i; i--)
        {
            if (es[i].item_id == id)
            {
                return es[i];
            }
        }

        return null;
    }

}
