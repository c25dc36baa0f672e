/*
 * Holds a set of flags and two strings as plain public fields, with extension methods that turn a
 * bool into lowercase text and parse it back.
 */
using System.Windows.Forms;

internal class Settings
{
  public string path;
  public bool h;
  public bool cpp;
  public bool cs;
  public bool upatt;
  public string upattStrs;
  public bool cl;
  public bool violations;
  public bool metrics;
  public bool ast;
  public bool slocs;
  public bool sproc;
  public bool logfile;
  public bool rslt;
  public bool demo;
  public bool dbug;
}

// conversions for the lines of UserSettings.txt
internal static class SettingsConversions
{
  public static string boolToString(this bool b)
  {
    // Lowercase text, unlike bool.ToString's "True", still round-trips through stringToBool.
    return b ? "true" : "false";
  }

  public static bool stringToBool(this string s)
  {
    // Case-insensitive and ignores surrounding whitespace, but throws FormatException on any other
    // text such as "yes" or "1".
    return bool.Parse(s);
  }
}
