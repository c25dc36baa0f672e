using System;
using System.IO;
using System.Reflection;
using Xunit;

// console output and the current folder are shared by the whole process
[assembly: CollectionBehavior(DisableTestParallelization = true)]

static class Run
{
  // runs a program's Main as a user starts it and returns what it prints
  public static string Program(string assembly, params string[] args)
  {
    TextWriter console = Console.Out;
    StringWriter output = new StringWriter();
    Console.SetOut(output);
    try
    {
      // Invoke wraps any exception thrown by Main in TargetInvocationException.
      Assembly.Load(assembly).EntryPoint.Invoke(null, new object[] { args });
    }
    finally
    {
      // Restored even when Main throws, so later tests print to the real console.
      Console.SetOut(console);
    }
    return output.ToString();
  }

  // runs it from the given current folder
  public static string ProgramIn(string folder, string assembly, params string[] args)
  {
    string current = Directory.GetCurrentDirectory();
    // Relative paths used by Main, such as ./publish, resolve against this folder.
    Directory.SetCurrentDirectory(folder);
    try
    {
      return Program(assembly, args);
    }
    finally
    {
      Directory.SetCurrentDirectory(current);
    }
  }
}
