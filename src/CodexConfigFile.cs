/*
 * Turns a config-file document into a set of named settings that can be copied onto one game
 * object. The constructor reads "data.variables" and wraps each child in a CodexConfigValue.
 * Values are keyed by each variable's "name" field, and ToObject hands the whole file to
 * CodexUtility.AutoMapToObject.
 */
using UnityEngine;
using System.Collections.Generic;
using WyrmTale;

public class CodexConfigFile : CodexDocument
{
    public class CodexConfigValue : CodexBase
    {
        object m_oValue;

        /// <summary>
        /// Name comes from the node's "name" field, and the JSON key is kept as Id.
        /// </summary>
        public CodexConfigValue(string id, JSON node)
            : base(id, node["name"] as string)
        {
            // Stored raw: a number, bool, string or nested node, exactly as the JSON parser
            // produced it.
            m_oValue = node["value"];
        }

        public object Value
        {
            get { return m_oValue; }
        }
    }

    Dictionary<string, CodexConfigValue> m_oValues = new Dictionary<string,CodexConfigValue>();

    public CodexConfigFile(string id, JSON node)
        : base(id, node)
    {
        JSON variables = (node["data"] as JSON)["variables"] as JSON;

        if(variables != null)
        {
            foreach (KeyValuePair<string, object> variable in variables.fields)
            {
                CodexConfigValue newConfigValue = new CodexConfigValue(variable.Key, variable.Value as JSON);

                // Lookup and mapping use Name, so two variables with the same "name" keep only the
                // first.
                if (!m_oValues.ContainsKey(newConfigValue.Name))
                    m_oValues[newConfigValue.Name] = newConfigValue;
                else Debug.LogWarning("[Codex] Encountered a duplicate config value \"" + newConfigValue.Name + "\" in config file \"" + Name + "\".");
            }
        }
    }

    public Dictionary<string, CodexConfigValue> Values
    {
        get { return m_oValues; }
    }

    public override CodexDocumentType DocumentType
    {
        get { return CodexDocumentType.ConfigFile; }
    }

    /// <summary>
    /// Each matching public field gets one value: a variable whose Name equals the field name.
    /// </summary>
    public T ToObject<T>() where T : class, new()
    {
        T newEntry = new T();
        CodexUtility.AutoMapToObject(this, newEntry, true);
        return newEntry;
    }
}
