// Stand-in for ComponentOne C1Pdf (not the vendor's product): builds a real PDF 1.4 file with
// pages, lines, rectangles and text. Coordinates are in points with the origin at the top left
// corner of the page. Text is set in the PDF standard font Courier (bold/oblique after the Font
// style) with WinAnsi encoding whose /Differences add the Czech and Slovak letters of CP1250.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.Globalization;
using System.IO;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using C1.C1Zip;

namespace C1.C1Pdf
{
    /// <summary>
    /// Dokument PDF
    /// </summary>
    public class C1PdfDocument
    {
        /// <summary>
        /// Every text run in this stub is set in one of these four Courier faces, picked only from
        /// Bold and Italic, so Font.Name is ignored and widths come from a fixed Courier advance,
        /// unlike C1Pdf, which draws and measures text in the font family it is given.
        /// </summary>
        private static readonly string[] m_FontNames = { "Courier", "Courier-Bold", "Courier-Oblique", "Courier-BoldOblique" };
        /// <summary>Písmena CP1250 doplněná přes /Differences, jejich kódy a jména glyfů.</summary>
        private const string CzechChars = "ŤťĽľŔĹČĚĎŇŘŮŕĺčěďňřů";
        private static readonly byte[] m_CzechCodes = { 0x8D, 0x9D, 0xBC, 0xBE, 0xC0, 0xC5, 0xC8, 0xCC, 0xCF, 0xD2, 0xD8, 0xD9, 0xE0, 0xE5, 0xE8, 0xEC, 0xEF, 0xF2, 0xF8, 0xF9 };
        private static readonly string[] m_CzechGlyphs = "Tcaron tcaron Lcaron lcaron Racute Lacute Ccaron Ecaron Dcaron Ncaron Rcaron Uring racute lacute ccaron ecaron dcaron ncaron rcaron uring".Split(' ');
        /// <summary>Znaky WinAnsiEncoding na kódech 0x80-0x9F.</summary>
        private const string WinAnsi80 = "€\0‚ƒ„…†‡ˆ‰Š‹Œ\0Ž\0\0‘’“”•–—˜™š›œ\0žŸ";
        private static readonly Dictionary<char, byte> m_Codes = new Dictionary<char, byte>();

        private readonly DocumentInfo m_DocumentInfo = new DocumentInfo();
        private readonly List<StringBuilder> m_Pages = new List<StringBuilder>();
        private readonly SizeF m_PageSize;

        static C1PdfDocument()
        {
            for (int i = 0x20; i <= 0xFF; i++)
            {
                char c = i < 0x7F || i >= 0xA0 ? (char)i : i >= 0x80 ? WinAnsi80[i - 0x80] : '\0';
                if (c != '\0')
                    m_Codes[c] = (byte)i;
            }
            for (int i = 0; i < CzechChars.Length; i++)
            {
                m_Codes.Remove((char)m_CzechCodes[i]);
                m_Codes[CzechChars[i]] = m_CzechCodes[i];
            }
        }

        /// <summary>
        /// Vytvoří dokument s jednou prázdnou stránkou daného formátu
        /// </summary>
        public C1PdfDocument(PaperKind paperKind, bool landscape)
        {
            SizeF size;
            switch (paperKind)
            {
                case PaperKind.A3: size = new SizeF(841.89f, 1190.55f); break;
                case PaperKind.A5: size = new SizeF(419.53f, 595.28f); break;
                case PaperKind.Letter: size = new SizeF(612, 792); break;
                case PaperKind.Legal: size = new SizeF(612, 1008); break;
                default: size = new SizeF(595.28f, 841.89f); break;
            }
            m_PageSize = landscape ? new SizeF(size.Height, size.Width) : size;
            NewPage();
        }

        public DocumentInfo DocumentInfo
        {
            get { return m_DocumentInfo; }
        }

        /// <summary>
        /// Obdélník celé stránky v bodech
        /// </summary>
        public RectangleF PageRectangle
        {
            get { return new RectangleF(PointF.Empty, m_PageSize); }
        }

