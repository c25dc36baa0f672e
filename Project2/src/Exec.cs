using System;
using System.IO;
using System.Collections.Generic;

using Results;
using Navigate;

namespace Project2
{
  class Exec
  {
    //----< filter out files that are not published >------------------

    private bool filter(string file)
    {
      // Compared with the bare file name, exactly and case-sensitively, so AssemblyInfo.cs is
      // skipped in any folder.
      string[] patterns = { "AssemblyInfo.cs" };
      foreach (string pat in patterns)
        if (file == pat) return true;
      return false;
    }

    //----< main >------------------------------------------------------

    static void Main(string[] args)
    {
      Console.Write("\n  Demonstrate Project Integration ");
      Console.Write("\n =================================");

      string path;
      if (args.Length > 0)
        path = args[0];
      else
      {
        Console.Write("\n\n  please enter path of directory tree to search\n\n");
        return;
      }
       Navigate.Navigate nav = new Navigate.Navigate();
      nav.go(path,"*.cs");
      List<string> sources = nav.getSources();
      Publish pub = new Publish();
      // Both paths resolve against the current folder. Results.makeLinks also reads ./publish, so
      // the two must stay equal.
      pub.setPubDir("./publish");
      pub.setTemplate("../../Template.htm");
      Exec ex = new Exec();
      // Pages are named by file name alone, so same-named sources in different folders write one
      // page, and the later one wins.
      foreach (string source in sources)
      {
        string file = Path.GetFileName(source);
        if (ex.filter(file))
          continue;
        Console.Write("\n  Processing {0}", file);
        pub.makePage(source);
      }
      Results.Results links = new Results.Results();
      links.makeLinks();
      Console.Write("\n\n");
    }
  }
}
