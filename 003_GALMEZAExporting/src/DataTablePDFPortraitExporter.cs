/*
 * Renders a DataTable as a ruled table across A4 PDF pages using C1PdfDocument. GetDocument
 * shrinks the page rectangle by TableInflate and lets PdfColumnList size each column in proportion
 * to its widest measured text. It then draws the header and adds rows one at a time. Each row is
 * as tall as its tallest wrapped cell; when a row would cross the bottom, the page frame is closed
 * and the header repeats on a new page. PdfColumn holds the document plus its own left edge and
 * width, which the list constructor sets and which all wrapped measuring depends on.
 */
using System;
using System.Data;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Collections.Generic;
using C1.C1Pdf;
using GALMEZA.Library;

namespace GALMEZA.Exporting
{
    /// <summary>
    /// Exportuje do PDF portret
    /// </summary>
    public class DataTablePDFPortraitExporter : DataTableExporter
    {
        #region Color&Style
        //Okraj tabulky
        public static SizeF TableInflate = new SizeF(-50, -30);

        /// <summary>
        /// These brushes, pens and fonts are public static fields, so a change to any of them
        /// affects every later export in the process.
        /// </summary>
        public static Brush Brush_Header_Background = new SolidBrush(Color.Black);
        public static Brush Brush_Header_Text = new SolidBrush(Color.White);
        public static Pen Pen_HeaderUnderLine = new Pen(new SolidBrush(Color.LightGray), 1);
        public static Font Font_Header = new Font("Courier", 10, FontStyle.Bold);
        public static Pen Pen_HeaderDelimiter = new Pen(new SolidBrush(Color.White), 0.1f);

        public static Brush Brush_Value_Text = new SolidBrush(Color.Black);
        public static Font Font_Data = new Font("Courier", 10);

        public static Pen Pen_TableFrameLine = new Pen(new SolidBrush(Color.Black), 2);
        public static Pen Pen_ValueUnderLine = new Pen(new SolidBrush(Color.Black), 0.1f);
        public static Pen Pen_ValueDelimiter = new Pen(new SolidBrush(Color.Black), 0.1f);

        /// <summary>
        /// Sizes the columns in two passes and draws the header band.
        /// </summary>
        private class PdfColumnList : List<PdfColumn>
        {
            private float TotalMaxColumnWidth;

            /// <summary>
            /// The first pass records each column's widest rendered text: the header, measured in
            /// the PdfColumn constructor, and then every row value. The second pass gives each
            /// column targetWidth * MaxWidth / TotalMaxColumnWidth and places the columns left to
            /// right. For example, max widths 100 and 300 in a 500-wide table share a total of 400,
            /// giving widths 125 and 375.
            /// </summary>
            public PdfColumnList(C1PdfDocument document, RectangleF targetRectangle, DataTable dataTable)
            {
                foreach (DataColumn dataColumn in dataTable.Columns)
                {
                    PdfColumn column = new PdfColumn(document, dataColumn);
                    Add(column);

                    foreach (DataRow row in dataTable.Rows)
                    {
                        column.SetWidth(row[column.DataColumn]);
                    }
                }

                TotalMaxColumnWidth = 0;
                foreach (PdfColumn column in this)
                {
                    TotalMaxColumnWidth += column.MaxWidth;
                }

                //Задаем границы каждой колонке
                float left = targetRectangle.Left;
                foreach (PdfColumn column in this)
                {
                    // Each returned width moves the next column's left edge, so the widths add up
                    // to the table width.
                    left += column.CalculateColumnWidth(left, targetRectangle.Width, TotalMaxColumnWidth);
                }
            }

            public float WriteHeader(C1PdfDocument document, RectangleF recTable)
            {
                // Fills a black band as tall as the tallest wrapped caption, draws a line under
                // it, and writes each caption with a white separator at its column's left edge.
                float headerHeight = GetMaxHeaderHeight();
                document.FillRectangle(Brush_Header_Background, recTable.Left, recTable.Top, recTable.Width, headerHeight);
                document.DrawLine(Pen_HeaderUnderLine, recTable.Left, recTable.Top + headerHeight, recTable.Right, recTable.Top + headerHeight);

                foreach (PdfColumn column in this)
                {
                    column.WriteHeader(recTable.Top, headerHeight);
                    column.WriteHeaderFrame(recTable.Top, headerHeight);
                }

                // Returns the y position where the first data row begins.
                return recTable.Top + headerHeight;
            }

            private float GetMaxHeaderHeight()
            {
                float rtrn = 0;
                foreach (PdfColumn item in this)
                {
                    float height = item.CalculateColumnHeaderSize().Height;
                    if (height > rtrn)
                        rtrn = height;
                }

                // Adds 2 points of padding; a tallest caption of 12 gives a band of 14.
                return rtrn + 2;
            }
        }