        /// <summary>
        /// Přidá novou stránku; další kreslení jde na ni
        /// </summary>
        public void NewPage()
        {
            m_Pages.Add(new StringBuilder());
        }

        public void DrawLine(Pen pen, float x1, float y1, float x2, float y2)
        {
            Page.AppendFormat("{0} w {1} RG {2} {3} m {4} {5} l S\n", F(pen.Width), Rgb(pen.Color), F(x1), F(Y(y1)), F(x2), F(Y(y2)));
        }

        public void DrawLine(Pen pen, PointF pt1, PointF pt2)
        {
            DrawLine(pen, pt1.X, pt1.Y, pt2.X, pt2.Y);
        }

        public void DrawRectangle(Pen pen, float x, float y, float width, float height)
        {
            Page.AppendFormat("{0} w {1} RG {2} re S\n", F(pen.Width), Rgb(pen.Color), Rect(x, y, width, height));
        }

        /// <summary>
        /// Vyplní obdélník barvou štětce (SolidBrush; jiný štětec kreslí černě)
        /// </summary>
        public void FillRectangle(Brush brush, float x, float y, float width, float height)
        {
            Page.AppendFormat("{0} rg {1} re f\n", Rgb(BrushColor(brush)), Rect(x, y, width, height));
        }

        /// <summary>
        /// Vypíše text s jednoduchým HTML (značky se vynechají, &lt;div align=right|center&gt;
        /// zarovná řádky) do obdélníku; řádky se zalamují na šířku obdélníku.
        /// </summary>
        public void DrawStringHtml(string html, Font font, Brush brush, RectangleF rect)
        {
            int align;
            // Only the align attribute of a div is read here; all other tags are stripped before
            // wrapping, so markup such as bold, colour or line breaks has no effect, unlike C1Pdf,
            // which renders that HTML formatting.
            string text = ParseHtml(html, out align);
            float size = font.SizeInPoints;
            float top = rect.Top;
            foreach (string line in Wrap(text, font, rect.Width))
            {
                float x = rect.Left + (rect.Width - line.Length * CharWidth(font)) * align / 2;
                Page.AppendFormat("BT /F{0} {1} Tf {2} rg {3} {4} Td ({5}) Tj ET\n", FontIndex(font), F(size),
                                  Rgb(BrushColor(brush)), F(x), F(Y(top + size)), Encode(line));
                top += LineHeight(font);
            }
        }

        /// <summary>
        /// Velikost textu bez zalamování (šířka nejdelšího řádku)
        /// </summary>
        public SizeF MeasureStringHtml(string html, Font font)
        {
            int align;
            List<string> lines = Wrap(ParseHtml(html, out align), font, float.MaxValue);
            return new SizeF(lines.Count == 0 ? 0 : lines[0].Length * CharWidth(font), lines.Count * LineHeight(font));
        }

        /// <summary>
        /// Velikost textu zalomeného na danou šířku; šířka výsledku je šířka bloku (width), takže
        /// DrawStringHtml do obdélníku této velikosti zalomí a zarovná text stejně.
        /// </summary>
        public SizeF MeasureStringHtml(string html, Font font, float width)
        {
            int align;
            return new SizeF(width, Wrap(ParseHtml(html, out align), font, width).Count * LineHeight(font));
        }

        public void Save(string fileName)
        {
            using (FileStream fs = new FileStream(fileName, FileMode.Create))
                Save(fs);
        }

