/*
 * Holds one record of an int Id, a string Desc, a float Discount and a string IconId, read in that
 * order by readImpl for the loader.
 */
using System;

namespace LocalModels.Bean
{
    public class Shop_Promotion : LocalBean
    {
        public static readonly string data_file = "Shop_Promotion";

        public Shop_Promotion()
        {
        }

        public int Id { get; private set; }

        public string Desc { get; private set; }

        public float Discount { get; private set; }

        public string IconId { get; private set; }

        /// <summary>
        /// Always returns true; Discount is stored as read, with no check that it lies in any
        /// range.
        /// </summary>
        protected override bool readImpl()
        {
            Id = readInt();
            Desc = readLocalString();
            Discount = readFloat();
            IconId = readLocalString();
            return true;
        }

        public override LocalBean createBean()
        {
        	return new Shop_Promotion();
        }
		
		public override String GetFilename()
        {
            return data_file;
        }
    }
}
