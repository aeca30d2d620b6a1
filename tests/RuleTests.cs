using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using Xunit;

/// <summary>Rules of the game's framework classes: Tool, EventCenter, DataMgr, the view bindings, AESEncryption.</summary>
[Collection("Game")]
public class RuleTests
{
    [Fact]
    public void GetNumStrUsesOneUnitPerThousand()
    {
        Assert.Equal("0", Tool.GetNumStr(0));
        Assert.Equal("999", Tool.GetNumStr(999));
        Assert.Equal("1K", Tool.GetNumStr(1000));
        Assert.Equal("1.23K", Tool.GetNumStr(1234));
        Assert.Equal("999.99K", Tool.GetNumStr(999_999));
        Assert.Equal("2M", Tool.GetNumStr(2_000_000));
        Assert.Equal("1.5B", Tool.GetNumStr(1.5e9));
        Assert.Equal("1T", Tool.GetNumStr(1e12));
        Assert.Equal("1aa", Tool.GetNumStr(1e15));
        Assert.Equal("-1.23K", Tool.GetNumStr(-1234));
    }

    [Fact]
    public void IsNumberAcceptsDigitsAndDecimalsOnly()
    {
        Assert.True(Tool.IsNumber("0"));
        Assert.True(Tool.IsNumber("123"));
        Assert.True(Tool.IsNumber("1.5"));
        Assert.False(Tool.IsNumber(""));
        Assert.False(Tool.IsNumber(null));
        Assert.False(Tool.IsNumber("abc"));
        Assert.False(Tool.IsNumber("12a"));
        Assert.False(Tool.IsNumber("1."));
        Assert.False(Tool.IsNumber(".5"));
    }

    [Fact]
    public void RandomHelpersKeepTheElementsAndHonourWeights()
    {
        int[] source = Enumerable.Range(1, 10).ToArray();
        bool reordered = false;
        for (int i = 0; i < 50; i++)
        {
            int[] picks = Tool.GetRandomChilds(source, 4);
            Assert.Equal(4, picks.Length);
            Assert.Equal(4, picks.Distinct().Count());
            Assert.All(picks, p => Assert.Contains(p, source));

            int[] shuffled = (int[])source.Clone();
            Tool.SortRandom(shuffled);
            Assert.Equal(source, shuffled.OrderBy(x => x));
            reordered |= !shuffled.SequenceEqual(source);
        }
        Assert.True(reordered, "SortRandom never changed the order in 50 shuffles");
        Assert.Equal(Enumerable.Range(1, 10), source);

        var weights = new List<int> { 0, 3, 0, 1, 0 };
        var seen = new HashSet<int>();
        for (int i = 0; i < 1000; i++) seen.Add(Tool.GetRandomIndexByWeight(weights));
        Assert.Equal(new[] { 1, 3 }, seen.OrderBy(x => x));
    }

    [Fact]
    public void EventCenterDeliversTypedBroadcastsUntilRemoved()
    {
        var got = new List<string>();
        CallBack none = () => got.Add("0");
        CallBack<int> one = a => got.Add("1:" + a);
        CallBack<int, string> two = (a, b) => got.Add("2:" + a + b);
        CallBack<int, string, bool> three = (a, b, c) => got.Add("3:" + a + b + c);
        EventCenter.AddListener(EventType.AC_LuckyAD, none);
        EventCenter.AddListener(EventType.AC_LuckySelectAnim, one);
        EventCenter.AddListener(EventType.Ad_ACSignin, two);
        EventCenter.AddListener(EventType.Dragging, three);
        try
        {
            EventCenter.Broadcast(EventType.AC_LuckyAD);
            EventCenter.Broadcast(EventType.AC_LuckySelectAnim, 7);
            EventCenter.Broadcast(EventType.Ad_ACSignin, 8, "x");
            EventCenter.Broadcast(EventType.Dragging, 9, "y", true);
            Assert.Equal(new[] { "0", "1:7", "2:8x", "3:9yTrue" }, got);

            Assert.ThrowsAny<Exception>(() => EventCenter.AddListener<int>(EventType.AC_LuckyAD, a => { }));
            Assert.ThrowsAny<Exception>(() => EventCenter.AddListener(EventType.AC_LuckySelectAnim, () => { }));
        }
        finally
        {
            EventCenter.RemoveListener(EventType.AC_LuckyAD, none);
            EventCenter.RemoveListener(EventType.AC_LuckySelectAnim, one);
            EventCenter.RemoveListener(EventType.Ad_ACSignin, two);
            EventCenter.RemoveListener(EventType.Dragging, three);
        }
        got.Clear();
        EventCenter.Broadcast(EventType.AC_LuckyAD);
        EventCenter.Broadcast(EventType.AC_LuckySelectAnim, 7);
        EventCenter.Broadcast(EventType.Ad_ACSignin, 8, "x");
        EventCenter.Broadcast(EventType.Dragging, 9, "y", true);
        Assert.Empty(got);
    }

