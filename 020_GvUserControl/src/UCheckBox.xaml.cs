/*
 * Extends CheckBox with four image dependency properties, including one for the checked state, and
 * two int icon sizes, all read by a default style keyed by this type. The static constructor
 * registers them once and redirects the style lookup away from CheckBox.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace GvUserControl
{
    public class UCheckBox : CheckBox
    {
        public static readonly DependencyProperty IconDefaultProperty;
        public static readonly DependencyProperty IconHoverProperty;
        public static readonly DependencyProperty IconPressedProperty;
        public static readonly DependencyProperty IconCheckedProperty;
        /// <summary>
        /// These are int, unlike FrameworkElement.Width, which is a double. Unset, they read 0
        /// rather than NaN, so a template that sizes an image from them collapses it until both are
        /// set.
        /// </summary>
        public static readonly DependencyProperty IconWidthProperty;
        public static readonly DependencyProperty IconHeightProperty;

        static UCheckBox()
        {
            IconDefaultProperty = DependencyProperty.Register("IconDefault", typeof(ImageSource), typeof(UCheckBox));
            IconHoverProperty = DependencyProperty.Register("IconHover", typeof(ImageSource), typeof(UCheckBox));
            IconPressedProperty = DependencyProperty.Register("IconPressed", typeof(ImageSource), typeof(UCheckBox));
            IconCheckedProperty = DependencyProperty.Register("IconChecked", typeof(ImageSource), typeof(UCheckBox));
            // Because the type is int, a XAML value such as 16 parses, but 16.5 fails when the
            // markup loads.
            IconWidthProperty = DependencyProperty.Register("IconWidth", typeof(int), typeof(UCheckBox));
            IconHeightProperty = DependencyProperty.Register("IconHeight", typeof(int), typeof(UCheckBox));
            DefaultStyleKeyProperty.OverrideMetadata(typeof(UCheckBox), new FrameworkPropertyMetadata(typeof(UCheckBox)));
        }

        /// <summary>
        /// Forwards to CheckBox unchanged; any lookup of named template parts would go after the
        /// base call.
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
        }

        public ImageSource IconDefault { get { return (ImageSource)GetValue(UCheckBox.IconDefaultProperty); } set { SetValue(UCheckBox.IconDefaultProperty, value); } }
        public ImageSource IconHover { get { return (ImageSource)GetValue(UCheckBox.IconHoverProperty); } set { SetValue(UCheckBox.IconHoverProperty, value); } }
        public ImageSource IconPressed { get { return (ImageSource)GetValue(UCheckBox.IconPressedProperty); } set { SetValue(UCheckBox.IconPressedProperty, value); } }
        public ImageSource IconChecked { get { return (ImageSource)GetValue(UCheckBox.IconCheckedProperty); } set { SetValue(UCheckBox.IconCheckedProperty, value); } }
        /// <summary>
        /// The int casts are valid only because Register fixed the type; SetValue with a double
        /// throws instead of converting.
        /// </summary>
        public int IconWidth { get { return (int)GetValue(UCheckBox.IconWidthProperty); } set { SetValue(UCheckBox.IconWidthProperty, value); } }
        public int IconHeight { get { return (int)GetValue(UCheckBox.IconHeightProperty); } set { SetValue(UCheckBox.IconHeightProperty, value); } }
    }
}
