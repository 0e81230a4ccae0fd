/// <summary>
/// Reads weapon records from a data stream. Create sizes an element array to element_count, hands
/// it to base.elements, then for each index seeks to that record and reads six ints, one byte, six
/// floats, one int and five floats, so the read order must match the stored layout. FindUniqueID
/// and FindWvWObjID return the element the base Find passes to the first delegate for a match, or
/// null if none is passed. isRotateYLimit and isRotateXLimit are true only when both limits are
/// exactly 0; GetMobNo maps team 1, 2, 3 to red, blue, green and any other team to red.
/// </summary>
public class WvWWeaponData : MasterData<WvWWeaponElement>
{
	protected override void Create(FileDataInputStream dis, short version, int element_count)
	{
		WvWWeaponElement[] elements = new WvWWeaponElement[element_count];
		base.elements = elements;
		for (int idx = 0; idx < element_count; ++idx)
		{
			dis.seekElementAt(idx);
			WvWWeaponElement element = (elements[idx] = new WvWWeaponElement());
			element.uniqueID = dis.readInt();
			element.wvwObjID = dis.readInt();
			element.wvwMobNo = dis.readInt();
			element.wvwRedMobNo = dis.readInt();
			element.wvwBlueMobNo = dis.readInt();
			element.wvwGreenMobNo = dis.readInt();
			element.weaponSkillTableId = dis.readByte();
			element.rotateYUpperLimit = dis.readFloat();
			element.rotateYLowerLimit = dis.readFloat();
			element.rotateYSpeed = dis.readFloat();
			element.rotateXUpperLimit = dis.readFloat();
			element.rotateXLowerLimit = dis.readFloat();
			element.rotateXSpeed = dis.readFloat();
			element.boardingEmotionID = dis.readInt();
			element.defaultCameraDistance = dis.readFloat();
			element.maxCameraDistance = dis.readFloat();
			element.minCameraDistance = dis.readFloat();
			element.maxCameraHegiht = dis.readFloat();
			element.minCameraHegiht = dis.readFloat();
		}
	}

	public WvWWeaponElement FindUniqueID(int uniqueID)
	{
		WvWWeaponElement element = null;
		this.Find(delegate(WvWWeaponElement hitElement)
		{
			element = hitElement;
		}, delegate(WvWWeaponElement check)
		{
			return check.uniqueID == uniqueID;
		});
		return element;
	}

	public WvWWeaponElement FindWvWObjID(int wvwObjID)
	{
		WvWWeaponElement element = null;
		this.Find(delegate(WvWWeaponElement hitElement)
		{
			element = hitElement;
		}, delegate(WvWWeaponElement check)
		{
			return check.wvwObjID == wvwObjID;
		});
		return element;
	}
}

public class WvWWeaponElement
{
	public int uniqueID;
	public int wvwObjID;
	public int wvwMobNo;
	public int wvwRedMobNo;
	public int wvwBlueMobNo;
	public int wvwGreenMobNo;
	public byte weaponSkillTableId;
	public float rotateYUpperLimit;
	public float rotateYLowerLimit;
	public float rotateYSpeed;
	public float rotateXUpperLimit;
	public float rotateXLowerLimit;
	public float rotateXSpeed;
	public int boardingEmotionID;
	public float defaultCameraDistance;
	public float maxCameraDistance;
	public float minCameraDistance;
	public float minCameraHegiht;
	public float maxCameraHegiht;

	public WvWWeaponElement()
	{
		this.uniqueID = 0;
		this.wvwObjID = 0;
		this.wvwMobNo = 0;
		this.wvwRedMobNo = 0;
		this.wvwBlueMobNo = 0;
		this.wvwGreenMobNo = 0;
		this.weaponSkillTableId = 0;
		this.rotateYUpperLimit = 0f;
		this.rotateYLowerLimit = 0f;
		this.rotateYSpeed = 0f;
		this.rotateXUpperLimit = 0f;
		this.rotateXLowerLimit = 0f;
		this.rotateXSpeed = 0f;
		this.minCameraHegiht = 0f;
	}

	public bool isRotateYLimit
	{
		get
		{
			return 0f == this.rotateYUpperLimit && 0f == this.rotateYLowerLimit;
		}
	}

	public bool isRotateXLimit
	{
		get
		{
			return 0f == this.rotateXUpperLimit && 0f == this.rotateXLowerLimit;
		}
	}

	public int GetMobNo(int team)
	{
		switch (team)
		{
		case 1:
			return wvwRedMobNo;
		case 2:
			return wvwBlueMobNo;
		case 3:
			return wvwGreenMobNo;
		default:
			return wvwRedMobNo;
		}
	}

	public override string ToString()
	{
		return string.Format("uniqueID : {0}\nwvwObjID : {1}\nwvwMobNo : {2}\nwvwRedMobNo : {3}\nwvwBlueMobNo : {4}\nwvwGreenMobNo : {5}\nweaponSkillTableId : {6}\nrotateYUpperLimit : {7}\nrotateYLowerLimit : {8}\nrotateYSpeed : {9}\nrotateXUpperLimit : {10}\nrotateXLowerLimit : {11}\nrotateXSpeed : {12}\nboardingEmotionID : {13}\ndefaultCameraDis : {14}\nmaxCameraDis : {15}\nminCameraDis : {16}\ncameraOffsetY : {17}",
			this.uniqueID,
			this.wvwObjID,
			this.wvwMobNo,
			this.wvwRedMobNo,
			this.wvwBlueMobNo,
			this.wvwGreenMobNo,
			this.weaponSkillTableId,
			this.rotateYUpperLimit,
			this.rotateYLowerLimit,
			this.rotateYSpeed,
			this.rotateXUpperLimit,
			this.rotateXLowerLimit,
			this.rotateXSpeed,
			this.boardingEmotionID,
			this.defaultCameraDistance,
			this.maxCameraDistance,
			this.minCameraDistance,
			this.minCameraHegiht);
	}
}
