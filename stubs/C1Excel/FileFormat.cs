// Stand-in for ComponentOne C1Excel (not the vendor's product): the file formats a workbook can be
// saved in.
namespace C1.C1Excel
{
    /// <summary>
    /// Formát souboru sešitu
    /// </summary>
    public enum FileFormat
    {
        /// <summary>Excel 97-2003 (.xls)</summary>
        Biff8,
        /// <summary>Excel 2007 a novější (.xlsx)</summary>
        OpenXml
    }
}
