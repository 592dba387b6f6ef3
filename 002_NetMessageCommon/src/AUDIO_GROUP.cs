/// <summary>
/// 背景音乐分组（AudioEffectDJ.WantToGroup）：登录 1，战斗 2
/// </summary>
public enum AUDIO_GROUP
{
    AG_LOBBY = 3,   //大厅
}
