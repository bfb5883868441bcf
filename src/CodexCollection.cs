/*
 * Turns a collection document into named entries and copies each entry onto new game objects. The
 * constructor walks the node's "data" object and builds one CodexEntry per child. Each entry keeps
 * every raw JSON field in a dictionary. ToObject, ToArray and ToDictionary hand those values to
 * CodexUtility.AutoMapToObject, which fills public fields whose names match.
 */
using UnityEngine;
using System.Collections.Generic;
using WyrmTale;

public class CodexCollection : CodexDocument
{
    public class CodexEntry : CodexBase
    {
        Dictionary<string, object> m_oValues = new Dictionary<string, object>();

        /// <summary>
        /// The JSON key becomes Id, while Name comes from the entry's own "id" field, so an entry
        /// without one gets an empty Name.
        /// </summary>
        public CodexEntry(string id, JSON node)
            : base(id, node["id"] as string)
        {
            foreach (KeyValuePair<string, object> field in node.fields)
            {
                // On a duplicate field name the first value is kept and later ones only log a
                // warning.
                if (!m_oValues.ContainsKey(field.Key))
                    m_oValues[field.Key] = field.Value;
                else Debug.LogWarning("[Codex] Encountered a duplicate value \"" + field.Key + "\" in character \"" + Name +"\".");
            }
        }

        public Dictionary<string, object> Values
        {
            get { return m_oValues; }
        }

        /// <summary>
        /// T needs a public parameterless constructor; fields with no matching value keep the
        /// defaults that constructor gives them.
        /// </summary>
        public T ToObject<T>() where T : class, new()
        {
            T newEntry = new T();
            CodexUtility.AutoMapToObject(this, newEntry, true);
            return newEntry;
        }
    }

    Dictionary<string, CodexEntry> m_oEntries = new Dictionary<string,CodexEntry>();

    public CodexCollection(string id, JSON node)
        : base(id, node)
    {
        // A missing or non-object "data" node leaves the collection empty instead of failing.
        JSON data = node["data"] as JSON;

        if (data != null)
        {
            foreach (KeyValuePair<string, object> entry in data.fields)
            {
                CodexEntry newEntry = new CodexEntry(entry.Key, entry.Value as JSON);
                
                // Entries are keyed by Name, not by the JSON key. Two entries with the same "id"
                // value, or two with no "id" (both Name ""), collide, and only the first is kept.
                if (!m_oEntries.ContainsKey(newEntry.Name))
                    m_oEntries[newEntry.Name] = newEntry;
                else Debug.LogWarning("[Codex] Encountered a duplicate entry \"" + newEntry.Name + "\" in collection \"" + Name + "\".");
            }
        }
    }

    public Dictionary<string, CodexEntry> Entries
    {
        get { return m_oEntries; }
    }

    public override CodexDocumentType DocumentType
    {
        get { return CodexDocumentType.Collection; }
    }

    /// <summary>
    /// The array order is the dictionary's enumeration order, and its length equals the number of
    /// distinct entry names.
    /// </summary>
    public T[] ToArray<T>() where T : class, new()
    {
        T[] entries = new T[m_oEntries.Count];

        int itemIndex = 0;
        foreach (KeyValuePair<string, CodexCollection.CodexEntry> pair in m_oEntries)
        {
            entries[itemIndex++] = pair.Value.ToObject<T>();
        }

        return entries;
    }

    /// <summary>
    /// Keys in the result are entry Names, the same keys as Entries.
    /// </summary>
    public Dictionary<string, T> ToDictionary<T>() where T : class, new()
    {
        Dictionary<string, T> entries = new Dictionary<string, T>(m_oEntries.Count);

        foreach (KeyValuePair<string, CodexCollection.CodexEntry> pair in m_oEntries)
        {
            entries[pair.Key] = pair.Value.ToObject<T>();
        }

        return entries;
    }
}
