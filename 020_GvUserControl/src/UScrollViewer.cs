/*
 * Declares a ScrollViewer subclass that adds image and thickness settings for a custom template to
 * use. The images are named for a background, the two scrollbar tracks, and default, hover and
 * click states of the four arrows and two thumbs. The static constructor registers each dependency
 * property and points the default style key at UScrollViewer, so WPF looks up a theme style keyed
 * by this type. The class has no drawing or event logic, so what each image does is decided
 * entirely by the template that binds to these properties.
 */
namespace GvUserControl
{
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Media;

    /// <summary>
    /// Nothing in this class reads the properties it adds, so setting one has a visible effect only
    /// if the applied template binds to it, for example through TemplateBinding.
    /// </summary>
    public class UScrollViewer : ScrollViewer
    {
        /// <summary>
        /// Identifiers for the background and the two scrollbar track images. Each public static
        /// readonly field is assigned once in the static constructor, and templates, styles and
        /// SetValue calls refer to it.
        /// </summary>
        public static readonly DependencyProperty IconBackgroundDefaultProperty;
        public static readonly DependencyProperty IconScrollBarHorizontalDefaultProperty;
        public static readonly DependencyProperty IconScrollBarVerticalDefaultProperty;

        /// <summary>
        /// The Up, Down, Right and Left groups each hold three images, Default, Hover and Click.
        /// This class does no switching between them; choosing one is left to the template.
        /// </summary>
        public static readonly DependencyProperty IconUpDefaultProperty;
        public static readonly DependencyProperty IconUpHoverProperty;
        public static readonly DependencyProperty IconUpClickProperty;

        public static readonly DependencyProperty IconDownDefaultProperty;
        public static readonly DependencyProperty IconDownHoverProperty;
        public static readonly DependencyProperty IconDownClickProperty;

        public static readonly DependencyProperty IconRightDefaultProperty;
        public static readonly DependencyProperty IconRightHoverProperty;
        public static readonly DependencyProperty IconRightClickProperty;

        public static readonly DependencyProperty IconLeftDefaultProperty;
        public static readonly DependencyProperty IconLeftHoverProperty;
        public static readonly DependencyProperty IconLeftClickProperty;

        /// <summary>
        /// The two thumb groups follow the same Default, Hover and Click pattern, one for vertical
        /// and one for horizontal.
        /// </summary>
        public static readonly DependencyProperty IconVerticalThumbDefaultProperty;
        public static readonly DependencyProperty IconVerticalThumbHoverProperty;
        public static readonly DependencyProperty IconVerticalThumbClickProperty;

        public static readonly DependencyProperty IconHorizontalThumbDefaultProperty;
        public static readonly DependencyProperty IconHorizontalThumbHoverProperty;
        public static readonly DependencyProperty IconHorizontalThumbClickProperty;

        /// <summary>
        /// IconThickness is the only setting that is not an image; it is registered as an int.
        /// </summary>
        public static readonly DependencyProperty IconThicknessProperty;
        /// <summary>
        /// The static constructor runs once, before the type is first used. Each name string must
        /// match its CLR wrapper below so that XAML attribute names resolve to the right dependency
        /// property.
        /// </summary>
        static UScrollViewer()
        {
            // No PropertyMetadata is passed, so the image properties default to null and
            // IconThickness to 0, and none of them has a change callback or coercion.
            IconBackgroundDefaultProperty = DependencyProperty.Register("IconBackgroundDefault", typeof(ImageSource), typeof(UScrollViewer));
            IconScrollBarHorizontalDefaultProperty = DependencyProperty.Register("IconScrollBarHorizontalDefault", typeof(ImageSource), typeof(UScrollViewer));
            IconScrollBarVerticalDefaultProperty = DependencyProperty.Register("IconScrollBarVerticalDefault", typeof(ImageSource), typeof(UScrollViewer));

            IconUpDefaultProperty = DependencyProperty.Register("IconUpDefault", typeof(ImageSource), typeof(UScrollViewer));
            IconUpHoverProperty = DependencyProperty.Register("IconUpHover", typeof(ImageSource), typeof(UScrollViewer));
            IconUpClickProperty = DependencyProperty.Register("IconUpClick", typeof(ImageSource), typeof(UScrollViewer));

            IconDownDefaultProperty = DependencyProperty.Register("IconDownDefault", typeof(ImageSource), typeof(UScrollViewer));
            IconDownHoverProperty = DependencyProperty.Register("IconDownHover", typeof(ImageSource), typeof(UScrollViewer));
            IconDownClickProperty = DependencyProperty.Register("IconDownClick", typeof(ImageSource), typeof(UScrollViewer));

            IconRightDefaultProperty = DependencyProperty.Register("IconRightDefault", typeof(ImageSource), typeof(UScrollViewer));
            IconRightHoverProperty = DependencyProperty.Register("IconRightHover", typeof(ImageSource), typeof(UScrollViewer));
            IconRightClickProperty = DependencyProperty.Register("IconRightClick", typeof(ImageSource), typeof(UScrollViewer));

            IconLeftDefaultProperty = DependencyProperty.Register("IconLeftDefault", typeof(ImageSource), typeof(UScrollViewer));
            IconLeftHoverProperty = DependencyProperty.Register("IconLeftHover", typeof(ImageSource), typeof(UScrollViewer));
            IconLeftClickProperty = DependencyProperty.Register("IconLeftClick", typeof(ImageSource), typeof(UScrollViewer));

            IconVerticalThumbDefaultProperty = DependencyProperty.Register("IconVerticalThumbDefault", typeof(ImageSource), typeof(UScrollViewer));
            IconVerticalThumbHoverProperty = DependencyProperty.Register("IconVerticalThumbHover", typeof(ImageSource), typeof(UScrollViewer));
            IconVerticalThumbClickProperty = DependencyProperty.Register("IconVerticalThumbClick", typeof(ImageSource), typeof(UScrollViewer));

            IconHorizontalThumbDefaultProperty = DependencyProperty.Register("IconHorizontalThumbDefault", typeof(ImageSource), typeof(UScrollViewer));
            IconHorizontalThumbHoverProperty = DependencyProperty.Register("IconHorizontalThumbHover", typeof(ImageSource), typeof(UScrollViewer));
            IconHorizontalThumbClickProperty = DependencyProperty.Register("IconHorizontalThumbClick", typeof(ImageSource), typeof(UScrollViewer));

            // Values passed to SetValue must be of the registered type; WPF rejects, for example,
            // a double for IconThickness with an ArgumentException.
            IconThicknessProperty = DependencyProperty.Register("IconThickness", typeof(int), typeof(UScrollViewer));
            // Overriding DefaultStyleKey makes the control use the style keyed by
            // typeof(UScrollViewer) in place of the stock ScrollViewer style. If the theme
            // resources have no such style, the control gets no template.
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(UScrollViewer), new FrameworkPropertyMetadata(typeof(UScrollViewer)));
        }

