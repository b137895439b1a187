namespace MB.CPNT.Internal.Languages
{
    /// <summary>
    /// Culture names to the panels' language dictionary, and the default profile names.
    /// </summary>
    public class CulturesHelper
    {
        /// <summary>
        /// The panels look up no strings of their own, so one dictionary serves every culture;
        /// shortName is the culture given (en-US when none is given).
        /// </summary>
        public void ToFileName(string culture, out string shortName, out string fileName)
        {
            shortName = string.IsNullOrEmpty(culture) ? "en-US" : culture;
            fileName = "/MB.CPNT.Internal.LED.DorteRo;component/Languages/StringResource.xaml";
        }

        /// <summary>
        /// "Profile n" for key n-1, the name the profile box gives a new profile.
        /// </summary>
        public static void GetProfileDefaultDescription(int key, out string description)
        {
            description = string.Format("Profile {0}", key + 1);
        }
    }
}
