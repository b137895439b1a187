/*
 * Subclasses Button with seven styling dependency properties, three image sources and four
 * foreground colors, which a theme style can read. The static constructor registers each property
 * once per process. It also points the default style key at this type, so WPF loads the style
 * keyed by UButton instead of the standard Button look. The CLR properties only forward to
 * GetValue and SetValue, which XAML, bindings and animations call directly.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace GvUserControl
{
    public class UButton : Button
    {
        /// <summary>
        /// Registered with no metadata, so an unset image reads null and an unset Color reads
        /// default(Color), which has alpha 0 and is fully transparent.
        /// </summary>
        public static readonly DependencyProperty IconDefaultProperty;
        public static readonly DependencyProperty IconHoverProperty;
        public static readonly DependencyProperty IconPressedProperty;
        public static readonly DependencyProperty ColorForegroundDefaultProperty;
        public static readonly DependencyProperty ColorForegroundHoverProperty;
        public static readonly DependencyProperty ColorForegroundPressedProperty;
        public static readonly DependencyProperty ColorForegroundDisabledProperty;

        /// <summary>
        /// Runs once, before the type is first used. Registering the same name twice for this owner
        /// throws, so registration belongs here and not in an instance constructor.
        /// </summary>
        static UButton()
        {
            IconDefaultProperty = DependencyProperty.Register("IconDefault", typeof(ImageSource), typeof(UButton));
            IconHoverProperty = DependencyProperty.Register("IconHover", typeof(ImageSource), typeof(UButton));
            IconPressedProperty = DependencyProperty.Register("IconPressed", typeof(ImageSource), typeof(UButton));
            ColorForegroundDefaultProperty = DependencyProperty.Register("ColorForegroundDefault", typeof(Color), typeof(UButton));
            ColorForegroundHoverProperty = DependencyProperty.Register("ColorForegroundHover", typeof(Color), typeof(UButton));
            ColorForegroundPressedProperty = DependencyProperty.Register("ColorForegroundPressed", typeof(Color), typeof(UButton));
            ColorForegroundDisabledProperty = DependencyProperty.Register("ColorForegroundDisabled", typeof(Color), typeof(UButton));
            // Without a style keyed by typeof(UButton) in the theme resources, the control gets no
            // template and draws nothing.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(UButton), new FrameworkPropertyMetadata(typeof(UButton)));
        }
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
        }
        /// <summary>
        /// Keep the wrappers as plain GetValue/SetValue calls, because XAML and bindings skip them.
        /// The casts hold because Register fixed each property's type.
        /// </summary>
        public ImageSource IconDefault { get { return (ImageSource)GetValue(UButton.IconDefaultProperty); } set { SetValue(UButton.IconDefaultProperty, value); } }
        public ImageSource IconHover { get { return (ImageSource)GetValue(UButton.IconHoverProperty); } set { SetValue(UButton.IconHoverProperty, value); } }
        public ImageSource IconPressed { get { return (ImageSource)GetValue(UButton.IconPressedProperty); } set { SetValue(UButton.IconPressedProperty, value); } }
        public Color ColorForegroundDefault { get { return (Color)GetValue(UButton.ColorForegroundDefaultProperty); } set { SetValue(UButton.ColorForegroundDefaultProperty, value); } }
        public Color ColorForegroundHover { get { return (Color)GetValue(UButton.ColorForegroundHoverProperty); } set { SetValue(UButton.ColorForegroundHoverProperty, value); } }
        public Color ColorForegroundPressed { get { return (Color)GetValue(UButton.ColorForegroundPressedProperty); } set { SetValue(UButton.ColorForegroundPressedProperty, value); } }
        public Color ColorForegroundDisabled { get { return (Color)GetValue(UButton.ColorForegroundDisabledProperty); } set { SetValue(UButton.ColorForegroundDisabledProperty, value); } }
    }
}
