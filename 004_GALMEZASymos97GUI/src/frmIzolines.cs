/*
 * Shows a situation map with contour lines computed from a simulation result, and can paint
 * reference points, pollution sources, a legend and triangle vertex points over it. The
 * two-argument constructor stores the project, result and map; Load then imports the result,
 * gathers its column names, picks a value column and prepares layer designs and an
 * IzolineGenerator, but shows only the bare map. Draw rebuilds the map picture and paints each
 * enabled overlay straight into uscMap1.Picture, so later layers cover earlier ones. Menu toggles
 * set the _IsDraw flags and redraw only when auto refresh is on, while F5 and the refresh button
 * always redraw.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

using System.Drawing.Imaging;
using Drawing2D = System.Drawing.Drawing2D;
using GALMEZA.Symos97.Base;
using GALMEZA.Library;

namespace GALMEZA.Symos97.GUI
{
    public partial class frmIzolines : Form
    {
        #region Constructors & Destructors
        /// <summary>
        /// Looks up the overlay icons by key, so the keys must match the names set on the image
        /// lists. A missing key gives null, and DrawImageToMap would then fail when it reads the
        /// image size.
        /// </summary>
        public frmIzolines()
        {
            InitializeComponent();
            helpProvider1.HelpNamespace = MyAssembly.GetHelpNameSpace();
            _ImagePoint = imgPollutionSources.Images["Point"];
            _ImageLine = imgPollutionSources.Images["Line"];
            _ImageSquare = imgPollutionSources.Images["Square"];
            _ImageStartPoint = imgPollutionSources.Images["StartPoint"];
            _ImageEndPoint = imgPollutionSources.Images["EndPoint"];
            _ImageReferencePoint = imgReferencePoints.Images["ReferencePoint"];

            // The label stays a focusable control but sits above the client area;
            // uscMap1_MouseClick moves focus to it.
            labForFocus.Top = -100;
        }

        /// <summary>
        /// Chains to the parameterless constructor, so the designer controls exist before the
        /// fields are set; project is dereferenced at once and must not be null.
        /// </summary>
        public frmIzolines(Project project, SimulationResult simulationResult)
            : this()
        {
            _Project = project;
            _SimulationResult = simulationResult;
            _SituationMap = _Project.SituationMap;
        }
        #endregion

        /// <summary>
        /// Shared by the menu toggles, zoom changes and the settings dialog, so none of them
        /// redraws unless the auto refresh item is checked.
        /// </summary>
        private void AutoDraw()
        {
            if (cheAutoRefresh.Checked)
            {
                Draw();
            }
        }

        /// <summary>
        /// Redraws everything from scratch in a fixed order: map, contour lines, reference points,
        /// sources, legend, vertexes.
        /// </summary>
        private void Draw()
        {
            uscMap1.Clear();
            // Runs before the bounds check, so a map with zero width or height still gets its
            // picture and bounds set before the error message appears.
            DrawMap();

            if (_SituationMap.Bounds.Width == 0 ||
               _SituationMap.Bounds.Height == 0)
            {
                String ss = "Některý z rozměrů mapy (šířka, výška) je roven nule.";
                MessageBox.Show(ss, this.Text,
                   MessageBoxButtons.OK, MessageBoxIcon.Error);
                // Returns before any overlay is painted, so every later step can rely on non-zero
                // map bounds.
                return;
            }

            if (_IsDrawIzolines)
            {
                DrawIzolines();
            }
            if (_IsDrawReferencePoints)
            {
                DrawReferencePoints();
            }
            if (_IsDrawPollutionSources)
            {
                DrawPollutionSources();
            }
            if (_IsDrawLegend)
            {
                DrawLegend();
            }
            if (_IsDrawRectangleVertexes)
            {
                DrawRectangleVertexes();
            }
        }

        /// <summary>
        /// If GetImage returns null, neither the picture nor the bounds of the control change. When
        /// the map layer is off, the picture is cleared but the bounds are still set, so
        /// map-to-pixel conversion keeps working for the overlays.
        /// </summary>
        private void DrawMap()
        {
            Cursor = Cursors.WaitCursor;

            Image image = _SituationMap.GetImage();
            if (image != null)
            {
                if (_IsDrawMap)
                {
                    // Hands the control a new Bitmap made from the map image, so overlays painted
                    // on the control's picture do not reach the image returned by the situation
                    // map.
                    uscMap1.MapPicture = new Bitmap(image);
                }
                else
                {
                    uscMap1.MapPicture = null;
                }
                uscMap1.MapBounds = _SituationMap.Bounds;
            }

            Cursor = Cursors.Default;
        }

        /// <summary>
        /// Computes and paints one set of segments per layer value, using the value column chosen
        /// in settings.
        /// </summary>
        private void DrawIzolines()
        {
            Cursor = Cursors.WaitCursor;

            // Keeps the same generator between draws unless the value column changed.
            // DrawRectangleVertexes reads the triangle points left in it by the last computation.
            if (_ValueColumnLast != _ValueColumn)
            {
                _IzolineGenerator = new IzolineGenerator();
                _ValueColumnLast = _ValueColumn;
            }

            // Rebuilds the point set on every draw from each result row's x, y and chosen value.
            // If the table is null or has no columns, the set stays empty.
            DataTable dataTable = _SimulationResult.ResultColl.GetAsDataTable();
            _ValuePointColl = new ValuePointColl(_SimulationResult.ResultColl.Count);
            if (dataTable != null && dataTable.Columns.Count > 0)
            {
                foreach (DataRow dataRow in dataTable.Rows)
                {
                    _ValuePointColl.Add(
                            Convert.ToSingle(dataRow["x"]),
                            Convert.ToSingle(dataRow["y"]),
                            Convert.ToDouble(dataRow[_ValueColumn])
                        );
                }
            }

            // Paints into the control's picture itself, so the lines stay until the next Draw
            // rebuilds the map.
            using (Graphics graphics = Graphics.FromImage(uscMap1.Picture))
            {
                graphics.SmoothingMode = Drawing2D.SmoothingMode.AntiAlias;

                // Počítejme izolinie pro každou hodnotu.
                foreach (ValueLayerDesign valueLayerDesign in _ValueLayerDesignColl)
                {
                    // Each RectangleF stands for one segment: Location is one end and Location
                    // plus Size the other, so Width and Height act as signed offsets. For example,
                    // X=10, Y=5, Width=-3, Height=2 draws from (10,5) to (7,7).
                    List<RectangleF> rectangleFColl = _IzolineGenerator.GetIzolines(
                            _SituationMap.Bounds, _TrianglKoef, _CountOfNeightbor, _ValuePointColl,
                                valueLayerDesign.Value);

                    Pen pen = new Pen(valueLayerDesign.Color, _izolineWidth);
                    Brush brush = new SolidBrush(pen.Color);

                    foreach (RectangleF rectangleF in rectangleFColl)
                    {
                        PointF point1 = (PointF)uscMap1.MapToPoint(rectangleF.Location);
                        PointF point2 = (PointF)uscMap1.MapToPoint(new PointF(
                                rectangleF.X + rectangleF.Width, rectangleF.Y + rectangleF.Height));
                        graphics.DrawLine(pen, point1, point2);
                    }
                    // Refreshes after every layer, so the lines appear layer by layer while the
                    // rest are still being computed.
                    uscMap1.Refresh();
                }
                graphics.Dispose();
                uscMap1.Refresh();
            }

            Cursor = Cursors.Default;
        }

        /// <summary>
        /// Marks each reference point of the project with its icon and its Number as a red label.
        /// </summary>
        private void DrawReferencePoints()
        {
            Cursor = Cursors.WaitCursor;

            Pen pen = new Pen(Color.Red, 1);
            Brush brush = new SolidBrush(pen.Color);
            Font font = new Font("Arial", 10);

            using (Graphics graphics = Graphics.FromImage(uscMap1.Picture))
            {
                graphics.SmoothingMode = Drawing2D.SmoothingMode.AntiAlias;
                foreach (ReferencePoint referencePoint in _Project.ReferencePointColl)
                {
                    DrawImageToMap(graphics, _ImageReferencePoint, referencePoint.Location,
                            font, brush, Convert.ToString(referencePoint.Number));
                }
                graphics.Dispose();
            }
            uscMap1.Refresh();
            Cursor = Cursors.Default;
        }

        /// <summary>
        /// Picks the icon and drawing by the runtime type of each source; sources of any other type
        /// are skipped. A null collection paints nothing, but the control is still refreshed.
        /// </summary>
        private void DrawPollutionSources()
        {
            Cursor = Cursors.WaitCursor;

            PollutionSourceColl pollutionSourceColl = _Project.PollutionSourceColl;
            if (pollutionSourceColl != null)
            {
                Pen pen = new Pen(Color.Magenta, 1);
                Brush brush = new SolidBrush(pen.Color);
                Font font = new Font("Arial", 10);

                using (Graphics graphics = Graphics.FromImage(uscMap1.Picture))
                {
                    graphics.SmoothingMode = Drawing2D.SmoothingMode.AntiAlias;
                    foreach (PollutionSource pollutionSource in pollutionSourceColl)
                    {
                        if (pollutionSource is PollutionSourcePoint)
                        {
                            DrawImageToMap(graphics, _ImagePoint, pollutionSource.Location, font,
                                    brush, pollutionSource.Name);
                        }
                        else if (pollutionSource is PollutionSourceLine)
                        {
                            PollutionSourceLine pollutionSourceLine = pollutionSource as PollutionSourceLine;

                            // A line source gets a magenta line between its end points, an
                            // unlabelled icon at each end, and the line icon with the name at its
                            // Location.
                            Point point1 = uscMap1.MapToPoint(pollutionSourceLine.StartPoint);
                            Point point2 = uscMap1.MapToPoint(pollutionSourceLine.EndPoint);
                            graphics.DrawLine(pen, point1, point2);

                            DrawImageToMap(graphics, _ImageStartPoint, pollutionSourceLine.StartPoint,
                                    font, brush, null);
                            DrawImageToMap(graphics, _ImageEndPoint, pollutionSourceLine.EndPoint,
                                    font, brush, null);
                            DrawImageToMap(graphics, _ImageLine, pollutionSource.Location, font,
                                    brush, pollutionSource.Name);
                        }
                        else if (pollutionSource is PollutionSourceSquare)
                        {
                            DrawImageToMap(graphics, _ImageSquare, pollutionSource.Location, font,
                                    brush, pollutionSource.Name);
                        }
                    }
                    graphics.Dispose();
                }
            }
            uscMap1.Refresh();
            Cursor = Cursors.Default;
        }

        /// <summary>
        /// Draws a box in the picture's top-right corner with one coloured sample line and value
        /// label per layer design.
        /// </summary>
        private void DrawLegend()
        {
            Cursor = Cursors.WaitCursor;

            Font font = new Font("Arial", 8);
            Brush brush = new SolidBrush(Color.Black);

            // The box is 80 px wide and grows with the layer count: with 5 layers and a font
            // height of 12, it is 5 × 0.8 × 12 + 10 = 58 px tall.
            SizeF size = new SizeF(80, _ValueLayerDesignColl.Count * 0.8F * font.Height + 10);
            // Places the box 10 px from the top and right edges of the picture, whatever the zoom.
            PointF point3 = new PointF(uscMap1.Picture.Width - size.Width - 10, 10);
            using (Graphics graphics = Graphics.FromImage(uscMap1.Picture))
            {
                graphics.SmoothingMode = Drawing2D.SmoothingMode.None;

                RectangleF rectangleF = new RectangleF(point3, size);
                // The gradient area is many box widths wide, so the box takes only a slice of the
                // Transparent-to-White blend.
                RectangleF rectangleF2 = new RectangleF(point3.X - 7 * size.Width, 0,
                        point3.X + 10 * size.Width, 1);
                Brush brush2 = new Drawing2D.LinearGradientBrush(rectangleF2,
                  Color.Transparent, Color.White, 180, true);
                graphics.FillRectangle(brush2, rectangleF);

                graphics.DrawRectangle(new Pen(Color.DodgerBlue),
                   rectangleF.X, rectangleF.Y, rectangleF.Width, rectangleF.Height);

                int i = 0;
                foreach (ValueLayerDesign valueLayerDesign in _ValueLayerDesignColl)
                {
                    Pen pen2 = new Pen(valueLayerDesign.Color, 3);
                    Brush brush3 = new SolidBrush(pen2.Color);

                    // Row i sits 0.8 font heights below row i-1, starting 10 px inside the box.
                    // The sample line runs from 10 to 20 px in from its left edge.
                    PointF point1 = new PointF(point3.X + 10, point3.Y + 10 + i * .8F * font.Height);
                    PointF point2 = new PointF(point3.X + 20, point3.Y + 10 + i * .8F * font.Height);
                    graphics.DrawLine(pen2, point1, point2);

                    // Raising the label by half a font height puts its middle roughly level with
                    // the sample line.
                    PointF point4 = new PointF(point2.X + 5, point2.Y - 0.5F * font.Height);
                    // Shows up to six decimals and drops trailing zeros: 0.5 prints as "0.5" and
                    // 1.23456789 as "1.234568".
                    graphics.DrawString(String.Format("{0:0.######}", valueLayerDesign.Value), font, brush, point4);
                    i++;
                }
                graphics.Dispose();
            }
            uscMap1.Refresh();
            Cursor = Cursors.Default;
        }

        /// <summary>
        /// Marks the triangle points used for contouring as small magenta dots.
        /// </summary>
        private void DrawRectangleVertexes()
        {
            Cursor = Cursors.WaitCursor;

            Graphics graphics = Graphics.FromImage(uscMap1.Picture);
            graphics.SmoothingMode = Drawing2D.SmoothingMode.AntiAlias;

            Pen pen = new Pen(Color.Magenta, 1);
            Brush brush = new SolidBrush(pen.Color);

            ValuePoint[] valuePointArray;
            // With contour lines on, this pass has just filled the generator, so its own triangle
            // points are reused. Otherwise the points are produced from the map bounds and
            // _TrianglKoef alone.
            if (_IsDrawIzolines)
            {
                valuePointArray = _IzolineGenerator.GetTrianglePointArray();

            }
            else
            {
                valuePointArray = _IzolineGenerator.GenerateTrianglPointsArray(
                    _SituationMap.Bounds, _TrianglKoef);
            }

            foreach (ValuePoint valuePoint in valuePointArray)
            {
                // Moving the 3 × 3 box up and left by one pixel centres the dot on the point.
                PointF pointF = PointF.Subtract(uscMap1.MapToPoint(valuePoint.Point), new SizeF(1, 1));
                RectangleF rectangleF = new RectangleF(pointF, new SizeF(3, 3));
                graphics.FillPie(brush, rectangleF.X, rectangleF.Y, rectangleF.Width, rectangleF.Height, 0, 360);
            }
            graphics.Dispose();
            uscMap1.Refresh();
            Cursor = Cursors.Default;
        }

        /// <summary>
        /// Centres the icon on the pixel of the map point and writes the text starting at the
        /// icon's right edge. For a 16 × 16 icon at pixel (100,50), the icon's top-left is (93,43)
        /// and the text starts at (109,43).
        /// </summary>
        private void DrawImageToMap(Graphics graphics, Image image, PointF point,
            Font font, Brush brush, String text)
        {
            Point point2 = uscMap1.MapToPoint(point);
            point2.Offset(Convert.ToInt32(-0.5 * image.Width) + 1, Convert.ToInt32(-0.5 * image.Height) + 1);
            graphics.DrawImageUnscaled(image, point2);
            point2.Offset(image.Width, 0);
            graphics.DrawString(text, font, brush, point2);
        }

        /// <summary>
        /// Accepts the combo text with or without a percent sign. Leading and trailing '-', '+',
        /// '%' and spaces are stripped, so "150 %" becomes 150 and "-25%" becomes 25.
        /// </summary>
        private void SetZoom(String value)
        {
            Cursor = Cursors.WaitCursor;
            try
            {
                String ss = value.Trim(new char[] { '-', '+', '%', ' ' });
                int zoom = Convert.ToInt32(ss);
                uscMap1.Zoom = zoom;
            }
            catch
            {
                // Text that does not parse, or a value the control rejects by throwing, puts the
                // control's current zoom back in the box.
                ShowCurrentZoom();
            }
            Cursor = Cursors.Default;
        }

        private void ShowCurrentZoom()
        {
            // Writes "150%" without the space used by the list items; SetZoom accepts both forms.
            texZoom.Text = String.Format("{0}%", uscMap1.Zoom);
            texZoom.SelectAll();
        }

        /// <summary>
        /// Returns valueColumn if the result has a column of that name, ignoring case. Otherwise it
        /// returns the first result column, in column order, that matches one of the default names,
        /// spelled as in the default list. With columns {x, y, cm_max} and an empty argument it
        /// returns "cm_max"; with no match at all it returns null.
        /// </summary>
        private String GetProbableValueColumn(String valueColumn)
        {
            String[] _DefaultValueColumns = new string[]{
                        "averageConcentration", "cm_max", "maxConcentration",
                            "maximumConcentration"};

            String valueColumn2 = null;
            bool isValueColumnFound = false;
            foreach (String valueColumn3 in _ValueColumns)
            {
                if (String.Compare(valueColumn, valueColumn3, true) == 0)
                {
                    isValueColumnFound = true;
                    break;
                }
                else
                {
                    if (valueColumn2 == null)
                    {
                        foreach (String valueColumn4 in _DefaultValueColumns)
                        {
                            if (String.Compare(valueColumn4, valueColumn3, true) == 0)
                            {
                                valueColumn2 = valueColumn4;
                            }
                        }
                    }
                }
            }
            if (isValueColumnFound)
            {
                valueColumn2 = valueColumn;
            }
            return valueColumn2;
        }
        #region MapSetting

        /// <summary>
        /// Shared by DrawIzolines, which fills it, and DrawRectangleVertexes, which reads its
        /// triangle points.
        /// </summary>
        private IzolineGenerator _IzolineGenerator;
        private ValuePointColl _ValuePointColl;

        private Project _Project;
        private SituationMap _SituationMap;
        private SimulationResult _SimulationResult;
        private ValueLayerDesignColl _ValueLayerDesignColl;
        // Názvy parametrů odpovídající Value hodnotě.
        private List<String> _ValueColumns;
        /// <summary>
        /// Passed to the generator both for contouring and for the vertex overlay; the settings
        /// dialog can change it.
        /// </summary>
        private int _TrianglKoef = 10;
        private int _CountOfNeightbor = 12; // Odpovídá ploše kruhu.
        private int _izolineWidth = 1;
        /// <summary>
        /// Starts empty, so Load falls back to one of the default column names.
        /// </summary>
        private String _ValueColumn = String.Empty;
        // Byla-li změněna _ValueColum, je potřeba převytvořit 
        // _IzolineGenerator.
        private String _ValueColumnLast = String.Empty;
        private bool _IsDrawReferencePoints;
        private bool _IsDrawRectangleVertexes;

        private Image _ImagePoint;
        private Image _ImageLine;
        private Image _ImageSquare;
        private Image _ImageStartPoint;
        private Image _ImageEndPoint;
        private Image _ImageReferencePoint;
        /// <summary>
        /// Loaded in frmIzolines_Load and saved in frmIzolines_FormClosed under the name
        /// "IzolinesMap".
        /// </summary>
        private MapSettings _MapSettings = new PollutionSourceMapSettings(@"IzolinesMap");

        /// <summary>
        /// These starting values must agree with the Checked state of the matching menu items,
        /// because each click handler flips the item and copies its state here.
        /// </summary>
        private bool _IsDrawMap = true;
        private bool _IsDrawIzolines = true;
        private bool _IsDrawPollutionSources = true;
        private bool _IsDrawLegend = true;
        #endregion

        #region Event Handlers

        /// <summary>
        /// Sets things up in order: settings, the result imported from its own file, column names
        /// from the result's empty table, the value column, then the layer designs (capacity 50,
        /// default range) and a fresh generator. Only the map is drawn; overlays wait for a
        /// refresh.
        /// </summary>
        private void frmIzolines_Load(object sender, EventArgs e)
        {
            _MapSettings.Load();

            _SimulationResult.Import(_SimulationResult.FileName);
            DataTable dataTable = _SimulationResult.ResultColl.GetEmptyResultDataTable();
            if (dataTable != null && dataTable.Columns.Count > 0)
            {
                _ValueColumns = new List<string>(dataTable.Columns.Count);
                foreach (DataColumn dataColumn in dataTable.Columns)
                {
                    _ValueColumns.Add(dataColumn.ColumnName);
                }
            }

            _ValueColumn = GetProbableValueColumn(_ValueColumn);

            // Vyplnění ValueLayerDesignColl
            _ValueLayerDesignColl = new ValueLayerDesignColl(50);
            _ValueLayerDesignColl.SetRangeDefault();

            _IzolineGenerator = new IzolineGenerator();

            _ValueLayerDesignColl.SetRangeDefault();

            DrawMap();
        }

        private void frmIzolines_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Saves the map settings loaded in frmIzolines_Load.
            _MapSettings.Save();
        }

        /// <summary>
        /// Copies the picture as drawn, overlays included; a clipboard failure is shown as a
        /// message and not thrown.
        /// </summary>
        private void butCopyImage_Click(object sender, EventArgs e)
        {
            Cursor = Cursors.WaitCursor;
            try
            {
                Clipboard.SetImage(uscMap1.Picture);
            }
            catch (Exception exception)
            {
                MessageBox.Show(exception.Message, "Kopírovat",
                        MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            Cursor = Cursors.Default;
        }

        private void butClose_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// The picture is saved with all its overlays. FilterIndex is 1-based and follows the order
        /// of the filter string; an index outside 1–4 keeps the PNG default.
        /// </summary>
        private void butSaveImage_Click(object sender, EventArgs e)
        {
            SaveFileDialog saveFileDialog = new SaveFileDialog();
            saveFileDialog.OverwritePrompt = true;
            saveFileDialog.AddExtension = true;
            saveFileDialog.Filter =
                "BMP - Windows Bitmap|*.bmp" + "|" +
                "GIF - Compuserve GIF|*.gif" + "|" +
                "JPG - Joint Photographic Experts Group|*.jpg" + "|" +
                "PNG - Portable Network Graphics|*.png";
            saveFileDialog.FilterIndex = 1;
            if (saveFileDialog.ShowDialog() == DialogResult.OK)
            {
                ImageFormat format = ImageFormat.Png;
                switch (saveFileDialog.FilterIndex)
                {
                    case 1:
                        format = ImageFormat.Bmp;
                        break;
                    case 2:
                        format = ImageFormat.Gif;
                        break;
                    case 3:
                        format = ImageFormat.Jpeg;
                        break;
                    case 4:
                        format = ImageFormat.Png;
                        break;
                }
                uscMap1.Picture.Save(saveFileDialog.FileName, format);
            }
        }

        /// <summary>
        /// The form has KeyPreview on, so it sees these keys before the focused control. F5 redraws
        /// even when auto refresh is off.
        /// </summary>
        private void frmIzolines_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape)
            {
                Close();
            }
            else if (e.KeyCode == Keys.F5)
            {
                Draw();
            }
        }

        private void uscMap1_OnMapCrossMoved(object sender, PointF point)
        {
        }

        /// <summary>
        /// Keeps the combo box in step with zoom changes made on the map, for example by the mouse
        /// wheel, then redraws if auto refresh is on.
        /// </summary>
        private void uscMap1_OnZoomChanged(object sender, int zoom)
        {
            ShowCurrentZoom();
            AutoDraw();
        }

        private void uscMap1_MouseClick(object sender, MouseEventArgs e)
        {
            // Posune focus mimo MapCtrl, jinak byl kód v KeyDown 
            // volán 2x.
            labForFocus.Focus();
        }

        /// <summary>
        /// Hands the dialog the current column list, value column, layer designs and generator
        /// parameters. On OK all five settings are replaced, and a new value column makes the next
        /// DrawIzolines build a fresh generator; on Cancel nothing changes.
        /// </summary>
        private void butSetting_Click(object sender, EventArgs e)
        {
            frmIzolinesEdit frmIzolinesEdit = new frmIzolinesEdit(
                _ValueColumns, _ValueColumn, _SimulationResult,
                _ValueLayerDesignColl, _TrianglKoef, _CountOfNeightbor, _izolineWidth);
            if (frmIzolinesEdit.ShowDialog() == DialogResult.OK)
            {
                _ValueLayerDesignColl = frmIzolinesEdit.ValueLayerDesignColl;
                _ValueColumn = frmIzolinesEdit.ValueColumn;
                _TrianglKoef = frmIzolinesEdit.TrianglKoef;
                _CountOfNeightbor = frmIzolinesEdit.CountOfNeightbor;
                _izolineWidth = frmIzolinesEdit.IzolineWidth;

                AutoDraw();
            }
        }

        /// <summary>
        /// The zoom is applied when an item is chosen, when focus leaves the box, or on Enter.
        /// </summary>
        private void texZoom_SelectedIndexChanged(object sender, EventArgs e)
        {
            SetZoom(texZoom.Text);
        }

        private void texZoom_Leave(object sender, EventArgs e)
        {
            SetZoom(texZoom.Text);
        }

        private void texZoom_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                SetZoom(texZoom.Text);
            }
        }

        /// <summary>
        /// Turning auto refresh on redraws at once; turning it off leaves the picture as it is.
        /// </summary>
        private void cheAutoRefresh_Click(object sender, EventArgs e)
        {
            cheAutoRefresh.Checked = !cheAutoRefresh.Checked;
            AutoDraw();
        }

        private void butRefresh_ButtonClick(object sender, EventArgs e)
        {
            Draw();
        }

        /// <summary>
        /// Each toggle handler flips its own menu check, copies it into the matching _IsDraw flag
        /// and redraws only when auto refresh is on; the same pattern follows for every layer.
        /// </summary>
        private void cheMap_Click(object sender, EventArgs e)
        {
            cheMap.Checked = ! cheMap.Checked;
            _IsDrawMap = cheMap.Checked;
            AutoDraw();
        }

        private void cheIzolines_Click(object sender, EventArgs e)
        {
            cheIzolines.Checked = ! cheIzolines.Checked;
            _IsDrawIzolines = cheIzolines.Checked;
            AutoDraw();
        }

        private void cheReferencePoints_Click(object sender, EventArgs e)
        {
            cheReferencePoints.Checked = ! cheReferencePoints.Checked;
            _IsDrawReferencePoints = cheReferencePoints.Checked;
            AutoDraw();
        }

        private void chePollutionSources_Click(object sender, EventArgs e)
        {
            chePollutionSources.Checked = ! chePollutionSources.Checked;
            _IsDrawPollutionSources = chePollutionSources.Checked;
            AutoDraw();
        }

        private void cheRectangleVertexes_Click(object sender, EventArgs e)
        {
            cheRectangleVertexes.Checked = ! cheRectangleVertexes.Checked;
            _IsDrawRectangleVertexes = cheRectangleVertexes.Checked;
            AutoDraw();
        }

        private void cheLegend_Click(object sender, EventArgs e)
        {
            cheLegend.Checked = ! cheLegend.Checked;
            _IsDrawLegend = cheLegend.Checked;
            AutoDraw();
        }

        #endregion
    }
}
