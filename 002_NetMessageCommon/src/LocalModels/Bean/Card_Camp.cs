/*
 * Describes one row of the Card_Camp table. readImpl fills the read-only properties from the data,
 * createBean gives a blank instance to fill, and GetFilename names the table.
 */
namespace LocalModels.Bean
{
    public class Card_Camp : LocalBean
    {
        public static readonly string data_file = "Card_Camp";
        public Card_Camp()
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
            // The reads must stay in this order (Id, then two strings), or every row is misread.
            Id = readInt();
            ProtoMappingName = readLocalString();
            Name = readLocalString();
            return true;
        }

        public override LocalBean createBean()
        {
            return new Card_Camp();
        }

        public override string GetFilename()
        {
            return data_file;
        }
    }
}
