/*
 * Holds a read-only id and display name shared by all loaded objects; a null name becomes an empty
 * string.
 */
using UnityEngine;

public class CodexBase
{
    string m_szId;
    string m_szName;
    
    public CodexBase(string id, string name)
    {
        m_szId = id;
        m_szName = name;
        
        if (m_szName == null)
            m_szName = string.Empty;
    }
    
    public string Id {
        get { return m_szId; }
    }
    
    public string Name {
        get { return m_szName; }
    }
}
