/*
 * Runs Splitter with a template, an inserted file and a result path. Splitter should copy the
 * template into the result and put the inserted file's lines right after the marker line. The
 * tests also check the console echo, that the inserted file is released when no marker is found,
 * and the messages for an unreadable template or too few arguments.
 */
using System.IO;
using Xunit;

public class SplitterTests
{
  [Fact]
  public void InsertsFileAfterMarkerLine()
  {
    string dir = Directory.CreateTempSubdirectory().FullName;
    string template = Path.Combine(dir, "template.txt");
    string inserted = Path.Combine(dir, "inserted.txt");
    string result = Path.Combine(dir, "result.txt");
    File.WriteAllLines(template, new[] { "top", "<!-- Start Insert Here -->", "bottom" });
    File.WriteAllLines(inserted, new[] { "one", "two" });

    string output = Run.Program("Splitter", template, inserted, result);

    string expected = "top\n<!-- Start Insert Here -->\none\ntwo\nbottom\n";
    // StartsWith allows for whatever follows the template's last line, and the same text must also
    // be printed to the console.
    Assert.StartsWith(expected, File.ReadAllText(result));
    Assert.Contains(expected, output);
  }

  [Fact]
  public void ReleasesInsertedFileWhenTemplateHasNoMarker()
  {
    string dir = Directory.CreateTempSubdirectory().FullName;
    string template = Path.Combine(dir, "template.txt");
    string inserted = Path.Combine(dir, "inserted.txt");
    File.WriteAllLines(template, new[] { "top", "bottom" });
    File.WriteAllLines(inserted, new[] { "one" });

    Run.Program("Splitter", template, inserted, Path.Combine(dir, "result.txt"));

    // Opening with FileShare.None throws while any handle to the file is still open, so reaching
    // the end proves it was closed.
    using (new FileStream(inserted, FileMode.Open, FileAccess.ReadWrite, FileShare.None)) { }
  }

  [Fact]
  public void ReportsUnreadableTemplateAndMissingArguments()
  {
    string dir = Directory.CreateTempSubdirectory().FullName;
    string inserted = Path.Combine(dir, "inserted.txt");
    string result = Path.Combine(dir, "result.txt");
    File.WriteAllText(inserted, "one\n");

    string output = Run.Program("Splitter", Path.Combine(dir, "missing.txt"), inserted, result);
    Assert.Contains("could not read or write the requested files", output);
    // A failed read must leave no result file behind.
    Assert.False(File.Exists(result));

    // Passing two arguments instead of three must bring up the usage message.
    output = Run.Program("Splitter", "template", "inserted");
    Assert.Contains("Please enter name of template, inserted, and to file names", output);
  }
}
