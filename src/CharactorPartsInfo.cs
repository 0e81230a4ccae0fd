using System.Collections.Generic;

/// <summary>
/// One face or hair type of the character parts lists: its id, the sex it belongs to (0 male,
/// otherwise female) and its part id in AvatarDisplayUtil's format.
/// </summary>
public class CharactorPartsInfo
{
    public int id;
    public int sex;
    public long resourceId;

    /// <summary>
    /// Reads a parts list table: per row an int id, a byte sex and a long resource id.
    /// </summary>
    public static List<CharactorPartsInfo> CreateList(byte[] bytes)
    {
        FileDataInputStream dis = new FileDataInputStream(new ByteArrayInputStream(bytes, bytes.Length));
        dis.readHeader();
        int count = dis.readInt();
        List<CharactorPartsInfo> list = new List<CharactorPartsInfo>();
        for (int i = 0; i < count; i++)
        {
            dis.seekElementAt(i);
            CharactorPartsInfo info = new CharactorPartsInfo();
            info.id = dis.readInt();
            info.sex = dis.readByte();
            info.resourceId = dis.readLongLong();
            list.Add(info);
        }
        return list;
    }
}
