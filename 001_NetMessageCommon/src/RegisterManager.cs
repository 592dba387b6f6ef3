/*
 * RegisterAble under the PascalCase names that the managers call, with HasKey and GetAll.
 */
using System.Collections.Generic;

public class RegisterManager<KeyType, ValueType> : RegisterAble<KeyType, ValueType>
{
    public void Register(KeyType key, ValueType value)
    {
        register(key, value);
    }

    public ValueType GetByKey(KeyType key)
    {
        return getByKey(key);
    }

    public bool HasKey(KeyType key)
    {
        return m_registed.ContainsKey(key);
    }

    public Dictionary<KeyType, ValueType> GetAll()
    {
        return m_registed;
    }

    public Dictionary<KeyType, ValueType>.KeyCollection GetAllKeys()
    {
        return getAllKeys();
    }
}
