using System.Collections.Generic;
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
        public string getText(Str key)
        {
            return myStrings.getString(key.String, key.String);
        }

        /// <summary>
        /// The text kept for a key that the game itself needs; throws when the table has none.
        /// </summary>
        public string getRequiredText(Str key)
        {
            return myStrings.getString(key.String, null) ?? throw new KeyNotFoundException("No text for the key " + key);
        }
    }
}
