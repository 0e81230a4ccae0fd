/*
 * Holds the options offered in character creation. Skin and hair colour arrays are kept as given.
 * Face and hair type ids are split into male and female lists by looking each id up in the global
 * parts lists. SetDatas must run before GetFaceIdBySex or GetHairIdBySex, because both index those
 * lists.
 */
using System.Collections.Generic;
using UnityEngine;

public class CharacterCreateSelectionData
{
    public int[] playerBodyColorList;
    public int[] playerHairColorList;

    public List<int> playerManFaceTypeList;
    public List<int> playerWomanFaceTypeList;

    public List<int> playerManHairTypeList;
    public List<int> playerWomanHairTypeList;

    public CharacterCreateSelectionData() {

    }

    /// <summary>
    /// The four lists are recreated on each call, so earlier data is discarded. The colour arrays
    /// are stored by reference, not copied.
    /// </summary>
    public void SetDatas(int[] faceTypes, int[] hairRGBs, int[] hairTypes, int[] skinRGBs)
    {
        playerManFaceTypeList = new List<int>();
        playerManHairTypeList = new List<int>();
        playerWomanFaceTypeList = new List<int>();
        playerWomanHairTypeList = new List<int>();

        playerHairColorList = hairRGBs;
        playerBodyColorList = skinRGBs;

        DivideHairType(hairTypes);
        DivideFaceType(faceTypes);
    }

    private void DivideHairType(int[] hairTypes)
    {
        List<CharactorPartsInfo> charaList = GlobalResources.GLOBAL_RESOURCES.charaHairTypeList;
        for (int i = 0; i < hairTypes.Length; i++)
        {
            // The first global entry with a matching id decides the sex. An id with no entry is
            // dropped, so the split lists can be shorter than the input.
            int findIndex = charaList.FindIndex(obj => obj.id == hairTypes[i]);
            if (findIndex >= 0)
            {
                // Sex 0 goes to the male list, and any other value goes to the female list.
                if (charaList[findIndex].sex == 0)
                {
                    playerManHairTypeList.Add(hairTypes[i]);
                }
                else
                {
                    playerWomanHairTypeList.Add(hairTypes[i]);
                }
            }
        }
    }

    private void DivideFaceType(int[] faceTypes)
    {
        List<CharactorPartsInfo> charaList = GlobalResources.GLOBAL_RESOURCES.charaFaceTypeList;
        for (int i = 0; i < faceTypes.Length; i++)
        {
            int findIndex = charaList.FindIndex(obj => obj.id == faceTypes[i]);
            if (findIndex >= 0)
            {
                if (charaList[findIndex].sex == 0)
                {
                    playerManFaceTypeList.Add(faceTypes[i]);
                }
                else
                {
                    playerWomanFaceTypeList.Add(faceTypes[i]);
                }
            }
        }
    }

    public int GetFaceIdBySex(int sex, int index)
    {
        // Sex 0 reads the male list and any other value the female list. The index counts within
        // that filtered list, not the input array, and an index out of range throws.
        return (sex == 0) ? playerManFaceTypeList[index] : playerWomanFaceTypeList[index];
    }

    public int GetHairIdBySex(int sex, int index)
    {
        return (sex == 0) ? playerManHairTypeList[index] : playerWomanHairTypeList[index];
    }
}
