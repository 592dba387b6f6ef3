/*
 * Describes one trigger record from the Trigger_Trigger data, holding ten properties such as round
 * number, seat index and card id that readImpl fills in a fixed sequence; GetFilename returns the
 * static data_file name for this type.
 */
using UnityEngine;


namespace LocalModels.Bean {
public class Trigger_Trigger : LocalBean {
	public static readonly string data_file = "Trigger_Trigger";	
	public Trigger_Trigger() {
	}
	
	public int Id { get; private set; }
	
	public int GameConfigId { get; private set; }
	
	public string Description { get; private set; }
	
	public int TriggerType { get; private set; }
	
	public int GuideId { get; private set; }
	
	public string DialogBoxContext { get; private set; }
	
	public int RoundNumber { get; private set; }
	
	public int CurPlayerSeatIndex { get; private set; }
	
	public int CardId { get; private set; }
	
	public int PutCardTimes { get; private set; }
	

	
	/// <summary>
	/// Eight integers and two localized strings are read here; adding a property needs a read call
	/// at the matching position in this sequence.
	/// </summary>
	override protected bool readImpl() {
		Id = readInt();
		GameConfigId = readInt();
		Description = readLocalString();
		TriggerType = readInt();
		GuideId = readInt();
		DialogBoxContext = readLocalString();
		RoundNumber = readInt();
		CurPlayerSeatIndex = readInt();
		CardId = readInt();
		PutCardTimes = readInt();
		return true;
	}

	public override LocalBean createBean() {
		return new Trigger_Trigger(); 
	}
	
	public override string GetFilename() {
		return data_file;
	}
}
}
