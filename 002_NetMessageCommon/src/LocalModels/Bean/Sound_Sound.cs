/*
 * Describes one sound record from the Sound_Sound data; readImpl fills its five privately set
 * properties in the order of its read calls, and createBean yields a fresh empty record.
 */
using UnityEngine;

namespace LocalModels.Bean {
public class Sound_Sound : LocalBean {
	public static readonly string data_file = "Sound_Sound";	
	public Sound_Sound() {
	}
	
	public int Id { get; private set; }
	
	public string SoundPath { get; private set; }
	
	public int Group { get; private set; }
	
	public int AudioEffectType { get; private set; }
	
	public int RandomWeight { get; private set; }
	

	
	/// <summary>
	/// Always returns true once the five reads are done.
	/// </summary>
	override protected bool readImpl() {
		Id = readInt();
		SoundPath = readLocalString();
		Group = readInt();
		AudioEffectType = readInt();
		RandomWeight = readInt();
		return true;
	}

	public override LocalBean createBean() {
		return new Sound_Sound(); 
	}
	
	public override string GetFilename() {
		return data_file;
	}
}

}
