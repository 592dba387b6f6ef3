/*
 * Holds one record of numeric tuning values that a LocalBean loader fills from a data file.
 * GetFilename gives the loader the name stored in data_file, and createBean gives it a blank
 * instance to fill. readImpl then sets every property through one fixed sequence of readInt and
 * readFloat calls. The read calls take no position, so the sequence of calls is what ties each
 * stored value to a property. Every setter is private, so once readImpl has run the rest of the
 * program can only read the values.
 */
using System;

namespace LocalModels.Bean
{
    public class Constants_ConstantsTemplate : LocalBean
    {
        /// <summary>
        /// Name returned by GetFilename; it is static and readonly, so every instance reports the
        /// same source and it cannot be reassigned at run time.
        /// </summary>
        public static readonly string data_file = "Constants_ConstantsTemplate";

        /// <summary>
        /// Left empty because the properties only get values in readImpl; until then every number
        /// holds its default of zero.
        /// </summary>
        public Constants_ConstantsTemplate()
        {
        }

        /// <summary>
        /// Key of the record, and the first value readImpl reads.
        /// </summary>
        public int Id { get; private set; }

        public float BlockHurt { get; private set; }

        public float BaseCirticalHurt { get; private set; }

        /// <summary>
        /// The upper and lower limit pairs from here down are read as separate floats; nothing in
        /// this class checks that a lower limit stays below its upper limit.
        /// </summary>
        public float AttributeAttackAdditionUpperLimit { get; private set; }

        public float AttributeAttackAdditionLowerLimit { get; private set; }

        public float ActualBlockUpperLimit { get; private set; }

        public float ActualBlockLowerLimit { get; private set; }

        public float ActualHurtPercentUpperLimit { get; private set; }

        public float ActualHurtPercentLowerLimit { get; private set; }

        /// <summary>
        /// Ints and floats are mixed through this list, and the type of each property fixes whether
        /// readImpl fills it with readInt or readFloat; changing a type here means changing its
        /// read call too.
        /// </summary>
        public int PercentTransFactor { get; private set; }

        public int DefFactor1 { get; private set; }

        public int DefFactor2 { get; private set; }

        public int LevelDiffFactor1 { get; private set; }

        /// <summary>
        /// LevelDiffFactor2 is a float while LevelDiffFactor1 is an int, so numbered pairs in this
        /// class do not share a type.
        /// </summary>
        public float LevelDiffFactor2 { get; private set; }

        public int BlockFactor1 { get; private set; }

        public int CriticalFactor1 { get; private set; }

        public int LevelLimit { get; private set; }

        public int WeaponMaxStraLevel { get; private set; }

        public int EnergyRecoverInterval { get; private set; }

        public float ShieldRecoverPrecentByTime { get; private set; }

        /// <summary>
        /// The strength factors from here through ThunderDefStrengthFactor are all floats and are
        /// read back to back in this order.
        /// </summary>
        public float HpStrengthFactor { get; private set; }

        public float ShieldStrengthFactor { get; private set; }

        public float AttackStrengthFactor { get; private set; }

        public float DefStrengthFactor { get; private set; }

        public float HitStrengthFactor { get; private set; }

        public float BlockStrengthFactor { get; private set; }

        public float CriticalStrengthFactor { get; private set; }

        public float ToughnessStrengthFactor { get; private set; }

        public float IceAttackStrengthFactor { get; private set; }

        public float IceDefStrengthFactor { get; private set; }

        public float FireAttackStrengthFactor { get; private set; }

        public float FireDefStrengthFactor { get; private set; }

        public float ThunderAttackStrengthFactor { get; private set; }

        public float ThunderDefStrengthFactor { get; private set; }

        public float SkillAttackFactor { get; private set; }

        /// <summary>
        /// ReviveCost and DoubleHitDefaultDecrValue are ints, read between the float
        /// SkillAttackFactor and the float BattleReportRemainHpRateStart3.
        /// </summary>
        public int ReviveCost { get; private set; }

        public int DoubleHitDefaultDecrValue { get; private set; }

        public float BattleReportRemainHpRateStart3 { get; private set; }

        public float BattleReportRemainHpRateStart2 { get; private set; }

        public int LevelReviveTimes { get; private set; }

        public int WeaponMaxLevel { get; private set; }

        /// <summary>
        /// The four Pve values and the five Pvp values below are all floats, read in the order they
        /// are declared.
        /// </summary>
        public float PvePlayerDamageDecreaseParameter { get; private set; }

