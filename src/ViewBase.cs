/*
 * Abstract base for views. It creates a UIUtil on first use and gives empty hooks to override.
 * Show calls Enable, plays the open animation when needed, brings the view to the front and
 * activates it. OnDestroy calls RemoveEvent, and Close steps back through UIMgr.
 */
using DG.Tweening;
using UnityEngine;

public abstract class ViewBase : MonoBehaviour, IView
{
	private UIUtil _util;
	protected UIUtil Util
	{
		get
		{
			if (_util == null)
			{
				_util = gameObject.AddComponent<UIUtil>();
				_util.Init();
			}
			return _util;
		}
	}
	public virtual void Init()
	{

	}

	public virtual void InitUI()
	{

	}

	public virtual void InitBtn()
	{

	}

	public virtual void Enable()
	{

	}
	public virtual void Show(bool isFristInit = false)
	{
		Enable();
		// The animation plays on the first show or when the view is inactive; showing an active
		// view only brings it to the front.
		if (isFristInit || !gameObject.activeSelf)
		{
			if(transform.Find("img_mask") != null)
			{
				// A zero-length fade sets alpha to 0 at once, so the 0.2 s fade always starts from
				// transparent.
				Util.Get("img_mask").Img.DOFade(0, 0);
				Util.Get("img_mask").Img.DOFade(1, .2f);
			}
			if(transform.Find("node") != null)
			{
				Util.Get("node").Trans.localScale = Vector3.zero;
				// The "node" child grows from zero with OutBack easing, which briefly overshoots
				// full size.
				Util.Get("node").Trans.DOScale(Vector3.one, .2f).SetEase(Ease.OutBack);
			}
		}
		transform.SetAsLastSibling();
		gameObject.SetActive(true);
	}

	public virtual void Hide()
	{
		gameObject.SetActive(false);
	}

	public virtual void RegisterEvent()
	{

	}

	public virtual void RemoveEvent()
	{

	}

	private void OnDestroy()
	{
		RemoveEvent();
	}

	protected void Close()
	{
		UIMgr.Instance.Back();
	}

	public void DestroySelf()
	{
		Object.Destroy(this.gameObject);
	}
}
