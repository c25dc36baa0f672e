using System.IO;
using System.Collections.Generic;

namespace Navigate
{
  class Navigate
  {
    private List<string> sources = new List<string>();

    //----< collect files matching pattern in the tree rooted at path >-

    public void go(string path, string pattern)
    {
      // Appends to any earlier results rather than replacing them. A missing path throws
      // DirectoryNotFoundException.
      foreach (string file in Directory.GetFiles(path, pattern, SearchOption.AllDirectories))
        sources.Add(Path.GetFullPath(file));
    }

    //----< full paths of the files found >----------------------------

    public List<string> getSources()
    {
      return sources;
    }
  }
}
