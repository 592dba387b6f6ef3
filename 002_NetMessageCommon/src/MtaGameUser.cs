/*
 * Describes a player by account, world name and level, each kept as a string with a public setter.
 */
using System;

public sealed class MtaGameUser
{
    private String worldName = string.Empty;
    private String account = string.Empty;
    private String level = string.Empty;

    public MtaGameUser(String account, String worldName, String level)
    {
        this.account = account;
        this.worldName = worldName;
        this.level = level;
    }

    /// <summary>
    /// This constructor leaves the world name and level as empty strings. A null passed to either
    /// constructor is stored unchanged.
    /// </summary>
    public MtaGameUser(String account)
    {
        this.account = account;
    }

    public String WorldName
    {
        get { return worldName; }
        set { worldName = value; }
    }

    public String Account
    {
        get { return account; }
        set { account = value; }
    }

    public String Level
    {
        get { return level; }
        set { level = value; }
    }
}
