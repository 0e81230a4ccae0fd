/*
 * Parses the binary NPC table into an array and searches it by NPC number, or by shop number and
 * type together. create(bytes, size) wraps the bytes and calls create(InputStream). That method
 * disposes old data, reads the header version and record count, then reads each record field by
 * field, with each higher version appending fields. For each record, a list gathers the fixed shop
 * number plus any numbers from a trailing comma list. When the language type is not 0, localized
 * strings from StringTable replace the name and messages.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class NPCData
{
	/// <summary>
	/// Kept equal to the length of elements, or 0 when elements is null, because both find methods
	/// loop up to it.
	/// </summary>
	public int element_count;

	public NPCElement[] elements;

	public NPCData()
	{
		element_count = 0;
		elements = null;
	}

	public bool create(byte[] bytes, int size)
	{
		ByteArrayInputStream byteArrayInputStream = new ByteArrayInputStream(bytes, size);
		if (byteArrayInputStream == null)
		{
			return false;
		}
		bool result = create(byteArrayInputStream);
		byteArrayInputStream = null;
		return result;
	}

	public bool create(InputStream ist)
	{
		// Reused across records and cleared at the end of each one.
		List<int> shopNoList = new List<int>();
		string[] separator = new string[1] { "," };
		dispose();
		FileDataInputStream fileDataInputStream = new FileDataInputStream(ist);
		fileDataInputStream.readHeader(out var version);
		element_count = fileDataInputStream.readInt();
		// With zero records, elements stays null after dispose and the loops run no times.
		if (0 < element_count)
		{
			elements = new NPCElement[element_count];
		}
		for (int i = 0; i < element_count; i++)
		{
			fileDataInputStream.seekElementAt(i);
			NPCElement npcElement = (elements[i] = new NPCElement());
			npcElement.npcNo = fileDataInputStream.readInt();
			npcElement.npcType = fileDataInputStream.readByte();
			npcElement.name = fileDataInputStream.readUtf8Len1();
			npcElement.fieldNo = fileDataInputStream.readInt();
			npcElement.position = new Vector3(fileDataInputStream.readFloat(), fileDataInputStream.readFloat(), fileDataInputStream.readFloat());
			npcElement.directionY = fileDataInputStream.readFloat();
			// The fixed shop number always becomes the first entry of shopNos, which
			// NPCElement.shopNo reads.
			shopNoList.Add(fileDataInputStream.readInt());
			npcElement.eventNo = fileDataInputStream.readInt();
			npcElement.helpNo = fileDataInputStream.readInt();
			npcElement.tall = fileDataInputStream.readFloat();
			npcElement.message1 = fileDataInputStream.readUtf8Len2();
			npcElement.message2 = fileDataInputStream.readUtf8Len2();
			npcElement.message3 = fileDataInputStream.readUtf8Len2();
			npcElement.modelPath = fileDataInputStream.readUtf8Len1();
			npcElement.objType = fileDataInputStream.readByte();
			// Each higher version appends fields, and data older than a field leaves it at its
			// default. The one exception is textType, which is set to Normal below version 5.
			if (2 <= version)
			{
				npcElement.tap_start_motion_name = fileDataInputStream.readUtf8Len1();
				npcElement.event_end_motion_name = fileDataInputStream.readUtf8Len1();
				npcElement.resident_effect_id = fileDataInputStream.readUtf8Len1();
			}
			if (3 <= version)
			{
				npcElement.iconName = fileDataInputStream.readUtf8Len1();
			}
			if (4 <= version)
			{
				npcElement.iconAdjust.x = fileDataInputStream.readFloat();
				npcElement.iconAdjust.y = fileDataInputStream.readFloat();
			}
			if (5 <= version)
			{
				npcElement.textType = (NpcTextType)fileDataInputStream.readByte();
			}
			else
			{
				npcElement.textType = NpcTextType.Normal;
			}
			if (6 <= version)
			{
				npcElement.permitLangCSV = fileDataInputStream.readUtf8Len1();
			}
			if (7 <= version)
			{
				npcElement.receive_damage = fileDataInputStream.readByte() == 1;
			}
			// Defaults for files older than version 8, so no quest override happens below.
			bool is_quest_show = true;
			int quest_id = 0;
			if (8 <= version)
			{
				is_quest_show = fileDataInputStream.readBool();
				quest_id = fileDataInputStream.readInt();
			}
			if (9 <= version)
			{
				npcElement.custom_id = fileDataInputStream.readInt();
			}
			if (10 <= version)
			{
				npcElement.showQuestID = fileDataInputStream.readInt();
				npcElement.hideQuestID = fileDataInputStream.readInt();
				npcElement.showLevel = fileDataInputStream.readShort();
				npcElement.hideLevel = fileDataInputStream.readShort();
				// Date fields are "year/month/day", and an empty or missing part becomes 1, so an
				// empty string gives year 1.
				string dateTimeText = fileDataInputStream.readUtf8Len1();
				string[] dateTimeParts = dateTimeText.Split('/');
				int year = ((dateTimeParts.Length != 0 && string.Empty != dateTimeParts[0]) ? int.Parse(dateTimeParts[0]) : 1);
				int month = ((dateTimeParts.Length > 1 && string.Empty != dateTimeParts[1]) ? int.Parse(dateTimeParts[1]) : 1);
				int day = ((dateTimeParts.Length > 2 && string.Empty != dateTimeParts[2]) ? int.Parse(dateTimeParts[2]) : 1);
				dateTimeText = fileDataInputStream.readUtf8Len1();
				int hour = 0;
				int minute = 0;
				// With an empty time, the start date is not set at all and keeps its default year
				// of 1, which CheckDispTime treats as no start bound. Otherwise "9:30" gives hour
				// 9 and minute 30, and a missing minute gives 0.
				if (dateTimeText != string.Empty)
				{
					dateTimeParts = dateTimeText.Split(':');
					hour = ((dateTimeParts.Length != 0 && string.Empty != dateTimeParts[0]) ? int.Parse(dateTimeParts[0]) : 0);
					minute = ((dateTimeParts.Length > 1 && string.Empty != dateTimeParts[1]) ? int.Parse(dateTimeParts[1]) : 0);
					npcElement.dispStartDate = new DateTime(year, month, day, hour, minute, 0);
				}
				// The end date follows the same rules and sets dispEndDate.
				dateTimeText = fileDataInputStream.readUtf8Len1();
				dateTimeParts = dateTimeText.Split('/');
				year = ((dateTimeParts.Length != 0 && string.Empty != dateTimeParts[0]) ? int.Parse(dateTimeParts[0]) : 1);
				month = ((dateTimeParts.Length > 1 && string.Empty != dateTimeParts[1]) ? int.Parse(dateTimeParts[1]) : 1);
				day = ((dateTimeParts.Length > 2 && string.Empty != dateTimeParts[2]) ? int.Parse(dateTimeParts[2]) : 1);
				dateTimeText = fileDataInputStream.readUtf8Len1();
				hour = 0;
				minute = 0;
				if (dateTimeText != string.Empty)
				{
					dateTimeParts = dateTimeText.Split(':');
					hour = ((dateTimeParts.Length != 0 && string.Empty != dateTimeParts[0]) ? int.Parse(dateTimeParts[0]) : 0);
					minute = ((dateTimeParts.Length > 1 && string.Empty != dateTimeParts[1]) ? int.Parse(dateTimeParts[1]) : 0);
					npcElement.dispEndDate = new DateTime(year, month, day, hour, minute, 0);
				}
			}
			// A positive quest id from the version 8 fields sets the show or hide id, over a
			// version 10 one.
			if (0 < quest_id)
			{
				if (is_quest_show)
				{
					npcElement.showQuestID = quest_id;
				}
				else
				{
					npcElement.hideQuestID = quest_id;
				}
			}
			// Bytes left after the fixed fields hold a comma list of extra shop numbers. Empty
			// entries are dropped, so a fixed 3 plus "5,,7" gives shopNos {3, 5, 7}.
			if (0 < fileDataInputStream.available())
			{
				string shopNoCsv = fileDataInputStream.readUtf8Len1();
				string[] shopNoTexts = shopNoCsv.Split(separator, StringSplitOptions.RemoveEmptyEntries);
				shopNoList.AddRange(Array.ConvertAll(shopNoTexts, (string item) => Convert.ToInt32(item)));
			}
			npcElement.shopNos = shopNoList.ToArray();
			// Keys are "NPCs", the unpadded npcNo and a suffix: _1 for the name, _2 to _4 for the
			// three messages. A missing key keeps the file's text.
			if (StringTable.languageType != 0)
			{
				if (StringTable.XlsDataDictionary.TryGetValue("NPCs" + npcElement.npcNo + "_1", out var localizedText))
				{
					npcElement.name = localizedText;
				}
				if (StringTable.XlsDataDictionary.TryGetValue("NPCs" + npcElement.npcNo + "_2", out localizedText))
				{
					npcElement.message1 = localizedText;
				}
				if (StringTable.XlsDataDictionary.TryGetValue("NPCs" + npcElement.npcNo + "_3", out localizedText))
				{
					npcElement.message2 = localizedText;
				}
				if (StringTable.XlsDataDictionary.TryGetValue("NPCs" + npcElement.npcNo + "_4", out localizedText))
				{
					npcElement.message3 = localizedText;
				}
			}
			shopNoList.Clear();
		}
		shopNoList = null;
		separator = null;
		return true;
	}

	public void dispose()
	{
		// Does nothing when nothing is loaded; otherwise it clears the slots, drops the array and
		// zeroes the count.
		if (elements != null)
		{
			for (int i = 0; i < element_count; i++)
			{
				if (elements[i] != null)
				{
					elements[i] = null;
				}
			}
			elements = null;
			element_count = 0;
		}
	}

	public NPCElement find(int npcNo)
	{
		// Linear search; the first record with this number wins, and the result is null if there
		// is none.
		for (int i = 0; i < element_count; i++)
		{
			if (elements[i].npcNo == npcNo)
			{
				return elements[i];
			}
		}
		return null;
	}

	public List<NPCElement> find(int shopNo, NPCType npcType)
	{
		List<NPCElement> list = new List<NPCElement>();
		for (int i = 0; i < element_count; i++)
		{
			// Collects every record that lists shopNo anywhere in shopNos and also has this type;
			// the list is empty, not null, when none match.
			if (Array.Exists(elements[i].shopNos, (int item) => item == shopNo) && elements[i].npcType == (byte)npcType)
			{
				list.Add(elements[i]);
			}
		}
		return list;
	}
}
