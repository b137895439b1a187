/*
 * Declares a ToggleButton subclass that carries images, colors and a size for a switch-style
 * template. The on/off state itself is ToggleButton's IsChecked, which a template can trigger on
 * to choose between IconDefault and IconChecked, or between the On and Off colors. The static
 * constructor registers the properties without metadata and redirects the default style key to
 * this type.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;

namespace GvUserControl
{
    public class USwitchButton : ToggleButton
    {


        public static readonly DependencyProperty IconDefaultProperty;

        public static readonly DependencyProperty IconCheckedProperty;

        /// <summary>
        /// These are Color structs, not Brushes, so a template must wrap them, for example in a
        /// SolidColorBrush, before using them as fills. When unset, each is the default Color with
        /// every channel 0, which is fully transparent.
        /// </summary>
        public static readonly DependencyProperty ColorSwitchOnProperty;
        public static readonly DependencyProperty ColorSwitchOffProperty;

        public static readonly DependencyProperty ColorTextOffProperty;
        public static readonly DependencyProperty ColorTextOnProperty;
        /// <summary>
        /// SwitchSize is an int that reads as 0 until set.
        /// </summary>
        public static readonly DependencyProperty SwitchSizeProperty;

        static USwitchButton()
        {
            IconDefaultProperty = DependencyProperty.Register("IconDefault", typeof(ImageSource), typeof(USwitchButton));
            IconCheckedProperty = DependencyProperty.Register("IconChecked", typeof(ImageSource), typeof(USwitchButton));

            ColorSwitchOnProperty = DependencyProperty.Register("ColorSwitchOn", typeof(Color), typeof(USwitchButton));
            ColorSwitchOffProperty = DependencyProperty.Register("ColorSwitchOff", typeof(Color), typeof(USwitchButton));

            ColorTextOffProperty = DependencyProperty.Register("ColorTextOff", typeof(Color), typeof(USwitchButton));
            ColorTextOnProperty = DependencyProperty.Register("ColorTextOn", typeof(Color), typeof(USwitchButton));
            SwitchSizeProperty = DependencyProperty.Register("SwitchSize", typeof(int), typeof(USwitchButton));

            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(USwitchButton), new FrameworkPropertyMetadata(typeof(USwitchButton)));
        }

        /// <summary>
        /// Only forwards to the base, so no template parts are wired here.
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
        }

        public ImageSource IconDefault { get { return (ImageSource)GetValue(IconDefaultProperty); } set { SetValue(IconDefaultProperty, value); } }
        public ImageSource IconChecked { get { return (ImageSource)GetValue(IconCheckedProperty); } set { SetValue(IconCheckedProperty, value); } }

        public Color ColorSwitchOn { get { return (Color)GetValue(ColorSwitchOnProperty); } set { SetValue(ColorSwitchOnProperty, value); } }
        public Color ColorSwitchOff { get { return (Color)GetValue(ColorSwitchOffProperty); } set { SetValue(ColorSwitchOffProperty, value); } }

        public Color ColorTextOff { get { return (Color)GetValue(ColorTextOffProperty); } set { SetValue(ColorTextOffProperty, value); } }
        public Color ColorTextOn { get { return (Color)GetValue(ColorTextOnProperty); } set { SetValue(ColorTextOnProperty, value); } }
        public int SwitchSize { get { return (int)GetValue(SwitchSizeProperty); } set { SetValue(SwitchSizeProperty, value); } }
    }


}