    [Fact]
    public void DataMgrStoresPrimitivesInPlayerPrefsAndOthersAsJson()
    {
        PlayerPrefs.DeleteAll();
        DataMgr data = NormalSingleton<DataMgr>.Instance;

        data.Set("rule_s", "abc");
        data.Set("rule_i", 42);
        data.Set("rule_f", 2.5f);
        Assert.Equal("abc", PlayerPrefs.GetString("rule_s"));
        Assert.Equal(42, PlayerPrefs.GetInt("rule_i"));
        Assert.Equal(2.5f, PlayerPrefs.GetFloat("rule_f"));
        Assert.Equal("abc", data.Get<string>("rule_s"));
        Assert.Equal(42, data.Get<int>("rule_i"));
        Assert.Equal(2.5f, data.Get<float>("rule_f"));

        data.Set("rule_d", 1234.5);
        data.Set("rule_l", new List<int> { 1, 2, 3 });
        data.Set("rule_m", new Dictionary<int, int> { [4] = 5 });
        Assert.Equal("1234.5", PlayerPrefs.GetString("rule_d"));
        Assert.Equal("[1,2,3]", PlayerPrefs.GetString("rule_l"));
        Assert.Equal(1234.5, data.Get<double>("rule_d"));
        Assert.Equal(new List<int> { 1, 2, 3 }, data.Get<List<int>>("rule_l"));
        Assert.Equal(new Dictionary<int, int> { [4] = 5 }, data.Get<Dictionary<int, int>>("rule_m"));

        Assert.Equal(0, data.Get<int>("rule_missing"));
        Assert.Equal(0f, data.Get<float>("rule_missing"));
        Assert.Equal(0.0, data.Get<double>("rule_missing"));
        Assert.Null(data.Get<List<int>>("rule_missing"));
        Assert.Null(data.Get<Dictionary<int, int>>("rule_missing"));
    }

    [Fact]
    public void InitCustomAttributesBindsEveryBindPrefabClass()
    {
        var bound = typeof(BindPrefab).Assembly.GetTypes()
            .Select(t => (type: t, attr: t.GetCustomAttribute<BindPrefab>(false)))
            .Where(x => x.attr != null)
            .ToList();
        Assert.NotEmpty(bound);
        foreach (var (_, attr) in bound) BindUtil.Bind(attr.Path, typeof(object));

        new InitCustomAttributes().Init();

        Assert.All(bound, x => Assert.Equal(x.type, BindUtil.GetType(x.attr.Path)));
    }

    [Theory]
    [InlineData("0123456789abcdef")]
    [InlineData("0123456789abcdefghijklmn")]
    [InlineData("0123456789abcdefghijklmnopqrstuv")]
    public void AesDecryptGivesBackWhatAesEncryptTook(string key)
    {
        string longText = string.Concat(Enumerable.Repeat("植物大战僵尸 merge&defend 0123456789. ", 200));
        foreach (string text in new[] { "", "a", "fifteen bytes!!", "sixteen bytes!!!", "金币不足", longText })
        {
            byte[] plain = Encoding.UTF8.GetBytes(text);
            Assert.Equal(plain, AESEncryption.AESDecrypt(AESEncryption.AESEncrypt(text, key), key));
            Assert.Equal(plain, AESEncryption.AESDecrypt(AESEncryption.AESEncrypt(plain, key), key));
        }
    }
}
