/*
 * Holds one record of four ints that readImpl fills in order; createBean supplies a blank
 * instance, and GetFilename names the data file.
 */
using System;

namespace LocalModels.Bean
{
    public class GuideTrustAi_GuideTrustAi : LocalBean
    {
        public static readonly string data_file = "GuideTrustAi_GuideTrustAi";

        public GuideTrustAi_GuideTrustAi()
        {
        }

        public int Id { get; private set; }

        public int SeatIndex { get; private set; }

        public int Order { get; private set; }

        public int CardTemplateId { get; private set; }

        /// <summary>
        /// Reads Id, SeatIndex, Order and CardTemplateId in that sequence and always returns true;
        /// Order is stored as read, with no sorting or range check.
        /// </summary>
        protected override bool readImpl()
        {
            Id = readInt();
            SeatIndex = readInt();
            Order = readInt();
            CardTemplateId = readInt();
            return true;
        }

        public override LocalBean createBean()
        {
        	return new GuideTrustAi_GuideTrustAi();
        }
		
		public override String GetFilename()
        {
            return data_file;
        }
    }
}
