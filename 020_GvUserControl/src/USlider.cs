/*
 * Declares a Slider subclass that only adds image and size dependency properties for a custom
 * template. They cover a track image, default, hover and pressed thumb images, increase and
 * decrease images, a slider height, and a thumb width and height. The static constructor registers
 * them without metadata and sets the default style key to USlider, so the look comes from a style
 * keyed by this type. Value, range and dragging behavior stay with Slider.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;

namespace GvUserControl
{
    public class USlider : Slider
    {
        public static readonly DependencyProperty IconDefaultProperty;

        public static readonly DependencyProperty IconThumbDefaultProperty;
        public static readonly DependencyProperty IconThumbHoverProperty;
        public static readonly DependencyProperty IconThumbPressedProperty;

        public static readonly DependencyProperty IconIncreaseProperty;
        /// <summary>
        /// This field is registered under the name "IconDecrease", matching the IconDecrease
        /// wrapper, so XAML and bindings use IconDecrease while code uses
        /// IconDecreaseButtonProperty.
        /// </summary>
        public static readonly DependencyProperty IconDecreaseButtonProperty;

        public static readonly DependencyProperty SliderHeightProperty;

        public static readonly DependencyProperty IconThumbWidthProperty;
        public static readonly DependencyProperty IconThumbHeightProperty;

        static USlider()
        {
            // Registered without metadata, so every image here reads as null until a style or
            // caller sets it.
            IconDefaultProperty = DependencyProperty.Register("IconDefault", typeof(ImageSource), typeof(USlider));

            IconThumbDefaultProperty = DependencyProperty.Register("IconThumbDefault", typeof(ImageSource), typeof(USlider));
            IconThumbHoverProperty = DependencyProperty.Register("IconThumbHover", typeof(ImageSource), typeof(USlider));
            IconThumbPressedProperty = DependencyProperty.Register("IconThumbPressed", typeof(ImageSource), typeof(USlider));

            IconIncreaseProperty = DependencyProperty.Register("IconIncrease", typeof(ImageSource), typeof(USlider));
            IconDecreaseButtonProperty = DependencyProperty.Register("IconDecrease", typeof(ImageSource), typeof(USlider));

            // The three int properties read as 0 when unset, so a template that binds them to
            // Width or Height gets zero size until a value is supplied.
            SliderHeightProperty = DependencyProperty.Register("SliderHeight", typeof(int), typeof(USlider));

            IconThumbWidthProperty = DependencyProperty.Register("IconThumbWidth", typeof(int), typeof(USlider));
            IconThumbHeightProperty = DependencyProperty.Register("IconThumbHeight", typeof(int), typeof(USlider));

            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(USlider), new FrameworkPropertyMetadata(typeof(USlider)));
        }

        /// <summary>
        /// Only calls the base, so no named template parts are looked up.
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
        }

        public ImageSource IconDefault { get { return (ImageSource)GetValue(IconDefaultProperty); } set { SetValue(IconDefaultProperty, value); } }
        public ImageSource IconThumbDefault { get { return (ImageSource)GetValue(IconThumbDefaultProperty); } set { SetValue(IconThumbDefaultProperty, value); } }
        public ImageSource IconThumbHover { get { return (ImageSource)GetValue(IconThumbHoverProperty); } set { SetValue(IconThumbHoverProperty, value); } }
        public ImageSource IconThumbPressed { get { return (ImageSource)GetValue(IconThumbPressedProperty); } set { SetValue(IconThumbPressedProperty, value); } }
        public ImageSource IconIncrease { get { return (ImageSource)GetValue(IconIncreaseProperty); } set { SetValue(IconIncreaseProperty, value); } }
        /// <summary>
        /// This wrapper reads and writes IconDecreaseButtonProperty; it is the wrapper's name, not
        /// the field's, that must match the registered name.
        /// </summary>
        public ImageSource IconDecrease { get { return (ImageSource)GetValue(IconDecreaseButtonProperty); } set { SetValue(IconDecreaseButtonProperty, value); } }
        public int SliderHeight { get { return (int)GetValue(SliderHeightProperty); } set { SetValue(SliderHeightProperty, value); } }
        public int IconThumbWidth { get { return (int)GetValue(IconThumbWidthProperty); } set { SetValue(IconThumbWidthProperty, value); } }
        public int IconThumbHeight { get { return (int)GetValue(IconThumbHeightProperty); } set { SetValue(IconThumbHeightProperty, value); } }
    }


}
