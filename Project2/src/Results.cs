/*
 * Writes index.htm in the publish folder, creating the folder if needed, with one link per .htm
 * page there in sorted order.
 */
using System.IO;
using System.Net;

namespace Results
{
  class Results
  {
    private string pubDir = "./publish";

    //----< write index.htm linking each page in the publish folder >--

    public void makeLinks()
    {
      Directory.CreateDirectory(pubDir);
      StreamWriter sw = new StreamWriter(Path.Combine(pubDir, "index.htm"));
      sw.WriteLine("<html>\n<head><title>Published Files</title></head>\n<body>");
      // The index file already exists once its writer is open, so it appears in this listing and
      // is skipped below.
      string[] pages = Directory.GetFiles(pubDir, "*.htm");
      System.Array.Sort(pages);
      foreach (string page in pages)
      {
        string name = Path.GetFileName(page);
        if (name == "index.htm")
          continue;
        // Encoding keeps a name containing & or < from breaking the markup, and the encoded text
        // serves as both link target and label.
        string enc = WebUtility.HtmlEncode(name);
        sw.WriteLine("<a href=\"{0}\">{0}</a><br/>", enc);
      }
      sw.WriteLine("</body>\n</html>");
      sw.Close();
    }
  }
}
