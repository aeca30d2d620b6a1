/*
 * Every six seconds, builds a message around a generated user name and replays one reusable
 * DOTween sequence. The sequence shows the banner, slides the text up, holds it and fades it out.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using DG.Tweening;

public class NodeRandomTip : MonoBehaviour
{
    Sequence s1;

    private void Awake()
    {
        s1 = DOTween.Sequence();

        transform.Find("bg").gameObject.SetActive(false);
        s1.AppendCallback(() =>
        {
            transform.Find("bg/node").localPosition = new Vector3(0, -55);
            transform.Find("bg").gameObject.SetActive(true);
        });
        s1.Append(transform.Find("bg").GetComponent<Image>().DOFade(1, 0.15f));
        s1.Append(transform.Find("bg/node").DOLocalMoveY(0, 1.5f).SetEase(Ease.Linear));
        s1.AppendInterval(2);
        s1.Append(transform.Find("bg").GetComponent<Image>().DOFade(0, 0.15f));
        s1.AppendCallback(() =>
        {
            transform.Find("bg").gameObject.SetActive(false);
        });

        // Auto-kill is off and the sequence starts paused, so Restart can replay it for every tip.
        // One run takes about 3.8 s, inside the 6 s repeat.
        s1.SetAutoKill(false);
        s1.Pause();

        InvokeRepeating("ShowRandomTip", 6, 6);
    }

    void ShowRandomTip()
    {
        List<int> list_reward = new List<int>();
        list_reward.Add(150);
        list_reward.Add(200);
        list_reward.Add(300);
        list_reward.Add(500);

        // Random.Range on ints excludes 100, so values 90 to 99 pick the phone-exchange message
        // about 10% of the time. Otherwise one of the four amounts is chosen uniformly.
        int tipType = Random.Range(0, 100) >= 90 ? 1 : 0;
        if (tipType == 0)
        {
            int reward = list_reward[Random.Range(0, list_reward.Count)];
            transform.Find("bg/node/desc").GetComponent<Text>().text = string.Format("用户<color=#50ccbc>{0}</color>{1}<color=#f24736>{2}</color>元成功",
                Tool.GetChinessName(), GameConst.RED_tixian, reward);
        }
        else
        {
            transform.Find("bg/node/desc").GetComponent<Text>().text = string.Format("用户<color=#50ccbc>{0}</color>兑换了<color=#f24736>华为手机</color>", Tool.GetChinessName());
        }
        s1.Restart();
    }
}
