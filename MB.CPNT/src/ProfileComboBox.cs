using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Markup;
using Microsoft.Win32;
using Norrano.IC.Profile;

namespace MB.CPNT
{
    /// <summary>
    /// The profiles of a page: a combo box over Configurations (shown by Description) with a
    /// menu to add, rename, remove, import and export profiles. The page keeps the profiles on
    /// disk in the handlers of the button events; the control keeps its list in step after each
    /// event.
    /// </summary>
    public class ProfileComboBox : ComboBox
    {
        /// <summary>
        /// Set by StartRename and cleared on Enter or Escape; while it is null, KeyDown does
        /// nothing.
        /// </summary>
        private readonly MenuItem addItem;
        private ICFileInfoIndex renamedItem;

        public event ProfileExportButtonClickRoutedEventHandler ExportButtonClick;
        public event ProfileImportButtonClickRoutedEventHandler ImportButtonClick;
        public event ProfileEditButtonClickRoutedEventHandler EditButtonClick;
        public event ProfileAddButtonClickRoutedEventHandler AddButtonClick;
        public event ProfileRemoveButtonClickRoutedEventHandler RemoveButtonClick;

        public ProfileComboBox()
        {
            Configurations = new ObservableCollection<ICFileInfoIndex>();
            ItemsSource = Configurations;
            DisplayMemberPath = "Description";

            // Disabled until the page sets IsEnabledAddButton; the other menu items are always
            // enabled.
            addItem = new MenuItem { Header = "Add", IsEnabled = false };
            addItem.Click += (sender, e) => AddProfile();
            ContextMenu = new ContextMenu();
            ContextMenu.Items.Add(addItem);
            ContextMenu.Items.Add(CreateMenuItem("Rename", StartRename));
            ContextMenu.Items.Add(CreateMenuItem("Remove", RemoveProfile));
            ContextMenu.Items.Add(CreateMenuItem("Import", ImportProfile));
            ContextMenu.Items.Add(CreateMenuItem("Export", ExportProfile));
            KeyDown += ProfileComboBox_KeyDown;
        }

        public ObservableCollection<ICFileInfoIndex> Configurations { get; private set; }

        public bool IsEnabledAddButton
        {
            get { return addItem.IsEnabled; }
            set { addItem.IsEnabled = value; }
        }

        public string LocaleName
        {
            get { return Language.IetfLanguageTag; }
            set { Language = XmlLanguage.GetLanguage(value); }
        }

        private static MenuItem CreateMenuItem(string header, Action action)
        {
            var item = new MenuItem { Header = header };
            item.Click += (sender, e) => action();
            return item;
        }

        private void AddProfile()
        {
            var source = SelectedItem as ICFileInfoIndex;
            if (source == null)
            {
                return;
            }
            // A selected item comes from Configurations, so the list is not empty and Max has a
            // value. Example: keys 0, 1 and 2 give key 3, named "Profile 4".
            var destination = (ICFileInfoIndex)source.Clone();
            destination.KeyIndex = Configurations.Max(c => c.KeyIndex) + 1;
            destination.Description = string.Format("Profile {0}", destination.KeyIndex + 1);
            destination.CreatedTime = DateTime.Now;
            destination.IsSelected = false;

            // Raised before the item joins the list, so the page handles it first; if a handler
            // throws, nothing is added.
            AddButtonClick?.Invoke(this, new ProfileAddButtonClickRoutedEventArgs { SourceItem = source, DestinationItem = destination });
            Configurations.Add(destination);
            SelectedItem = destination;
        }

        private void StartRename()
        {
            renamedItem = SelectedItem as ICFileInfoIndex;
            if (renamedItem == null)
            {
                return;
            }
            // Makes the name editable in Text; Focus sends the keys to ProfileComboBox_KeyDown.
            IsEditable = true;
            Focus();
        }

        private void ProfileComboBox_KeyDown(object sender, KeyEventArgs e)
        {
            if (renamedItem == null || (e.Key != Key.Enter && e.Key != Key.Escape))
            {
                return;
            }
            ICFileInfoIndex item = renamedItem;
            // Text is read before edit mode ends and the item is reselected, because those steps
            // may reset it to the old Description.
            string name = Text;
            renamedItem = null;
            IsEditable = false;
            SelectedItem = item;
            // Escape or a blank name keeps the old Description and raises no event.
            if (e.Key == Key.Escape || string.IsNullOrWhiteSpace(name))
            {
                return;
            }
            item.Description = name;
            // Redraws the items so the new Description shows.
            Items.Refresh();
            EditButtonClick?.Invoke(this, new ProfileEditButtonClickRoutedEventArgs { NewItem = item });
        }

        private void RemoveProfile()
        {
            var removed = SelectedItem as ICFileInfoIndex;
            // The last profile is never removed. The first other profile is selected afterwards
            // and passed as CurrentItem.
            if (removed == null || Configurations.Count < 2)
            {
                return;
            }
            ICFileInfoIndex current = Configurations.First(c => c != removed);

            RemoveButtonClick?.Invoke(this, new ProfileRemoveButtonClickRoutedEventArgs { CurrentItem = current, RemovedItems = new List<ICFileInfoIndex> { removed } });
            Configurations.Remove(removed);
            SelectedItem = current;
        }

        private void ImportProfile()
        {
            var dialog = new OpenFileDialog { Filter = "Profile (*.xml)|*.xml" };
            // ShowDialog gives true only on OK. The control adds nothing itself; the page must
            // update Configurations.
            if (dialog.ShowDialog() == true)
            {
                ImportButtonClick?.Invoke(this, new ProfileImportButtonClickRoutedEventArgs { NewFilePath = dialog.FileName });
            }
        }

        private void ExportProfile()
        {
            var dialog = new SaveFileDialog { Filter = "Profile (*.xml)|*.xml", DefaultExt = ".xml" };
            if (dialog.ShowDialog() == true)
            {
                ExportButtonClick?.Invoke(this, new ProfileExportButtonClickRoutedEventArgs { NewFilePath = dialog.FileName });
            }
        }
    }
}
