/*
 * Holds one row of the Card_Class table with the same layout as Card_Camp: an int Id and two
 * strings, filled by readImpl. createBean makes blank instances and GetFilename names the table.
 */
namespace LocalModels.Bean
{
    public class Card_Class : LocalBean
    {
        public static readonly string data_file = "Card_Class";
        public Card_Class()
        {
        }

        public int Id
        {
            get;
            private set;
        }

        public string ProtoMappingName
        {
            get;
            private set;
        }

        public string Name
        {
            get;
            private set;
        }

        protected override bool readImpl()
        {
            // The reads must keep this order to match the stored row layout.
            Id = readInt();
            ProtoMappingName = readLocalString();
            Name = readLocalString();
            return true;
        }

        public override LocalBean createBean()
        {
            return new Card_Class();
        }

        public override string GetFilename()
        {
            return data_file;
        }
    }
}
