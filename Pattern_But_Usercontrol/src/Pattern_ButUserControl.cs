using System;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Markup;

namespace Pattern_But_Usercontrol
{
    /// <summary>
    /// One pattern button: the number the page stores for the pattern and the button's text.
    /// </summary>
    public class Pattern_Info
    {
        public int PatternType { get; set; }

        public string PatternName { get; set; }
    }

    /// <summary>
    /// The pattern the user picked.
    /// </summary>
    public class PatternEvent : EventArgs
    {
        public int Pattern_Type { get; set; }
    }

    public delegate void PatternChangeEventHandler(object sender, PatternEvent e);

    /// <summary>
    /// A row of pattern buttons, one per entry of Pattern_List_Property. A click selects the
    /// button and raises OnRGBPatternChange; Set_But_Selected only marks a button.
    /// </summary>
    public class Pattern_ButUserControl : UserControl
    {
        private readonly WrapPanel panel = new WrapPanel();
        private ObservableCollection<Pattern_Info> patterns;

        public event PatternChangeEventHandler OnRGBPatternChange;

        public Pattern_ButUserControl()
        {
            Content = panel;
        }

        public ObservableCollection<Pattern_Info> Pattern_List_Property
        {
            get { return patterns; }
            set
            {
                patterns = value;
                CreateButtons();
            }
        }

        public void Set_But_Selected(int patternType)
        {
            foreach (ToggleButton button in panel.Children)
            {
                button.IsChecked = ((Pattern_Info)button.Tag).PatternType == patternType;
            }
        }

        public void Set_Lang(string cultureName)
        {
            Language = XmlLanguage.GetLanguage(cultureName);
        }

        private void CreateButtons()
        {
            panel.Children.Clear();
            if (patterns == null)
            {
                return;
            }
            foreach (Pattern_Info info in patterns)
            {
                var button = new ToggleButton { Content = info.PatternName, Tag = info, Margin = new Thickness(2) };
                button.Click += Button_Click;
                panel.Children.Add(button);
            }
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            int patternType = ((Pattern_Info)((ToggleButton)sender).Tag).PatternType;
            Set_But_Selected(patternType);
            OnRGBPatternChange?.Invoke(this, new PatternEvent { Pattern_Type = patternType });
        }
    }
}
