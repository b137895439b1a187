/*
 * Declares a TextBox subclass that adds default, hover and click images for a template to show.
 * They are registered without metadata, so each is null until set. The default style key points at
 * UTextBox, so a style keyed by this type supplies the template.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace GvUserControl
{
    public class UTextBox : TextBox
    {
        /// <summary>
        /// DependencyProperty: textbox button icon
        /// </summary>
        public static readonly DependencyProperty IconDefaultProperty;

        /// <summary>
        /// Like IconDefault, these two are plain storage with no change callback, and any switching
        /// between them happens in the template.
        /// </summary>
        public static readonly DependencyProperty IconHoverProperty;

        public static readonly DependencyProperty IconClickProperty;
        static UTextBox()
        {
            IconDefaultProperty = DependencyProperty.Register("IconDefault", typeof(ImageSource), typeof(UTextBox));
            IconHoverProperty = DependencyProperty.Register("IconHover", typeof(ImageSource), typeof(UTextBox));
            IconClickProperty = DependencyProperty.Register("IconClick", typeof(ImageSource), typeof(UTextBox));
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(UTextBox), new FrameworkPropertyMetadata(typeof(UTextBox)));
        }
        public ImageSource IconDefault { get { return (ImageSource)GetValue(IconDefaultProperty); } set { SetValue(IconDefaultProperty, value); } }

        public ImageSource IconHover { get { return (ImageSource)GetValue(IconHoverProperty); } set { SetValue(IconHoverProperty, value); } }

        public ImageSource IconClick { get { return (ImageSource)GetValue(IconClickProperty); } set { SetValue(IconClickProperty, value); } }

    }
}
