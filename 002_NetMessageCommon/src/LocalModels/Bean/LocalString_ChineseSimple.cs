/*
 * Holds one pair of strings, Id and Value, that readImpl reads in that order; createBean and
 * GetFilename serve the loader.
 */
using System;

namespace LocalModels.Bean
{
    public class LocalString_ChineseSimple : LocalBean
    {
        public static readonly string data_file = "LocalString_ChineseSimple";

        public LocalString_ChineseSimple()
        {
        }

        /// <summary>
        /// Unlike the int keys of the other records, this Id is a string read with readLocalString.
        /// </summary>
        public string Id { get; private set; }

        public string Value { get; private set; }

        protected override bool readImpl()
        {
            Id = readLocalString();
            Value = readLocalString();
            return true;
        }

        public override LocalBean createBean()
        {
        	return new LocalString_ChineseSimple();
        }
		
		public override String GetFilename()
        {
            return data_file;
        }
    }
}
