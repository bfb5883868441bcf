/*
 * Builds the object model for one project from the root JSON node and lets other code look up its
 * documents by name. The constructor walks "documents" and reads each child's info.type, ignoring
 * case. It builds config files and collections into two separate lists and logs an error for any
 * other type. The ConfigFiles and Collections properties return read-only views of those live
 * lists. The indexer searches both lists by display name.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using WyrmTale;

public class CodexProject : CodexBase
{
    List<CodexConfigFile> m_oConfigFiles = new List<CodexConfigFile>();
    public ReadOnlyCollection<CodexConfigFile> ConfigFiles
    {
        // Each call wraps the same list, so callers can't add or remove documents, though the view
        // still shows the current list.
        get { return m_oConfigFiles.AsReadOnly(); }
    }

    List<CodexCollection> m_oCollections = new List<CodexCollection>();
    public ReadOnlyCollection<CodexCollection> Collections
    {
        get { return m_oCollections.AsReadOnly(); }
    }

    public CodexProject(string id, JSON node)
        : base(id, (node["info"] as JSON)["name"] as string)
    {
        Debug.Log("Created project: " + Name + " (" + id + ")");

        JSON docs = node["documents"] as JSON;
        
        if (docs != null)
        {
            // The document's JSON key becomes its Id; its Name comes from its own info.name.
            foreach (KeyValuePair<string, object> doc in docs.fields)
            {
                JSON docNode = doc.Value as JSON;
                // Children that aren't objects are skipped without a message.
                if (docNode != null)
                {
                    object docType = (docNode["info"] as JSON)["type"];

                    // A missing or non-string type is skipped silently, while an unrecognised
                    // string is logged.
                    if (docType is string)
                    {
                        if ((docType as string).Equals("configfile", StringComparison.OrdinalIgnoreCase))
                            m_oConfigFiles.Add(new CodexConfigFile(doc.Key, doc.Value as JSON));
                        else if ((docType as string).Equals("collection", StringComparison.OrdinalIgnoreCase))
                            m_oCollections.Add(new CodexCollection(doc.Key, doc.Value as JSON));
                        else Debug.LogError("[Codex] Unknown document type found: " + (docType as string));
                    }
                }
            }
        }
    }

    /// <summary>
    /// Matches Name exactly, including case, and returns null when nothing matches. Config files
    /// are searched first, so a config file and a collection with the same name resolve to the
    /// config file. The caller casts the result to the concrete type, and can check DocumentType
    /// first.
    /// </summary>
    public CodexDocument this[string name]
    {
        get
        {
            for (int i = 0; i < m_oConfigFiles.Count; i++)
            {
                if (m_oConfigFiles[i].Name == name)
                    return m_oConfigFiles[i];
            }

            for (int i = 0; i < m_oCollections.Count; i++)
            {
                if (m_oCollections[i].Name == name)
                    return m_oCollections[i];
            }

            return null;
        }
    }
}
