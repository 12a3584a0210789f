// Stand-in for SciChart WPF 3.x (Abt.Controls.SciChart): the register of named chart themes.
namespace Abt.Controls.SciChart
{
    using System.Collections.Generic;
    using System.Windows;

    public static class ThemeManager
    {
        private static readonly Dictionary<string, ResourceDictionary> Themes = new Dictionary<string, ResourceDictionary>();

        public static void AddTheme(string themeName, ResourceDictionary theme)
        {
            lock (ThemeManager.Themes)
            {
                ThemeManager.Themes[themeName] = theme;
            }
        }
    }
}
