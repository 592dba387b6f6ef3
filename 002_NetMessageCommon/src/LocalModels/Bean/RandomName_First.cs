/*
 * Holds one record of an int Id and a string Value, read in that order by readImpl; createBean and
 * GetFilename serve the loader.
 */
using System;

namespace LocalModels.Bean
{
    public class RandomName_First : LocalBean
    {
        public static readonly string data_file = "RandomName_First";

        public RandomName_First()
        {
        }

        public int Id { get; private set; }

        public string Value { get; private set; }

        protected override bool readImpl()
        {
            // Always returns true; Value is stored as read.
            Id = readInt();
            Value = readLocalString();
            return true;
        }

        public override LocalBean createBean()
        {
        	return new RandomName_First();
        }
		
		public override String GetFilename()
        {
            return data_file;
        }
    }
}
