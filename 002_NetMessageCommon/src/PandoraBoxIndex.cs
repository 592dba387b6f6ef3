/// <summary>
/// 充值（潘多拉盒子）界面的分页，值即商店的 ShopType（打开商店的事件带它）
/// </summary>
public enum PandoraBoxIndex
{
    FORTUNE = 1,    //财富：金币商店（ShopType.ShopTypeGold）
}
