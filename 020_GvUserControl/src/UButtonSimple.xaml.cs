/*
 * Adds six Color dependency properties to Button, a background and a foreground for each of the
 * default, hover and pressed states, for a theme style keyed by this type to read. Unlike UButton,
 * it has no disabled color and no icons. Each unset color reads default(Color), which is fully
 * transparent, so a template that builds brushes only from these values shows nothing until they
 * are set.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace GvUserControl
{
    public class UButtonSimple : Button
    {
        public static readonly DependencyProperty ColorBackgroundDefaultProperty;
        public static readonly DependencyProperty ColorBackgroundHoverProperty;
        public static readonly DependencyProperty ColorBackgroundPressedProperty;
        /// <summary>
        /// These foreground fields share names with UButton's, but each is registered against
        /// UButtonSimple, so the two types' properties are separate and do not collide.
        /// </summary>
        public static readonly DependencyProperty ColorForegroundDefaultProperty;
        public static readonly DependencyProperty ColorForegroundHoverProperty;
        public static readonly DependencyProperty ColorForegroundPressedProperty;

        /// <summary>
        /// Runs once per process before first use. The fields are readonly, so this is the only
        /// place they can be assigned. Each registered name must match its CLR property so that
        /// XAML resolves it.
        /// </summary>
        static UButtonSimple()
        {
            UButtonSimple.ColorBackgroundDefaultProperty = DependencyProperty.Register("ColorBackgroundDefault", typeof(Color), typeof(UButtonSimple));
            UButtonSimple.ColorBackgroundHoverProperty = DependencyProperty.Register("ColorBackgroundHover", typeof(Color), typeof(UButtonSimple));
            UButtonSimple.ColorBackgroundPressedProperty = DependencyProperty.Register("ColorBackgroundPressed", typeof(Color), typeof(UButtonSimple));
            UButtonSimple.ColorForegroundDefaultProperty = DependencyProperty.Register("ColorForegroundDefault", typeof(Color), typeof(UButtonSimple));
            UButtonSimple.ColorForegroundHoverProperty = DependencyProperty.Register("ColorForegroundHover", typeof(Color), typeof(UButtonSimple));
            UButtonSimple.ColorForegroundPressedProperty = DependencyProperty.Register("ColorForegroundPressed", typeof(Color), typeof(UButtonSimple));
            // Redirects the default style lookup from Button to a style keyed by
            // typeof(UButtonSimple).
            DefaultStyleKeyProperty.OverrideMetadata(typeof(UButtonSimple), new FrameworkPropertyMetadata(typeof(UButtonSimple)));
        }

        /// <summary>
        /// The wrappers only forward. SetValue rejects a value of the wrong type, such as a Brush
        /// instead of a Color, with an exception rather than storing it.
        /// </summary>
        public Color ColorBackgroundDefault { get { return (Color)GetValue(UButtonSimple.ColorBackgroundDefaultProperty); } set { SetValue(UButtonSimple.ColorBackgroundDefaultProperty, value); } }
        public Color ColorBackgroundHover { get { return (Color)GetValue(UButtonSimple.ColorBackgroundHoverProperty); } set { SetValue(UButtonSimple.ColorBackgroundHoverProperty, value); } }
        public Color ColorBackgroundPressed { get { return (Color)GetValue(UButtonSimple.ColorBackgroundPressedProperty); } set { SetValue(UButtonSimple.ColorBackgroundPressedProperty, value); } }
        public Color ColorForegroundDefault { get { return (Color)GetValue(UButtonSimple.ColorForegroundDefaultProperty); } set { SetValue(UButtonSimple.ColorForegroundDefaultProperty, value); } }
        public Color ColorForegroundHover { get { return (Color)GetValue(UButtonSimple.ColorForegroundHoverProperty); } set { SetValue(UButtonSimple.ColorForegroundHoverProperty, value); } }
        public Color ColorForegroundPressed { get { return (Color)GetValue(UButtonSimple.ColorForegroundPressedProperty); } set { SetValue(UButtonSimple.ColorForegroundPressedProperty, value); } }
    }
}
