/*
 * Holds one row of the Competition_DistributionBonusOfFixed table: an Id, a required player count
 * and an array of award rates. readImpl fills them in that order, and createBean and GetFilename
 * supply instances and the table name.
 */
namespace LocalModels.Bean
{
    public class Competition_DistributionBonusOfFixed : LocalBean
    {
        public static readonly string data_file = "Competition_DistributionBonusOfFixed";
        public Competition_DistributionBonusOfFixed()
        {
        }

        public int Id
        {
            get;
            private set;
        }

        public int CompetitionNeedPlayerCount
        {
            get;
            private set;
        }

        /// <summary>
        /// The length and values come from the data as read; readImpl does not relate them to
        /// CompetitionNeedPlayerCount.
        /// </summary>
        public float[] AwardRates
        {
            get;
            private set;
        }

        protected override bool readImpl()
        {
            Id = readInt();
            CompetitionNeedPlayerCount = readInt();
            AwardRates = readFloatArray();
            return true;
        }

        public override LocalBean createBean()
        {
            return new Competition_DistributionBonusOfFixed();
        }

        public override string GetFilename()
        {
            return data_file;
        }
    }
}
