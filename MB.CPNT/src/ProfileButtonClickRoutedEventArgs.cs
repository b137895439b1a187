using System.Collections.Generic;
using System.Windows;
using Norrano.IC.Profile;

namespace MB.CPNT
{
    /// <summary>
    /// Export: the file the user chose to write the selected profile to.
    /// </summary>
    public class ProfileExportButtonClickRoutedEventArgs : RoutedEventArgs
    {
        public string NewFilePath { get; set; }
    }

    /// <summary>
    /// Import: the file the user chose to read a profile from.
    /// </summary>
    public class ProfileImportButtonClickRoutedEventArgs : RoutedEventArgs
    {
        public string NewFilePath { get; set; }
    }

    /// <summary>
    /// Edit: the profile entry with the name the user gave it.
    /// </summary>
    public class ProfileEditButtonClickRoutedEventArgs : RoutedEventArgs
    {
        public ICFileInfoIndex NewItem { get; set; }
    }

    /// <summary>
    /// Add: the new entry (DestinationItem) is a copy of the selected one (SourceItem).
    /// </summary>
    public class ProfileAddButtonClickRoutedEventArgs : RoutedEventArgs
    {
        public ICFileInfoIndex SourceItem { get; set; }

        public ICFileInfoIndex DestinationItem { get; set; }
    }

    /// <summary>
    /// Remove: the entries removed and the one selected in their place.
    /// </summary>
    public class ProfileRemoveButtonClickRoutedEventArgs : RoutedEventArgs
    {
        public ICFileInfoIndex CurrentItem { get; set; }

        public IList<ICFileInfoIndex> RemovedItems { get; set; }
    }

    public delegate void ProfileExportButtonClickRoutedEventHandler(object sender, ProfileExportButtonClickRoutedEventArgs e);

    public delegate void ProfileImportButtonClickRoutedEventHandler(object sender, ProfileImportButtonClickRoutedEventArgs e);

    public delegate void ProfileEditButtonClickRoutedEventHandler(object sender, ProfileEditButtonClickRoutedEventArgs e);

    public delegate void ProfileAddButtonClickRoutedEventHandler(object sender, ProfileAddButtonClickRoutedEventArgs e);

    public delegate void ProfileRemoveButtonClickRoutedEventHandler(object sender, ProfileRemoveButtonClickRoutedEventArgs e);
}
