/*
 * Holds one record that a LocalBean loader fills: readImpl reads five ints and then four strings,
 * createBean supplies a blank instance, and GetFilename names the data file from data_file.
 */
using System;

namespace LocalModels.Bean
{
    public class DebugDealer_DebugDealer : LocalBean
    {
        public static readonly string data_file = "DebugDealer_DebugDealer";

        public DebugDealer_DebugDealer()
        {
        }

        public int Id { get; private set; }

        public int Position { get; private set; }

        public int SeatIndex { get; private set; }

        public int CardTemplateId { get; private set; }

        public int CardTransferId { get; private set; }

        /// <summary>
        /// The four X_ properties are strings read with readLocalString after all the ints; moving
        /// one ahead of the ints would change which stored value each property receives.
        /// </summary>
        public string X_Name { get; private set; }

        public string X_Camp { get; private set; }

        public string X_Strategy { get; private set; }

        public string X_Class { get; private set; }

        /// <summary>
        /// Reads the values in declaration order and always returns true, with no range or null
        /// checks.
        /// </summary>
        protected override bool readImpl()
        {
            Id = readInt();
            Position = readInt();
            SeatIndex = readInt();
            CardTemplateId = readInt();
            CardTransferId = readInt();
            X_Name = readLocalString();
            X_Camp = readLocalString();
            X_Strategy = readLocalString();
            X_Class = readLocalString();
            return true;
        }

        public override LocalBean createBean()
        {
        	return new DebugDealer_DebugDealer();
        }
		
		public override String GetFilename()
        {
            return data_file;
        }
    }
}
