using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Norrano.IC.Profile;
using Xunit;

namespace Apps.Tests
{
    /// <summary>
    /// Norrano.IC.Profile: profiles on disk in the application's folder. The folder is the real
    /// one (common application data); a folder that was there before is moved aside and put back,
    /// folders the test makes are deleted.
    /// </summary>
    public class NorranoICProfileTests : IDisposable
    {
        /// <summary>
        /// The real folder is set aside for the test and put back in Dispose.
        /// </summary>
        private readonly ProfileFolderAside m_profiles = new ProfileFolderAside(ICAPPTypes.UC_RGB_Monitor);

        public void Dispose()
        {
            m_profiles.Dispose();
        }

        private static ICFileInfoIndex Group(int key, string description, bool selected)
        {
            return new ICFileInfoIndex { KeyIndex = key, APPIndex = ICAPPTypes.UC_RGB_Monitor, Description = description, IsSelected = selected };
        }

        private static List<ProfileFormat> Zones(int mode)
        {
            // The zone modes are mode and mode + 1. A colour of -1 checks that a negative value
            // round-trips.
            return new List<ProfileFormat>
            {
                new ProfileFormat { ledMode = mode, ledColor0 = 0xFF0000, spLv = 2, briLv = 3 },
                new ProfileFormat { ledMode = mode + 1, ledColor0 = -1, spLv = 1, briLv = 5 },
            };
        }

        private static List<ICFileInfoIndex> ReadGroups(ICFunctionPreference<ProfileFormat> manager)
        {
            var groups = new List<ICFileInfoIndex>();
            manager.Read(ref groups);
            return groups;
        }

        [Fact]
        public void Profile_IsAddedReadUpdatedCopiedSelectedAndRemoved_OnDisk()
        {
            var manager = new ICFunctionPreference<ProfileFormat>(ICAPPTypes.UC_RGB_Monitor);
            Assert.Empty(ReadGroups(manager));

            Assert.True(manager.Add(Group(0, "Profile 1", true), Zones(1)));
            Assert.True(File.Exists(Path.Combine(m_profiles.Folder, "index.xml")));
            // A profile file is named by KeyIndex, so key 0 gives Profile-0.xml.
            Assert.True(File.Exists(Path.Combine(m_profiles.Folder, "Profile-0.xml")));
            var stored = new List<ProfileFormat>();
            // A new manager reads it back, so the data comes from disk rather than from the first
            // instance.
            Assert.True(new ICFunctionPreference<ProfileFormat>(ICAPPTypes.UC_RGB_Monitor).ReadProfile(Group(0, null, false), ref stored));
            Assert.Equal(new[] { 1, 2 }, stored.Select(z => z.ledMode));
            Assert.Equal(new[] { 0xFF0000, -1 }, stored.Select(z => z.ledColor0));

            // Adding under an existing key replaces its zones.
            Assert.True(manager.Add(Group(0, "Profile 1", true), Zones(5)));
            manager.ReadProfile(Group(0, null, false), ref stored);
            Assert.Equal(new[] { 5, 6 }, stored.Select(z => z.ledMode));
            // UpdateGroup finds the entry by key and changes only the index entry.
            Assert.True(manager.UpdateGroup(Group(0, "Evening", true)));
            Assert.Equal("Evening", ReadGroups(manager).Single().Description);

            // The copy takes the source's zones under key 1 and is listed after it.
            Assert.True(manager.CopyGroup(Group(0, "Evening", true), Group(1, "Profile 2", false)));
            manager.ReadProfile(Group(1, null, false), ref stored);
            Assert.Equal(new[] { 5, 6 }, stored.Select(z => z.ledMode));
            List<ICFileInfoIndex> groups = ReadGroups(manager);
            Assert.Equal(new[] { "Evening", "Profile 2" }, groups.Select(g => g.Description));
            // This is the zero-based position in the list.
            Assert.Equal(0, ICFileInfoIndex.IndexOfSelection(groups));

            // Selecting key 1 clears key 0's selection, so only one group stays selected.
            Assert.True(manager.UpdateGroup(Group(1, "Profile 2", true)));
            groups = ReadGroups(manager);
            Assert.Equal(1, ICFileInfoIndex.IndexOfSelection(groups));
            Assert.Equal(1, groups.Count(g => g.IsSelected));

            // Removal deletes the profile file as well as the index entry.
            Assert.True(manager.RemoveGroup(Group(0, "Evening", false)));
            Assert.False(File.Exists(Path.Combine(m_profiles.Folder, "Profile-0.xml")));
            groups = ReadGroups(manager);
            Assert.Equal(1, groups.Single().KeyIndex);
            // IndexOfPrimaryKey returns the position in the list (0), not the key (1).
            Assert.Equal(0, ICFileInfoIndex.IndexOfPrimaryKey(groups, Group(1, null, false)));
        }

        [Fact]
        public void SimplePreference_KeepsOneSetting_AndMissingGroupsFail()
        {
            var manager = new ICFunctionSimplePreference<ProfileFormat>(ICAPPTypes.UC_RGB_Monitor);
            // For a missing group every call returns false, and the read gives null.
            Assert.False(manager.ReadProfile(Group(7, null, false), out ProfileFormat none));
            Assert.Null(none);
            Assert.False(manager.UpdateGroup(Group(7, "x", true)));
            Assert.False(manager.CopyGroup(Group(7, null, false), Group(8, "copy", false)));
            Assert.False(manager.RemoveGroup(Group(7, null, false)));
            // IndexOfSelection returns -1 when nothing is selected.
            Assert.Equal(-1, ICFileInfoIndex.IndexOfSelection(new List<ICFileInfoIndex> { Group(1, null, false) }));

            Assert.True(manager.Add(Group(2, "Card", true), new ProfileFormat { ledMode = 4, briLv = 9 }));
            Assert.True(manager.ReadProfile(Group(2, null, false), out ProfileFormat config));
            Assert.Equal(4, config.ledMode);
            Assert.Equal(9, config.briLv);
        }
    }
}
