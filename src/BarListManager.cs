/*
 * Keeps a list of BarBase instances created from a prefab, one per entry of meta_datas, optionally
 * split into pages by a BarPageControl and laid out by a Grid. Setting meta_datas clears the
 * selection flags, recomputes the page count and rebuilds the bars. Each bar routes its click and
 * removal back here through SendMessage to OnBarClick and OnBarDestroy. Selection lives in
 * m_is_selected_flags, indexed by position in meta_datas, and is copied onto bars when they are
 * built or by UpdateBar. A click updates selection according to m_max_select_count and then runs
 * bar_command.
 */
using UnityEngine;
using System;

// UIScrollViewとそのScrollBar以下にBarBaseを持っているBar一覧の制御を行うコンポーネント
//          ※ UIPanelは削除しないこと
public class BarListManager : MonoBehaviour
{
	[SerializeField]
	private float m_width_interval;

	[SerializeField]
	private float m_height_interval;
	
	[SerializeField]
	private BarBase m_bar_prefab;

	[SerializeField]
	private BarPageControl m_bar_page_control;

	/// <summary>
	/// Bars per page; 0 or less means every entry gets a bar in one build.
	/// </summary>
	[SerializeField]
	private int m_max_bar_count;

	[SerializeField]
	private int m_max_select_count = 1;		// 選択可能数（1で単一選択、負数で無制限）

	[SerializeField]
    private UIScrollBar m_scroll_bar;

	/// <summary>
	/// m_is_selected_flags holds one flag per m_meta_datas entry, while m_bar_list holds only the
	/// bars currently built.
	/// </summary>
	private object[] 		m_meta_datas;
	private BarBase[] 		m_bar_list = new BarBase[0];
	private bool[] 			m_is_selected_flags;

	private IBarCommand     m_bar_command = null;

	private Action 			m_list_change_event;

    private UIFocusableComponent m_forcus_component;

    private Grid m_grid = new Grid();

	public int max_bar_count
	{
		get
		{
			return m_max_bar_count;
		}
	}

	protected bool[] is_selected_flags
	{
		get
		{
			return m_is_selected_flags;
		}
	}

	protected BarBase[] bar_list
	{
		set
		{
			m_bar_list = value;
		}
		get
		{
			return m_bar_list;
		}
	} 
	
    public void SetForcusComponent(UIFocusableComponent forcus)
    {
        this.m_forcus_component = forcus;
    }

	public virtual object[] meta_datas
	{
		protected get
		{
			return m_meta_datas;
		}
		set
		{
			m_meta_datas = value;
			// Replacing the data drops any earlier selection, since every flag starts false.
			m_is_selected_flags = new bool[value.Length];
			// With no page control, RecreateBar(0) shows the first m_max_bar_count entries, or all
			// of them when that count is 0 or less.
			if (m_bar_page_control != null)
			{
				// BarPageControl
				if (m_meta_datas.Length > 0 && m_max_bar_count > 0)
				{
					// Ceiling division: 25 entries at 10 per page give 2 + 1 = 3 pages, while 20
					// entries give exactly 2.
					m_bar_page_control.MaxPage = m_meta_datas.Length / m_max_bar_count + (m_meta_datas.Length % m_max_bar_count == 0 ? 0 : 1); 
				}
				else
				{
					m_bar_page_control.MaxPage = 1; 
				}					
				bool changedPage = false;
				// If the new data has fewer pages, the current page is pulled back to the last
				// one, and after rebuilding the scroll bars are refreshed and the bottom bar is
				// selected.
				if (m_bar_page_control.NowPage > m_bar_page_control.MaxPage)
				{
					m_bar_page_control.NowPage = m_bar_page_control.MaxPage;
					changedPage = true;
				}
				this.RecreateBar(m_bar_page_control.NowPageAsIdx * m_max_bar_count);
				if (changedPage)
				{
					UIDraggablePanel panel = NGUITools.FindInParents<UIDraggablePanel>(this.gameObject);
					if (panel != null)
					{
						panel.UpdateScrollbars(true);
					}
					this.SelectBottomBar();
				}
			}
			else
			{
				// スクロールリストもしくは一括リスト
				this.RecreateBar(0);
			}
		}
	}

