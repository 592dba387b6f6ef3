/*
 * Describes one strategy record from the Strategy_Strategy data, with integer and localized string
 * properties set only by readImpl.
 */
using UnityEngine;

namespace LocalModels.Bean {
public class Strategy_Strategy : LocalBean {
	public static readonly string data_file = "Strategy_Strategy";	
	public Strategy_Strategy() {
	}
	
	public int Id { get; private set; }
	
	public string Name { get; private set; }
	
	public string Description { get; private set; }
	
	public int StrategyCost { get; private set; }
	
	public string EffectNameTextureRes { get; private set; }
	
	public string StartSound { get; private set; }
	

	
	/// <summary>
	/// Four strings and two integers are read interleaved; moving any read line would shift later
	/// values into the wrong properties, so this order must stay in step with the data.
	/// </summary>
	override protected bool readImpl() {
		Id = readInt();
		Name = readLocalString();
		Description = readLocalString();
		StrategyCost = readInt();
		EffectNameTextureRes = readLocalString();
		StartSound = readLocalString();
		return true;
	}

	public override LocalBean createBean() {
		return new Strategy_Strategy(); 
	}
	
	public override string GetFilename() {
		return data_file;
	}
}
}
