using System.Collections.Generic;
using System.Collections.ObjectModel;
using KeyboardModel.Models;

namespace KeyboardDomainLogic
{
    /// <summary>
    /// The keyboard the tool drives (its chipset and the ITE controller) and the profile lists the pages show.
    /// _MacroDetails is FusionMacroService's list of the macro being edited: one list under two names.
    /// </summary>
    public static class FusionController
    {
        public enum myChipSetDevice
        {
            ITE_
        }

        public static myChipSetDevice myChipSet = myChipSetDevice.ITE_;
        public static IteKeyBoard myIteKeyBoard = new IteKeyBoard();

        public static ObservableCollection<HotkeyMacro> _MacroDetails
        {
            get { return FusionMacroService._MacroDetails; }
        }

        // The lists Helpers clears first are made on first use, not by the type initializer: their item type
        // holds a WPF BitmapImage, and the keyboard members above must work without loading it.
        private static ObservableCollection<HotkeyMacroDateTime> profiles, profilesSelected, profilesMatrix, profilesMatrixSelected;

        public static ObservableCollection<HotkeyMacroDateTime> _Profiles
        {
            get { return profiles ?? (profiles = new ObservableCollection<HotkeyMacroDateTime>()); }
            set { profiles = value; }
        }

        public static ObservableCollection<HotkeyMacroDateTime> _ProfilesSelected
        {
            get { return profilesSelected ?? (profilesSelected = new ObservableCollection<HotkeyMacroDateTime>()); }
            set { profilesSelected = value; }
        }

        public static ObservableCollection<HotkeyMacroDateTime> _ProfilesMatrix
        {
            get { return profilesMatrix ?? (profilesMatrix = new ObservableCollection<HotkeyMacroDateTime>()); }
            set { profilesMatrix = value; }
        }

        public static ObservableCollection<HotkeyMacroDateTime> _ProfilesMatrixSelected
        {
            get { return profilesMatrixSelected ?? (profilesMatrixSelected = new ObservableCollection<HotkeyMacroDateTime>()); }
            set { profilesMatrixSelected = value; }
        }

        public static ObservableCollection<HotkeyMacroDateTime> _Profiles1;
        public static ObservableCollection<HotkeyMacroDateTime> _Profiles2;
        public static ObservableCollection<HotkeyMacroDateTime> _Profiles1Matrix;
        public static ObservableCollection<HotkeyMacroDateTime> _ProfilesMatrix2;
        public static List<string> listOfProfiles = new List<string>();
    }
}
