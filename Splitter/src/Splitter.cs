/*
 * Builds an output file by copying a template and splicing a second file's lines in after a marker
 * line, then prints the result to the console. Inserter.TextInsertion does the splicing. Main runs
 * it on three command-line paths, and Publish uses it to wrap an HTML-encoded source file in a
 * template as an .htm page. setTemplate and setPubDir must be called before makePage.
 */
using System;
namespace Project2 {
    internal class SpanInserter {
        public SpanInserter() { }
    }

    internal class TemplateHandler {
        void createNonClickable(string file) {
        }
    }

    public class Inserter {
        /// <summary>
        /// Template, Inserted and Result are file paths; once written, the result file is reopened
        /// and printed whole.
        /// </summary>
        public void TextInsertion(string Template, string Inserted, string Result) {
            System.IO.StreamReader SR = null;
            System.IO.StreamReader Ins = null;
            System.IO.StreamWriter SW = null;
            try {
                SR = new System.IO.StreamReader(Template);
                Ins = new System.IO.StreamReader(Inserted);
                SW = new System.IO.StreamWriter(Result);
            } catch {
                Console.Write("\n\n  could not read or write the requested files\n\n");
                return;
            }

            for (; ; ) {
                string line = SR.ReadLine();
                SW.WriteLine(line);
                if (line == null)
                    break;
                // The inserted file is read to its end here, so only the first marker line gets
                // its contents; later markers are copied with nothing after them.
                if (line.IndexOf("Start Insert Here") != -1) {
                    for (; ; ) {
                        string Iline = Ins.ReadLine();
                        if (Iline == null)
                            break;
                        SW.WriteLine(Iline);
                    }
                }
            }
            Ins.Close();
            SR.Close();
            SW.Close();
            System.IO.StreamReader ResultReader = new System.IO.StreamReader(Result);
            string output = ResultReader.ReadToEnd();
            Console.Write("\n{0}\n\n", output);
            ResultReader.Close();
        }

        static void Main(string[] args) {
            Console.Write("\n  Demonstrating Text Insertion");
            Console.Write("\n ==============================\n");

            // With fewer than three arguments, Main only prints usage.
            if (args.GetLength(0) < 3) {
                Console.Write(
                  "\n  Please enter name of template, inserted, and to file names\n\n"
                );
            } else {
                Inserter ins = new Inserter();
                ins.TextInsertion(args[0], args[1], args[2]);
            }
        }
    }

    public class Publish {
        private String template;
        private String PubDir;

        public void setTemplate(String templfile) {
            template = templfile;
        }

        public void setPubDir(String path) {
            PubDir = path;
        }


        public void makePage(string file) {
            System.IO.Directory.CreateDirectory(PubDir);
            // For example, file "src/a.cs" becomes "a.cs.htm" inside PubDir.
            string page = System.IO.Path.Combine(PubDir, System.IO.Path.GetFileName(file) + ".htm");
            string encoded = System.IO.Path.GetTempFileName();
            // The encoded text goes through a temporary file because TextInsertion reads inserted
            // text from a path; that file is deleted after insertion.
            System.IO.File.WriteAllText(encoded, System.Net.WebUtility.HtmlEncode(System.IO.File.ReadAllText(file)));
            Inserter ins = new Inserter();
            ins.TextInsertion(template, encoded, page);
            System.IO.File.Delete(encoded);
        }
    }
}
