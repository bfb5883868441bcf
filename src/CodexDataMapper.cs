/*
 * Unity component that stores a serialized list of mappings, each tying a component field to a
 * document, entry and value by name.
 */
using UnityEngine;
using System.Collections.Generic;
using System;


public class CodexDataMapper : MonoBehaviour
{
    [Serializable]
    public class CodexDataMapperEntry
    {
        public string componentName;
        public string fieldName;

        public string documentId;
        public string entryId;
        public string valueId;
    }

    [SerializeField]
    public List<CodexDataMapperEntry> maps = new List<CodexDataMapperEntry>();
}