        public float PveMonsterDamageIncreaseParameter { get; private set; }

        public float PvePlayDamageDecreaseLimit { get; private set; }

        public float PveMonsterDamageIncreaseLimit { get; private set; }

        public float PvpRecommendStrengthParameter { get; private set; }

        public float PvpPlayerDamageDecreaseParameter { get; private set; }

        public float PvpOpponentDamageIncreaseParameter { get; private set; }

        public float PvpPlayerDamageDecreaseLimit { get; private set; }

        public float PvpOpponentDamageIncreaseLimit { get; private set; }

        public int FirstAoyiLevel { get; private set; }

        /// <summary>
        /// These three floats differ only by their 01, 02 and 03 suffix and are read last, in that
        /// order.
        /// </summary>
        public float LevelViewRecommendFightPower01 { get; private set; }

        public float LevelViewRecommendFightPower02 { get; private set; }

        public float LevelViewRecommendFightPower03 { get; private set; }

        /// <summary>
        /// Sets the properties in the order they are declared, one read call each, and always
        /// returns true. No value is checked or clamped here, so the limit pairs and factors are
        /// kept exactly as stored. A new field needs its read added at the point in this sequence
        /// that matches the stored data, not just a property added to the list.
        /// </summary>
        protected override bool readImpl()
        {
            Id = readInt();
            BlockHurt = readFloat();
            BaseCirticalHurt = readFloat();
            AttributeAttackAdditionUpperLimit = readFloat();
            AttributeAttackAdditionLowerLimit = readFloat();
            ActualBlockUpperLimit = readFloat();
            ActualBlockLowerLimit = readFloat();
            ActualHurtPercentUpperLimit = readFloat();
            ActualHurtPercentLowerLimit = readFloat();
            PercentTransFactor = readInt();
            DefFactor1 = readInt();
            DefFactor2 = readInt();
            LevelDiffFactor1 = readInt();
            LevelDiffFactor2 = readFloat();
            BlockFactor1 = readInt();
            CriticalFactor1 = readInt();
            LevelLimit = readInt();
            WeaponMaxStraLevel = readInt();
            EnergyRecoverInterval = readInt();
            ShieldRecoverPrecentByTime = readFloat();
            HpStrengthFactor = readFloat();
            ShieldStrengthFactor = readFloat();
            AttackStrengthFactor = readFloat();
            DefStrengthFactor = readFloat();
            HitStrengthFactor = readFloat();
            BlockStrengthFactor = readFloat();
            CriticalStrengthFactor = readFloat();
            ToughnessStrengthFactor = readFloat();
            IceAttackStrengthFactor = readFloat();
            IceDefStrengthFactor = readFloat();
            FireAttackStrengthFactor = readFloat();
            FireDefStrengthFactor = readFloat();
            ThunderAttackStrengthFactor = readFloat();
            ThunderDefStrengthFactor = readFloat();
            SkillAttackFactor = readFloat();
            ReviveCost = readInt();
            DoubleHitDefaultDecrValue = readInt();
            BattleReportRemainHpRateStart3 = readFloat();
            BattleReportRemainHpRateStart2 = readFloat();
            LevelReviveTimes = readInt();
            WeaponMaxLevel = readInt();
            PvePlayerDamageDecreaseParameter = readFloat();
            PveMonsterDamageIncreaseParameter = readFloat();
            PvePlayDamageDecreaseLimit = readFloat();
            PveMonsterDamageIncreaseLimit = readFloat();
            PvpRecommendStrengthParameter = readFloat();
            PvpPlayerDamageDecreaseParameter = readFloat();
            PvpOpponentDamageIncreaseParameter = readFloat();
            PvpPlayerDamageDecreaseLimit = readFloat();
            PvpOpponentDamageIncreaseLimit = readFloat();
            FirstAoyiLevel = readInt();
            LevelViewRecommendFightPower01 = readFloat();
            LevelViewRecommendFightPower02 = readFloat();
            LevelViewRecommendFightPower03 = readFloat();
            return true;
        }

        /// <summary>
        /// Lets the loader get a blank instance of this exact type; each call returns a new object,
        /// so two records never share property values.
        /// </summary>
        public override LocalBean createBean()
        {
        	return new Constants_ConstantsTemplate();
        }
		
		/// <summary>
		/// Reports data_file, so the caller learns which data file this record type is read from.
		/// </summary>
		public override String GetFilename()
        {
            return data_file;
        }
    }
}
