using System;
using System.IO;
using Common;

namespace Bll.Tests
{
    /// <summary>
    /// A temporary folder that stands for the documents folder (DataBase points at it), removed on
    /// Dispose.
    /// </summary>
    public sealed class TestFolder : IDisposable
    {
        public string Path { get; } = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "bll-" + Guid.NewGuid().ToString("N"));

        public TestFolder()
        {
            Directory.CreateDirectory(Path);
            DataBase.MyDocuments = Path;
            DataBase.SoftwareDocumentPath = Path;
            DataBase.GameDocumentName = "DoNotStarveTogether";
        }

        /// <summary>
        /// The folder of world 1, as the game lays it out.
        /// </summary>
        public string Cluster
        {
            get { return Path + @"\Klei\DoNotStarveTogether\Cluster_1"; }
        }

        /// <summary>
        /// Writes the lines with CRLF ends, creating the folders.
        /// </summary>
        public string Write(string path, params string[] lines)
        {
            Directory.CreateDirectory(System.IO.Path.GetDirectoryName(path.Replace('\\', '/')));
            File.WriteAllText(path, string.Join("\r\n", lines) + "\r\n");
            return path;
        }

        public void Dispose()
        {
            Directory.Delete(Path, true);
        }
    }
}