        /// <summary>
        /// The override only forwards to the base, so no template parts are looked up or wired
        /// here.
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
        }
        /// <summary>
        /// Each wrapper only calls GetValue or SetValue, because XAML, bindings and styles set the
        /// dependency property directly and bypass the CLR wrapper. Logic added to a wrapper would
        /// not run on those paths.
        /// </summary>
        public ImageSource IconBackgroundDefault { get { return (ImageSource)GetValue(IconBackgroundDefaultProperty); } set { SetValue(IconBackgroundDefaultProperty, value); } }
        public ImageSource IconScrollBarHorizontalDefault { get { return (ImageSource)GetValue(IconScrollBarHorizontalDefaultProperty); } set { SetValue(IconScrollBarHorizontalDefaultProperty, value); } }
        public ImageSource IconScrollBarVerticalDefault { get { return (ImageSource)GetValue(IconScrollBarVerticalDefaultProperty); } set { SetValue(IconScrollBarVerticalDefaultProperty, value); } }

        public ImageSource IconUpDefault { get { return (ImageSource)GetValue(IconUpDefaultProperty); } set { SetValue(IconUpDefaultProperty, value); } }
        public ImageSource IconUpHover { get { return (ImageSource)GetValue(IconUpHoverProperty); } set { SetValue(IconUpHoverProperty, value); } }
        public ImageSource IconUpClick { get { return (ImageSource)GetValue(IconUpClickProperty); } set { SetValue(IconUpClickProperty, value); } }

        public ImageSource IconDownDefault { get { return (ImageSource)GetValue(IconDownDefaultProperty); } set { SetValue(IconDownDefaultProperty, value); } }
        public ImageSource IconDownHover { get { return (ImageSource)GetValue(IconDownHoverProperty); } set { SetValue(IconDownHoverProperty, value); } }
        public ImageSource IconDownClick { get { return (ImageSource)GetValue(IconDownClickProperty); } set { SetValue(IconDownClickProperty, value); } }

        public ImageSource IconRightDefault { get { return (ImageSource)GetValue(IconRightDefaultProperty); } set { SetValue(IconRightDefaultProperty, value); } }
        public ImageSource IconRightHover { get { return (ImageSource)GetValue(IconRightHoverProperty); } set { SetValue(IconRightHoverProperty, value); } }
        public ImageSource IconRightClick { get { return (ImageSource)GetValue(IconRightClickProperty); } set { SetValue(IconRightClickProperty, value); } }

        public ImageSource IconLeftDefault { get { return (ImageSource)GetValue(IconLeftDefaultProperty); } set { SetValue(IconLeftDefaultProperty, value); } }
        public ImageSource IconLeftHover { get { return (ImageSource)GetValue(IconLeftHoverProperty); } set { SetValue(IconLeftHoverProperty, value); } }
        public ImageSource IconLeftClick { get { return (ImageSource)GetValue(IconLeftClickProperty); } set { SetValue(IconLeftClickProperty, value); } }

        public ImageSource IconVerticalThumbDefault { get { return (ImageSource)GetValue(IconVerticalThumbDefaultProperty); } set { SetValue(IconVerticalThumbDefaultProperty, value); } }
        public ImageSource IconVerticalThumbHover { get { return (ImageSource)GetValue(IconVerticalThumbHoverProperty); } set { SetValue(IconVerticalThumbHoverProperty, value); } }
        public ImageSource IconVerticalThumbClick { get { return (ImageSource)GetValue(IconVerticalThumbClickProperty); } set { SetValue(IconVerticalThumbClickProperty, value); } }

        public ImageSource IconHorizontalThumbDefault { get { return (ImageSource)GetValue(IconHorizontalThumbDefaultProperty); } set { SetValue(IconHorizontalThumbDefaultProperty, value); } }
        public ImageSource IconHorizontalThumbHover { get { return (ImageSource)GetValue(IconHorizontalThumbHoverProperty); } set { SetValue(IconHorizontalThumbHoverProperty, value); } }
        public ImageSource IconHorizontalThumbClick { get { return (ImageSource)GetValue(IconHorizontalThumbClickProperty); } set { SetValue(IconHorizontalThumbClickProperty, value); } }

        /// <summary>
        /// The (int) unboxing never sees null, because an unset value reads as the int default 0.
        /// </summary>
        public int IconThickness { get { return (int)GetValue(IconThicknessProperty); } set { SetValue(IconThicknessProperty, value); } }
    }

}
