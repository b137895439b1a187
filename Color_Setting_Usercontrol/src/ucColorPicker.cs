using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;

namespace Color_Setting_Usercontrol
{
    /// <summary>
    /// The colour the user picked, as the word 0x00RRGGBB (the pages' colour word; white is
    /// 0x00FFFFFF, never the -1 that the monitor takes as "keep the mode's colour").
    /// </summary>
    public class ColorEvent : EventArgs
    {
        public uint Color_Value { get; set; }
    }

    public delegate void ColorChangeEventHandler(object sender, ColorEvent e);

    /// <summary>
    /// Conversions between a colour and its word: Color_To_Int gives 0xAARRGGBB; Int_To_Color
    /// shows the low 24 bits as an opaque colour (the pages pass 0x00RRGGBB and 0xFFRRGGBB alike).
    /// </summary>
    public static class Color_Fun
    {
        public static Color Int_To_Color(uint argb)
        {
            return Color.FromRgb((byte)(argb >> 16), (byte)(argb >> 8), (byte)argb);
        }

        public static uint Color_To_Int(Color color)
        {
            return ((uint)color.A << 24) | ((uint)color.R << 16) | ((uint)color.G << 8) | color.B;
        }
    }

    /// <summary>
    /// A colour picker: a preview and one slider per channel. Moving a slider raises
    /// OnColorChange with the colour as 0x00RRGGBB; SetColor only shows a colour.
    /// </summary>
    public class ucColorPicker : UserControl
    {
        private readonly Rectangle preview = new Rectangle { Height = 24, Margin = new Thickness(2) };
        private readonly Slider[] channels = new Slider[3];
        private bool setting;

        public event ColorChangeEventHandler OnColorChange;

        public ucColorPicker()
        {
            var stack = new StackPanel();
            stack.Children.Add(preview);
            for (int i = 0; i < channels.Length; i++)
            {
                channels[i] = new Slider { Minimum = 0, Maximum = 255, SmallChange = 1, LargeChange = 16, IsSnapToTickEnabled = true, TickFrequency = 1 };
                channels[i].ValueChanged += Channel_ValueChanged;
                stack.Children.Add(channels[i]);
            }
            Content = stack;
            SetColor(Colors.White);
        }

        public void SetColor(Color color)
        {
            setting = true;
            channels[0].Value = color.R;
            channels[1].Value = color.G;
            channels[2].Value = color.B;
            setting = false;
            preview.Fill = new SolidColorBrush(color);
        }

        public void SetColor(uint argb)
        {
            SetColor(Color_Fun.Int_To_Color(argb));
        }

        private void Channel_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            if (setting)
            {
                return;
            }
            Color color = Color.FromRgb((byte)channels[0].Value, (byte)channels[1].Value, (byte)channels[2].Value);
            preview.Fill = new SolidColorBrush(color);
            OnColorChange?.Invoke(this, new ColorEvent { Color_Value = Color_Fun.Color_To_Int(color) & 0x00FFFFFF });
        }
    }
}
