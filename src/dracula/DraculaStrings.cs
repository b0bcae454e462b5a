using ni.utils.str;

namespace dracula
{
    /// <summary>
    /// Names that only this game uses.
    /// </summary>
    public static class DraculaStrings
    {
        public static readonly Str str_taskTemplateKey = Str.create("taskTemplateKey");
    }
}
