/*
 * Holds one record of an int Id followed by four strings that readImpl reads in declaration order;
 * createBean supplies the blank instance, and GetFilename names the data file.
 */
using System;

namespace LocalModels.Bean
{
    public class PassiveSkill_PassiveSkill : LocalBean
    {
        public static readonly string data_file = "PassiveSkill_PassiveSkill";

        public PassiveSkill_PassiveSkill()
        {
        }

        public int Id { get; private set; }

        public string Name { get; private set; }

        public string Description { get; private set; }

        public string EffectNameTextureRes { get; private set; }

        public string StartSound { get; private set; }

        /// <summary>
        /// Reads Id first, then Name, Description, EffectNameTextureRes and StartSound, and always
        /// returns true without checking any string.
        /// </summary>
        protected override bool readImpl()
        {
            Id = readInt();
            Name = readLocalString();
            Description = readLocalString();
            EffectNameTextureRes = readLocalString();
            StartSound = readLocalString();
            return true;
        }

        public override LocalBean createBean()
        {
        	return new PassiveSkill_PassiveSkill();
        }
		
		public override String GetFilename()
        {
            return data_file;
        }
    }
}
