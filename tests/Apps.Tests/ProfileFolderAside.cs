using System;
using System.IO;
using Norrano.IC.Profile;

namespace Apps.Tests
{
    /// <summary>
    /// Moves an application's profile folder aside for a test and, when disposed, removes what the test
    /// made there and puts the folder (or the absence of its parents) back.
    /// </summary>
    internal sealed class ProfileFolderAside : IDisposable
    {
        private readonly string m_saved;
        private readonly string m_created;

        public ProfileFolderAside(ICAPPTypes application)
        {
            Folder = ICFilePath.ToDirectoryPath(application, false);
            for (string folder = Folder; !Directory.Exists(folder); folder = Path.GetDirectoryName(folder))
            {
                m_created = folder;
            }
            if (Directory.Exists(Folder))
            {
                m_saved = Folder + ".saved-" + Guid.NewGuid().ToString("N");
                Directory.Move(Folder, m_saved);
            }
        }

        public string Folder { get; }

        public void Dispose()
        {
            if (Directory.Exists(Folder))
            {
                Directory.Delete(Folder, true);
            }
            if (m_saved != null)
            {
                Directory.Move(m_saved, Folder);
            }
            if (m_created != null && Directory.Exists(m_created))
            {
                Directory.Delete(m_created, true);
            }
        }
    }
}
