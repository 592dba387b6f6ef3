/*
 * Holds one record of seven values that readImpl reads in declaration order: ints, a float and
 * strings. createBean gives the loader a blank instance, and GetFilename names the data file.
 */
using System;

namespace LocalModels.Bean
{
    public class SceneEffect_SceneEffect : LocalBean
    {
        public static readonly string data_file = "SceneEffect_SceneEffect";

        public SceneEffect_SceneEffect()
        {
        }

        public int Id { get; private set; }

        public string EffectPath { get; private set; }

        public int Group { get; private set; }

        /// <summary>
        /// RandomWeight is an int kept as read; no check here keeps it positive or above zero.
        /// </summary>
        public int RandomWeight { get; private set; }

        public float LifeTime { get; private set; }

        public string EffectAnchor { get; private set; }

        public string EffectSound { get; private set; }

        /// <summary>
        /// Group and RandomWeight are read straight after EffectPath, and LifeTime as a float
        /// before the two final strings; always returns true.
        /// </summary>
        protected override bool readImpl()
        {
            Id = readInt();
            EffectPath = readLocalString();
            Group = readInt();
            RandomWeight = readInt();
            LifeTime = readFloat();
            EffectAnchor = readLocalString();
            EffectSound = readLocalString();
            return true;
        }

        public override LocalBean createBean()
        {
        	return new SceneEffect_SceneEffect();
        }
		
		public override String GetFilename()
        {
            return data_file;
        }
    }
}
