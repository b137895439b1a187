using System;
using System.Reflection;
using System.Windows;

namespace BelteFen
{
    /// <summary>
    /// The page's strings by key from Lang/StringResource.xaml (the en-US dictionary that the page
    /// merges); a key it does not hold comes back as it is.
    /// </summary>
    public class Lang
    {
        private ResourceDictionary strings;

        public string Get_Lang(string key)
        {
            if (strings == null)
            {
                strings = (ResourceDictionary)Application.LoadComponent(new Uri($"/{Assembly.GetExecutingAssembly().GetName().Name};component/Lang/StringResource.xaml", UriKind.Relative));
            }
            return strings.Contains(key) ? (string)strings[key] : key;
        }
    }
}
