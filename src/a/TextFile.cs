using System.IO;

namespace a
{
    /// <summary>
    /// A text file to write.
    /// </summary>
    public class TextFile
    {
        private readonly string myPath;

        public TextFile(string path)
        {
            myPath = path;
        }

        /// <summary>
        /// Writes the text, making the file's folder first.
        /// </summary>
        public void write(string text)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(myPath));
            File.WriteAllText(myPath, text);
        }
    }
}
