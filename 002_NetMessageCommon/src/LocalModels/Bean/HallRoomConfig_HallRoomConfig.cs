/*
 * Holds one record of four strings and three ints that readImpl fills in declaration order;
 * createBean gives the loader a blank instance, and GetFilename names the data file.
 */
using System;

namespace LocalModels.Bean
{
    public class HallRoomConfig_HallRoomConfig : LocalBean
    {
        public static readonly string data_file = "HallRoomConfig_HallRoomConfig";

        public HallRoomConfig_HallRoomConfig()
        {
        }

        public int Id { get; private set; }

        /// <summary>
        /// ShowPicture and ShowPictureDisable are two separate strings, each read with its own
        /// readLocalString call.
        /// </summary>
        public string ShowPicture { get; private set; }

        public string ShowPictureDisable { get; private set; }

        public string Title { get; private set; }

        public int TitleType { get; private set; }

        public int CompetitionType { get; private set; }

        public string Comment { get; private set; }

        /// <summary>
        /// Strings and ints alternate in this sequence, so the read call for each value has to
        /// match its property's type; always returns true.
        /// </summary>
        protected override bool readImpl()
        {
            Id = readInt();
            ShowPicture = readLocalString();
            ShowPictureDisable = readLocalString();
            Title = readLocalString();
            TitleType = readInt();
            CompetitionType = readInt();
            Comment = readLocalString();
            return true;
        }

        public override LocalBean createBean()
        {
        	return new HallRoomConfig_HallRoomConfig();
        }
		
		public override String GetFilename()
        {
            return data_file;
        }
    }
}
