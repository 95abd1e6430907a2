namespace BlackHole.Managers
{
    /// <summary>
    /// 游戏模式场景类型
    /// </summary>
    public enum SceneType
    {
        Single,
        Classic,
        Battle
    }

    /// <summary>
    /// 资源类型,ResManager按类型映射到Resources下的目录
    /// </summary>
    public enum ResType
    {
        UIPrefab,
        ScenePrefab,
        AudioPrefab,
        PlayerSprite,
        Sprite,
        Audio,
        Materials
    }

    /// <summary>
    /// 场景加载完成回调
    /// </summary>
    public delegate void SceneLoadedCallBack();

    /// <summary>
    /// 返回主界面回调
    /// </summary>
    public delegate void BackToMainCallBack();
}
