/// <summary>
/// 弹出内容的种类，用作列表项的编号
/// </summary>
public enum EPopupType
{
    ePopupType_ItemInfoPanel = 1,   //物品信息
}
