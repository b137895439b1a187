/*
 * Holds one macro entry's number, title, image, group id and id, set by the constructor and
 * changeable through public setters; it is the item type of FusionMacroService._MacroDetails.
 */
using System.Windows.Media.Imaging;

namespace KeyboardDomainLogic
{
    public class HotkeyMacro
    {
        public HotkeyMacro(string no, string title, BitmapImage image, string groupid, string id)
        {
            No = no;
            Title = title;
            Image = image;
            Groupid = groupid;
            Id = id;
        }

        public string No { get; set; }

        public string Title { get; set; }

        public BitmapImage Image { get; set; }

        public string Groupid { get; set; }

        public string Id { get; set; }
    }
}
