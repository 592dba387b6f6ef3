/*
 * Keeps a record's named fields as DataVar objects in one dictionary. A subclass declares its
 * fields in OnCreateInstance, and CreateInstance calls that right after construction. Later reads,
 * writes and comparisons all go by field name.
 */
using System;
using System.Collections.Generic;

public abstract class DataEntity
{
	protected Dictionary<string, DataVar> m_dataVars = new Dictionary<string, DataVar>();

	protected abstract void OnCreateInstance();

	/// <summary>
	/// Activator needs a public parameterless constructor, and fields exist only after
	/// OnCreateInstance runs.
	/// </summary>
	public static DataEntity CreateInstance(Type DataEntityType)
	{
		DataEntity entity = (DataEntity)Activator.CreateInstance(DataEntityType);
		entity.OnCreateInstance();
		return entity;
	}
	protected void RegisterVar(string varName, Type type)
	{
		DataVar dataVar = new DataVar();
		dataVar.InitVar(type);
		// Registering a name twice makes Add throw ArgumentException.
		m_dataVars.Add(varName, dataVar);
	}

	public List<string> GetAllVarNames()
	{
		List<string> keys = new List<string>();
		foreach (var pair  in m_dataVars)
		{
			keys.Add(pair.Key);
		}
		return keys;
	}

	public void SetVarValue(string varName, object value)
	{
		m_dataVars[varName].SetVarValue(value);
	}

	public object GetVarValue(string varName)
	{
		return m_dataVars[varName].GetVarValue();
	}

	public Type GetVarType(string varName)
	{
		return m_dataVars[varName].GetVarType(varName);
	}

	public bool Equals(DataEntity b)
	{
		// Equal counts plus the lookup below require both records to share the same names; a name
		// missing from b throws KeyNotFoundException.
		if (m_dataVars.Count != b.m_dataVars.Count)
		{
			return false;
		}
		foreach (var pair in m_dataVars)
		{
			if (!pair.Value.EqualsVar(b.m_dataVars[pair.Key]))
			{
				return false;
			}
		}
		return true;
	}
}
