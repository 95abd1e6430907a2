/*
 * Loads JSON tables from Unity Resources and maps their entries to objects with LitJson. The
 * resource name is the name of the requested type T, inserted into AppConst.jsonFilePath. Each
 * file's raw text is cached in a static dictionary, so later loads for the same type skip
 * Resources.Load. LoadJsonData returns the single entry under one top-level key, and
 * LoadAllJsonData maps every top-level entry into a dictionary keyed the same way.
 */
using System;
using System.Collections.Generic;
using BlackHole.Global;
using LitJson;
using UnityEngine;

namespace BlackHole.Tools
{
    public static class JsonTools
    {
        /// <summary>
        /// Raw JSON text keyed by type name; entries are added once and never removed, so the text
        /// stays in memory for the rest of the process.
        /// </summary>
        private static readonly Dictionary<string, string> jsonDic = new Dictionary<string, string>();

        /// <summary>
        /// Returns cached text when present; otherwise loads the TextAsset and caches it. A missing
        /// resource leaves res null, so res.text throws and nothing is cached. A null name already
        /// throws at ContainsKey, and an empty name returns null.
        /// </summary>
        private static string ReadFile(string name)
        {
            if (jsonDic.ContainsKey(name))
            {
                return jsonDic[name];
            }
            if(!string.IsNullOrEmpty(name))
            {
                TextAsset res = UnityEngine.Resources.Load<TextAsset>(string.Format(AppConst.jsonFilePath, name));
                string jsonText = res.text;
                jsonDic.Add(name, jsonText);
                return jsonText;
            }
            return null;
        }


        /// <summary>
        /// For example, LoadJsonData&lt;Foo&gt;("3") reads the Foo resource and returns the object
        /// stored under key "3", or null if that key is absent. Load failures are logged with the
        /// type name and rethrown to the caller.
        /// </summary>
        public static T LoadJsonData<T>(string keyStr) where T : class, new()
        {
            string jsonName = typeof(T).Name;
            if (jsonDic.ContainsKey(jsonName))
            {
                return ReadJsonObject<T>(jsonDic[jsonName], keyStr);
            }
            try
            {
                string jsonFile = ReadFile(jsonName);
                return ReadJsonObject<T>(jsonFile, keyStr);
            }
            catch (Exception)
            {
                Debug.LogError("Error with named : " + jsonName);
                throw;
            }
        }

        public static Dictionary<string, T> LoadAllJsonData<T>() where T : class, new()
        {
            string jsonName = typeof(T).Name;
            string jsonFile = null;
            if (jsonDic.ContainsKey(jsonName))
            {
                jsonFile = jsonDic[jsonName];
            }
            try
            {
                jsonFile = ReadFile(jsonName);
            }
            catch (Exception)
            {
                Debug.LogError("Error with named : " + jsonName);
                throw;
            }
            // The top-level keys are copied to an array, and each key's value becomes one entry of
            // the result under that same key.
            JsonData data = JsonMapper.ToObject(jsonFile);
            string[] strKey = new string[data.Keys.Count];
            Dictionary<string, T> outValue = new Dictionary<string, T>();
            data.Keys.CopyTo(strKey, 0);
            for (int i = 0; i < strKey.Length; i++)
            {
                // Each entry is re-serialised to JSON and mapped to T.
                T row = JsonMapper.ToObject<T>(data[strKey[i]].ToJson());
                outValue.Add(strKey[i], row);
            }
            return outValue;
        }

        private static T ReadJsonObject<T>(string jsonFile, string keyStr) where T : new()
        {
            T value = new T();
            JsonData data = JsonMapper.ToObject(jsonFile);
            // A missing key yields default(T), which is null because both public callers constrain
            // T to a class.
            if (data.ContainsKey(keyStr))
            {
                value = JsonMapper.ToObject<T>(data[keyStr].ToJson());
                return value;
            }
            return default(T);
        }
    }
}
