using ni.serialization;
using ni.utils.str;

namespace ni.game.logic.craft
{
    /// <summary>
    /// The craft recipes, read from Resources/Data/CraftRecipes.
    /// </summary>
    public class CraftManager
    {
        private readonly JsonSerializer myData = JsonSerializer.createFromTextFile("Data/", "CraftRecipes", true);

        /// <summary>
        /// The recipe that makes the variable, or null.
        /// </summary>
        public CraftRecipe getCraftRecipesByVarName(Str varName)
        {
            JsonSerializer.Array recipes = myData.getArray("recipes");
            for (int i = 0; i < recipes.size(); i++)
            {
                JsonSerializer recipe = recipes.getItem(i);
                if (recipe.getStr("variable") == varName)
                {
                    return new CraftRecipe((int) recipe.getFloat("type", 0), (int) recipe.getFloat("fromLevel", 0));
                }
            }

            return null;
        }
    }

    public class CraftRecipe
    {
        private readonly int myType;
        private readonly int myFromLevel;

        public CraftRecipe(int type, int fromLevel)
        {
            myType = type;
            myFromLevel = fromLevel;
        }

        /// <summary>
        /// The kind of craft button that makes it.
        /// </summary>
        public int getType()
        {
            return myType;
        }

        /// <summary>
        /// A recipe can be crafted from its first level on.
        /// </summary>
        public bool isAvailable(int levelNum)
        {
            return levelNum >= myFromLevel;
        }
    }
}