	public BarBase bar_prefab
	{
		set
		{
			m_bar_prefab = value;
		}
	}

	public IBarCommand bar_command
	{
		set
		{
			m_bar_command = value;
		}
		get
		{
			return m_bar_command;
		}
	}

	public Action list_chagne_event
	{
		protected get
		{
			return m_list_change_event;
		}
		set
		{
			m_list_change_event = value;
		}
	}

	public int selected_count
	{
		get
		{
			int ret = 0;
			// Counts flags over all entries, including those on other pages.
			foreach (bool flag in m_is_selected_flags)
			{
				if (flag)
				{
					++ret;
				}
			}
			return ret;
		}
	}
	
	/// <summary>
	/// Replaces any bar_command set earlier.
	/// </summary>
	public void SetBarClickAction( Action<BarBase> dst)
	{
		ActionBarCommand command = new ActionBarCommand();
		command.action = dst;
		this.m_bar_command = command;
	}

	public void FirstBarClick()
	{
		if (m_bar_list.Length > 0){
			// Goes through the same selection and command path as a real click before moving
			// focus.
			this.OnBarClick(m_bar_list[0]);
            if (m_forcus_component != null)
            {
                m_forcus_component.SelectObject(m_bar_list[0].gameObject, true);
            }
		}
	}

	public void SelectBottomBar()
	{
		if (m_bar_list.Length > 0){
            if (m_forcus_component != null)
            {
                m_forcus_component.SelectObject(m_bar_list[m_bar_list.Length - 1].gameObject, true);
            }
            else
            {
                // Without a focus component, scrollValue 1 moves the scroll bar to its end.
                this.m_scroll_bar.scrollValue = 1f;
            }
		}
	}

	public void BarClick(int meta_data_index)
	{
		// 全状態で指定値
		int start_index = 0;
		int length = this.m_meta_datas.Length;

		// ページング状態で指定値
		if (this.m_max_bar_count >= 1)
		{
			if(m_bar_page_control != null)
			{
				start_index = this.m_bar_page_control.NowPageAsIdx * this.m_max_bar_count;
			}
			// length is the last global index on the page: page index 1 with 10 per page covers 10
			// to 19, so index 13 clicks bar 13 - 10 = 3.
			length = start_index + this.m_max_bar_count - 1;
		}

		// 指定のクリックIndexが管理対象の範囲外なら素通り
		if (start_index > meta_data_index || length < meta_data_index)
		{
			return;
		}

		// 指定のクリックIndexが表示範囲外なら素通り
		int range_over_check = meta_data_index - start_index;
		// A short last page can hold fewer bars than m_max_bar_count.
		if (this.m_bar_list.Length <= range_over_check)
		{
			return;
		}

		// 指定クリックを実行
		OnBarClick(this.m_bar_list[range_over_check]);
	}

	public void ScrollReset()
	{
		// リスト生成前に呼び出されたら
		if (m_scroll_bar != null){
			m_scroll_bar.scrollValue = 0.0f;
		}
	}

