using System.IO;

namespace FenneVan.Tests
{
    static class TestPaths
    {
        public static string NewTempDirectory()
        {
            string dir = Path.Combine(Path.GetTempPath(), "FenneVanTests", Path.GetRandomFileName());
            Directory.CreateDirectory(dir);
            return dir;
        }
    }
}
