/*
 * Manages the UI as a stack of view paths plus a cache of view instances keyed by path. Show
 * builds or reuses a view, pushes its path and sets game pause and banner-ad state from which view
 * is on top; Back pops, hides and re-shows the new top, applying the same rules. Canvas,
 * ViewParent, ViewMask and the guide nodes are found or loaded on first access and cached. The
 * guide helpers all work in ViewMask's local space.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class UIMgr : NormalSingleton<UIMgr>
{
    /// <summary>
    /// 栈
    /// </summary>
    private Stack<string> _uiStack = new Stack<string>();
    /// <summary>
    /// 所有view的容器
    /// </summary>
    private Dictionary<string, IView> _views = new Dictionary<string, IView>();

    //--------------外部获取基本参数----------//
    private Canvas _canvas;
    /// <summary>
    /// 获取Canvas组件，首次访问时自动绑定
    /// </summary>
    public Canvas Canvas
    {
        get
        {
            if (_canvas == null)
            {
                // Runs once per cached canvas. On a pad the scaler matches height against the
                // design resolution. Otherwise it matches width and sizes the canvas to design
                // width by screen height scaled by the aspect ratio, for example 2340 × W / 1080
                // on a 1080×2340 screen.
                _canvas = GameObject.Find("Canvas").GetComponent<Canvas>();
                if (Tool.IsPad())
                {
                    _canvas.GetComponent<CanvasScaler>().matchWidthOrHeight = 1;
                    _canvas.GetComponent<CanvasScaler>().referenceResolution = new Vector2(GameConst.DESIGN_WIDTH, GameConst.DESIGN_HEIGHT);
                }
                else
                {
                    _canvas.GetComponent<CanvasScaler>().matchWidthOrHeight = 0;
                    _canvas.GetComponent<RectTransform>().sizeDelta = new Vector3(GameConst.DESIGN_WIDTH, Screen.height * GameConst.DESIGN_WIDTH / Screen.width);
                }
            }
            if (_canvas == null)
                Debug.LogError("场景中没有Canvas");
            return _canvas;
        }
    }
    private Transform _viewParent;
    /// <summary>
    /// 获取视图父物体组件，首次访问时自动绑定
    /// </summary>
    public Transform ViewParent
    {
        get
        {
            if (_viewParent == null)
            {
                // Created as a prefab under the canvas, so ClearAll nulling this field makes the
                // next access load a new parent.
                _viewParent = NormalSingleton<LoadMgr>.Instance.LoadPrefab(Paths.VIEW_PARENT, Canvas.transform).transform;
                _viewParent.localScale = Vector3.one;
                _viewParent.localPosition = Vector3.zero;
            }
            if (_viewParent == null)
                Debug.LogError("场景中没有ViewParent");
            return _viewParent;
        }
    }

    private Transform _viewMask;
    public Transform ViewMask
    {
        get
        {
            if (_viewMask == null)
            {
                _viewMask = NormalSingleton<LoadMgr>.Instance.LoadPrefab(Paths.VIEW_MASK, Canvas.transform).transform;
                _viewMask.localScale = Vector3.one;
                _viewMask.localPosition = Vector3.zero;
                // The mask takes the canvas size, which covers the whole screen area that the
                // guide hole and tips are laid out in.
                _viewMask.GetComponent<RectTransform>().sizeDelta = Canvas.GetComponent<RectTransform>().sizeDelta;
            }
            if (_viewMask == null)
                Debug.LogError("场景中没有ViewMask");
            return _viewMask;
        }
    }
    private Transform _guideHole;
    public Transform GuideHole
    {
        get
        {
            if (_guideHole == null)
            {
                _guideHole = ViewMask.Find("Hole");
                // Reading GuideHole here is not recursive, because the field is already set.
                // holeImg is sized to the full mask so that ShowGuideAtPos can counter-offset it.
                GuideHole.Find("holeImg").GetComponent<RectTransform>().sizeDelta = ViewMask.GetComponent<RectTransform>().sizeDelta;
            }
            return _guideHole;
        }
    }

    private Text _tmpGuide;
    public Text TMPGuide
    {
        get
        {
            if (_tmpGuide == null)
            {
                _tmpGuide = ViewMask.Find("Node_tip/text_desc").GetComponent<Text>();
            }
            return _tmpGuide;
        }
    }

    private Transform _nodeHand;
    public Transform NodeHand
    {
        get
        {
            if (_nodeHand == null)
            {
                _nodeHand = ViewMask.Find("NodeHand");
            }
            return _nodeHand;
        }
    }

    public void ShowTip(string desc, bool isShowAnim = true)
    {
        ViewMask.Find("Tipbg").gameObject.SetActive(true);
        ViewMask.GetComponentInChildren<UITip>().ShowTip(desc, isShowAnim);
    }

    //--------------All view manager method----------//
    /// <summary>
    /// 显示 ，打开界面不关闭上一个
    /// </summary>
    public IView Show(string path, int animType = 0, bool hideLastView = false)
    {
        //隐藏上一个界面
        if (_uiStack.Count > 0)
        {
            // Only the current top view is hidden, and the home view is never hidden here.
            if (hideLastView)
            {
                string lastPath = _uiStack.Peek();
                //主页不隐藏
                if (lastPath != Paths.VIEW_HOME)
                    _views[lastPath].Hide();//隐藏上一个界面
            }
        }
        //实例实例view开始显示逻辑
        IView view = InitView(path);
        // Checked before the cache is updated, so Show receives true only the first time this path
        // is shown and false on later reuse.
        if (_views.ContainsKey(path))
        {
            view.Show(false);
        }
        else
        {
            view.Show(true);
        }

        //游戏暂停机制
        if (path != Paths.VIEW_HOME && path != Paths.VIEW_LOADING)
        {
            // Every view other than home and loading pauses the game. The red-packet view hides
            // the banner; any other view re-shows a hidden banner or loads one if none has been
            // shown.
            MonoSingleton<GameMgr>.Instance.SetPause(true);
            if (path != RedConst.VIEW_RED_PATH)
            {
                if (AdMgr.isBannerShowed)
                {
                    if (AdMgr.isBannerHide)
                    {
                        AdMgr.ReshowBannerAd();
                    }
                }
                else
                {
                    AdMgr.LoadBannerAd();
                }
            }
            else
            {
                AdMgr.HideBannerAd();
            }
        }
        else
        {
            AdMgr.HideBannerAd();
            // Returning to home or loading unpauses only once the guide index has reached 6.
            if (NormalSingleton<DataMgr>.Instance.Get<int>(KeyConst.GUIDE_INDEX) >= 6)
            {
                MonoSingleton<GameMgr>.Instance.SetPause(false);
            }
        }

        // The path is pushed even if it is already in the stack, so repeated Show calls leave
        // duplicate entries, and each Back pops one.
        _uiStack.Push(path);
        _views[path] = view;
        return view;
    }
    /// <summary>
    /// 实例实例view
    /// </summary>
    /// <param name="path"></param>
    /// <returns></returns>
    private IView InitView(string path)
    {
        if (_views.ContainsKey(path))
        {
            return _views[path];
        }
        // New views are parented under ViewParent, which ClearAll destroys along with every cached
        // instance.
        var prefabView = NormalSingleton<LoadMgr>.Instance.LoadPrefab(path, ViewParent);
        prefabView.GetComponent<RectTransform>().sizeDelta = new Vector3(GameConst.DESIGN_WIDTH, Screen.height * GameConst.DESIGN_WIDTH / Screen.width);
        if (Tool.IsPad())
            prefabView.GetComponent<RectTransform>().sizeDelta = new Vector2(GameConst.DESIGN_WIDTH, GameConst.DESIGN_HEIGHT);
        else
            prefabView.GetComponent<RectTransform>().sizeDelta = new Vector3(GameConst.DESIGN_WIDTH, Screen.height * GameConst.DESIGN_WIDTH / Screen.width);
        // The component type comes from the path, and its lifecycle calls run in a fixed order
        // once per instance: InitUI, InitBtn, RegisterEvent, then Init.
        var type = BindUtil.GetType(path);
        //加载组件 添加生命周期管理组件
        var component = prefabView.AddComponent(type);
        IView view = null;
        if (component is IView)
        {
            view = component as IView;
            //生命周期管理
            view.InitUI();
            view.InitBtn();
            view.RegisterEvent();
            view.Init();
        }
        else
        {
            Debug.LogError("当前添加脚本未继承自ViewBase");
        }
        return view;
    }

    /// <summary>
    /// 关闭显示
    /// </summary>
    public void Back()
    {
        // At least two entries are needed, so the bottom view, usually home, is never popped.
        if (_uiStack.Count <= 1)
        {
            Debug.Log("VIew栈内无元素");
            return;
        }
        string curPath = _uiStack.Pop();
        _views[curPath].Hide();
        string lastPath = _uiStack.Peek();

        //红包界面做特殊处理
        if (lastPath == RedConst.VIEW_RED_PATH)
        {
            AdMgr.HideBannerAd();
        }

        //主界面隐藏banner
        if (lastPath == Paths.VIEW_HOME || lastPath == Paths.VIEW_LOADING)
        {
            Debug.Log("隐藏banner");
            MonoSingleton<GameMgr>.Instance.SetPause(false);
            AdMgr.HideBannerAd();
        }
        else
        {
            MonoSingleton<GameMgr>.Instance.SetPause(true);
            // The red-packet screen keeps the banner hidden, as in Show.
            if (lastPath != RedConst.VIEW_RED_PATH)
            {
                if (AdMgr.isBannerShowed)
                {
                    if (AdMgr.isBannerHide)
                    {
                        AdMgr.ReshowBannerAd();
                    }
                }
                else
                {
                    AdMgr.LoadBannerAd();
                }
            }
        }

        // The revealed view gets Show(false), the same argument as a cached view reopened by Show.
        _views[lastPath].Show(false);
    }
    /// <summary>
    /// 清空所有Panel
    /// </summary>
    public void ClearAll()
    {
        // Destroying the parent destroys every view instance. Replacing the cache makes later Show
        // calls load fresh prefabs, and the emptied stack keeps Back and Show off the old paths.
        Object.Destroy(_viewParent.gameObject);
        _viewParent = null;
        _views = new Dictionary<string, IView>();
        _uiStack.Clear();
    }
    /// <summary>
    /// 控制页面屏蔽层
    /// </summary>
    public void SetMask(bool state)
    {
        ViewMask.Find("block").gameObject.SetActive(state);
    }

    /// <summary>
    /// 弹出金币不足弹窗
    /// </summary>
    public void ShowAssetConfirm(int type, int count)
    {
        // The confirm component is looked up right after Show, so the view instance exists under
        // ViewParent before Init receives the amounts.
        UIMgr.Instance.Show(Paths.VIEW_ASSET_CONFIRM);
        UIMgr.Instance.ViewParent.GetComponentInChildren<ViewAssetConfirm>().Init(type, count);
    }
    public void ShowAssetConfirm(double count)
    {
        UIMgr.Instance.Show(Paths.VIEW_ASSET_CONFIRM);
        UIMgr.Instance.ViewParent.GetComponentInChildren<ViewAssetConfirm>().Init(count);
    }

    /// <summary>
    /// 显示大额钻石奖励弹窗
    /// </summary>
    public void ShowRewardTip(int count, Vector3 pos)
    {
        // The tip is taken from the pool into the mask's NodeReward node; the int overload shows
        // gems and the double overload shows coins.
        NormalSingleton<PoolMgr>.Instance.OutPool(Paths.POOL_REWARD_TIP, ViewMask.Find("NodeReward")).GetComponent<NodeRewardTip>().ShowGemTip(count, pos);
    }

    /// <summary>
    /// 显示大额金币奖励弹窗
    /// </summary>
    public void ShowRewardTip(double count, Vector3 pos)
    {
        NormalSingleton<PoolMgr>.Instance.OutPool(Paths.POOL_REWARD_TIP, ViewMask.Find("NodeReward")).GetComponent<NodeRewardTip>().ShowCoinTip(count, pos);
    }

    /// <summary>
    /// 新手引导指向具体位置
    /// </summary>
    public void ShowGuideAtPos(Vector3 pos1, Vector2 size, string desc = "")
    {
        GuideHole.GetComponent<RectTransform>().sizeDelta = size;
        GuideHole.localPosition = new Vector3(pos1.x, pos1.y);
        GuideHole.gameObject.SetActive(true);
        // Moving holeImg by the negative of the hole's position keeps the full-screen image fixed
        // while the hole moves. A hole at (100, -200) puts holeImg at (-100, 200).
        GuideHole.Find("holeImg").transform.localPosition = Vector3.zero - GuideHole.localPosition;
        if (!string.IsNullOrEmpty(desc))
        {
            TMPGuide.text = desc;
            TMPGuide.transform.parent.gameObject.SetActive(true);
            // The tip box sits 100 units above the hole's top edge at x = 0. With size.y = 200 and
            // pos1.y = -300 it lands at y = -100. Its width grows 40 per character plus 40, so
            // five characters give 240.
            TMPGuide.transform.parent.localPosition = new Vector3(0, size.y / 2 + 100 + pos1.y);
            TMPGuide.transform.parent.GetComponent<RectTransform>().sizeDelta = new Vector2(desc.Length * 40 + 40, 100);
        }

    }
    public void ShowGuideAtPos(Transform target, Vector2 size, string desc = "")
    {
        // The target's world position is converted into ViewMask space, where the hole is
        // positioned.
        Vector3 pos = ViewMask.InverseTransformPoint(target.position);
        ShowGuideAtPos(pos, size, desc);
    }

    /// <summary>
    /// 新手引导指向 两个方框，带手指
    /// </summary>
    public void ShowHandGuide(Transform trans1, Transform trans2, string desc = "", int x = 0, int y = 0)
    {
        // Killing earlier tweens first stops a previous infinite hand loop from running alongside
        // the new one.
        NodeHand.DOKill();
        NodeHand.gameObject.SetActive(true);
        Vector3 toPos1 = ViewMask.InverseTransformPoint(trans1.position);
        Vector3 toPos2 = ViewMask.InverseTransformPoint(trans2.position);
        NodeHand.localPosition = new Vector3(toPos1.x, toPos1.y + 30);
        // The hand moves from 30 units above the first target to 30 above the second over 2
        // seconds, linear and looping forever, until HideHand or the next call. The hole is
        // centred between the two targets; targets at (0,0) and (200,100) put it at (100,50), and
        // the default x and y give it zero size.
        NodeHand.DOLocalMove(new Vector3(toPos2.x, toPos2.y + 30), 2).SetEase(Ease.Linear).SetLoops(-1);
        ShowGuideAtPos(new Vector3((toPos1.x + toPos2.x) / 2, (toPos1.y + toPos2.y) / 2), new Vector2(x, y), desc);
    }

    /// <summary>
    /// 隐藏 handle 框
    /// </summary>
    public void HideGuide()
    {
        // This hides the hole and the tip box but not the hand, which HideHand handles.
        GuideHole.gameObject.SetActive(false);
        TMPGuide.transform.parent.gameObject.SetActive(false);
    }

    /// <summary>
    /// 隐藏 手指
    /// </summary>
    public void HideHand()
    {
        NodeHand.gameObject.SetActive(false);
    }
}
