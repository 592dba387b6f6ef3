/*
 * Generic registry that keeps one value per key in a dictionary.
 */
using System.Collections.Generic;

public class RegisterAble<KeyType , ValueType> {

    protected Dictionary<KeyType , ValueType> m_registed = new Dictionary<KeyType , ValueType>();

    public RegisterAble()
    {

    }

    public void register(KeyType key , ValueType value) {
        // The indexer setter replaces the value of an existing key instead of throwing, so
        // registering a duplicate key keeps only the last value.
        m_registed[key] = value ;
    }

    public void unregister(KeyType key) {
        // Removing a key that is absent is a silent no-op.
        if (m_registed.ContainsKey(key)) {
            m_registed.Remove(key);
        }
    }


    // 重写这个方法，以便继承他的类可以释放相应中间产生的资源。
    public virtual void unregisterAll() {
        m_registed.Clear() ; 

    }
    /// <summary>
    /// 根据KEY获取ValueType对像
    /// </summary>
    /// <param name="key"></param>
    /// <returns></returns>
    public ValueType getByKey(KeyType key) {
        if (m_registed.ContainsKey(key)) {
            return m_registed[key];
        }
        // A missing key returns default(ValueType), which is null for references and 0 for
        // numbers, so it cannot be told apart from a stored default.
        return default(ValueType) ; 
    }

   
    /// <summary>
    /// 获取所有key列表
    /// </summary>
    /// <returns></returns>
    public  Dictionary<KeyType , ValueType>.KeyCollection getAllKeys() { 
        // Returns the dictionary's live key view, so calling register or unregister while
        // enumerating it throws InvalidOperationException.
        return m_registed.Keys;
    }


    
}
