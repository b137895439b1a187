/*
 * Subclasses Button with one string dependency property, PathData, which is null by default; the
 * static constructor registers it and makes WPF apply the default style keyed by this type rather
 * than Button's.
 */
using System.Windows;
using System.Windows.Controls;

namespace GvUserControl
{
    public class UButtonIrregular : Button
    {
        public static readonly DependencyProperty PathDataProperty;

        static UButtonIrregular()
        {
            UButtonIrregular.PathDataProperty = DependencyProperty.Register("PathData", typeof(string), typeof(UButtonIrregular));
            DefaultStyleKeyProperty.OverrideMetadata(typeof(UButtonIrregular), new FrameworkPropertyMetadata(typeof(UButtonIrregular)));
        }

        public string PathData { get { return (string)GetValue(PathDataProperty); } set { SetValue(PathDataProperty, value); } }
    }
}
