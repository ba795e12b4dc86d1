using System.IO;

namespace Cross
{
    public static class FileCustom
    {
        /// <summary>
        /// Makes the file's folder if needed and returns the open stream.
        /// </summary>
        public static FileStream Create(string path)
        {
            string folder = Path.GetDirectoryName(path);
            if (!string.IsNullOrEmpty(folder)) Directory.CreateDirectory(folder);
            return File.Create(path);
        }
    }
}
