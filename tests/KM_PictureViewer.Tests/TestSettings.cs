using System;
using System.IO;
using Microsoft.Win32;
using KM_PictureViewer.Common;
using KM_PictureViewer.ConfigFile;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace KM_PictureViewer.Tests
{
    /// <summary>
    /// A temp folder with its own default settings file and log, pointed at by ConstantValue.
    /// </summary>
    public sealed class TestSettings : IDisposable
    {
        const string ShellFoldersKey = @"Software\Microsoft\Windows\CurrentVersion\Explorer\User Shell Folders";
        static readonly string[] ShellFolders = { "{31C0DD25-9439-4F12-BF41-7FF4EDA38722}", "{374DE290-123F-4565-9164-39C4925E467B}",
            "Desktop", "Personal", "My Pictures", "My Video", "My Music" };

        public string Folder { get; private set; }

        public TestSettings()
        {
            Folder = Path.Combine(Path.GetTempPath(), "kmpv-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Folder);
            ConstantValue.XML_FILE = Path.Combine(Folder, "KM_PictureViewer.config.xml");
            ConstantValue.LOG_FILE = Path.Combine(Folder, "KM_PictureViewer.log");
            new ConfigFileCreater().Create();
        }

        /// <summary>
        /// Makes a folder (and its parents) under the temp folder, with empty files of the given names.
        /// </summary>
        public string MakeFolder(string name, params string[] files)
        {
            string folder = Path.Combine(Folder, name);
            Directory.CreateDirectory(folder);
            foreach (string file in files)
            {
                File.WriteAllText(Path.Combine(folder, file), file);
            }
            return folder;
        }

        /// <summary>
        /// Points the shell folders that FolderTreeModel reads from the registry (Mono keeps one per
        /// user) at folders under the temp folder, so the whole tree builds here.
        /// </summary>
        public void SetShellFolders()
        {
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(ShellFoldersKey))
            {
                foreach (string name in ShellFolders)
                {
                    key.SetValue(name, MakeFolder(name.Trim('{', '}')));
                }
            }
        }

        public void Dispose()
        {
            Directory.Delete(Folder, true);
        }
    }
}
