/*
 * Stores one field value, limited to int, long, bool, DateTime or string. InitVar must run first
 * to fix the type and its default. SetVarValue then converts any input to that type, and EqualsVar
 * compares two vars by type and value.
 */
using System;

/// <summary>
/// Variable in the data entity.
/// </summary>
public class DataVar
{
	Type m_type;
	object m_value;

	public void InitVar(Type type)
	{
		m_type = type;
		if (m_type == typeof(int))
		{
			m_value = 0;
		}
		else if (m_type == typeof(long))
		{
			m_value = 0L;
		}
		else if (m_type == typeof(bool))
		{
			m_value = false;
		}
		else if (m_type == typeof(DateTime))
		{
			m_value = DateTime.MinValue;
		}
		else if (m_type == typeof(string))
		{
			// An unset string is the only case where m_value is null, since Convert.ToString turns
			// a null input into an empty string.
			m_value = null;
		}
		else
		{
			throw new Exception("Unknown var type." + m_type);
		}
	}
	/// <summary>
	/// Convert the value to the native type and store it.
	/// </summary>
	public void SetVarValue(object value)
	{
        // A failed conversion throws: "abc" for an int field gives FormatException, while "42"
        // stores 42 and the double 2.5 rounds to 2.
        if (m_type == typeof(int))
        {
            m_value = Convert.ToInt32(value);
        }
        else if (m_type == typeof(long))
        {
            m_value = Convert.ToInt64(value);
        }
        else if (m_type == typeof(bool))
        {
            m_value = Convert.ToBoolean(value);
        }
        else if (m_type == typeof(DateTime))
        {
            m_value = Convert.ToDateTime(value);
        }
        else if (m_type == typeof(string))
        {
            m_value = Convert.ToString(value);
        }
        else
        {
            throw new Exception("Unknown var type." + m_type);
        }
	}

	public object GetVarValue()
	{
		return m_value;
	}

	public Type GetVarType(string varName)
	{
		return m_type;
	}

	public bool EqualsVar(DataVar b)
	{
		if (m_type != b.m_type)
		{
			return false;
		}
		// A null value marks an unset string field, which equals only another unset one.
		if (m_value == null)
		{
			if (b.m_value != null)
			{
				return false;
			}
			else
			{
				return true;
			}
		}
		// The type check above makes b hold the same boxed type, so these casts succeed.
		if (m_type == typeof(int))
		{
			if (((int)m_value) == ((int)b.m_value))
			{
				return true;
			}
		}
		else if (m_type == typeof(long))
		{
			if (((long)m_value) == ((long)b.m_value))
			{
				return true;
			}
		}
		else if (m_type == typeof(bool))
		{
			if (((bool)m_value) == ((bool)b.m_value))
			{
				return true;
			}
		}
		else if (m_type == typeof(DateTime))
		{
			if (((DateTime)m_value).CompareTo((DateTime)b.m_value) == 0)
			{
				return true;
			}
		}
		else if (m_type == typeof(string))
		{
			// A null in b makes Equals return false.
			if (((string)m_value).Equals((string)b.m_value))
			{
				return true;
			}
		}
		else
		{
			throw new Exception("Unknown var type." + m_type);
		}
		return false;
	}
}
