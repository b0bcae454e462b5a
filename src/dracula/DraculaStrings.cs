using ni.utils.str;

namespace dracula
{
    /// <summary>
    /// Names that only this game uses.
    /// </summary>
    public static class DraculaStrings
    {
        public static readonly Str str_taskTemplateKey = Str.create("taskTemplateKey");
        public static readonly Str str_building = Str.create("building");
        public static readonly Str str_arrivedActorsCount = Str.create("arrivedActorsCount");
    }
}
