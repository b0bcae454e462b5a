/*
 * Wraps a System.Text.Json JsonObject for reads and writes by key. createFromTextFile loads a
 * Unity Resources text asset, and parse turns its text into the root object. The getters read a
 * value as text and then convert it. getObject, getArray and Array.getItem wrap the nested nodes
 * rather than copies, so writing through a wrapper from addArray or addItem changes the document
 * that serialize writes out.
 */
using System.IO;
using System.Text.Json.Nodes;
using ni.utils.math;
using ni.utils.str;
using UnityEngine;

namespace ni.serialization
{
    /// <summary>
    /// One JSON object, written and read by key.
    /// </summary>
    public class JsonSerializer
    {
        private readonly JsonObject myData;

        public JsonSerializer() : this(new JsonObject())
        {
        }

        private JsonSerializer(JsonObject data)
        {
            myData = data;
        }

        /// <summary>
        /// Parses the Resources text file at folder + path; a missing file gives null, or throws
        /// when mustExist.
        /// </summary>
        public static JsonSerializer createFromTextFile(string folder, string path, bool mustExist)
        {
            // Resources.Load takes a path under a Resources folder, without the file extension; a
            // null folder counts as no prefix.
            TextAsset file = Resources.Load<TextAsset>((folder ?? "") + path);
            if (file == null && mustExist)
            {
                throw new FileNotFoundException("No resource text file " + (folder ?? "") + path);
            }

            // A null file gets here only when mustExist is false.
            return file == null ? null : parse(file.text);
        }

        public static JsonSerializer parse(string text)
        {
            // AsObject throws when the root of the text is not an object, such as a top-level
            // array.
            return new JsonSerializer(JsonNode.Parse(text).AsObject());
        }

        public void add(string key, string value) => myData[key] = value;

        public void add(string key, float value) => myData[key] = value;

        public void add(string key, bool value) => myData[key] = value;

        public string getString(string key, string defaultValue)
        {
            // A key holding JSON null counts as missing; a string node gives its text without
            // quotes, and a number or bool gives its JSON text, which getFloat and getBool then
            // parse.
            return myData.TryGetPropertyValue(key, out JsonNode node) && node != null ? node.ToString() : defaultValue;
        }

        public Str getStr(string key) => Str.create(getString(key, ""));

        public float getFloat(string key, float defaultValue)
        {
            string text = getString(key, null);
            return text == null ? defaultValue : NIMathUtils.ParseToFloat(text);
        }

        public bool getBool(string key, bool defaultValue)
        {
            string text = getString(key, null);
            // bool.Parse accepts true or false in any letter case; other text, such as "1",
            // throws.
            return text == null ? defaultValue : bool.Parse(text);
        }

        public JsonSerializer getObject(string key)
        {
            // The indexer gives null for a missing key, so a missing key and a value that isn't an
            // object both give null, which callers test before looping.
            return myData[key] is JsonObject item ? new JsonSerializer(item) : null;
        }

        public Array getArray(string key)
        {
            return myData[key] is JsonArray items ? new Array(items) : null;
        }

        public Array addArray(string key)
        {
            JsonArray items = new JsonArray();
            // Replaces any value already under the key.
            myData[key] = items;
            return new Array(items);
        }

        public string serialize()
        {
            return myData.ToJsonString(new System.Text.Json.JsonSerializerOptions { WriteIndented = true });
        }

        /// <summary>
        /// A JSON array of objects.
        /// </summary>
        public class Array
        {
            private readonly JsonArray myItems;

            internal Array(JsonArray items)
            {
                myItems = items;
            }

            public int size() => myItems.Count;

            /// <summary>
            /// Throws when the item is not an object, since an Array is read only as a list of
            /// objects.
            /// </summary>
            public JsonSerializer getItem(int index) => new JsonSerializer(myItems[index].AsObject());

            public JsonSerializer addItem()
            {
                JsonObject item = new JsonObject();
                myItems.Add(item);
                return new JsonSerializer(item);
            }
        }
    }
}
