/// <summary>
/// ギルドガーディアンデータ
/// </summary>
public class GuildGuardianData : MasterData<GuildGuardianElement>
{
	public GuildGuardianData() { }

	/// <summary>
	/// Re-exposes the base class's elements array for public reading; callers get the same array,
	/// not a copy.
	/// </summary>
	public GuildGuardianElement[] elements { get{ return base.elements; } }

	protected override void Create( FileDataInputStream dis, short version, int element_count )
	{
		GuildGuardianElement[] element_array;
		element_array = base.elements = new GuildGuardianElement[element_count];

		// エレメント数分読み込む
		for ( int i = 0; i < element_count; ++i ) {
			dis.seekElementAt( i );

			var ele = element_array[i] = new GuildGuardianElement();

			ele.id = dis.readInt();
			ele.name = dis.readUtf8Len1();
			// Any nonzero byte marks the guardian as rare.
			ele.rare = 0 == dis.readByte() ? false : true;
			// One item number and amount pair is read for each slot of the element's items array,
			// so that array's length fixes the record layout.
			for( int j = 0; j < ele.items.Length; ++j )
			{
				ele.items[j].no = dis.readInt();
				ele.items[j].amount = dis.readInt();
			}
			if( version >= 1 )
			{
				// Records from files below version 1 leave mob_no as the element class sets it.
				ele.mob_no = dis.readInt();
			}
			// 多言語対応テキスト取得
			if( StringTable.languageType != StringTable.LanguageType.JAPANESE )
			{
				string text;
				// The key is built from the guardian ID, for example "GuildGuardian5_1"; when it
				// is missing, the name from the file stays.
				if( StringTable.XlsDataDictionary.TryGetValue("GuildGuardian" + ele.id + "_1", out text) )
				{
					ele.name = text;
				}
			}
		}
	}
}
