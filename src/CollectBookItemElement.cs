/// <summary>
/// A collection book item whose two category names are worked out from category_id on first read.
/// LoadCategory splits the id into a main group (the thousands) and a sub group (the last two
/// digits) and looks both names up in the string table. Group 4 uses its own small sub-group
/// mapping.
/// </summary>
public class CollectBookItemElement
{
    private int _item_id;
    private short _category_id;
    private string mainCategory;
    private string subCategory;
    

	public CollectBookItemElement(){
	}
	
	public int item_id{
		get { return _item_id; }
		set { _item_id = value; }
	}
	public short category_id {
		get { return _category_id; }
		set { _category_id = value; }
    }

    /// <summary>
    /// The name is cached only when it is non-empty. An unknown code leaves it null, so every later
    /// read calls LoadCategory again.
    /// </summary>
    public string cat1_name {  get {
            if (string.IsNullOrEmpty(mainCategory))
            {
                LoadCategory();
                
            }
            return mainCategory;
        } }

    public string cat2_name {  get {
            if (string.IsNullOrEmpty(subCategory))
            {
                LoadCategory();
            }
            return subCategory;
        } }

    /// <summary>
    /// Sets both names in one pass, so reading either property fills the other.
    /// </summary>
    private void LoadCategory()
    {

        // Integer division gives the group; 2003 gives main group 2. Codes outside 1–4 leave
        // mainCategory unset.
        int category = _category_id / 1000;
        switch (category)
        {
            case 1:
                mainCategory = StringTable.GetStringTable(StringTable.TableData.CollectBookUI15);
                break;
            case 2:
                mainCategory = StringTable.GetStringTable(StringTable.TableData.CollectBookUI16);
                break;
            case 3:
                mainCategory = StringTable.GetStringTable(StringTable.TableData.CollectBookUI60);
                break;
            case 4:
                mainCategory =  StringTable.GetStringTable(StringTable.TableData.CollectBookUI17);
                break;
            default:
                break;

        }
        // Only the last two digits count, so the hundreds digit is ignored; 1203 gives sub-group
        // 3, the same as 1003.
        int _subCategory = _category_id % 100;
        // Group 4 maps only sub-groups 1–3, to different strings than the other groups.
        if(category !=4)
        { 
        switch (_subCategory)
        {

            case 1:
                    subCategory =  StringTable.GetStringTable(StringTable.TableData.CollectBookUI1);
                break;
            case 2:
                    subCategory =  StringTable.GetStringTable(StringTable.TableData.CollectBookUI2);
                break;
            case 3:
                    subCategory =  StringTable.GetStringTable(StringTable.TableData.CollectBookUI3);
                break;
            case 4:
                    subCategory =  StringTable.GetStringTable(StringTable.TableData.CollectBookUI4);
                break;
            case 5:
                    subCategory =  StringTable.GetStringTable(StringTable.TableData.ItemDetailUI16);
                break;
            case 6:
                    subCategory =  StringTable.GetStringTable(StringTable.TableData.CollectBookUI7);
                break;
            default:
                break;
        }
        }else
        {
            switch (_subCategory)
            {

                case 1:
                    subCategory = StringTable.GetStringTable(StringTable.TableData.CollectBookUI14);
                    break;
                case 2:
                    subCategory = StringTable.GetStringTable(StringTable.TableData.CollectBookUI13);
                    break;
                case 3:
                    subCategory = StringTable.GetStringTable(StringTable.TableData.CollectBookUI6);
                    break;
                default:
                    break;
            }
        }
        

    }//private void LoadCategory()
}
