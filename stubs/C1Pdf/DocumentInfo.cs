// Stand-in for ComponentOne C1Pdf (not the vendor's product): the document information written
// into the PDF /Info dictionary.
using System;

namespace C1.C1Pdf
{
    /// <summary>
    /// Informace o dokumentu PDF
    /// </summary>
    public class DocumentInfo
    {
        public string Author { get; set; }
        public DateTime CreationDate { get; set; } = DateTime.Now;
        public string Creator { get; set; }
        public string Producer { get; set; }
        public string Subject { get; set; }
        public string Title { get; set; }
    }
}
