// Stand-in for Microsoft Word's automation objects, which can't run here. It holds only the members
// that WordToHtml calls: Open reads a .docx with DocumentFormat.OpenXml, and SaveAs writes its
// paragraphs as an HTML page.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Wordprocessing;

namespace Word
{
    public enum WdSaveFormat { wdFormatHTML }

    public interface Application
    {
        bool Visible { get; set; }
        Documents Documents { get; }
        void Quit(ref object saveChanges, ref object option2, ref object option3);
    }

    public class ApplicationClass : Application
    {
        public bool Visible { get; set; }
        public Documents Documents { get; } = new Documents();

        // Open has already read everything, so there is nothing left to save or close.
        public void Quit(ref object saveChanges, ref object option2, ref object option3) { }
    }

    public class Documents
    {
        // A missing or unreadable file throws, as Word does.
        public Document Open(ref object fileName, ref object option2, ref object option3,
            ref object option4, ref object option5, ref object option6, ref object option7,
            ref object option8, ref object option9, ref object option10, ref object option11,
            ref object option12)
        {
            using (WordprocessingDocument package = WordprocessingDocument.Open((string)fileName, false))
            {
                return new Document(package.MainDocumentPart.Document.Body
                    .Descendants<Paragraph>().Select(p => p.InnerText).ToList());
            }
        }
    }

    public interface _Document
    {
        void SaveAs(ref object fileName, ref object fileFormat, ref object option3,
            ref object option4, ref object option5, ref object option6, ref object option7,
            ref object option8, ref object option9, ref object option10, ref object option11);
    }

    public class Document : _Document
    {
        private readonly List<string> paragraphs;

        public Document(List<string> paragraphs)
        {
            this.paragraphs = paragraphs;
        }

        public void SaveAs(ref object fileName, ref object fileFormat, ref object option3,
            ref object option4, ref object option5, ref object option6, ref object option7,
            ref object option8, ref object option9, ref object option10, ref object option11)
        {
            File.WriteAllText((string)fileName, "<html><body>\n"
                + string.Concat(paragraphs.Select(p => "<p>" + WebUtility.HtmlEncode(p) + "</p>\n"))
                + "</body></html>\n");
        }
    }
}
