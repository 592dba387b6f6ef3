/*
 * Helpers for a player's attributes: a dictionary holding every key, the shown name of a key, and
 * a dictionary built from the key and value columns of a table row.
 */
using System;
using System.Collections.Generic;
using NetMessageCommon;

namespace GameLogic
{
    public static class PlayerAttributeUtil
    {
        /// <summary>
        /// Sets every PlayerAttributeKey to 0, so lookups by any key find a value.
        /// </summary>
        public static void InitDictionary(Dictionary<PlayerAttributeKey, long> playerAttribute)
        {
            foreach (PlayerAttributeKey key in Enum.GetValues(typeof(PlayerAttributeKey)))
            {
                playerAttribute[key] = 0;
            }
        }

        /// <summary>
        /// The local string "PlayerAttributeKey_" + the key's name, e.g. PlayerAttributeKey_Gold.
        /// </summary>
        public static string GetPlayerAttributeName(this PlayerAttributeKey key)
        {
            return GameLocalString.getStringWithoutFormat("PlayerAttributeKey_" + key.ToString());
        }

        /// <summary>
        /// Pairs keys[i] with values[i]; the same key twice adds the values.
        /// </summary>
        public static Dictionary<PlayerAttributeKey, long> AssembleTwoIntListToPlayerAttributeKeyValues(int[] keys, int[] values)
        {
            Dictionary<PlayerAttributeKey, long> keyValues = new Dictionary<PlayerAttributeKey, long>();
            for (int i = 0; i < keys.Length && i < values.Length; i++)
            {
                PlayerAttributeKey key = (PlayerAttributeKey)keys[i];
                long value;
                keyValues.TryGetValue(key, out value);
                keyValues[key] = value + values[i];
            }
            return keyValues;
        }
    }
}
