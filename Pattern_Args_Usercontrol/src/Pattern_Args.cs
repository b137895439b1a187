using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;

namespace Pattern_Args_Usercontrol
{
    /// <summary>
    /// One argument of a pattern (brightness or speed) as a slider of levels 1 to 5. Like a
    /// Slider, setting Value raises ValueChanged too; the sender is this control, so a page can
    /// tell its sliders apart by Name or Uid.
    /// </summary>
    public class Pattern_Args : UserControl
    {
        private readonly Slider slider = new Slider { Minimum = 1, Maximum = 5, SmallChange = 1, LargeChange = 1, TickFrequency = 1, TickPlacement = System.Windows.Controls.Primitives.TickPlacement.BottomRight };
        private string localeName;

        public event RoutedPropertyChangedEventHandler<double> ValueChanged;

        public Pattern_Args()
        {
            slider.ValueChanged += Slider_ValueChanged;
            Content = slider;
        }

        public double Value
        {
            get { return slider.Value; }
            set { slider.Value = value; }
        }

        public string LocaleName
        {
            get { return localeName; }
            set
            {
                localeName = value;
                Language = XmlLanguage.GetLanguage(value);
            }
        }

        private void Slider_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            e.Handled = true;
            ValueChanged?.Invoke(this, new RoutedPropertyChangedEventArgs<double>(e.OldValue, e.NewValue));
        }
    }
}
