/*
 * Describes one shop record from the Shop_Shop data. Its properties have private setters, so only
 * readImpl fills them, reading them in a fixed order. createBean and GetFilename let code holding
 * a LocalBean make new instances and find the data name.
 */
using UnityEngine;

namespace LocalModels.Bean {
public class Shop_Shop : LocalBean {
	public static readonly string data_file = "Shop_Shop";	
	public Shop_Shop() {
	}
	
	public int Id { get; private set; }
	
	public string Desc { get; private set; }
	
	public string IconId_UnSelect { get; private set; }
	
	public string IconId_Select { get; private set; }
	
	public int Enable { get; private set; }
	
	public int SystemRefreshPeriod { get; private set; }
	
	public int UserRefreshCountPerPeriod { get; private set; }
	
	public int UserRefreshCurrencyType { get; private set; }
	
	public int UserRefreshPrice { get; private set; }
	

	
	/// <summary>
	/// The order of these read calls decides which stored value goes into which property, and it
	/// always returns true.
	/// </summary>
	override protected bool readImpl() {
		Id = readInt();
		Desc = readLocalString();
		IconId_UnSelect = readLocalString();
		IconId_Select = readLocalString();
		Enable = readInt();
		SystemRefreshPeriod = readInt();
		UserRefreshCountPerPeriod = readInt();
		UserRefreshCurrencyType = readInt();
		UserRefreshPrice = readInt();
		return true;
	}

	public override LocalBean createBean() {
		return new Shop_Shop(); 
	}
	
	public override string GetFilename() {
		return data_file;
	}
}
}
