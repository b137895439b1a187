namespace KeyboardModel
{
    /// <summary>
    /// The macro pages' localised strings (filled by Helpers.InitStrings from the ICON*.ini and Mapping*.ini
    /// files) and the recording options that HotKeyManagerWpf reads.
    /// </summary>
    public static class Native
    {
        public static string osLanguage;
        public static string TimeEdit;
        public static string MouseInputStr;
        public static string KeyboardInputStr;
        public static string Error;
        public static string already;

        public static string[] BasicListStr;
        public static string[] BasicListPicStr;
        public static string[] MouseString;
        public static string[] KeyboardMouseXYStr;
        public static string[] KeyboardString;
        public static string[] TimeStr;

        public static bool Pause2Stop;
        public static bool keyboardonly;
        public static int optionKeyboardMouse;
    }
}
