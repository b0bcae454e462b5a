using System.Collections.Generic;
using ni.serialization;
using ni.utils.str;

namespace ni.game.gameresources
{
    /// <summary>
    /// The game's data, read from Resources/Data/GameData.
    /// </summary>
    public class GameDataModel
    {
        private readonly JsonSerializer myData = JsonSerializer.createFromTextFile("Data/", "GameData", true);

        /// <summary>
        /// The comic of that group and name, or null.
        /// </summary>
        public Comics getComics(Str group, Str name)
        {
            JsonSerializer.Array comics = myData.getArray("comics");
            for (int i = 0; i < comics.size(); i++)
            {
                JsonSerializer item = comics.getItem(i);
                if (item.getStr("group") == group && item.getStr("name") == name)
                {
                    return new Comics(group, name, getPages(item));
                }
            }

            return null;
        }

        /// <summary>
        /// The guide pages of the level; none when it has no guide.
        /// </summary>
        public List<string> getGuidePages(int level)
        {
            JsonSerializer.Array guides = myData.getArray("guides");
            for (int i = 0; i < guides.size(); i++)
            {
                if (guides.getItem(i).getFloat("level", 0) == level)
                {
                    return getPages(guides.getItem(i));
                }
            }

            return new List<string>();
        }

        private static List<string> getPages(JsonSerializer item)
        {
            List<string> pages = new List<string>();
            JsonSerializer.Array pageItems = item.getArray("pages");
            for (int page = 0; page < pageItems.size(); page++)
            {
                pages.Add(pageItems.getItem(page).getString("image", ""));
            }

            return pages;
        }
    }

    /// <summary>
    /// A comic: its pages' images in order.
    /// </summary>
    public class Comics
    {
        public readonly Str group;
        public readonly Str name;
        public readonly List<string> pages;

        public Comics(Str group, Str name, List<string> pages)
        {
            this.group = group;
            this.name = name;
            this.pages = pages;
        }
    }
}
