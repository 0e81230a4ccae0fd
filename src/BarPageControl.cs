using System;
using UnityEngine;

/// <summary>
/// The page switcher of a paged bar list. Pages count from 1.
/// </summary>
public class BarPageControl : MonoBehaviour
{
	private int m_max_page = 1;
	private int m_now_page = 1;

	/// <summary>
	/// Called with the new page when ChangePage moves to another page.
	/// </summary>
	public Action<int> UpdateFunc;

	public int MaxPage
	{
		get
		{
			return m_max_page;
		}
		set
		{
			m_max_page = value;
		}
	}

	public int NowPage
	{
		get
		{
			return m_now_page;
		}
		set
		{
			m_now_page = value;
		}
	}

	public int NowPageAsIdx
	{
		get
		{
			return m_now_page - 1;
		}
	}

	/// <summary>
	/// Moves to the page, kept within 1..MaxPage, and reports it through UpdateFunc when it changed.
	/// </summary>
	public void ChangePage(int page)
	{
		page = Mathf.Clamp(page, 1, m_max_page);
		if (page == m_now_page)
		{
			return;
		}
		m_now_page = page;
		if (UpdateFunc != null)
		{
			UpdateFunc(page);
		}
	}
}
