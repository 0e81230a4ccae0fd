/// <summary>
/// The item table: one ItemElement per row, ItemElementBase's columns in declaration order. The
/// descriptions have a 2-byte length, the other texts a 1-byte length, and the equip-job list is a
/// byte count followed by one bool per job.
/// </summary>
public class ItemData : MasterData<ItemElement>
{
    /// <summary>
    /// Builds an empty table, which Create then fills with rows.
    /// </summary>
    public ItemData()
    {
    }

    /// <summary>
    /// Reads element_count rows. version is never examined, so every row is read with the single
    /// column layout below.
    /// </summary>
    protected override void Create(FileDataInputStream dis, short version, int element_count)
    {
        // The array is set as elements before any row is read. An element_count of 0 gives an
        // empty table, and a read that throws partway leaves the rows read so far followed by
        // nulls.
        ItemElement[] array = new ItemElement[element_count];
        elements = array;
        for (int i = 0; i < element_count; i++)
        {
            // seekElementAt is called with the row index before each row's columns are read, so
            // each row starts from the position that call sets.
            dis.seekElementAt(i);
            ItemElement element = array[i] = new ItemElement();
            // Columns are read strictly in order. Adding, removing or retyping one read shifts
            // every later column in the row.
            element.itemNo = dis.readInt();
            element.enDescription = dis.readUtf8Len2();
            element.jpName = dis.readUtf8Len1();
            element.jpDescription = dis.readUtf8Len2();
            element.hurigana = dis.readUtf8Len1();
            element.itemKind = dis.readByte();
            element.itemsubKind = dis.readByte();
            element.isTrade = dis.readByte();
            element.isSale = dis.readByte();
            element.isDeposit = dis.readByte();
            element.isShortCut = dis.readByte();
            element.maxStack = dis.readByte();
            element.itemLv = dis.readByte();
            element.weight = dis.readShort();
            element.buyPrice = dis.readInt();
            element.sellPrice = dis.readInt();
            element.hpAutoRepairInterval = dis.readByte();
            element.hpAutoRepairAmount = dis.readByte();
            element.spAutoRepairInterval = dis.readByte();
            element.spAutoRepairAmount = dis.readByte();
            element.minATK = dis.readShort();
            element.maxATK = dis.readShort();
            element.minMATK = dis.readShort();
            element.maxMATK = dis.readShort();
            element.DEF = dis.readShort();
            element.MDEF = dis.readShort();
            element.HIT = dis.readShort();
            element.adjustHP = dis.readShort();
            element.adjustSP = dis.readShort();
            element.adjustSTR = dis.readShort();
            element.adjustINT = dis.readShort();
            element.adjustVIT = dis.readShort();
            element.adjustMEN = dis.readShort();
            element.adjustDEX = dis.readShort();
            element.equipLv = dis.readShort();
            // The count byte sizes the array, and one readBool per job follows. A count of 3 reads
            // three bools, while a count of 0 reads none and leaves an empty array.
            element.equipJobs = new bool[dis.readByte()];
            for (int j = 0; j < element.equipJobs.Length; j++)
            {
                element.equipJobs[j] = dis.readBool();
            }
            element.gender = dis.readByte();
            element.modelPath = dis.readUtf8Len1();
            element.modelPathMan = dis.readUtf8Len1();
            element.modelPathWoman = dis.readUtf8Len1();
            element.iconPath = dis.readUtf8Len1();
            // isHairDisp is read with readByte, while isFaceDisp next to it uses readBool.
            element.isHairDisp = dis.readByte();
            element.isFaceDisp = dis.readBool();
            element.upgExp = dis.readInt();
            element.upgMaxLv = dis.readShort();
            // Four float columns are read back to back here.
            element.upgPhysicUpVal = dis.readFloat();
            element.upgMagicUpVal = dis.readFloat();
            element.upgHpUpVal = dis.readFloat();
            element.upgSpUpVal = dis.readFloat();
            element.generalValue1 = dis.readInt();
            element.generalValue2 = dis.readInt();
            element.paymentValue = dis.readInt();
            element.script = dis.readUtf8Len1();
            element.cooltime = dis.readFloat();
            element.atk_critical = dis.readShort();
            element.dualEquip = dis.readBool();
            // The second set of model paths comes after dualEquip, not next to the first set.
            element.modelPath2 = dis.readUtf8Len1();
            element.modelPathMan2 = dis.readUtf8Len1();
            element.modelPathWoman2 = dis.readUtf8Len1();
            element.modelGroupID = dis.readInt();
            element.isRecycle = dis.readBool();
            element.isTradeMaster = dis.readBool();
            element.rare = dis.readByte();
            element.randomstatus_id = dis.readInt();
            element.isAstra = dis.readBool();
            element.fixing_owner_flg = dis.readBool();
            // recyclePoint is the last column of a row.
            element.recyclePoint = dis.readInt();
        }
    }

    /// <summary>
    /// The first row of the item number, or null.
    /// </summary>
    public ItemElement find(int itemNo)
    {
        // Walks the rows through the base Find with a test on itemNo. With rows 10, 25 and 25,
        // find(25) returns the second row and never the third.
        return Find(element => element.itemNo == itemNo);
    }
}
