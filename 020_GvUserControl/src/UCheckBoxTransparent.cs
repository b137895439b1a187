/*
 * Subclasses CheckBox with no members; its static constructor only redirects the default style
 * lookup to a style keyed by this type.
 */
using System.Windows;
using System.Windows.Controls;

namespace GvUserControl
{
    public class UCheckBoxTransparent : CheckBox
    {
        static UCheckBoxTransparent()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(UCheckBoxTransparent), new FrameworkPropertyMetadata(typeof(UCheckBoxTransparent)));
        }
    }
}
