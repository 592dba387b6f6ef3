/*
 * Holds one record of ints, floats, strings and arrays that a LocalBean loader fills through
 * readImpl. createBean supplies the blank instance, and GetFilename names the data file from
 * data_file. readImpl reads twenty-three values in one fixed sequence, with each property's type
 * deciding its read call: readInt, readFloat, readLocalString, readIntArray or readStringArray.
 * The setters are private, so after loading the record is read-only to its users.
 */
using System;

namespace LocalModels.Bean
{
    public class Guide_Guide : LocalBean
    {
        public static readonly string data_file = "Guide_Guide";

        public Guide_Guide()
        {
        }

        public int Id { get; private set; }

        public int GameConfigId { get; private set; }

        public string Description { get; private set; }

        public int GuideType { get; private set; }

        /// <summary>
        /// Stores an int id only; this class neither follows nor checks the link it names.
        /// </summary>
        public int NextGuideId { get; private set; }

        public string TalkContext { get; private set; }

        public string DialogContentTitle { get; private set; }

        public string DialogContentDetail { get; private set; }

        /// <summary>
        /// The three floats from here are read together, straight after DialogContentDetail.
        /// </summary>
        public float TalkShowNextButtonDelayTime { get; private set; }

        public float TalkPanelOffsetX { get; private set; }

        public float TalkPanelOffsetY { get; private set; }

        public string TalkSubPanelPrefab { get; private set; }

        public float MaskAlpha { get; private set; }

        public int MaskActionCardId { get; private set; }

        public string MaskUIPanelName { get; private set; }

        public string MaskUINodeName { get; private set; }

        /// <summary>
        /// HintActionCardIds is the only int array and is read with readIntArray, which takes no
        /// separator argument; the five string arrays after it each pass ";".
        /// </summary>
        public int[] HintActionCardIds { get; private set; }

        public string[] HintActionCardPrefabs { get; private set; }

        public string[] HintUINodeNames { get; private set; }

        public string[] HintUINodePrefabs { get; private set; }

        public string[] HintGameObjectInSceneNames { get; private set; }

        public string[] HintGameObjectInScenePrefabs { get; private set; }

        public string TalkSound { get; private set; }

        /// <summary>
        /// Reads every property in declaration order and always returns true. Array lengths are not
        /// compared, so paired arrays such as HintUINodeNames and HintUINodePrefabs can end up with
        /// different counts. A change of separator has to be made in all five readStringArray
        /// calls.
        /// </summary>
        protected override bool readImpl()
        {
            Id = readInt();
            GameConfigId = readInt();
            Description = readLocalString();
            GuideType = readInt();
            NextGuideId = readInt();
            TalkContext = readLocalString();
            DialogContentTitle = readLocalString();
            DialogContentDetail = readLocalString();
            TalkShowNextButtonDelayTime = readFloat();
            TalkPanelOffsetX = readFloat();
            TalkPanelOffsetY = readFloat();
            TalkSubPanelPrefab = readLocalString();
            MaskAlpha = readFloat();
            MaskActionCardId = readInt();
            MaskUIPanelName = readLocalString();
            MaskUINodeName = readLocalString();
            HintActionCardIds = readIntArray();
            HintActionCardPrefabs = readStringArray(";");
            HintUINodeNames = readStringArray(";");
            HintUINodePrefabs = readStringArray(";");
            HintGameObjectInSceneNames = readStringArray(";");
            HintGameObjectInScenePrefabs = readStringArray(";");
            // TalkSound is read last, after all the arrays, so it depends on the array reads
            // before it keeping their place.
            TalkSound = readLocalString();
            return true;
        }

        public override LocalBean createBean()
        {
        	return new Guide_Guide();
        }
		
		public override String GetFilename()
        {
            return data_file;
        }
    }
}
