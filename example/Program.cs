using System;
using System.Globalization;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Plays the game at the console: loads the menu, then reads one command a line and runs a frame
/// after each. TYPE METHOD [ARGUMENT] taps or touches the first active TYPE, key NAME presses a
/// key, wait SECONDS lets time pass, and show prints what is on screen and saved.
/// </summary>
public static class Program
{
    public static void Main()
    {
        Scenes.Start();
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            string[] words = line.Trim().Split(new[] { ' ' }, 3, StringSplitOptions.RemoveEmptyEntries);
            KeyCode key;
            if (words.Length == 0)
                continue;
            if (words[0] == "show")
                Show();
            else if (words[0] == "wait" && words.Length > 1)
                Scenes.Wait(float.Parse(words[1], CultureInfo.InvariantCulture));
            else if (words[0] == "key" && words.Length > 1 && Enum.TryParse(words[1], true, out key))
                Engine.Press(key);
            else
                Call(words);
            Engine.Frame(0.02f);
        }
    }

    /// <summary>
    /// As a button's OnClick, a contact or another script's call: a Collider argument is the
    /// player's.
    /// </summary>
    static void Call(string[] words)
    {
        Type type = typeof(Menus_Script_Handler).Assembly.GetType(words[0]);
        MethodInfo method = type == null || words.Length < 2 ? null : type.GetMethod(words[1], BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
        Component target = method == null ? null : Scenes.Find(type);
        if (target == null)
        {
            Console.WriteLine("Nothing to do for: " + string.Join(" ", words));
            return;
        }
        ParameterInfo[] parameters = method.GetParameters();
        object[] arguments = new object[parameters.Length];
        if (parameters.Length > 0)
        {
            Type parameter = parameters[0].ParameterType;
            arguments[0] = parameter == typeof(Collider) ? Scenes.Find(parameter) : Convert.ChangeType(words[2], parameter, CultureInfo.InvariantCulture);
        }
        method.Invoke(target, arguments);
    }

    static void Show()
    {
        Console.WriteLine("Scene " + SceneManager.GetActiveScene().name + ", time scale " + Time.timeScale);
        foreach (GameObject go in Engine.objects)
        {
            if (!go.activeInHierarchy)
                continue;
            Text text = go.GetComponent<Text>();
            Image image = go.GetComponent<Image>();
            Console.WriteLine("  " + go.name + (text != null ? ": " + text.text : "") + (image != null && image.sprite != null ? " [" + image.sprite.name + "]" : ""));
        }
        foreach (var pref in PlayerPrefs.saved)
            Console.WriteLine("  saved " + pref.Key + " = " + pref.Value);
    }
}
