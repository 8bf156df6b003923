/*
 * Converts Word documents to HTML from the command line by driving Word through COM automation.
 * Main takes file paths from the arguments, or one path typed at the console, and derives each
 * output path with ChangeExt. It passes both paths to DocToHtml, which opens the document in a
 * hidden Word instance, saves it as HTML and quits. Success comes back as a boolean rather than an
 * exception, so Main just prints one result line per file.
 */
using System;

namespace Word2Html
{
    class WordToHtml
    {
        public bool DocToHtml(string docPath, string htmlPath)
        {
            try
            {
                // A new Word instance is started for each call and closed by Quit below; it stays
                // invisible so no window appears.
                Word.Application wordApplication = new Word.ApplicationClass();
                wordApplication.Visible = false;

                // Missing.Value fills each optional ref parameter of Open, SaveAs and Quit, so
                // Word uses its defaults for them.
                object nullobject = System.Reflection.Missing.Value;

                object file = docPath;

                //open the word document:

                Word._Document wordDocument = wordApplication.Documents.Open(ref file,
                    ref nullobject, ref nullobject, ref nullobject, ref nullobject,
                    ref nullobject, ref nullobject, ref nullobject, ref nullobject,
                    ref nullobject, ref nullobject, ref nullobject);

                //perform the conversion:

                object filepath = htmlPath;
                // wdFormatHTML makes SaveAs write HTML to htmlPath instead of a Word file.
                object fileformat = Word.WdSaveFormat.wdFormatHTML;

                wordDocument.SaveAs(ref filepath, ref fileformat, ref nullobject,
                    ref nullobject, ref nullobject, ref nullobject, ref nullobject,
                    ref nullobject, ref nullobject, ref nullobject, ref nullobject);

                //exit the application:

                object saveChanges = true;

                wordApplication.Quit(ref saveChanges, ref nullobject, ref nullobject);

                return true; //conversion successful
            }
            catch (Exception)
            {
                return false; // conversion not successful
            }

        }

        public string ChangeExt(string filename)
        {
            // replace the ".doc" ending with ".html"

            int lastIndex = filename.LastIndexOf('.');
            // A dot before the last path separator belongs to a folder, so the whole name is kept:
            // "C:\my.dir\report" has its dot at 5 and backslash at 9, giving
            // "C:\my.dir\report.html", while "a.doc" gives "a.html".
            if (lastIndex < 0 || lastIndex < filename.LastIndexOfAny(new char[] { '\\', '/' }))
            {
                lastIndex = filename.Length; // no file type to cut
            }
            string withoutExt = filename.Substring(0, lastIndex); // cut the file type
            string newFileName = withoutExt + ".html";
            return newFileName;
        }

        /// <summary>
        /// Word's COM objects are called from this thread, which runs as a single-threaded
        /// apartment.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            WordToHtml wth = new WordToHtml();

            if (args.Length > 0)
            {
                Console.Out.WriteLine(args[0]);

                // if filenames given as commandline parameters

                for (int i = 0; i < args.Length; i++)
                {
                    // Each argument is converted on its own, and a failure only prints a message
                    // before the loop moves on.
                    if (wth.DocToHtml(args[i], wth.ChangeExt(args[i])))
                    {
                        Console.Out.WriteLine("Converted " + args[i] + " to " + wth.ChangeExt(args[i]) + " successful.");

                    }
                    else
                    {
                        Console.Out.WriteLine("Could not convert " + args[i] + ".");
                    }

                }
            }
            else
            {
                // if no filenames as parameters, ask user for them (still in Console window)
                Console.Out.Write("Word document to convert: ");
                string file = Console.ReadLine();
                if(wth.DocToHtml(file, wth.ChangeExt(file)))
                {
                    Console.Out.WriteLine("Converted " + file + " to " + wth.ChangeExt(file) + " successful.");

                }
                else
                {
                    Console.Out.WriteLine("Could not convert " + file + ".");
                }
            }

        }
    }
}
