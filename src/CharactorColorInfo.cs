using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One skin or hair colour of the character colour lists.
/// </summary>
public class CharactorColorInfo
{
    public int id;
    public Color color;

    /// <summary>
    /// Reads a colour list table: per row an int id and the colour as red, green, blue and alpha
    /// bytes.
    /// </summary>
    public static List<CharactorColorInfo> CreateList(byte[] bytes)
    {
        FileDataInputStream dis = new FileDataInputStream(new ByteArrayInputStream(bytes, bytes.Length));
        dis.readHeader();
        int count = dis.readInt();
        List<CharactorColorInfo> list = new List<CharactorColorInfo>();
        for (int i = 0; i < count; i++)
        {
            dis.seekElementAt(i);
            CharactorColorInfo info = new CharactorColorInfo();
            info.id = dis.readInt();
            info.color = new Color32(dis.readByte(), dis.readByte(), dis.readByte(), dis.readByte());
            list.Add(info);
        }
        return list;
    }
}
