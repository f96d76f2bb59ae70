using System.IO;
using System.Linq;

namespace EldaNia.Code
{
    public class SearchFile
    {
        /// <summary>The full path of a file of that name in the folder or any folder below it; "" when none.</summary>
        public string GetFile(string folder, string fileName)
        {
            return Directory.EnumerateFiles(folder, fileName, SearchOption.AllDirectories).Select(Path.GetFullPath).FirstOrDefault() ?? "";
        }
    }
}
