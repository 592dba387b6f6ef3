/*
 * Holds one record of six ints that readImpl fills in declaration order; createBean gives the
 * loader a blank instance, and GetFilename names the data file.
 */
using System;

namespace LocalModels.Bean
{
    public class GuideDealer_GuideDealer : LocalBean
    {
        public static readonly string data_file = "GuideDealer_GuideDealer";

        public GuideDealer_GuideDealer()
        {
        }

        public int Id { get; private set; }

        /// <summary>
        /// GameConfigId is read second, between Id and Position, so every later property depends on
        /// it keeping that place in the read sequence.
        /// </summary>
        public int GameConfigId { get; private set; }

        public int Position { get; private set; }

        public int SeatIndex { get; private set; }

        public int CardTemplateId { get; private set; }

        public int CardTransferId { get; private set; }

        /// <summary>
        /// Always returns true; each value is stored as read, without checks.
        /// </summary>
        protected override bool readImpl()
        {
            Id = readInt();
            GameConfigId = readInt();
            Position = readInt();
            SeatIndex = readInt();
            CardTemplateId = readInt();
            CardTransferId = readInt();
            return true;
        }

        public override LocalBean createBean()
        {
        	return new GuideDealer_GuideDealer();
        }
		
		public override String GetFilename()
        {
            return data_file;
        }
    }
}
