/*
 * Gives ComboBox a large set of skinning dependency properties, so its default style, keyed by
 * this type, can draw the closed box, the drop-down and its scroll bars from images. Most are
 * ImageSource values grouped by part and by state: default, hover and click. One int gives a
 * scroll thickness, and two Colors style a hovered item's border and foreground. The static
 * constructor registers all 29 once per process and then redirects the style lookup. The CLR
 * properties only forward to GetValue and SetValue.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace GvUserControl
{
    public class UComboBox : ComboBox
    {
        /// <summary>
        /// Images for the closed combo box in its three states. Which one shows is up to the
        /// template's triggers; this class only stores them.
        /// </summary>
        public static readonly DependencyProperty IconComboBoxDefaultProperty;
        public static readonly DependencyProperty IconComboBoxHoverProperty;
        public static readonly DependencyProperty IconComboBoxClickProperty;
        /// <summary>
        /// A single image behind the drop-down, with no hover or click variants.
        /// </summary>
        public static readonly DependencyProperty IconDropDownBackgroundProperty;
        /// <summary>
        /// The only int among these fields; despite the Icon prefix, it holds a number, not an
        /// image, and reads 0 until set.
        /// </summary>
        public static readonly DependencyProperty IconScrollThicknessProperty;
        /// <summary>
        /// Images for the scroll area and for the horizontal and vertical bars, each with only a
        /// default state.
        /// </summary>
        public static readonly DependencyProperty IconScrollBackgroundProperty;
        public static readonly DependencyProperty IconScrollBarHorizontalDefaultProperty;
        public static readonly DependencyProperty IconScrollBarVerticalDefaultProperty;
        /// <summary>
        /// Twelve arrow images: four directions, each with default, click and hover fields, always
        /// in that order.
        /// </summary>
        public static readonly DependencyProperty IconScrollUpDefaultProperty;
        public static readonly DependencyProperty IconScrollUpClickProperty;
        public static readonly DependencyProperty IconScrollUpHoverProperty;
        public static readonly DependencyProperty IconScrollDownDefaultProperty;
        public static readonly DependencyProperty IconScrollDownClickProperty;
        public static readonly DependencyProperty IconScrollDownHoverProperty;
        public static readonly DependencyProperty IconScrollLeftDefaultProperty;
        public static readonly DependencyProperty IconScrollLeftClickProperty;
        public static readonly DependencyProperty IconScrollLeftHoverProperty;
        public static readonly DependencyProperty IconScrollRightDefaultProperty;
        public static readonly DependencyProperty IconScrollRightClickProperty;
        public static readonly DependencyProperty IconScrollRightHoverProperty;
        /// <summary>
        /// Thumb images, three per orientation. Here the order is Default, Hover, Click, unlike the
        /// arrow fields, which matters when matching lines across the lists.
        /// </summary>
        public static readonly DependencyProperty IconScrollHorizontalThumbDefaultProperty;
        public static readonly DependencyProperty IconScrollHorizontalThumbHoverProperty;
        public static readonly DependencyProperty IconScrollHorizontalThumbClickProperty;
        public static readonly DependencyProperty IconScrollVerticalThumbDefaultProperty;
        public static readonly DependencyProperty IconScrollVerticalThumbHoverProperty;
        public static readonly DependencyProperty IconScrollVerticalThumbClickProperty;
        /// <summary>
        /// Item hover settings: one image for the background plus two Colors for the border and
        /// foreground. Both Colors read default(Color), which is fully transparent, when unset.
        /// </summary>
        public static readonly DependencyProperty IconItemHoverBackgroundProperty;
        public static readonly DependencyProperty ColorItemHoverBorderProperty;
        public static readonly DependencyProperty ColorItemHoverForegroundProperty;

        /// <summary>
        /// Runs once before the type is first used. Each Register call needs a name not yet
        /// registered for UComboBox, or it throws. Copying a line without renaming both the string
        /// and the field therefore breaks type initialization with a TypeInitializationException.
        /// </summary>
        static UComboBox()
        {
            // No metadata is passed, so every image defaults to null and nothing in this class
            // reacts to a change; any visible effect comes from what the style binds.
            IconComboBoxDefaultProperty = DependencyProperty.Register("IconComboBoxDefault", typeof(ImageSource), typeof(UComboBox));
            IconComboBoxHoverProperty = DependencyProperty.Register("IconComboBoxHover", typeof(ImageSource), typeof(UComboBox));
            IconComboBoxClickProperty = DependencyProperty.Register("IconComboBoxClick", typeof(ImageSource), typeof(UComboBox));
            IconDropDownBackgroundProperty = DependencyProperty.Register("IconDropDownBackground", typeof(ImageSource), typeof(UComboBox));
            // Registered as int, so XAML must supply a whole number; a value like 8.5 fails to
            // parse when the markup loads.
            IconScrollThicknessProperty = DependencyProperty.Register("IconScrollThickness", typeof(int), typeof(UComboBox));
            IconScrollBackgroundProperty = DependencyProperty.Register("IconScrollBackground", typeof(ImageSource), typeof(UComboBox));
            IconScrollBarHorizontalDefaultProperty = DependencyProperty.Register("IconScrollBarHorizontalDefault", typeof(ImageSource), typeof(UComboBox));
            IconScrollBarVerticalDefaultProperty = DependencyProperty.Register("IconScrollBarVerticalDefault", typeof(ImageSource), typeof(UComboBox));
            IconScrollUpDefaultProperty = DependencyProperty.Register("IconScrollUpDefault", typeof(ImageSource), typeof(UComboBox));
            IconScrollUpClickProperty = DependencyProperty.Register("IconScrollUpClick", typeof(ImageSource), typeof(UComboBox));
            IconScrollUpHoverProperty = DependencyProperty.Register("IconScrollUpHover", typeof(ImageSource), typeof(UComboBox));
            IconScrollDownDefaultProperty = DependencyProperty.Register("IconScrollDownDefault", typeof(ImageSource), typeof(UComboBox));
            IconScrollDownClickProperty = DependencyProperty.Register("IconScrollDownClick", typeof(ImageSource), typeof(UComboBox));
            IconScrollDownHoverProperty = DependencyProperty.Register("IconScrollDownHover", typeof(ImageSource), typeof(UComboBox));
            IconScrollLeftDefaultProperty = DependencyProperty.Register("IconScrollLeftDefault", typeof(ImageSource), typeof(UComboBox));
            IconScrollLeftClickProperty = DependencyProperty.Register("IconScrollLeftClick", typeof(ImageSource), typeof(UComboBox));
            IconScrollLeftHoverProperty = DependencyProperty.Register("IconScrollLeftHover", typeof(ImageSource), typeof(UComboBox));
            IconScrollRightDefaultProperty = DependencyProperty.Register("IconScrollRightDefault", typeof(ImageSource), typeof(UComboBox));
            IconScrollRightClickProperty = DependencyProperty.Register("IconScrollRightClick", typeof(ImageSource), typeof(UComboBox));
            IconScrollRightHoverProperty = DependencyProperty.Register("IconScrollRightHover", typeof(ImageSource), typeof(UComboBox));
            IconScrollHorizontalThumbDefaultProperty = DependencyProperty.Register("IconScrollHorizontalThumbDefault", typeof(ImageSource), typeof(UComboBox));
            IconScrollHorizontalThumbHoverProperty = DependencyProperty.Register("IconScrollHorizontalThumbHover", typeof(ImageSource), typeof(UComboBox));
            IconScrollHorizontalThumbClickProperty = DependencyProperty.Register("IconScrollHorizontalThumbClick", typeof(ImageSource), typeof(UComboBox));
            IconScrollVerticalThumbDefaultProperty = DependencyProperty.Register("IconScrollVerticalThumbDefault", typeof(ImageSource), typeof(UComboBox));
            IconScrollVerticalThumbHoverProperty = DependencyProperty.Register("IconScrollVerticalThumbHover", typeof(ImageSource), typeof(UComboBox));
            IconScrollVerticalThumbClickProperty = DependencyProperty.Register("IconScrollVerticalThumbClick", typeof(ImageSource), typeof(UComboBox));
            IconItemHoverBackgroundProperty = DependencyProperty.Register("IconItemHoverBackground", typeof(ImageSource), typeof(UComboBox));
            // These are Color, not Brush, so a template that needs a brush has to wrap them, for
            // example in a SolidColorBrush.
            ColorItemHoverBorderProperty = DependencyProperty.Register("ColorItemHoverBorder", typeof(Color), typeof(UComboBox));
            ColorItemHoverForegroundProperty = DependencyProperty.Register("ColorItemHoverForeground", typeof(Color), typeof(UComboBox));
            // The style key override does not depend on the registrations above. Without a style
            // keyed by typeof(UComboBox), the control has no template.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(UComboBox), new FrameworkPropertyMetadata(typeof(UComboBox)));
        }

        /// <summary>
        /// Each wrapper is a bare GetValue/SetValue pair. XAML, bindings and TemplateBinding use
        /// the property system directly and skip the wrapper, so logic added here would not run for
        /// them.
        /// </summary>
        public ImageSource IconComboBoxDefault { get { return (ImageSource)GetValue(UComboBox.IconComboBoxDefaultProperty); } set { SetValue(UComboBox.IconComboBoxDefaultProperty, value); } }
        public ImageSource IconComboBoxHover { get { return (ImageSource)GetValue(UComboBox.IconComboBoxHoverProperty); } set { SetValue(UComboBox.IconComboBoxHoverProperty, value); } }
        public ImageSource IconComboBoxClick { get { return (ImageSource)GetValue(UComboBox.IconComboBoxClickProperty); } set { SetValue(UComboBox.IconComboBoxClickProperty, value); } }
        public ImageSource IconDropDownBackground { get { return (ImageSource)GetValue(UComboBox.IconDropDownBackgroundProperty); } set { SetValue(UComboBox.IconDropDownBackgroundProperty, value); } }
        /// <summary>
        /// The int cast holds because Register fixed the type; setting a double through SetValue
        /// throws instead of converting.
        /// </summary>
        public int IconScrollThickness { get { return (int)GetValue(UComboBox.IconScrollThicknessProperty); } set { SetValue(UComboBox.IconScrollThicknessProperty, value); } }
        public ImageSource IconScrollBackground { get { return (ImageSource)GetValue(UComboBox.IconScrollBackgroundProperty); } set { SetValue(UComboBox.IconScrollBackgroundProperty, value); } }
        /// <summary>
        /// Bar images exist only in a Default state, so these have no hover or click counterparts.
        /// </summary>
        public ImageSource IconScrollBarHorizontalDefault { get { return (ImageSource)GetValue(UComboBox.IconScrollBarHorizontalDefaultProperty); } set { SetValue(UComboBox.IconScrollBarHorizontalDefaultProperty, value); } }
        public ImageSource IconScrollBarVerticalDefault { get { return (ImageSource)GetValue(UComboBox.IconScrollBarVerticalDefaultProperty); } set { SetValue(UComboBox.IconScrollBarVerticalDefaultProperty, value); } }
        /// <summary>
        /// The arrow wrappers follow the field order Default, Click, Hover for each direction.
        /// </summary>
        public ImageSource IconScrollUpDefault { get { return (ImageSource)GetValue(UComboBox.IconScrollUpDefaultProperty); } set { SetValue(UComboBox.IconScrollUpDefaultProperty, value); } }
        public ImageSource IconScrollUpClick { get { return (ImageSource)GetValue(UComboBox.IconScrollUpClickProperty); } set { SetValue(UComboBox.IconScrollUpClickProperty, value); } }
        public ImageSource IconScrollUpHover { get { return (ImageSource)GetValue(UComboBox.IconScrollUpHoverProperty); } set { SetValue(UComboBox.IconScrollUpHoverProperty, value); } }
        public ImageSource IconScrollDownDefault { get { return (ImageSource)GetValue(UComboBox.IconScrollDownDefaultProperty); } set { SetValue(UComboBox.IconScrollDownDefaultProperty, value); } }
        public ImageSource IconScrollDownClick { get { return (ImageSource)GetValue(UComboBox.IconScrollDownClickProperty); } set { SetValue(UComboBox.IconScrollDownClickProperty, value); } }
        public ImageSource IconScrollDownHover { get { return (ImageSource)GetValue(UComboBox.IconScrollDownHoverProperty); } set { SetValue(UComboBox.IconScrollDownHoverProperty, value); } }
        public ImageSource IconScrollLeftDefault { get { return (ImageSource)GetValue(UComboBox.IconScrollLeftDefaultProperty); } set { SetValue(UComboBox.IconScrollLeftDefaultProperty, value); } }
        public ImageSource IconScrollLeftClick { get { return (ImageSource)GetValue(UComboBox.IconScrollLeftClickProperty); } set { SetValue(UComboBox.IconScrollLeftClickProperty, value); } }
        public ImageSource IconScrollLeftHover { get { return (ImageSource)GetValue(UComboBox.IconScrollLeftHoverProperty); } set { SetValue(UComboBox.IconScrollLeftHoverProperty, value); } }
        public ImageSource IconScrollRightDefault { get { return (ImageSource)GetValue(UComboBox.IconScrollRightDefaultProperty); } set { SetValue(UComboBox.IconScrollRightDefaultProperty, value); } }
        public ImageSource IconScrollRightClick { get { return (ImageSource)GetValue(UComboBox.IconScrollRightClickProperty); } set { SetValue(UComboBox.IconScrollRightClickProperty, value); } }
        public ImageSource IconScrollRightHover { get { return (ImageSource)GetValue(UComboBox.IconScrollRightHoverProperty); } set { SetValue(UComboBox.IconScrollRightHoverProperty, value); } }
        /// <summary>
        /// The thumb wrappers follow Default, Hover, Click, matching their fields.
        /// </summary>
        public ImageSource IconScrollHorizontalThumbDefault { get { return (ImageSource)GetValue(UComboBox.IconScrollHorizontalThumbDefaultProperty); } set { SetValue(UComboBox.IconScrollHorizontalThumbDefaultProperty, value); } }
        public ImageSource IconScrollHorizontalThumbHover { get { return (ImageSource)GetValue(UComboBox.IconScrollHorizontalThumbHoverProperty); } set { SetValue(UComboBox.IconScrollHorizontalThumbHoverProperty, value); } }
        public ImageSource IconScrollHorizontalThumbClick { get { return (ImageSource)GetValue(UComboBox.IconScrollHorizontalThumbClickProperty); } set { SetValue(UComboBox.IconScrollHorizontalThumbClickProperty, value); } }
        public ImageSource IconScrollVerticalThumbDefault { get { return (ImageSource)GetValue(UComboBox.IconScrollVerticalThumbDefaultProperty); } set { SetValue(UComboBox.IconScrollVerticalThumbDefaultProperty, value); } }
        public ImageSource IconScrollVerticalThumbHover { get { return (ImageSource)GetValue(UComboBox.IconScrollVerticalThumbHoverProperty); } set { SetValue(UComboBox.IconScrollVerticalThumbHoverProperty, value); } }
        public ImageSource IconScrollVerticalThumbClick { get { return (ImageSource)GetValue(UComboBox.IconScrollVerticalThumbClickProperty); } set { SetValue(UComboBox.IconScrollVerticalThumbClickProperty, value); } }
        /// <summary>
        /// Unset, this returns null; the template decides what a null image means for the hovered
        /// item.
        /// </summary>
        public ImageSource IconItemHoverBackground { get { return (ImageSource)GetValue(UComboBox.IconItemHoverBackgroundProperty); } set { SetValue(UComboBox.IconItemHoverBackgroundProperty, value); } }
        /// <summary>
        /// Unset colors come back as default(Color), with alpha 0, so they are fully transparent,
        /// not opaque black.
        /// </summary>
        public Color ColorItemHoverBorder { get { return (Color)GetValue(UComboBox.ColorItemHoverBorderProperty); } set { SetValue(UComboBox.ColorItemHoverBorderProperty, value); } }
        public Color ColorItemHoverForeground { get { return (Color)GetValue(UComboBox.ColorItemHoverForegroundProperty); } set { SetValue(UComboBox.ColorItemHoverForegroundProperty, value); } }
    }
}