	public void OnBarClick(BarBase bar)
	{
		if (bar != null){
			// 選択バーのインデックスを特定
			int select_idx = Array.FindIndex( this.m_bar_list, list_bar => list_bar == bar);

			// 全体から見たIndexに変換
			if (select_idx >= 0 && m_bar_page_control != null)
			{
				// Bars are page-local while flags are global: bar 2 on page index 1 with 10 per
				// page becomes flag 12.
				select_idx += m_bar_page_control.NowPageAsIdx * m_max_bar_count;
			}

			if (m_max_select_count == 1){
				// 単一選択
				foreach (BarBase b in this.m_bar_list){
					b.IsSelected = (b == bar);
				}

				// Only the clicked entry's flag stays true, so selections on other pages are
				// cleared too.
				for (int i = this.m_is_selected_flags.Length - 1; i >= 0 ; --i){
					this.m_is_selected_flags[i] = (select_idx == i);
				}
			}else{
				// 複数選択
				if (!bar.IsSelected && selected_count >= m_max_select_count && m_max_select_count >= 0){
					// A new selection is refused once the limit is reached, unless the limit is
					// negative, and the refusal also skips bar_command; deselecting always passes.
					return;
				}
				bar.IsSelected = !bar.IsSelected;
				if ( select_idx < this.m_is_selected_flags.Length){
					this.m_is_selected_flags[select_idx] = bar.IsSelected;
				}
			}
			if (m_bar_command != null){
				m_bar_command.Execute(bar);
			}
		}
	}

	public void OnBarDestroy(BarBase bar)
	{
		int bar_index = Array.FindIndex(this.m_bar_list, list_bar => list_bar == bar);
		// == on object values compares references, so the entry is found by identity with the
		// bar's MetaData.
		int meta_data_index = Array.FindIndex(this.m_meta_datas, meta_data => meta_data == bar.MetaData);

		// barを詰める
		int bar_count = this.m_bar_list.Length;
		int new_last_index = bar_count - 1;

		object last_bar_meta_data = this.m_bar_list[new_last_index].MetaData;
		int meta_data_last_index = Array.FindIndex(this.m_meta_datas, meta_data => meta_data == last_bar_meta_data);

		// Later bars shift up by one: data A,B,C,D with bars showing A,B,C becomes A,C,C when B is
		// removed, and the last bar then takes D, the entry after C.
		for (int i = bar_index; i < new_last_index; ++i){
			this.m_bar_list[i].MetaData = this.m_bar_list[i + 1].MetaData;
		}

		if (new_last_index >= 0){
			// When no entry follows the last shown one, that bar is destroyed instead: data A,B,C
			// all shown, removing B leaves bars A,C.
			if (meta_data_last_index + 1 < this.m_meta_datas.Length){
				this.m_bar_list[new_last_index].MetaData = this.m_meta_datas[meta_data_last_index + 1];
			}else{
				GameObject.Destroy(this.m_bar_list[new_last_index].gameObject);
				ArrayUtility.RemoveAt<BarBase>(ref this.m_bar_list, new_last_index); 
			}
		}

		// The data entry and its flag are removed together so both arrays stay aligned.
		if (meta_data_index >= 0){
			ArrayUtility.RemoveAt<object>(ref this.m_meta_datas, meta_data_index);
			ArrayUtility.RemoveAt<bool>(ref this.m_is_selected_flags, meta_data_index);
		}
	}

    public GameObject[] GetFocusObjects()
    {
		GameObject[] ret = new GameObject[m_bar_list.Length];
        for (int i = m_bar_list.Length - 1; i >= 0; i--)
        {
			ret[i] = m_bar_list[i].gameObject;
        }
        return ret;
    }

	// ★ リストの値の更新のみ行い、オブジェクトの新規生成等は行わない
    public void UpdateBar()
    {
		// Unlike RecreateBar, only existing bars are refreshed, and the loop stops at the end of
		// the data or of the bar array.
		int max_count = m_max_bar_count;
		if (max_count <= 0)
		{
			// キャパ固定かどうか確認
			max_count = m_meta_datas.Length;
		}

		int nowPage = 0;
		if (m_bar_page_control != null)
		{
			nowPage = m_bar_page_control.NowPageAsIdx;
        }
		
		int start_index = nowPage * m_max_bar_count;
		for (int i = 0; i < max_count; ++ i)
		{
			int idx = start_index + i;
			
			// 配列領域外はスキップ
			if (idx >= m_meta_datas.Length)
			{
				// E.g. リストで、配置可能容量は3だが、リストが2つしかなかった場合など
				break;
			}
			else if (i >= m_bar_list.Length)
			{
				// E.g. 配置可能容量は3だが、リストに作られているのが1つだけだった場合など
				// もしくは、リストの容量が、リスト要素数より小さい場合などで、作られていない場合
				break;
			}

			m_bar_list[i].MetaData = m_meta_datas[idx];
			m_bar_list[i].IsSelected = m_is_selected_flags[idx];
		}
    }

