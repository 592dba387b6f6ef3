/*
 * Holds one record of the card-slot table. The fields are read in the fixed order set by readImpl,
 * and each can only be set by that method.
 */
using LocalModels.Bean;

namespace LocalModels.Bean
{
	public class CardSlot_CardSlot : LocalBean
	{
		
		/// <summary>
		/// GetFilename returns this name as the table's data file.
		/// </summary>
		public static readonly string data_file = "CardSlot_CardSlot";

		public override string GetFilename() { return data_file; }
	
		public int Id { get; private set; }
		/// <summary>
		/// 1-4
		/// </summary>
		public int SlotIndex { get; private set; }
		/// <summary>
		/// 开启格子需要的等级
		/// </summary>
		public int Grade { get; private set; }
		public int PlayerGradeMin { get; private set; }
		/// <summary>
		/// 格子颜色标识
		/// </summary>
		public string Title { get; private set; }
		public string IconResPath { get; private set; }
		public int AllowCardGrade { get; private set; }
		public int UpgradeCost { get; private set; }
		public string GradeName { get; private set; }
	
		/// <summary>
		/// Reads values in strict sequence, so this order must match the record layout of the data
		/// file; reordering or adding a read shifts every later field. Always reports success.
		/// </summary>
		protected override bool readImpl(){
			Id = readInt();
			SlotIndex = readInt();
			Grade = readInt();
			PlayerGradeMin = readInt();
			Title = readLocalString();
			IconResPath = readLocalString();
			AllowCardGrade = readInt();
			UpgradeCost = readInt();
			GradeName = readLocalString();
			return true;
		}

		/// <summary>
		/// Returns a new, empty instance whose properties keep their defaults until readImpl fills
		/// them.
		/// </summary>
		public override LocalBean createBean() { return new CardSlot_CardSlot(); }
	
	}	
}
