/*
 * Holds one record of the card table: identity, text, combat and cost numbers, grade, related card
 * ids and the resource paths and animation names used to show the card. readImpl fills every
 * property in a fixed order from the data file. Array fields are read as whole int arrays, and
 * text fields go through readLocalString. Properties have private setters, so only readImpl
 * changes them.
 */
using LocalModels.Bean;

namespace LocalModels.Bean
{
	public class Card_Card : LocalBean
	{
		
		/// <summary>
		/// GetFilename returns this name as the table's data file.
		/// </summary>
		public static readonly string data_file = "Card_Card";

		public override string GetFilename() { return data_file; }
	
		public int Id { get; private set; }
		public string Name { get; private set; }
		public string Description { get; private set; }
		/// <summary>
		/// Read with readIntArray, like ComboCards, so it holds a list of ids rather than one
		/// value.
		/// </summary>
		public int[] ExcludeGameConfigIds { get; private set; }
		public int Camp { get; private set; }
		public int Class { get; private set; }
		public int ATK { get; private set; }
		public int RecuritCost { get; private set; }
		public int AttackCost { get; private set; }
		public int StrategyId { get; private set; }
		public int PassiveSkillId { get; private set; }
		/// <summary>
		/// 普通卡为FALSE，用于交易区完全随机选取卡牌，专属卡为TRUE， 
		/// </summary>
		public bool PrivateCard { get; private set; }
		/// <summary>
		/// 卡牌等级名称，同样的数值对应同样的名称
		/// </summary>
		public string GradeName { get; private set; }
		/// <summary>
		/// 1为最低级，5为最高级
		/// </summary>
		public int Grade { get; private set; }
		public int[] ComboCards { get; private set; }
		public string CardInHandFaceResPathForScene { get; private set; }
		/// <summary>
		/// Read with readInt, unlike the string path fields around it;
		/// CardInCaptureFaceResPathForUI is read the same way.
		/// </summary>
		public int CardInHandFaceResPathForUI { get; private set; }
		public string NameBoardInHandResPath { get; private set; }
		public string CardInCaptureFaceResPathForScene { get; private set; }
		public int CardInCaptureFaceResPathForUI { get; private set; }
		public string NameBoardInCaptureResPath { get; private set; }
		public string CardDetailInHandFaceResPathForUI { get; private set; }
		public string FangShouSound { get; private set; }
		public int Sex { get; private set; }
		public string AnimationCardBackToFace { get; private set; }
		public string AnimationCardFaceNormalAttack { get; private set; }
		public string AnimationCardFaceNormalAttackEffect { get; private set; }
		public string AnimationCardFaceNormalAttackBothSide { get; private set; }
		public string AnimationCardFaceAttacked { get; private set; }
		public string AnimationCardFacePassiveSkillStart { get; private set; }
		public string AnimationCardFaceUsePassiveSkillEffect { get; private set; }
		public string AnimationCardFacePassiveSkillAttacked { get; private set; }
		public string AnimationCardFaceUseSkillEffect { get; private set; }
		public string AnimationCardFaceCaptured { get; private set; }
	
		/// <summary>
		/// Reads values in strict sequence, so this order must match the record layout of the data
		/// file. Inserting, removing or reordering a read shifts every field after it, for example
		/// reading Grade before GradeName would swap a string and an int. Always reports success.
		/// </summary>
		protected override bool readImpl(){
			Id = readInt();
			Name = readLocalString();
			Description = readLocalString();
			ExcludeGameConfigIds = readIntArray();
			Camp = readInt();
			Class = readInt();
			ATK = readInt();
			RecuritCost = readInt();
			AttackCost = readInt();
			StrategyId = readInt();
			PassiveSkillId = readInt();
			PrivateCard = readBool();
			GradeName = readLocalString();
			Grade = readInt();
			ComboCards = readIntArray();
			CardInHandFaceResPathForScene = readLocalString();
			CardInHandFaceResPathForUI = readInt();
			NameBoardInHandResPath = readLocalString();
			CardInCaptureFaceResPathForScene = readLocalString();
			CardInCaptureFaceResPathForUI = readInt();
			NameBoardInCaptureResPath = readLocalString();
			CardDetailInHandFaceResPathForUI = readLocalString();
			FangShouSound = readLocalString();
			Sex = readInt();
			AnimationCardBackToFace = readLocalString();
			AnimationCardFaceNormalAttack = readLocalString();
			AnimationCardFaceNormalAttackEffect = readLocalString();
			AnimationCardFaceNormalAttackBothSide = readLocalString();
			AnimationCardFaceAttacked = readLocalString();
			AnimationCardFacePassiveSkillStart = readLocalString();
			AnimationCardFaceUsePassiveSkillEffect = readLocalString();
			AnimationCardFacePassiveSkillAttacked = readLocalString();
			AnimationCardFaceUseSkillEffect = readLocalString();
			AnimationCardFaceCaptured = readLocalString();
			return true;
		}

		/// <summary>
		/// Returns a new, empty Card_Card whose properties keep their defaults until readImpl fills
		/// them.
		/// </summary>
		public override LocalBean createBean() { return new Card_Card(); }
	
	}	
}
