/*
 * Holds one record of an int Id, a string ProductId and a float DefaultPrice, read in that order
 * by readImpl for the loader.
 */
using System;

namespace LocalModels.Bean
{
    public class ProductPrice_ProductPrice : LocalBean
    {
        public static readonly string data_file = "ProductPrice_ProductPrice";

        public ProductPrice_ProductPrice()
        {
        }

        public int Id { get; private set; }

        public string ProductId { get; private set; }

        /// <summary>
        /// DefaultPrice is a float, so a price is kept in binary floating point rather than as an
        /// exact decimal.
        /// </summary>
        public float DefaultPrice { get; private set; }

        protected override bool readImpl()
        {
            Id = readInt();
            ProductId = readLocalString();
            DefaultPrice = readFloat();
            return true;
        }

        public override LocalBean createBean()
        {
        	return new ProductPrice_ProductPrice();
        }
		
		public override String GetFilename()
        {
            return data_file;
        }
    }
}
