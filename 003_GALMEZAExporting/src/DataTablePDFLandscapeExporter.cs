/*
 * Reuses the whole portrait PDF export and only sets Landscape to true, which GetDocument passes
 * to the C1PdfDocument constructor, under its own code PDFL.
 */
namespace GALMEZA.Exporting
{
    /// <summary>
    /// Exportuje do PDF album
    /// </summary>
    public class DataTablePDFLandscapeExporter : DataTablePDFPortraitExporter
    {
        public override string Code
        {
            get { return "PDFL"; }
        }

        public override string Name
        {
            get { return "Dokument PDF (Landscape)"; }
        }

        public override string Extension
        {
            get { return "pdf"; }
        }

        public override bool Landscape
        {
            get { return true; }
        }
    }
}