        private class PdfColumn
        {
            private readonly DataColumn _DataColumn;
            private float _MaxWidth;
            private float _Width;
            private readonly string _Format;
            private readonly C1PdfDocument _Document;
            private float _Left;

            /// <summary>
            /// Shifts text 2 points to the right of the column's separator line.
            /// </summary>
            private const float EXTRA_SPACE = 2;
            private const string HEADER_FORMAT = "{0}";
            /// <summary>
            /// Formats are HTML fragments for DrawStringHtml and MeasureStringHtml. Only Int32,
            /// Single and Double get right alignment; other numeric types use DEFAULT_FORMAT.
            /// </summary>
            private const string NUMERIC_FORMAT = "<div align=right>{0}</div>";
            private const string STRING_FORMAT = "{0}";
            private const string DEFAULT_FORMAT = "{0}";
            private const string DATE_TIME_FORMAT = "<div align=right>{0:yyyy-MM-dd HH:mm:ss}</div>";

            public PdfColumn(C1PdfDocument document, DataColumn dataColumn)
            {
                _Document = document;
                _DataColumn = dataColumn;

                if (_DataColumn.DataType == typeof(string))
                    _Format = STRING_FORMAT;
                else if (_DataColumn.DataType == typeof(DateTime))
                    _Format = DATE_TIME_FORMAT;
                else if (_DataColumn.DataType == typeof(Single))
                    _Format = NUMERIC_FORMAT;
                else if (_DataColumn.DataType == typeof(Double))
                    _Format = NUMERIC_FORMAT;
                else if (_DataColumn.DataType == typeof(Int32))
                    _Format = NUMERIC_FORMAT;
                else
                    _Format = DEFAULT_FORMAT;

                // The unwrapped header width seeds _MaxWidth, so a column's share is never based
                // on less than its caption.
                SetWidth(Font_Header, HEADER_FORMAT, Caption);
            }

            public void SetWidth(object value)
            {
                SetWidth(Font_Data, _Format, value);
            }

            /// <summary>
            /// Widens _MaxWidth to the unwrapped width of the formatted value plus 4.
            /// </summary>
            public void SetWidth(Font font, string format, object value)
            {
                object value2 = value;
                if (_DataColumn.DataType == typeof(string))
                {
                    string str = value2.ToString();
                    // Only the first 30 characters of a string are measured, which limits how much
                    // width one long text column can take. The full text is still drawn later and
                    // wraps within the column.
                    if (str.Length > 30)
                        value2 = str.Substring(0, 30);
                }

                // The 4 points added here match the Width - 4 wrapping width used when measuring
                // and drawing.
                float width = _Document.MeasureStringHtml(string.Format(format, value2), font).Width + 4;
                if (width > _MaxWidth)
                    _MaxWidth = width;
            }

            public float WriteHeader(float top, float height)
            {
                // Draws the caption inside its wrapped size, offset by EXTRA_SPACE from the column
                // edge.
                SizeF size = CalculateColumnHeaderSize();

                _Document.DrawStringHtml(String.Format(HEADER_FORMAT, Caption), Font_Header, Brush_Header_Text,
                                         new RectangleF(_Left + EXTRA_SPACE, top, size.Width, size.Height));
                return top + size.Height;
            }

            public SizeF CalculateColumnHeaderSize()
            {
                // Wraps within Width - 4, which is valid only after CalculateColumnWidth has set
                // _Width. That is why the constructor's SetWidth measures without a width limit.
                return _Document.MeasureStringHtml(String.Format(HEADER_FORMAT, Caption), Font_Header, Width - 4);
            }

            public float WriteValue(object value, float top)
            {
                // Draws the value in a box of its measured wrapped size and returns that height.
                SizeF objectSize = CalculateColumnSize(value);

                _Document.DrawStringHtml(String.Format(_Format, value), Font_Data, Brush_Value_Text,
                                         new RectangleF(_Left + EXTRA_SPACE, top, objectSize.Width, objectSize.Height));
                return objectSize.Height;
            }

            public void WriteValueFrame(float top, float height)
            {
                _Document.DrawLine(Pen_ValueDelimiter, new PointF(_Left, top), new PointF(_Left, top + height));
            }

            public void WriteHeaderFrame(float top, float height)
            {
                _Document.DrawLine(Pen_HeaderDelimiter, new PointF(_Left, top), new PointF(_Left, top + height));
            }

            public float CalculateColumnWidth(float left, float targetWidth, float totalMaxColumnWidth)
            {
                _Left = left;
                // Scales MaxWidth by the table width divided by the sum of all column maxima.
                _Width = targetWidth / totalMaxColumnWidth * _MaxWidth;

                return _Width;
            }

