/// <summary>
/// 背景音乐的 Sound_Sound 编号（AudioEffectDJ.WantToOrder）：登录 4，战斗 3
/// </summary>
public enum AUDIO_TYPE
{
    AT_MAILLI_LAIS = 2,     //大厅
}
