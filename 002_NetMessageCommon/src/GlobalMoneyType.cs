/// <summary>
/// 充值引导要买的货币。数值是卖这种货币的商店的 ShopId（顶栏钻石的“+”打开 1 号商店），
/// 作为 GLOBAL_CHARGE_WAY 的参数交给商店界面。
/// </summary>
public enum GlobalMoneyType
{
    GlobalMoneyType_Diamond = 1,
}
