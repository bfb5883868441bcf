/*
 * Base for loaded documents; takes the name from info.name and reports the document kind.
 */
using UnityEngine;
using WyrmTale;

public abstract class CodexDocument : CodexBase
{
    public CodexDocument(string id, JSON node)
        : base(id, (node["info"] as JSON)["name"] as string)
    {
    }

    public abstract CodexDocumentType DocumentType { get; }
}

public enum CodexDocumentType
{
    Collection,
    ConfigFile
}
