/*
 * Tests Project2 end to end. It runs from a bin/Debug-style folder below a copy of Template.htm,
 * and the tests expect it to publish each source as an HTML page and write a linking index. Given
 * no path, it should only prompt.
 */
using System;
using System.IO;
using System.Linq;
using Xunit;

public class PublishTests
{
  // a folder two levels below a copy of the shipped template, as bin/Debug is
  private static string RunFolder()
  {
    string root = Directory.CreateTempSubdirectory().FullName;
    File.Copy(Path.Combine(AppContext.BaseDirectory, "Template.htm"), Path.Combine(root, "Template.htm"));
    return Directory.CreateDirectory(Path.Combine(root, "bin", "Debug")).FullName;
  }

  [Fact]
  public void PublishesEachSourceAndLinksThem()
  {
    string run = RunFolder();
    string src = Directory.CreateTempSubdirectory().FullName;
    Directory.CreateDirectory(Path.Combine(src, "sub", "deep"));
    File.WriteAllText(Path.Combine(src, "A.cs"), "class A { }\n");
    // B.cs sits two folders deep and holds <, > and &, so the test covers both the recursive
    // search and the escaping.
    File.WriteAllText(Path.Combine(src, "sub", "deep", "B.cs"), "List<string> l = x && y;\n");
    // Only the A and B pages are expected, so AssemblyInfo.cs must be left out.
    File.WriteAllText(Path.Combine(src, "sub", "AssemblyInfo.cs"), "[assembly: X]\n");

    Run.ProgramIn(run, "Project2", src);

    string pub = Path.Combine(run, "publish");
    // Ordinal ordering makes the expected sequence exact whatever the culture.
    Assert.Equal(new[] { "A.cs.htm", "B.cs.htm", "index.htm" },
      Directory.GetFiles(pub).Select(Path.GetFileName).OrderBy(f => f, StringComparer.Ordinal));
    // The escaped source must follow the template's marker line inside the pre block.
    Assert.Contains("<pre>\n<!-- Start Insert Here -->\nList&lt;string&gt; l = x &amp;&amp; y;\n</pre>",
      File.ReadAllText(Path.Combine(pub, "B.cs.htm")));
    string index = File.ReadAllText(Path.Combine(pub, "index.htm"));
    Assert.Contains("<a href=\"A.cs.htm\">", index);
    Assert.Contains("<a href=\"B.cs.htm\">", index);
  }

  [Fact]
  public void PromptsForPathWithoutArgument()
  {
    string run = RunFolder();
    Assert.Contains("please enter path", Run.ProgramIn(run, "Project2"));
    // The absence of the folder shows that the prompt path returns before anything is written.
    Assert.False(Directory.Exists(Path.Combine(run, "publish")));
  }
}
