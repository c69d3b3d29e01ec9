namespace BookGame
{
    /// <summary>
    /// 资源设置: assetRootPath 是AssetBundle的网络地址前缀
    /// </summary>
    public class GameSettings
    {
        public string assetRootPath;
    }
}