            public SizeF CalculateColumnSize(object value)
            {
                SizeF size = _Document.MeasureStringHtml(String.Format(_Format, value), Font_Data, Width - 4);
                // An empty cell measures 0 high and is raised to 1, so a row of empty cells still
                // moves top down.
                if (size.Height == 0)
                    size.Height = 1;
                return size;
            }

            public DataColumn DataColumn
            {
                get { return _DataColumn; }
            }

            public float Width
            {
                get { return _Width; }
            }

            public float MaxWidth
            {
                get { return _MaxWidth; }
            }

            public String Name
            {
                get { return _DataColumn.ColumnName; }
            }

            public String Caption
            {
                get
                {
                    // Falls back to ColumnName when Caption is null or empty.
                    if (!String.IsNullOrEmpty(_DataColumn.Caption))
                        return _DataColumn.Caption;

                    return _DataColumn.ColumnName;
                }
            }
        }
        #endregion


        public override string Code
        {
            get { return "PDFP"; }
        }

        public override string Name
        {
            get { return "Dokument PDF (Portrait)"; }
        }

        public override string Extension
        {
            get { return "pdf"; }
        }

        public override void Export(DataTable dataTable, string fileName)
        {
            // The document title is the file name.
            C1PdfDocument pdf = GetDocument(dataTable, fileName);
            pdf.Save(fileName);
        }


        public override void Export(DataTable dataTable, Stream stream)
        {
            // There is no file name for a stream, so the title is "Noname".
            C1PdfDocument pdf = GetDocument(dataTable, "Noname");
            pdf.Save(stream);
        }


        /// <summary>
        /// Parametr, který určuje, zda je stránka orientována na šířku
        /// </summary>
        public virtual bool Landscape
        {
            get { return false; }
        }


        /// <summary>
        /// Способ формирования PDF - весь DataTable по колонкам и строкам
        /// </summary>
        private C1PdfDocument GetDocument(DataTable dataTable, string title)
        {
            // Uses A4 paper, with the orientation taken from the virtual Landscape property.
            C1PdfDocument document = new C1PdfDocument(PaperKind.A4, Landscape);
            // Metadata: author is the current OS user name, creation time is now, creator and
            // producer come from MyAssembly.GetAssemblyName(), and the subject is fixed.
            document.DocumentInfo.Author = Environment.UserName;
            document.DocumentInfo.CreationDate = DateTime.Now;
            document.DocumentInfo.Creator = MyAssembly.GetAssemblyName();
            document.DocumentInfo.Producer = MyAssembly.GetAssemblyName();
            document.DocumentInfo.Subject = "ISKO2";
            document.DocumentInfo.Title = title;

            RectangleF recTable = document.PageRectangle;
            // Inflating by the negative TableInflate trims 50 from the left and right and 30 from
            // the top and bottom, so width shrinks by 100 and height by 60.
            recTable.Inflate(TableInflate);

            PdfColumnList pdfColumnList = new PdfColumnList(document, recTable, dataTable);

            float top = pdfColumnList.WriteHeader(document, recTable);

            foreach (DataRow row in dataTable.Rows)
            {
                top = AddRow(document, pdfColumnList, recTable, top, row);
            }
            // Closes the frame on the last page, from the table top down to the bottom of the last
            // row.
            document.DrawRectangle(Pen_TableFrameLine, recTable.Left, recTable.Top, recTable.Width,
                                   top - recTable.Top);
            return document;
        }


        private float AddRow(C1PdfDocument document, PdfColumnList pdfColumnList, RectangleF recTable, float top,
                             DataRow row)
        {
            // The row height is the height of its tallest wrapped cell.
            float height = GetMaxHeight(pdfColumnList, row);

            // If the row would cross the bottom, the current page's frame is drawn, a new page
            // starts, and the header repeats at recTable.Top. A row taller than the whole usable
            // area is then drawn past the bottom without a further check.
            if (top + height > recTable.Bottom)
            {
                document.DrawRectangle(Pen_TableFrameLine, recTable.Left, recTable.Top, recTable.Width,
                                       top - recTable.Top);
                document.NewPage();

                top = pdfColumnList.WriteHeader(document, recTable);
            }

            foreach (PdfColumn column in pdfColumnList)
            {
                // Reads each cell by column name and draws a separator down the column's left edge
                // for the full row height.
                column.WriteValue(row[column.Name], top);
                column.WriteValueFrame(top, height);
            }
            // Rules a line under the row and returns the next row's top.
            document.DrawLine(Pen_ValueUnderLine, recTable.Left, top + height, recTable.Right, top + height);
            return top + height;
        }

        private float GetMaxHeight(PdfColumnList pdfColumnList, DataRow row)
        {
            float maxH = 0;
            foreach (PdfColumn column in pdfColumnList)
            {
                float curH = column.CalculateColumnSize(row[column.Name]).Height;
                if (curH > maxH)
                    maxH = curH;
            }

            // Returns 0 when there are no columns.
            return maxH;
        }
    }
}
