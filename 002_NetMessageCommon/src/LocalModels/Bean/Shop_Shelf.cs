/*
 * Holds one record of six ints that readImpl reads in declaration order; createBean gives the
 * loader a blank instance, and GetFilename names the data file.
 */
using System;

namespace LocalModels.Bean
{
    public class Shop_Shelf : LocalBean
    {
        public static readonly string data_file = "Shop_Shelf";

        public Shop_Shelf()
        {
        }

        public int Id { get; private set; }

        public int ShelfPosition { get; private set; }

        public int ShopId { get; private set; }

        public int PromotionId { get; private set; }

        public int SalePackageId { get; private set; }

        /// <summary>
        /// Enable is an int rather than a bool, so any stored number is accepted as read.
        /// </summary>
        public int Enable { get; private set; }

        /// <summary>
        /// Always returns true; PromotionId and SalePackageId are stored as plain ints with no
        /// lookup.
        /// </summary>
        protected override bool readImpl()
        {
            Id = readInt();
            ShelfPosition = readInt();
            ShopId = readInt();
            PromotionId = readInt();
            SalePackageId = readInt();
            Enable = readInt();
            return true;
        }

        public override LocalBean createBean()
        {
        	return new Shop_Shelf();
        }
		
		public override String GetFilename()
        {
            return data_file;
        }
    }
}
