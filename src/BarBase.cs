/*
 * Base for list bars: OnClick and Remove forward the bar by SendMessage to parentScroll's
 * OnBarClick or OnBarDestroy; unoverridden, IsSelected reads false and ignores writes.
 */
using UnityEngine;

public abstract class BarBase : MonoBehaviour
{
	[HideInInspector]
	public GameObject parentScroll;

	public virtual object MetaData{
		get;
		set;
	}

	public virtual bool IsSelected{
		get{
			return false;
		}
		set{
		}
	}

	public virtual void SetSize(float width, float hight)
	{
	}

	protected virtual void OnClick()
	{
		if (parentScroll != null){
			parentScroll.SendMessage("OnBarClick", this);
		}
	}
	
	protected virtual void Remove()
	{
		if (parentScroll != null){
			parentScroll.SendMessage("OnBarDestroy", this);
		}
	}
}
