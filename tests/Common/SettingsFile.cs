using System;
using System.IO;
using TELRINEX.Common.Clss;

namespace Tests.Common
{
    // The settings file beside Common.dll (Resources/~data8.dat): a test puts its own content in
    // place (null: no file) and the file from before is put back afterwards.
    internal sealed class SettingsFile : IDisposable
    {
        public static readonly string FilePath = Path.Combine(
            Path.GetDirectoryName(typeof(TELRINEXSettings).Assembly.Location), "Resources", "~data8.dat");

        private readonly string before;

        public SettingsFile(string content)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(FilePath));
            before = File.Exists(FilePath) ? File.ReadAllText(FilePath) : null;
            Set(content);
        }

        public static void Set(string content)
        {
            if (content == null)
                File.Delete(FilePath);
            else
                File.WriteAllText(FilePath, content);
        }

        public void Dispose()
        {
            Set(before);
        }
    }
}
