/*
 * Loads campaign rows from master data and, for non-Japanese languages, replaces their names and
 * descriptions with localized text. Find returns the first row with a given id.
 */
using UnityEngine;

public class CampaignData : MasterData<CampaignElement> {

	public CampaignData() {
	}
	
	protected override void Create( FileDataInputStream dis, short version, int element_count )
	{
        CampaignElement[] newElements = new CampaignElement[ element_count ];
        this.elements = newElements;
		for( int i = 0; i < element_count; i++ ) {
			dis.seekElementAt( i );
            CampaignElement element = newElements[i] = new CampaignElement();
			{
                string wkStr;
                element.id = dis.readInt();
                element.name = dis.readUtf8Len1();
                // description is read with a two-byte length, unlike the one-byte-length strings
                // around it.
                element.description = dis.readUtf8Len2();
                element.url = dis.readUtf8Len1();
                element.shopNo = dis.readInt();
                element.startDate = dis.readUtf8Len1();
                element.endDate = dis.readUtf8Len1();
                element.startTosAgreeDate = dis.readUtf8Len1();
                element.endTosAgreeDate = dis.readUtf8Len1();
                element.startTutorialCleardDate = dis.readUtf8Len1();
                element.endTutorialCleardDate = dis.readUtf8Len1();
                element.permitLangauges = dis.readUtf8Len1();

                // The localized text comes from keys built from the id. Id 12 gives "Campaign12_1"
                // for the name and "Campaign12_2" for the description. If a key is missing, the
                // text from the stream is kept.
                if ( StringTable.languageType != StringTable.LanguageType.JAPANESE ){
                    if (StringTable.XlsDataDictionary.TryGetValue("Campaign" + element.id + "_1",out wkStr)) 
                    {   element.name = wkStr;   }
                    if (StringTable.XlsDataDictionary.TryGetValue("Campaign" + element.id + "_2",out wkStr)) 
                    {   element.description = wkStr;   }
                }
			}
		}
	}
	
	/// <summary>
	/// This is a linear scan that returns the first match. Create fills every slot, so entries here
	/// are never null.
	/// </summary>
	public CampaignElement Find(int id)	
	{
		CampaignElement[] elements = this.elements;	if( elements == null ) {	return null;	}
		
		for( int i = 0; i < elements.Length; i++ ) {		
			if( elements[ i ].id == id ) {
				return elements[ i ];
			}
		}
		return null;
	}
}
