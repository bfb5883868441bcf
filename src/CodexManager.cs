/*
 * Loads the bundled JSON data from a Unity Resources folder, parses it and keeps the result in
 * static state for the whole game. LoadProject turns a path into a Resources key and reads the
 * text. ParseJSONData builds the JSON tree, reads the project id and name from "info", and creates
 * the CodexProject. The Project getter loads the default path on first use.
 */
using UnityEngine;
using System;
using System.IO;
using WyrmTale;


public static class CodexManager
{
    #region Static Methods

    static char ValidPathSeparator
    {
        get { return Path.DirectorySeparatorChar; }
    }

    static char InvalidPathSeparator
    {
        get
        {
            // The opposite of the platform separator, for example '\\' on a platform whose
            // separator is '/'.
            return ValidPathSeparator == '\\' ? '/' : '\\';
        }
    }

    /// <summary>
    /// Lets paths written with either slash style work on any platform.
    /// </summary>
    public static string GetPlatformValidPath(string path)
    {
        return path.Replace(InvalidPathSeparator, ValidPathSeparator);
    }

    static JSON dataNode = null;
    public static JSON DataNode
    {
        get { return dataNode; }
    }
    
    static string dataText;
    public static string DataText
    {
        get { return dataText; }
    }

    static string dataTextFormatted;
    public static string DataTextFormatted
    {
        get { return dataTextFormatted; }
    }

    static string projectId;
    public static string ProjectId
    {
        get { return projectId; }
    }

    static string projectName;
    public static string ProjectName
    {
        get { return projectName; }
    }

    static CodexProject project;
    public static CodexProject Project
    {
        get
        {
            // Lazy load on first access. If loading fails, this stays null and later reads retry
            // the load.
            if (project == null)
                LoadProject("Resources\\CodexData.json", true);
                    
            return project;
        }
    }

    public static bool IsProjectLoaded
    {
        get { return project != null; }
    }

    /// <summary>
    /// With parseData false, only DataText is filled; Project stays unset until ParseJSONData runs.
    /// </summary>
    public static bool LoadProject(string dataPath = "Resources\\CodexData.json", bool parseData = true)
    {
        dataPath = GetPlatformValidPath(dataPath);

        // Lower-casing is used only to find the positions; the substring below is cut from the
        // original path, so its case is kept.
        int resourcesStart = dataPath.ToLower().IndexOf("resources" + ValidPathSeparator);
        int resourcesEnd = dataPath.ToLower().IndexOf(".json");

        if (resourcesStart == -1)
        {
            Debug.LogError("[Codex] Your Codex data must be located in a resources folder!");
            return false;
        }
        else if (resourcesEnd == -1)
        {
            Debug.LogError("[Codex] Your Codex data must end in the .json extension!");
            return false;
        }

        int resourcesLength = ("resources" + ValidPathSeparator).Length;
        int length = resourcesEnd - (resourcesStart + resourcesLength);
        // Resources.Load takes a path relative to the Resources folder with no extension. Example:
        // "Resources/CodexData.json" has the folder at index 0 and ".json" at 19. Length is 19 -
        // (0 + 10) = 9, which gives "CodexData".
        string normalizedPath = dataPath.Substring(resourcesStart + resourcesLength, length);

        TextAsset textAsset = (TextAsset)Resources.Load(normalizedPath);

        if (textAsset != null)
        {
            dataText = textAsset.text;
            if (parseData) ParseJSONData(dataText);
            return true;
        }

        // False covers a missing asset; the folder and extension checks above log an error before
        // returning false.
        return false;
    }

    public static void ParseJSONData(string json)
    {
        // Can be called directly with JSON text, so LoadProject is not needed.
        dataText = json;
        dataNode = new JSON();
        dataNode.serialized = dataText;

        projectId = (dataNode["info"] as JSON)["id"] as string;
        projectName = (dataNode["info"] as JSON)["name"] as string;

        // DataText is replaced by the parser's re-serialized form, so it may differ in whitespace
        // from the asset text.
        dataText = dataNode.serialized;
        dataTextFormatted = dataNode.formatted;
        // Built last, after every static field is set, so IsProjectLoaded turns true only when all
        // data is available.
        project = new CodexProject(projectId, dataNode);
    }


    #endregion
}
