/*
 * Helpers for AccountPosition values: formatting, comparing, copying, and setting or clearing the
 * room server, table and seat a position refers to. A position counts as in use only when its
 * inUse flag is set and its three coordinates are not all ConstantUtil.IntInvalid. SetPosition and
 * SetPositionOnlyTableSeat recompute that flag through IsInUse after writing, and UnUse resets
 * every field to the unused state.
 */
using System;
using NetMessageCommon;


public class AccountPositionUtil
{
    public static string ConvertToString(AccountPosition a)
    {
        // Output looks like "R=3,T=12,S=1"; inUse and targetGameGuid are not included.
        return string.Format("R={0},T={1},S={2}", a.roomServerId, a.tableIndex, a.seatIndex);
    }    

    /// <summary>
    /// Compares the flag and the three coordinates; targetGameGuid is not compared, and
    /// EqualsGameGuid covers that.
    /// </summary>
    public static bool Equals(AccountPosition a, AccountPosition b)
    {
        if (a.inUse != b.inUse) return false;
        if (a.roomServerId != b.roomServerId) return false;
        if (a.tableIndex != b.tableIndex) return false;
        if (a.seatIndex != b.seatIndex) return false;
        return true;
    }

    /// <summary>
    /// Same as Equals but without inUse, so an unused position can match a used one with the same
    /// coordinates.
    /// </summary>
    public static bool PositionEquals(AccountPosition a, AccountPosition b)
    {
        if (a.roomServerId != b.roomServerId) return false;
        if (a.tableIndex != b.tableIndex) return false;
        if (a.seatIndex != b.seatIndex) return false;
        return true;
    }

    public static bool EqualsGameGuid(AccountPosition a, AccountPosition b)
    {
        // Two null guids match; if only a is null the result is false, otherwise a's Equals
        // decides.
        if (a.targetGameGuid == null && b.targetGameGuid == null)
        {
            return true;
        }

        return a.targetGameGuid != null && a.targetGameGuid.Equals(b.targetGameGuid);
    }

    /// <summary>
    /// Copies all five fields onto an existing instance; the overloads that take one argument
    /// return a new instance instead.
    /// </summary>
    public static void CopyTo(AccountPosition from, AccountPosition to)
    {
        to.inUse = from.inUse;
        to.roomServerId = from.roomServerId;
        to.tableIndex = from.tableIndex;
        to.seatIndex = from.seatIndex;
        to.targetGameGuid = from.targetGameGuid;
    }

    public static AccountPosition CopyTo(AccountPosition from)
    {
        return new AccountPosition
        {
            inUse = from.inUse,
            roomServerId = from.roomServerId,
            tableIndex = from.tableIndex,
            seatIndex = from.seatIndex,
            targetGameGuid = from.targetGameGuid,
        };
    }

    /// <summary>
    /// Copies the same fields as CopyTo, including inUse and targetGameGuid.
    /// </summary>
    public static void PositionCopyTo(AccountPosition from, AccountPosition to)
    {
        to.inUse = from.inUse;
        to.roomServerId = from.roomServerId;
        to.tableIndex = from.tableIndex;
        to.seatIndex = from.seatIndex;
        to.targetGameGuid = from.targetGameGuid;
    }

    public static AccountPosition PositionCopyTo(AccountPosition from)
    {
        return new AccountPosition
        {
            inUse = from.inUse,
            roomServerId = from.roomServerId,
            tableIndex = from.tableIndex,
            seatIndex = from.seatIndex,
            targetGameGuid = from.targetGameGuid,
        };
    }

    public static bool IsInUse(AccountPosition pos)
    {
        if (!pos.inUse)
        {
            return false;
        }

        // Example: inUse true with room 5 and table and seat -1 still counts as in use; inUse true
        // with all three at -1 does not.
        if (pos.roomServerId == ConstantUtil.IntInvalid
            && pos.tableIndex == ConstantUtil.IntInvalid
            && pos.seatIndex == ConstantUtil.IntInvalid)
        {
            return false;
        }

        return true;
    }

    public static bool IsPointToSeat(AccountPosition pos)
    {
        if (!IsInUse(pos))
        {
            return false;
        }

        // Table and seat must both be valid on top of IsInUse; the room id is checked only through
        // IsInUse.
        if (pos.tableIndex == ConstantUtil.IntInvalid
           || pos.seatIndex == ConstantUtil.IntInvalid)
        {
            return false;
        }

        return true;
    }

    public static AccountPosition BuildPosition(int roomServerId, int tableIndex, int seatIndex)
    {
        AccountPosition pos = new AccountPosition();
        SetPosition(pos, roomServerId, tableIndex, seatIndex);
        return pos;
    }

    public static void SetPosition(AccountPosition pos, int roomServerId, int tableIndex, int seatIndex)
    {
        // inUse is set true first so IsInUse gets past its flag check to the coordinate check;
        // passing -1 for all three then turns the flag back to false.
        pos.inUse = true;
        pos.roomServerId = roomServerId;
        pos.tableIndex = tableIndex;
        pos.seatIndex = seatIndex;

        pos.inUse = IsInUse(pos);
    }

    public static void SetPositionOnlyTableSeat(AccountPosition pos, int tableIndex, int seatIndex)
    {
        // The room server id is kept as it was, and targetGameGuid is not touched.
        pos.inUse = true;
        pos.tableIndex = tableIndex;
        pos.seatIndex = seatIndex;

        pos.inUse = IsInUse(pos);
    }

    public static void UnUse(AccountPosition pos)
    {
        pos.inUse = false;
        pos.roomServerId = ConstantUtil.IntInvalid;
        pos.tableIndex = ConstantUtil.IntInvalid;
        pos.seatIndex = ConstantUtil.IntInvalid;
        // The guid is cleared too, unlike SetPosition, which never writes it.
        pos.targetGameGuid = null;
    }

}
