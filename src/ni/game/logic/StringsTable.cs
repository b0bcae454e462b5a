using ni.serialization;
using ni.utils.str;

namespace ni.game.logic
{
    /// <summary>
    /// The game's texts by key, read from Resources/Data/Strings.
    /// </summary>
    public class StringsTable
    {
        private readonly JsonSerializer myStrings = JsonSerializer.createFromTextFile("Data/", "Strings", true);

        /// <summary>
        /// The text kept for key; the key itself when none is.
        /// </summary>
        public string A(Str key)
        {
            return myStrings.getString(key.String, key.String);
        }
    }
}
