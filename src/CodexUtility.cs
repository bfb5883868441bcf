/*
 * Copies parsed JSON values onto plain objects by reflection, matching field names to value names.
 * AutoMapToObject lists the target's instance fields, optionally only public ones. For each field
 * it calls the TryToMapAsPrimitive overload for the source kind. That overload looks up a value
 * under the field's exact name and hands it to the core converter. The converter turns JSON
 * numbers, bools and strings into the field's type. Unmatched fields are left as they were.
 */
using UnityEngine;
using System;
using System.Reflection;
using System.Collections.Generic;


public static class CodexUtility
{
    #region Private Methods

    /// <summary>
    /// Core converter. The parser yields numbers as double or long, so both are handled. Each is
    /// cast to byte, short, int, long, float or double to fit the field; any other pairing returns
    /// false.
    /// </summary>
    static bool TryToMapAsPrimitive(object value, CodexBase codexBase, FieldInfo field, object parent)
    {
        if (value is double)
        {
            if (field.FieldType == typeof(byte))
            {
                // The explicit numeric casts truncate fractions and narrow out-of-range values
                // instead of rejecting them; for example, 3.9 becomes 3 for an int field.
                field.SetValue(parent, (byte)(double)value);
                return true;
            }
            else if (field.FieldType == typeof(short))
            {
                field.SetValue(parent, (short)(double)value);
                return true;
            }
            else if (field.FieldType == typeof(int)
                || field.FieldType.IsEnum)
            {
                // Enum fields receive the number as an int, so the JSON holds the enum's numeric
                // value, not its name.
                field.SetValue(parent, (int)(double)value);
                return true;
            }
            else if (field.FieldType == typeof(long))
            {
                field.SetValue(parent, (long)(double)value);
                return true;
            }
            else if (field.FieldType == typeof(float))
            {
                field.SetValue(parent, (float)(double)value);
                return true;
            }
            else if (field.FieldType == typeof(double))
            {
                field.SetValue(parent, (double)value);
                return true;
            }
        }
        else if (value is long)
        {
            if (field.FieldType == typeof(byte))
            {
                field.SetValue(parent, (byte)(long)value);
                return true;
            }
            else if (field.FieldType == typeof(short))
            {
                field.SetValue(parent, (short)(long)value);
                return true;
            }
            else if (field.FieldType == typeof(int)
                || field.FieldType.IsEnum)
            {
                field.SetValue(parent, (int)(long)value);
                return true;
            }
            else if (field.FieldType == typeof(long))
            {
                field.SetValue(parent, (long)value);
                return true;
            }
            else if (field.FieldType == typeof(float))
            {
                field.SetValue(parent, (float)(long)value);
                return true;
            }
            else if (field.FieldType == typeof(double))
            {
                field.SetValue(parent, (double)(long)value);
                return true;
            }
        }
        else if (value is bool)
        {
            // Bools and strings map only to fields of exactly the same type; for example, a string
            // "5" is not parsed into an int field.
            if (field.FieldType == typeof(bool))
            {
                field.SetValue(parent, (bool)value);
                return true;
            }
        }
        else if (value is string)
        {
            if (field.FieldType == typeof(string))
            {
                field.SetValue(parent, (string)value);
                return true;
            }
        }

        // Reached for null, nested objects, arrays and type mismatches; the field keeps its
        // current value.
        return false;
    }

    static bool TryToMapAsPrimitive(CodexCollection.CodexEntry entry, FieldInfo field, object parent)
    {
        // The lookup uses the entry's raw field names, including "id", so a public field named id
        // also receives the entry's id value.
        if (entry.Values.ContainsKey(field.Name) &&
            TryToMapAsPrimitive(entry.Values[field.Name], entry, field, parent))
            return true;
        return false;
    }

    static bool TryToMapAsPrimitive(CodexConfigFile configFile, FieldInfo field, object parent)
    {
        // Matches the variable's Name, not its JSON key, and passes the unwrapped Value to the
        // converter.
        if (configFile.Values.ContainsKey(field.Name) &&
            TryToMapAsPrimitive(configFile.Values[field.Name].Value, configFile, field, parent))
            return true;
        return false;
    }


    #endregion

    #region Static Methods

    /// <summary>
    /// Fills obj in place and returns nothing. Success per field is visible only in the object's
    /// values.
    /// </summary>
    public static void AutoMapToObject(CodexCollection.CodexEntry entry, object obj, bool onlyPublicMembers)
    {
        List<string> mapped = new List<string>();

        Type type = obj.GetType();
        if (type.IsValueType || type.IsClass)
        {
            // Base-class private fields are not returned by GetFields, so with onlyPublicMembers
            // false only private fields declared on the object's own type are reached.
            FieldInfo[] fields = type.GetFields(BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.FlattenHierarchy);
            foreach (FieldInfo field in fields)
            {
                // Static fields are always skipped, so mapping never changes shared state.
                if ((onlyPublicMembers && !field.IsPublic)
                    || field.IsStatic)
                    continue;

                if (TryToMapAsPrimitive(entry, field, obj))
                {
                    mapped.Add(field.Name);
                }
            }
        }
    }

    /// <summary>
    /// Same walk as the entry version, but values come from the config file's named variables.
    /// </summary>
    public static void AutoMapToObject(CodexConfigFile configFile, object obj, bool onlyPublicMembers)
    {
        List<string> mapped = new List<string>();

        Type type = obj.GetType();
        if (type.IsValueType || type.IsClass)
        {
            FieldInfo[] fields = type.GetFields(BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.FlattenHierarchy);
            foreach (FieldInfo field in fields)
            {
                if ((onlyPublicMembers && !field.IsPublic)
                    || field.IsStatic)
                    continue;

                // Each field is tried independently, so one mismatch doesn't stop the others from
                // being set.
                if (TryToMapAsPrimitive(configFile, field, obj))
                {
                    mapped.Add(field.Name);
                }
            }
        }
    }


    #endregion
}
