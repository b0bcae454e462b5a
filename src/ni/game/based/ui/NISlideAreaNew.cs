using System.Collections.Generic;

namespace ni.game.based.ui
{
    /// <summary>
    /// An area that slides through pages, each named by its image.
    /// </summary>
    public class NISlideAreaNew : DisplayObject
    {
        private readonly List<string> myPages = new List<string>();

        public void setPages(List<string> pages)
        {
            myPages.Clear();
            myPages.AddRange(pages);
        }

        public List<string> getPages()
        {
            return myPages;
        }
    }
}
