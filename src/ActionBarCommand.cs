/*
 * Adapts an Action<BarBase> to IBarCommand; Execute passes the bar, doing nothing while unset.
 */
using System;

// BarListManager用。クリック時の処理をdelegateで設定するコマンド
public class ActionBarCommand : IBarCommand
{
	private Action<BarBase> m_action;

	
	public Action<BarBase> action{
		set{
			m_action = value;
		}
	}

	public void Execute(BarBase bar)
	{
		if (m_action != null){
			m_action(bar);
		}
	}
}
