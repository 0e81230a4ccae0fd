using System.Collections.Generic;

/// <summary>
/// What an avatar shows: its sex, the original ids (face and hair types, colours, equipped items)
/// and the part ids built from them in AvatarDisplayUtil's part-id format. A part id of 0 shows
/// nothing.
/// </summary>
public class AvatarDisplay
{
    public int sex_no;

    public int face_id_org;
    public int body_color_id_org;
    public int hair_id_org;
    public int hair_color_id_org;
    public int head_id_org;
    public int tops_id_org;
    public int bottoms_id_org;
    public int rightweapon_id_org;
    public int leftweapon_id_org;
    public int acce1_id_org;
    public int acce2_id_org;
    public int acce3_id_org;
    public int acce4_id_org;

    public long face_id;
    public long hair_id;
    public long head_id;
    public long tops_id;
    public long bottoms_id;
    public long rightweapon_id;
    public long leftweapon_id;
    public long acce1_id;
    public long acce2_id;
    public long acce3_id;
    public long acce4_id;

    /// <summary>
    /// Turns the original ids into part ids: face and hair through the resource id of their
    /// character parts list, equipment through the item's model name for the avatar's sex.
    /// </summary>
    public void SetFromIds()
    {
        face_id = PartsResourceId(GlobalResources.GLOBAL_RESOURCES.charaFaceTypeList, face_id_org);
        hair_id = PartsResourceId(GlobalResources.GLOBAL_RESOURCES.charaHairTypeList, hair_id_org);
        head_id = EquipPartId(head_id_org);
        tops_id = EquipPartId(tops_id_org);
        bottoms_id = EquipPartId(bottoms_id_org);
        rightweapon_id = EquipPartId(rightweapon_id_org);
        leftweapon_id = EquipPartId(leftweapon_id_org);
        acce1_id = EquipPartId(acce1_id_org);
        acce2_id = EquipPartId(acce2_id_org);
        acce3_id = EquipPartId(acce3_id_org);
        acce4_id = EquipPartId(acce4_id_org);
    }

    /// <summary>
    /// The part id of the item's model for this sex (0 male, otherwise female), or 0 when the item
    /// is not in the item table.
    /// </summary>
    long EquipPartId(int itemNo)
    {
        ItemElement item = GlobalResources.GLOBAL_RESOURCES.itemData.find(itemNo);
        if (item == null)
        {
            return 0;
        }
        return AvatarDisplayUtil.PartIdFromName(sex_no == 0 ? item.modelPathMan : item.modelPathWoman);
    }

    /// <summary>
    /// The resource id of the parts entry with the given id, or 0 when the list has none.
    /// </summary>
    static long PartsResourceId(List<CharactorPartsInfo> list, int id)
    {
        int index = list.FindIndex(obj => obj.id == id);
        return index >= 0 ? list[index].resourceId : 0;
    }
}
