/*
 * Fills a progress bar from 0 to 100% over two seconds and then opens the home view once. Each
 * Enable resets the timer and calls UserMgr.Init.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
[BindPrefab(Paths.VIEW_LOADING)]
public class ViewLoading : ViewBase
{
    private Image img_bar;
    private TextMeshProUGUI tmp_bar;
    private float time_fill = 2f;
    private float timer;
    private bool isFilled;
    public override void InitUI()
    {
        img_bar = Util.Get("img_bar").Img;
        tmp_bar = Util.Get("tmp_bar").Tmp;
    }
    public override void Enable()
    {
        timer = 0;
        isFilled = false;
        UserMgr.Instance.Init();
    }
    private void Update()
    {
        if (!isFilled)
        {
            timer += Time.deltaTime;
            // A timer of 1.0s gives a fill of 0.5, shown as "50%". Once the fill is complete,
            // isFilled stops further updates, so the home view is shown only once.
            img_bar.fillAmount = timer / time_fill;
            tmp_bar.text = $"{Mathf.Round(img_bar.fillAmount * 100)}%";
            if (timer >= time_fill)
            {
                isFilled = true;
                UIMgr.Instance.Show(Paths.VIEW_HOME);
            }
        }
    }
}
