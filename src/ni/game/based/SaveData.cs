using System.IO;
using ni.serialization;

namespace ni.game.based
{
    /// <summary>
    /// The player's saved values, read from the save file when made and written back by save.
    /// </summary>
    public class SaveData
    {
        private readonly string myPath;
        private readonly JsonSerializer myValues;

        public SaveData(string path)
        {
            myPath = path;
            myValues = File.Exists(path) ? JsonSerializer.parse(File.ReadAllText(path)) : new JsonSerializer();
        }

        public bool getBool(string key, bool defaultValue)
        {
            return myValues.getBool(key, defaultValue);
        }

        public void setBool(string key, bool value)
        {
            myValues.add(key, value);
        }

        /// <summary>
        /// Whether the flag is set.
        /// </summary>
        public bool hasFlag(string key)
        {
            return getBool(key, false);
        }

        public int getInt(string key)
        {
            return (int) myValues.getFloat(key, 0);
        }

        public void setInt(string key, int value)
        {
            myValues.add(key, value);
        }

        /// <summary>
        /// Writes the save file now; inBackground is for platforms that write later.
        /// </summary>
        public void save(bool inBackground)
        {
            new global::a.TextFile(myPath).write(myValues.serialize());
        }
    }
}
