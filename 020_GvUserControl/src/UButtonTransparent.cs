/*
 * Subclasses Button with no members of its own; it only makes WPF look up the default style keyed
 * by this type.
 */
using System.Windows;
using System.Windows.Controls;

namespace GvUserControl
{
    public class UButtonTransparent : Button
    {
        static UButtonTransparent()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(UButtonTransparent), new FrameworkPropertyMetadata(typeof(UButtonTransparent)));
        }
    }
}