        /// <summary>
        /// Zapíše PDF do streamu; stream zůstane otevřený
        /// </summary>
        public void Save(Stream stream)
        {
            // Objekty: 1 katalog, 2 strom stránek, 3 info, 4 kódování, 5-8 písma, pak stránka + obsah.
            List<byte[]> objects = new List<byte[]>();
            StringBuilder kids = new StringBuilder();
            for (int i = 0; i < m_Pages.Count; i++)
                kids.AppendFormat("{0} 0 R ", 9 + 2 * i);
            objects.Add(Ascii("<< /Type /Catalog /Pages 2 0 R >>"));
            objects.Add(Ascii(string.Format("<< /Type /Pages /Kids [{0}] /Count {1} >>", kids, m_Pages.Count)));
            DocumentInfo info = m_DocumentInfo;
            objects.Add(Ascii(string.Format("<< /Title {0} /Author {1} /Subject {2} /Creator {3} /Producer {4} /CreationDate (D:{5:yyyyMMddHHmmss}) >>",
                Unicode(info.Title), Unicode(info.Author), Unicode(info.Subject), Unicode(info.Creator), Unicode(info.Producer), info.CreationDate)));
            StringBuilder differences = new StringBuilder();
            for (int i = 0; i < m_CzechCodes.Length; i++)
                differences.AppendFormat("{0} /{1} ", m_CzechCodes[i], m_CzechGlyphs[i]);
            objects.Add(Ascii("<< /Type /Encoding /BaseEncoding /WinAnsiEncoding /Differences [" + differences + "] >>"));
            StringBuilder fonts = new StringBuilder();
            for (int i = 0; i < m_FontNames.Length; i++)
            {
                objects.Add(Ascii("<< /Type /Font /Subtype /Type1 /BaseFont /" + m_FontNames[i] + " /Encoding 4 0 R >>"));
                fonts.AppendFormat("/F{0} {1} 0 R ", i, 5 + i);
            }
            for (int i = 0; i < m_Pages.Count; i++)
            {
                objects.Add(Ascii(string.Format("<< /Type /Page /Parent 2 0 R /MediaBox [0 0 {0} {1}] /Resources << /Font << {2}>> >> /Contents {3} 0 R >>",
                    F(m_PageSize.Width), F(m_PageSize.Height), fonts, 10 + 2 * i)));
                MemoryStream content = new MemoryStream();
                C1ZStreamWriter zip = new C1ZStreamWriter(content);
                byte[] data = Ascii(m_Pages[i].ToString());
                zip.Write(data, 0, data.Length);
                zip.Close();
                byte[] packed = content.ToArray();
                byte[] header = Ascii(string.Format("<< /Length {0} /Filter /FlateDecode >>\nstream\n", packed.Length));
                byte[] footer = Ascii("\nendstream");
                byte[] obj = new byte[header.Length + packed.Length + footer.Length];
                header.CopyTo(obj, 0);
                packed.CopyTo(obj, header.Length);
                footer.CopyTo(obj, header.Length + packed.Length);
                objects.Add(obj);
            }

            MemoryStream pdf = new MemoryStream();
            Write(pdf, "%PDF-1.4\n%\u00E2\u00E3\u00CF\u00D3\n");
            List<long> offsets = new List<long>();
            for (int i = 0; i < objects.Count; i++)
            {
                offsets.Add(pdf.Position);
                Write(pdf, string.Format("{0} 0 obj\n", i + 1));
                pdf.Write(objects[i], 0, objects[i].Length);
                Write(pdf, "\nendobj\n");
            }
            long xref = pdf.Position;
            Write(pdf, string.Format("xref\n0 {0}\n0000000000 65535 f \n", objects.Count + 1));
            foreach (long offset in offsets)
                Write(pdf, string.Format("{0:D10} 00000 n \n", offset));
            Write(pdf, string.Format("trailer\n<< /Size {0} /Root 1 0 R /Info 3 0 R >>\nstartxref\n{1}\n%%EOF\n", objects.Count + 1, xref));
            pdf.WriteTo(stream);
            stream.Flush();
        }

        #region Pomocné metody
        private StringBuilder Page
        {
            get { return m_Pages[m_Pages.Count - 1]; }
        }

        private float Y(float y)
        {
            return m_PageSize.Height - y;
        }

