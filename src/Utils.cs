using System;
using System.Reflection;
using System.Text.RegularExpressions;

public static class Utils
{
    /// <summary>
    /// Sets the model's public field of that name, the value converted to the field's type. A float
    /// for an int field is rounded, so 3.0000001 and 2.9999998 both store 3.
    /// </summary>
    public static void SetModelValue(string name, object value, object model)
    {
        FieldInfo field = model.GetType().GetField(name);
        field.SetValue(model, Convert.ChangeType(value, field.FieldType));
    }

    public static object GetModelValue(string name, object model)
    {
        return model.GetType().GetField(name).GetValue(model);
    }

    /// <summary>
    /// The digits of the text as one number: "1,000 Coins" gives 1000.
    /// </summary>
    public static int GetNumbricInString(string text)
    {
        return int.Parse(Regex.Replace(text, "[^0-9]", ""));
    }

    /// <summary>
    /// Drops the app name that the store appends in parentheses: "1,000 Coins (Game)" gives
    /// "1,000 Coins".
    /// </summary>
    public static string GetTitleInProductTitle(string title)
    {
        return Regex.Replace(title, @" \([^()]*\)$", "");
    }
}
