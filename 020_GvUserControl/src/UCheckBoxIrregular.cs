/*
 * Subclasses CheckBox with one string PathData dependency property, null by default, and a default
 * style keyed by its own type instead of CheckBox's.
 */
using System.Windows;
using System.Windows.Controls;

namespace GvUserControl
{
    public class UCheckBoxIrregular : CheckBox
    {
        public static readonly DependencyProperty PathDataProperty;

        static UCheckBoxIrregular()
        {
            PathDataProperty = DependencyProperty.Register("PathData", typeof(string), typeof(UCheckBoxIrregular));
            DefaultStyleKeyProperty.OverrideMetadata(typeof(UCheckBoxIrregular), new FrameworkPropertyMetadata(typeof(UCheckBoxIrregular)));
        }

        public string PathData { get { return (string)GetValue(PathDataProperty); } set { SetValue(PathDataProperty, value); } }
    }
}