        private string Rect(float x, float y, float width, float height)
        {
            return string.Format("{0} {1} {2} {3}", F(x), F(Y(y + height)), F(width), F(height));
        }

        private static string F(float value)
        {
            return value.ToString("0.###", CultureInfo.InvariantCulture);
        }

        private static string Rgb(Color color)
        {
            return string.Format("{0} {1} {2}", F(color.R / 255f), F(color.G / 255f), F(color.B / 255f));
        }

        private static Color BrushColor(Brush brush)
        {
            SolidBrush solid = brush as SolidBrush;
            return solid == null ? Color.Black : solid.Color;
        }

        private static int FontIndex(Font font)
        {
            return (font.Bold ? 1 : 0) + (font.Italic ? 2 : 0);
        }

        /// <summary>Courier má všechny znaky široké 600/1000 em.</summary>
        private static float CharWidth(Font font)
        {
            return 0.6f * font.SizeInPoints;
        }

        private static float LineHeight(Font font)
        {
            return 1.2f * font.SizeInPoints;
        }

        /// <summary>
        /// Odstraní značky HTML, dekóduje entity a sloučí bílé znaky; align je 0 vlevo,
        /// 1 na střed, 2 vpravo podle atributu align.
        /// </summary>
        private static string ParseHtml(string html, out int align)
        {
            Match match = Regex.Match(html ?? string.Empty, @"<div[^>]*\balign\s*=\s*[""']?(\w+)", RegexOptions.IgnoreCase);
            string value = match.Success ? match.Groups[1].Value.ToLowerInvariant() : string.Empty;
            align = value == "right" ? 2 : value == "center" ? 1 : 0;
            string text = WebUtility.HtmlDecode(Regex.Replace(html ?? string.Empty, "<[^>]*>", string.Empty));
            return Regex.Replace(text, @"\s+", " ").Trim();
        }

        /// <summary>
        /// Zalomí text po slovech na danou šířku; slovo delší než řádek se rozdělí.
        /// </summary>
        private static List<string> Wrap(string text, Font font, float width)
        {
            List<string> lines = new List<string>();
            if (text.Length == 0)
                return lines;
            int max = width >= int.MaxValue ? int.MaxValue : Math.Max(1, (int)(width / CharWidth(font) + 0.001f));
            string line = string.Empty;
            foreach (string word in text.Split(' '))
            {
                string rest = word;
                if (line.Length > 0 && line.Length + 1 + rest.Length <= max)
                {
                    line += " " + rest;
                    continue;
                }
                if (line.Length > 0)
                    lines.Add(line);
                for (; rest.Length > max; rest = rest.Substring(max))
                    lines.Add(rest.Substring(0, max));
                line = rest;
            }
            lines.Add(line);
            return lines;
        }

        /// <summary>
        /// Převede text do kódování písma jako řetězec PDF (znaky mimo kódování jako '?').
        /// </summary>
        private static string Encode(string text)
        {
            StringBuilder sb = new StringBuilder();
            foreach (char c in text)
            {
                byte code;
                if (!m_Codes.TryGetValue(c, out code))
                    code = (byte)'?';
                if (code == '(' || code == ')' || code == '\\')
                    sb.Append('\\').Append((char)code);
                else if (code >= 0x80)
                    sb.Append('\\').Append(Convert.ToString(code, 8));
                else
                    sb.Append((char)code);
            }
            return sb.ToString();
        }

        /// <summary>Textový řetězec PDF v UTF-16BE.</summary>
        private static string Unicode(string text)
        {
            StringBuilder sb = new StringBuilder("<FEFF");
            foreach (char c in text ?? string.Empty)
                sb.Append(((int)c).ToString("X4"));
            return sb.Append('>').ToString();
        }

        private static byte[] Ascii(string text)
        {
            return Encoding.ASCII.GetBytes(text);
        }

        private static void Write(Stream stream, string text)
        {
            foreach (char c in text)
                stream.WriteByte((byte)c);
        }
        #endregion
    }
}
