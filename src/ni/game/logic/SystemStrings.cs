/*
 * Holds shared Str names, created once when the class is first used, so framework and game code
 * compare against the same values; ChangeVariablesAction, for one, returns str_changeVariables as
 * its type.
 */
using ni.utils.str;

namespace ni.game.logic
{
    /// <summary>
    /// Names the framework and the game share.
    /// </summary>
    public static class SystemStrings
    {
        public static readonly Str str_idle0 = Str.create("idle0");
        public static readonly Str str_idle1 = Str.create("idle1");
        public static readonly Str str_changeVariables = Str.create("changeVariables");
        public static readonly Str str_worker = Str.create("worker");
        public static readonly Str str_show = Str.create("show");
        public static readonly Str str_whitePixelPath = Str.create("Textures/whitePixel");
    }
}
