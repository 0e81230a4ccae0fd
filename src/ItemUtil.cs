/*
 * Reads the global item table to get weapon category numbers, to check whether a category is
 * two-handed and to get a code for right and left dual wielding. Each lookup goes through
 * itemData.find and treats a null result as a missing item.
 */
using UnityEngine;
using PluginsOnly;

public class ItemUtil
{
    /// <summary>
    /// An unknown item falls back to the category number of the first weaponCategoryData element,
    /// unlike GetLeftWeaponCategory, which returns 0.
    /// </summary>
    public static byte GetWeaponCategory(int itemNo)
    {
        byte weaponCateNo = GlobalResources.GLOBAL_RESOURCES.weaponCategoryData.elements[0].weaponCategoryNo;
        ItemElement item = GlobalResources.GLOBAL_RESOURCES.itemData.find(itemNo);
        if (item != null)
        {
            weaponCateNo = item.itemsubKind;
        }

        return weaponCateNo;
    }

    public static byte GetLeftWeaponCategory(int itemNo)
    {
        ItemElement item = GlobalResources.GLOBAL_RESOURCES.itemData.find(itemNo);
        if (item == null)
        {
            return 0;
        }

        return item.itemsubKind;
    }

    /// <summary>
    /// True only for the eight listed category numbers; every other value gives false.
    /// </summary>
    public static bool IsTwoHandWeapon(byte weaponCate)
    {
        switch (weaponCate)
        {
            case 3:
            case 7:
            case 8:
            case 10:
            case 11:
            case 12:
            case 13:
            case 16:
                return true;
            default:
                break;
        }
        return false;
    }

    /// <summary>
    /// Returns 0 unless both items are found, both are weapons and the right one allows dual equip.
    /// Otherwise the first kind shared by both sides, in the order tested, picks the code, and 6 is
    /// used when they share none of the listed kinds. For example, two swords give 2, and a sword
    /// with an axe gives 6.
    /// </summary>
    public static byte GetDualType(int _equipWeaponR, int _equipWeaponL)
    {
        byte dualType = 0;

        ItemElement weaponR = GlobalResources.GLOBAL_RESOURCES.itemData.find(_equipWeaponR);
        ItemElement weaponL = GlobalResources.GLOBAL_RESOURCES.itemData.find(_equipWeaponL);
        // dualEquip is checked only on the right weapon.
        if (weaponR != null && 
            weaponR.isWeaponCategory && 
            weaponR.dualEquip && 
            weaponL != null && 
            weaponL.isWeaponCategory)
        {
            if (weaponR.isShortSword && weaponL.isShortSword)
            {
                dualType = 1;
            }
            else if (weaponR.isSword && weaponL.isSword)
            {
                dualType = 2;
            }
            else if (weaponR.isAxe && weaponL.isAxe)
            {
                dualType = 3;
            }
            else if (weaponR.isBlunt && weaponL.isBlunt)
            {
                dualType = 4;
            }
            else if (weaponR.isGun && weaponL.isGun)
            {
                dualType = 5;
            }
            else if (weaponR.isKnuckle && weaponL.isKnuckle)
            {
                dualType = 7;
            }
            else if (weaponR.isMagicTool && weaponL.isMagicTool)
            {
                dualType = 8;
            }
            else if (weaponR.isSpear && weaponL.isSpear)
            {
                dualType = 9;
            }
            else if (weaponR.isOneHandCane && weaponL.isOneHandCane)
            {
                dualType = 10;
            }
            else
            {
                dualType = 6;
            }
        }

        return dualType;
    }
}
