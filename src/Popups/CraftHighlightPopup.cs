/*
 * Blinks the matching craft button for a highlighted variable. When the variable name maps to a
 * craft recipe available on the current level, it searches deeply for children named CraftButton0
 * to CraftButton2. It starts blinking each one whose recipe type matches the recipe's type.
 */
using ni.game.based;
using ni.game.logic;
using ni.game.logic.craft;
using TweenTools;
using UnityEngine;

namespace Popups
{
    public class CraftHighlightPopup : ni.ui.LevelInfoPopup
    {
        protected override void addSpecialHighlight(ni.utils.str.Str varName)
        {
            CraftRecipe recipeByVarName = GameServices.craftManager.getCraftRecipesByVarName(varName);
            if (recipeByVarName != null && recipeByVarName.isAvailable(LevelObject.getLevelObject().getLevelNum()))
            {
                for (int i = 0; i < 3; i++)
                {
                    Transform buttonTransform = BaseObject._findChildByNameDeep("CraftButton" + i.ToString());
                    if (buttonTransform != null)
                    {
                        // Assumes the found BaseObject is a CraftButton; the cast throws
                        // otherwise.
                        dracula.ui.CraftButton craftButton =
                            (dracula.ui.CraftButton)buttonTransform.GetComponent<BaseObject>();
                        if (craftButton.getCraftRecipeType() == recipeByVarName.getType())
                        {
                            craftButton.startBlinking();
                        }
                    }
                    
                }
            }
        }
    }
}
