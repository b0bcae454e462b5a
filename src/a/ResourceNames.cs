namespace a
{
    public static class ResourceNames
    {
        /// <summary>
        /// The name a file is found under for a typed name: SaveTween writes the name as typed, so
        /// it is the name itself.
        /// </summary>
        public static string forTypedName(string name)
        {
            return name;
        }
    }
}
