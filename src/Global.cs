/*
 * Keeps the colour theme in PlayerPrefs and broadcasts it: setting Theme saves it at once and
 * calls every registered listener with the value read back from storage.
 */
using System;
using UnityEngine;

public enum Theme
{
    White,
    Gray,
    Black,
}

public static class Global
{
    public const string ThemeKey = "Global.ThemeKey";

    private static Theme theme;
    public static Theme Theme
    {
        get
        {
            return (Theme)PlayerPrefs.GetInt(ThemeKey, (int)Theme.White);
        }
        set
        {
            theme = value;

            PlayerPrefs.SetInt(ThemeKey, (int)theme);
            PlayerPrefs.Save();

            UpdateTheme();
        }
    }

    private static Action<Theme> registerTheme;
    public static void RegisterTheme(Action<Theme> registerTheme)
    {
        // Removing before adding means a delegate registered a second time is still subscribed
        // only once.
        Global.registerTheme -= registerTheme;
        Global.registerTheme += registerTheme;
    }

    public static void UpdateTheme()
    {
        if (registerTheme == null) return;

        registerTheme(Theme);
    }
}