	// ★ リストの最初を取得
    public BarBase GetFirstBar()
    {
        if (m_bar_list.Length >= 1)
        {
            return m_bar_list[0];
        }
        return null;
    }

    // ★ 全部未選択にする
    public void ResetSelectedFlags()
	{
		for (int i = m_is_selected_flags.Length - 1; i >= 0; --i)
		{
			m_is_selected_flags[i] = false;
		}
		// Pushes the cleared flags onto the bars already built.
		this.UpdateBar();
    }

    //--------------- 基底クラスによって、作成する場合がある ---------------------
	
	protected virtual void Awake()
    {
		// ★ Grid Auto Arrange
        m_grid.transform = this.transform;

        //GridかUIGridを使いたい場合、ここに子の幅定義を記載する
        m_grid.width_interval = m_width_interval;

        //GridかUIGridを使いたい場合、ここに子の高さ定義を記載する
        m_grid.height_iinterval = m_height_interval;
    }
	
	// Use this for initialization
	void Start ()
	{
		if (m_bar_page_control != null)
		{
			// Runs on each page change reported by the page control, rebuilding the bars for that
			// page.
			m_bar_page_control.UpdateFunc += delegate(int page)
			{
				if (m_max_bar_count > 0)
				{
					// Pages arrive 1-based: page 3 at 10 per page starts at entry 20.
					int first_index = (page - 1) * m_max_bar_count;
					this.RecreateBar(first_index);
					if (m_scroll_bar != null)
					{
						m_scroll_bar.scrollValue = 0.0f;
					}

					// bar変更にをパネルサイズを合わせる
					if( this.m_list_change_event != null )
						this.m_list_change_event();
				}
			};
		}
	}

	// 作られたリストと、インターフェイスで実装するリストとの互換性をとるために実装
	// E.g. 配置可能容量は3だが、リストに作られているのが1つだけだった場合なども含んで、毎回作り直しになる
	protected virtual void RecreateBar(int start_index)
	{
		foreach (BarBase old_bar in this.m_bar_list)
		{
			// DestroyImmediate removes the old bars now rather than at frame end, before the new
			// ones are added under the same transform.
			GameObject.DestroyImmediate(old_bar.gameObject);
		}

		// ★ 生成に伴う実参照も削除し、空とする
		this.m_bar_list = new BarBase[0];

		int max_count = this.m_max_bar_count;
		if (max_count <= 0)
		{
			// キャパ固定かどうか確認
			max_count = this.m_meta_datas.Length;
		}

		for (int i = 0; i < max_count; ++i)
		{
			int idx = start_index + i;
			// 配列領域外はスキップ
			if (idx >= m_meta_datas.Length)
			{
				break;
			}

			// ★スクロールバー下部（コンテンツ）Instantiate
			BarBase bar = GameObject.Instantiate(m_bar_prefab);
			bar.transform.parent = this.transform;
			// Lets each bar send OnBarClick and OnBarDestroy to this object.
			bar.parentScroll = this.gameObject;
			bar.transform.localScale = new Vector3(1, 1, 1);
			bar.MetaData = m_meta_datas[idx];
			// Flags are read by global index, so rebuilding a page keeps each entry's selection;
			// meta_datas must already be set.
			bar.IsSelected = m_is_selected_flags[idx];
			ArrayUtility.Add<BarBase>(ref this.m_bar_list, bar);
		}

        // ★ Grid Auto Arrange
        this.m_grid.ResetPosition();
	}
}
