/*
 * Holds the same macro fields as HotkeyMacro plus a Created timestamp. It is the item type of
 * FusionMacroService._Macros and _Macros1, whose lookups read Title, Id and Groupid, so changing
 * those properties changes what the lookups return.
 */
using System;
using System.Windows.Media.Imaging;

namespace KeyboardDomainLogic
{
    public class HotkeyMacroDateTime
    {
        public HotkeyMacroDateTime(string no, string title, BitmapImage image, string groupid, string id, DateTime created)
        {
            No = no;
            Title = title;
            Image = image;
            Groupid = groupid;
            Id = id;
            Created = created;
        }

        public string No { get; set; }

        public string Title { get; set; }

        public BitmapImage Image { get; set; }

        public string Groupid { get; set; }

        public string Id { get; set; }

        public DateTime Created { get; set; }
    }
}
