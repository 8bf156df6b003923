/*
 * Builds .docx files in a temporary folder with OpenXml, runs the built program as a separate
 * process, and checks both what it prints and the HTML it writes next to each input. Each test
 * gets its own folder, created when the test class is constructed and deleted in Dispose. Run
 * feeds arguments and standard input, then returns everything the program printed.
 */
using System;
using System.Diagnostics;
using System.IO;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Wordprocessing;
using Xunit;

namespace Word2Html.Tests
{
    public class WordToHtmlTests : IDisposable
    {
        /// <summary>
        /// xUnit makes a new instance for each test, so no two tests share files.
        /// </summary>
        private readonly string folder = Directory.CreateTempSubdirectory().FullName;

        /// <summary>
        /// The recursive delete also removes subfolders such as my.dir.
        /// </summary>
        public void Dispose() => Directory.Delete(folder, true);

        private string MakeDocx(string name, params string[] paragraphs)
        {
            string path = Path.Combine(folder, name);
            // Names can hold a subfolder, as in "my.dir/report", which must exist before the
            // package is created.
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            // The package is written and closed when this using block ends, before the path is
            // handed to the program.
            using (WordprocessingDocument package = WordprocessingDocument.Create(path, DocumentFormat.OpenXml.WordprocessingDocumentType.Document))
            {
                Body body = new Body();
                foreach (string text in paragraphs)
                {
                    body.AppendChild(new Paragraph(new Run(new Text(text))));
                }
                package.AddMainDocumentPart().Document = new Document(body);
            }
            return path;
        }

        // Runs the built program as its users do, with arguments and standard input.
        private static string Run(string input, params string[] args)
        {
            ProcessStartInfo start = new ProcessStartInfo("dotnet") { RedirectStandardInput = true, RedirectStandardOutput = true };
            start.ArgumentList.Add(Path.Combine(AppContext.BaseDirectory, "Word2Html.dll"));
            foreach (string arg in args)
            {
                start.ArgumentList.Add(arg);
            }
            using (Process program = Process.Start(start))
            {
                // Closing input right after writing gives the program an end of input, so a
                // program that reads from it never waits.
                program.StandardInput.Write(input);
                program.StandardInput.Close();
                // Reading all output before WaitForExit keeps a full output pipe from blocking the
                // child.
                string output = program.StandardOutput.ReadToEnd();
                program.WaitForExit();
                return output;
            }
        }

        [Fact]
        public void ConvertsEachFileNamedOnTheCommandLine()
        {
            string a = MakeDocx("a.docx", "First <one>", "Second & last");
            string b = MakeDocx("b.docx", "Other text");
            // This file is never created, so opening it fails.
            string missing = Path.Combine(folder, "missing.docx");

            string output = Run("", a, b, missing);

            Assert.Contains("Converted " + a + " to " + Path.Combine(folder, "a.html") + " successful.", output);
            Assert.Contains("Converted " + b + " to " + Path.Combine(folder, "b.html") + " successful.", output);
            Assert.Contains("Could not convert " + missing + ".", output);
            string html = File.ReadAllText(Path.Combine(folder, "a.html"));
            // The angle brackets and ampersand come back HTML-encoded.
            Assert.Contains("<p>First &lt;one&gt;</p>", html);
            Assert.Contains("<p>Second &amp; last</p>", html);
            Assert.Contains("<p>Other text</p>", File.ReadAllText(Path.Combine(folder, "b.html")));
        }

        [Fact]
        public void AsksForOneFileWithoutArguments()
        {
            string doc = MakeDocx("asked.docx", "Typed at the prompt");

            string output = Run(doc + "\n");

            // The typed path is not echoed, so the result message follows the prompt on the same
            // line.
            Assert.Contains("Word document to convert: Converted " + doc + " to " + Path.Combine(folder, "asked.html") + " successful.", output);
            Assert.Contains("<p>Typed at the prompt</p>", File.ReadAllText(Path.Combine(folder, "asked.html")));
        }

        [Fact]
        public void AddsHtmlWhenOnlyTheFolderHasADot()
        {
            // The only dot is in the folder name, so the expected output is report.html beside the
            // input.
            string doc = MakeDocx(Path.Combine("my.dir", "report"), "No extension");

            Run("", doc);

            Assert.Contains("<p>No extension</p>", File.ReadAllText(Path.Combine(folder, "my.dir", "report.html")));
        }
    }
}
