using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// What the game's first scene holds (as stubs/Player builds it), the config tables and the view bindings,
/// made once for every in-process test. The game keeps static state, so these tests run one at a time.
/// </summary>
public sealed class GameFixture
{
    public GameObject Canvas { get; }

    public GameFixture()
    {
        Canvas = GameObject.Find("Canvas");
        if (Canvas == null)
        {
            Canvas = new GameObject("Canvas");
            Canvas.AddComponent<Canvas>();
            Canvas.AddComponent<CanvasScaler>();
            Canvas.transform.localScale = new Vector3(0.01f, 0.01f, 0.01f);
            ((RectTransform)Canvas.transform).sizeDelta = new Vector2(750, 1334);
        }
        new InitCustomAttributes().Init();
        NormalSingleton<ConfigDataMgr>.Instance.Init();
    }

    /// <summary>A wiped save, started as the game starts one: census, assets (new-save seeds), daily state.</summary>
    public static void NewSave()
    {
        PlayerPrefs.DeleteAll();
        NormalSingleton<CensusMgr>.Instance.Init();
        NormalSingleton<AssetMgr>.Instance.Init();
        NormalSingleton<DailyMgr>.Instance.Init();
    }
}

[CollectionDefinition("Game", DisableParallelization = true)]
public sealed class GameCollection : ICollectionFixture<GameFixture>
{
}
