/*
 * Stateless static helpers. The random ones all draw from UnityEngine.Random, so they share its
 * seed and state, and GetRandomChilds relies on SortRandom's in-place shuffle.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;
using UnityEngine;

/// <summary>
/// 通用工具
/// </summary>
public class Tool
{
    private static readonly string[] SURNAMES = { "王", "李", "张", "刘", "陈", "杨", "赵", "黄", "周", "吴", "徐", "孙", "胡", "朱", "高", "林", "何", "郭", "马", "罗" };
    private static readonly string[] NAME_CHARS = { "伟", "芳", "娜", "敏", "静", "丽", "强", "磊", "军", "洋", "勇", "艳", "杰", "娟", "涛", "明", "超", "秀", "霞", "平", "刚", "桂", "英", "华", "玉", "萍", "红", "鹏", "辉", "琳" };

    /// <summary>
    /// 当前时间戳（秒）
    /// </summary>
    public static int GetCurTime()
    {
        return (int)DateTimeOffset.UtcNow.ToUnixTimeSeconds();
    }

    /// <summary>
    /// 大数显示：每1000进一个单位，如 1234 显示 1.23K
    /// </summary>
    public static string GetNumStr(double num)
    {
        double abs = Math.Abs(num);
        int unit = 0;
        // Example: 1234567 is divided twice, to 1.234567, with unit 2; the return line floors
        // 123.4567 to 1.23 and appends BINGINT_UNITS[2]. Division stops at the last unit, so
        // larger values keep more digits.
        while (abs >= 1000 && unit < GameConst.BINGINT_UNITS.Length - 1)
        {
            abs /= 1000;
            unit++;
        }
        if (unit == 0)
        {
            // Below 1000 the cast truncates toward zero, so 999.9 gives 999 and -12.7 gives -12.
            return ((long)num).ToString();
        }
        return (num < 0 ? "-" : "") + (Math.Floor(abs * 100) / 100).ToString("0.##") + GameConst.BINGINT_UNITS[unit];
    }

    /// <summary>
    /// 是否为数字
    /// </summary>
    public static bool IsNumber(string str)
    {
        // Null and empty give false. The pattern needs digits on both sides of any point, so "+5",
        // ".5" and "5." all fail.
        return !string.IsNullOrEmpty(str) && Regex.IsMatch(str, @"^-?\d+(\.\d+)?$");
    }

    public static string getBase64ByString(string str)
    {
        return Convert.ToBase64String(Encoding.UTF8.GetBytes(str));
    }

    /// <summary>
    /// 打乱数组
    /// </summary>
    public static void SortRandom<T>(T[] arr)
    {
        // Fisher–Yates shuffle: the int overload of Range excludes its max, so j lies in [0, i].
        for (int i = arr.Length - 1; i > 0; i--)
        {
            int j = UnityEngine.Random.Range(0, i + 1);
            T temp = arr[i];
            arr[i] = arr[j];
            arr[j] = temp;
        }
    }

    /// <summary>
    /// 平板：屏幕高宽比小于1.5
    /// </summary>
    public static bool IsPad()
    {
        return (float)Screen.height / Screen.width < 1.5f;
    }

    /// <summary>
    /// 全面屏：屏幕高宽比大于2
    /// </summary>
    public static bool IsIphonex()
    {
        return (float)Screen.height / Screen.width > 2f;
    }

    /// <summary>
    /// 从数组中随机取count个不重复的元素
    /// </summary>
    public static T[] GetRandomChilds<T>(T[] arr, int count)
    {
        // Shuffling a clone leaves the caller's array untouched; a count above the length returns
        // all the elements.
        T[] temp = (T[])arr.Clone();
        SortRandom(temp);
        T[] result = new T[Math.Min(count, temp.Length)];
        Array.Copy(temp, result, result.Length);
        return result;
    }

    /// <summary>
    /// 按权重随机下标
    /// </summary>
    public static int GetRandomIndexByWeight(List<int> weights)
    {
        int sum = 0;
        for (int i = 0; i < weights.Count; i++)
        {
            sum += weights[i];
        }
        // Example: weights [2,3,5] sum to 10. A draw of 4 is not below 2, so it drops to 2, which
        // is below 3, giving index 1. With all weights zero the last index is returned, and an
        // empty list gives -1.
        int randomNum = UnityEngine.Random.Range(0, sum);
        for (int i = 0; i < weights.Count; i++)
        {
            if (randomNum < weights[i])
            {
                return i;
            }
            randomNum -= weights[i];
        }
        return weights.Count - 1;
    }

    /// <summary>
    /// 随机中文名
    /// </summary>
    public static string GetChinessName()
    {
        string name = SURNAMES[UnityEngine.Random.Range(0, SURNAMES.Length)];
        // The int Range excludes 3, so one or two characters, possibly repeated, follow the
        // surname.
        int count = UnityEngine.Random.Range(1, 3);
        for (int i = 0; i < count; i++)
        {
            name += NAME_CHARS[UnityEngine.Random.Range(0, NAME_CHARS.Length)];
        }
        return name;
    }
}
