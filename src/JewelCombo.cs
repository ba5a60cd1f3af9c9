/*
 * Shows a combo number that hides itself. Start hides it at once. Play makes every child widget
 * opaque, sets the number and restarts all child tweeners. Update then counts time, and after 2.5
 * seconds it zeroes alpha and disables the component, so Update stops until the next Play.
 */
using UnityEngine;

public class JewelCombo : MonoBehaviour
{
	const float m_MaxShowDelay = 2.5f;

	public SortNumericSprite 	numeric;

	private UIWidget[]			widgets;
	private UITweener[]			tweeners;
	private float				m_CurShowDelay;

	private void		Awake()										{widgets = GetComponentsInChildren<UIWidget>();tweeners = GetComponentsInChildren<UITweener>();}

	private void		Start()										{SetEnable(false);}
	
	private void		Update()
	{
		m_CurShowDelay += Time.deltaTime;
		if(m_CurShowDelay >= m_MaxShowDelay)	SetEnable(false);
	}

	private void		SetAlpha(float a)							{a = Mathf.Clamp(a, 0f, 1f);foreach(UIWidget _item in widgets) _item.alpha = a;}
	private void		SetEnable(bool _enable)						{SetAlpha(_enable ? 1f : 0f);m_CurShowDelay = 0f;enabled = _enable;}

	public void			Play(int n)
	{
		SetEnable(true);
		numeric.SetNumericSprite(n);
		foreach(UITweener _item in tweeners)
		{
			_item.Reset();
			_item.Play(true);
		}
	}
}
