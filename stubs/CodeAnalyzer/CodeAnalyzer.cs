// Stand-in for CodeAnalyzer.exe, the outside static code analyzer that
// VisualCodeAnalyzer starts. It analyzes nothing: it lists what it was asked
// for, the path, each file under it that matches a pattern or file name, and
// the switches, from the command line that WPFCppCliDemo.setCmdLineArgs builds.
using System;
using System.IO;
using System.Collections.Generic;

namespace CodeAnalyzer
{
  class CodeAnalyzer
  {
    static void Main(string[] args)
    {
      Console.Write("\n  CodeAnalyzer stand-in");
      Console.Write("\n =======================");
      if (args.Length == 0)
      {
        Console.Write("\n\n  please enter path, patterns and switches\n\n");
        return;
      }
      List<string> patterns = new List<string>();
      List<string> switches = new List<string>();
      for (int i = 1; i < args.Length; ++i)
      {
        if (args[i].StartsWith("/"))
          switches.Add(args[i]);
        else
          patterns.Add(args[i]);
      }
      Console.Write("\n  path: {0}", args[0]);
      SortedSet<string> files = new SortedSet<string>(StringComparer.Ordinal);
      foreach (string pattern in patterns)
        files.UnionWith(Directory.GetFiles(args[0], pattern, SearchOption.AllDirectories));
      foreach (string file in files)
        Console.Write("\n  file: {0}", file);
      Console.Write("\n  switches: {0}\n\n", string.Join(" ", switches.ToArray()));
    }
  }
}
