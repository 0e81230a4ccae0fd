/*
 * Loads per-field shortcut remapping rules from a versioned binary table and applies them to
 * shortcut entries. create(byte[], int) passes a stream to create(InputStream), which disposes old
 * data. For each record it then reads a field ID and three fixed change slots, keeping only slots
 * whose kind is nonzero. find returns the rule set for a field, and ChangeShortcutID uses it to
 * map a shortcut's id to a replacement.
 */
using System.Collections.Generic;

/// <summary>
/// FixedShortcutSettingsデータ
/// </summary>
public class FixedShortcutSettingsData
{
	public int				element_count;		// 要素数
	public FixedShortcutSettingsElement[]	elements;	// データエレメント配列 
	
	/// <summary>
	/// FixedShortcutSettingsDataのコンストラクタ
	/// </summary>
	public FixedShortcutSettingsData()
	{
		element_count = 0;
		elements = null;
	}
	
	
	/// <summary>
	/// ファイルから取得したバイナリーデータを読み込んで作る
	/// </summary>
	public bool create( byte[] bytes, int size )
	{
		ByteArrayInputStream ist = new ByteArrayInputStream( bytes, size );
		
		if ( ist == null )
		{
			return false;
		}
		
		bool result = create( ist );
		
		ist = null;
		
		return result;
	}
	/// <summary>
	/// バイナリデータをInputStreamから読み込んで作る
	/// </summary>
	public bool create( InputStream ist )
	{
		// 一度破棄
		dispose();
		
		FileDataInputStream	dis = new FileDataInputStream( ist );
		short version;
		
		// ヘッダー読み込み
		dis.readHeader( out version );
		
		element_count = dis.readInt();
		
		if ( element_count > 0 )
		{
			elements = new FixedShortcutSettingsElement[element_count];
		}

		
		// 要素分Elementから情報を取得
		for ( int i = 0; i < element_count; ++i )
		{
			dis.seekElementAt( i );
			
			// 要素分インスタンスをdisから取得
			elements[i].fieldid = dis.readInt();
			
			// Exactly three slots are read per record whatever they contain, so the reads stay in
			// step with the record layout; slots with kind 0 are dropped.
			List<FixedShortcutSettingsElement.ChangeData> work_list = new List<FixedShortcutSettingsElement.ChangeData>();
			for( int k = 0; k < 3; k++ )
			{
				var changeData = new FixedShortcutSettingsElement.ChangeData();
				changeData.kind = dis.readByte();
				changeData.targetId = dis.readInt();
				changeData.originalId = dis.readInt();
				if( changeData.kind != (byte)0 )
				{
					work_list.Add( changeData );
				}
			}
			// When all three slots are empty, changeList is left unassigned and stays null;
			// ChangeShortcutID checks for that.
			if( work_list.Count > 0 ) elements[i].changeList = work_list;
		}
		return true;
	}

	/// <summary>
	/// 破棄
	/// </summary>
	public void dispose()
	{
		if( elements != null )
		{
			for ( int i = 0; i < element_count; ++i )
			{
				//初期化中はNULLを入れることが出来ないので0に
				elements[i].fieldid = 0;
				elements[i].changeList = null;
			}
			elements = null;
			element_count = 0;
		}
	}

	/// <summary>
	/// フィールドIDを元にスロットの設定データを取得する
	/// </summary>
	/// <param name="fieldId"></param>
	/// <returns>設定データ</returns>
	public FixedShortcutSettingsElement? find( int fieldId )
	{
		// Returns a copy of the first matching struct, or null. Changing the copy's fields does
		// not alter the table, though changeList is still the same list object.
		for( int i = 0 ; i < element_count ; ++i )
		{
			if( this.elements[i].fieldid == fieldId )
			{
				return this.elements[i];
			}
		}
		return null;
	}
	
	/// <summary>
	/// ショートカットを変更する
	/// </summary>
	/// <param name="_ele">スロットの種別情報</param>
	/// <param name="_setEle">変更のデータ</param>
	public int ChangeShortcutID(FixedShortcutElement _ele, FixedShortcutSettingsElement _setEle )
	{
		// Returns originalId from the first change entry whose kind and targetId both equal the
		// shortcut's, and otherwise the shortcut's own id. Example: an entry with kind 2, target
		// 500 and original 300 turns a kind 2 shortcut with id 500 into 300.
		if( _setEle.changeList != null) 
		{
			for( int i = 0 ; i < _setEle.changeList.Count ; ++i )
			{
				//種別が一致しているか
				if( _setEle.changeList[i].kind == _ele.kind )
				{
					//対象の複合Id
					if(_setEle.changeList[i].targetId == _ele.id )
					{
						//一致しているなら変更
						return _setEle.changeList[i].originalId;
					}
				}
			}
		}
		return _ele.id;
	}
}
