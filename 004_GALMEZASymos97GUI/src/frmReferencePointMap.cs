/*
 * Shows a situation map in a tool window where reference points are viewed, placed one at a time,
 * moved, or generated in bulk over a dragged rectangle. The form holds no points of its own:
 * clicks on the uscMap control are turned into events (create, create collection, update) that
 * subscribers handle. The one exception is the rectangle path, which adds the generated points
 * straight to the shared ReferencePointColl before raising its event. ShowItem redraws the
 * selected points over the map after every zoom change or generation. Altitude values in the
 * status bar come from whoever handles OnAltitudeRequest.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.ComponentModel;
using System.Windows.Forms;
using GALMEZA.Library;
using GALMEZA.Symos97.Base;

namespace GALMEZA.Symos97.GUI
{
	public class frmReferencePointMap: System.Windows.Forms.Form
	{
        /// <summary>
        /// Source of the background image and its coordinate bounds, read once in the Load handler.
        /// </summary>
        private SituationMap _SituationMap;

        /// <summary>
        /// True only while the coordinate-update mode is chosen. It makes a map point click raise
        /// OnUpdateReferencePoint instead of OnCreateReferencePoint.
        /// </summary>
        private bool _IsEditMode;
        /// <summary>
        /// Input mode that the update mode applies. It stays at its default None until SetFor is
        /// called with a non-null item.
        /// </summary>
        private uscMap.InputModeEnum _UpdateInputMode;

        /// <summary>
        /// Shared collection that rectangle-generated points are added to; its highest number seeds
        /// the numbering of new points.
        /// </summary>
        private ReferencePointColl _ReferencePointColl;
        /// <summary>
        /// Points currently drawn on the map. This is null until ShowItem(coll) is called or a
        /// rectangle generation succeeds.
        /// </summary>
        private ReferencePointColl _SelectedReferencePointColl;

		private System.ComponentModel.IContainer components;

        public delegate void CreateReferencePointCallBack(object sender, PointF point, bool autoSetAltitude);
        public event CreateReferencePointCallBack OnCreateReferencePoint;
        public delegate void CreateReferencePointCollCallBack(object sender, ReferencePointColl referencePointColl, bool autoSetAltitude);
        public event CreateReferencePointCollCallBack OnCreateReferencePointColl;
        public delegate void UpdateReferencePointCallBack(object sender, PointF point, bool autoSetAltitude);
        public event UpdateReferencePointCallBack OnUpdateReferencePoint;
        /// <summary>
        /// The altitude and the missing flag are passed by ref so one handler can both supply a
        /// height and report that none exists; callers preset the flag to true.
        /// </summary>
        public delegate void AltitudeRequestCallBack(object sender, PointF point, ref float altitude, ref bool isMissingAltitude);
        public event AltitudeRequestCallBack OnAltitudeRequest;

        private System.Windows.Forms.ToolStripMenuItem butOnlyUpdate;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripLabel labMode;
        private System.Windows.Forms.Label labForFocus;
        private System.Windows.Forms.ToolStripSplitButton butCurrentMode;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
        private System.Windows.Forms.ToolStripMenuItem butAutoSetAltitude;
        private System.Windows.Forms.ImageList imageList1;
        private uscMap uscMap1;
        private System.Windows.Forms.ToolStripStatusLabel labLastPosition;
        private System.Windows.Forms.ToolStripStatusLabel texLastPosition;
        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.ToolStripButton butSaveImage;
        private System.Windows.Forms.ToolStripButton butCopy;
        private System.Windows.Forms.ToolStripButton butSetting;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ToolStripLabel labZoom;
        private System.Windows.Forms.ToolStripComboBox texZoom;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripStatusLabel texCurentPosition;
        private GALMEZA.Forms.RealPosition realPosition1;
        private System.Windows.Forms.StatusStrip statusStrip1;
        private System.Windows.Forms.ToolStripStatusLabel labCurentPosition;
        private System.Windows.Forms.ToolStripMenuItem butCreateReferencePoint;
        private System.Windows.Forms.ToolStripMenuItem butCreateReferencePointGroup;
        private System.Windows.Forms.ToolStripMenuItem butRead;
        private System.Windows.Forms.HelpProvider helpProvider1;
        /// <summary>
        /// Appearance settings, loaded on Load and saved on FormClosed; they supply the opacity for
        /// the active and inactive window.
        /// </summary>
        private MapSettings _MapSettings = new PollutionSourceMapSettings("ReferencePointMapSettings");

        /// <summary>
        /// Marker icon, looked up by the "ReferencePoint" key that InitializeComponent assigns in
        /// imageList1.
        /// </summary>
        private Image _ImageReferencePoint;

        public frmReferencePointMap()
        {
            InitializeComponent();

            helpProvider1.HelpNamespace = MyAssembly.GetHelpNameSpace();
        }

        public frmReferencePointMap(SituationMap situationMap, ReferencePointColl referencePointColl)
            : this()
        {
            // Moves the focus-only label off-screen so it is never visible while remaining the
            // target that map clicks send focus to.
            labForFocus.Top = -100;

            _SituationMap = situationMap;

            _ReferencePointColl = referencePointColl;

            _ImageReferencePoint = imageList1.Images["ReferencePoint"];
        }

        public void ShowItem(ReferencePointColl selectedReferencePointColl)
        {
            _SelectedReferencePointColl = selectedReferencePointColl;

            ShowItem();
        }

        /// <summary>
        /// The map is cleared first, so markers must be redrawn each time. Each non-null point is
        /// drawn in red with its Number beside it onto uscMap1.Picture, and Refresh then shows the
        /// result. A null selection leaves just the cleared map.
        /// </summary>
        public void ShowItem()
        {
            uscMap1.Clear();

            if (_SelectedReferencePointColl != null)
            {
                Pen sel = new Pen(Color.Red, 1f);
                Brush selBrush = new SolidBrush(sel.Color);
                Font selFont = new Font("Arial", 10f);

                Graphics graphics = Graphics.FromImage(uscMap1.Picture);
                graphics.SmoothingMode = SmoothingMode.AntiAlias;

                foreach (ReferencePoint item in _SelectedReferencePointColl)
                {
                    if (item != null)
                    {
                        DrawImageToMap(graphics, _ImageReferencePoint, item.Location, selFont, selBrush, item.Number.ToString());
                    }
                }

                graphics.Dispose();
            }
            uscMap1.Refresh();
        }

        /// <summary>
        /// Converts map coordinates to picture pixels and centres the icon on them. For example, a
        /// 16×16 icon gives an offset of -8+1 = -7 on both axes, and the label then starts 16 px
        /// right of the icon's left edge, at x+9 from the point.
        /// </summary>
        private void DrawImageToMap(Graphics graphics, Image image, PointF point, Font font, Brush brush, string text)
        {
            Point location = uscMap1.MapToPoint(point);

            location.Offset(Convert.ToInt32(-0.5 * image.Width) + 1, Convert.ToInt32(-0.5 * image.Height) + 1);

            graphics.DrawImageUnscaled(image, location);

            location.Offset(image.Width, 0);

            graphics.DrawString(text, font, brush, location);
        }

        /// <summary>
        /// A non-null item selects point-placing input for the update mode. The mode is applied to
        /// the map at once only if the update mode is already active; otherwise it waits until
        /// OnlyUpdate_Click applies it.
        /// </summary>
        public void SetFor(ReferencePoint item)
        {
            if (item == null)
            {
                _UpdateInputMode = uscMap.InputModeEnum.None;
            }
            else if (item is ReferencePoint)
            {
                _UpdateInputMode = uscMap.InputModeEnum.CreatePoint;
            }

            if (_IsEditMode)
            {
                uscMap1.InputMode = _UpdateInputMode;
            }
        }

        /// <summary>
        /// Strips sign, percent and space characters from both ends, so "150 %" becomes 150 and
        /// "-25" becomes 25. Any exception, whether from parsing text such as "abc" or from setting
        /// Zoom, is swallowed and the box is reset to the map's actual zoom.
        /// </summary>
        private void SetZoom(string value)
        {
            this.Cursor = Cursors.WaitCursor;
            try
            {
                string prepared = value.Trim(new char[] { '-', '+', '%', ' ' });

                int val = Convert.ToInt32(prepared);
                uscMap1.Zoom = val;
            }
            catch
            {
                ShowCurrentZoom();
            }
            this.Cursor = Cursors.Default;
        }

        private void ShowCurrentZoom()
        {
            // Written without the space used by the list items; SetZoom strips either form.
            texZoom.Text = string.Format("{0}%", uscMap1.Zoom);
            texZoom.SelectAll();
        }

        private void ShowDescription(PointF point)
        {
            // Altitude is only queried when auto-altitude is checked. Without a subscriber the
            // preset missing flag stays true and the status bar shows the unknown-altitude text.
            if (butAutoSetAltitude.Checked)
            {
                float altitude = 0;
                bool isMissingAltitude = true;

                if (OnAltitudeRequest != null)
                {
                    OnAltitudeRequest(this, point, ref altitude, ref isMissingAltitude);
                }

                if (isMissingAltitude)
                {
                    texLastPosition.Text = string.Format("[{0}; {1}; výška ?]", point.X, point.Y);
                }
                else
                {
                    texLastPosition.Text = string.Format("[{0}; {1}; výška {2} m]", point.X, point.Y, altitude);
                }
            }
            else
            {
                texLastPosition.Text = string.Format("[{0}; {1}]", point.X, point.Y);
            }
        }

        /// <summary>
        /// Reports both corners, their centre and the absolute extent. For example, start (10, 20)
        /// and end (40, 5) give sizes 30 and 15 regardless of drag direction. The altitude is
        /// requested for the centre point only.
        /// </summary>
        private void ShowDescription(PointF startPoint, PointF endPoint)
        {
            PointF center = MyGeo.GetCenterPoint(startPoint, endPoint);

            float sizeX = Math.Abs(endPoint.X - startPoint.X);
            float sizeY = Math.Abs(endPoint.Y - startPoint.Y);

            if (butAutoSetAltitude.Checked)
            {
                float altitude = 0;
                bool isMissingAltitude = true;

                if (OnAltitudeRequest != null)
                {
                    OnAltitudeRequest(this, center, ref altitude, ref isMissingAltitude);
                }

                if (isMissingAltitude)
                {
                    texLastPosition.Text = string.Format("[{0}; {1}]-[{2}; {3}] střed [{4}; {5}; výška ?] rozměry [{6}; {7} m]", startPoint.X, startPoint.Y, endPoint.X, endPoint.Y, center.X, center.Y, sizeX, sizeY);
                }
                else
                {
                    texLastPosition.Text = string.Format("[{0}; {1}]-[{2}; {3}] střed [{4}; {5}; výška {6} m] rozměry [{7}; {8} m]", startPoint.X, startPoint.Y, endPoint.X, endPoint.Y, center.X, center.Y, altitude, sizeX, sizeY);
                }
            }
            else
            {
                texLastPosition.Text = string.Format("[{0}; {1}]-[{2}; {3}] střed [{4}; {5}] rozměry [{6}; {7} m]", startPoint.X, startPoint.Y, endPoint.X, endPoint.Y, center.X, center.Y, sizeX, sizeY);
            }
        }

        private void frmReferencePointMap_Load(object sender, System.EventArgs e)
		{
            _MapSettings.Load();
        
            // The map gets its own Bitmap copy of the image. Bounds are set only together with a
            // picture, so a missing image leaves the designer defaults in place.
            Image image = _SituationMap.GetImage();
            if (image != null)
            {
                uscMap1.MapPicture = new Bitmap(image);
                uscMap1.MapBounds = _SituationMap.Bounds;
            }
		}

        private void frmReferencePointMap_FormClosed(object sender, FormClosedEventArgs e)
        {
            _MapSettings.Save();
        }

        private void uscMap1_OnMapCrossMoved(object sender, PointF point)
        {
            texCurentPosition.Text = string.Format("[{0}; {1}]", point.X, point.Y);
        }

        private void uscMap1_MouseClick(object sender, MouseEventArgs e)
        {
            // Sends focus away from the toolbar after a map click, which also fires texZoom_Leave
            // if the zoom box had focus and applies its text.
            labForFocus.Focus();
        }

        /// <summary>
        /// Marker pixel positions depend on zoom, so the selection is redrawn after every zoom
        /// change.
        /// </summary>
        private void uscMap1_OnZoomChanged(object sender, int zoom)
        {
            ShowCurrentZoom();
            ShowItem();
        }

        private void texZoom_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                SetZoom(texZoom.Text);
            }
        }

        private void texZoom_Leave(object sender, System.EventArgs e)
        {
            SetZoom(texZoom.Text);
        }

        private void texZoom_SelectedIndexChanged(object sender, EventArgs e)
        {
            SetZoom(texZoom.Text);
        }

        /// <summary>
        /// Each mode handler copies the chosen menu item's text and icon into the split button.
        /// This handler alone sets _IsEditMode and uses the input mode stored by SetFor, which is
        /// None if SetFor has not supplied an item.
        /// </summary>
        private void OnlyUpdate_Click(object sender, EventArgs e)
        {
            butCurrentMode.Text = ((ToolStripMenuItem)sender).Text;
            butCurrentMode.Image = ((ToolStripMenuItem)sender).Image;
            butCurrentMode.ImageTransparentColor = ((ToolStripMenuItem)sender).ImageTransparentColor;

            uscMap1.InputMode = _UpdateInputMode;

            _IsEditMode = true;
        }

        private void NewPoint_Click(object sender, EventArgs e)
        {
            butCurrentMode.Text = ((ToolStripMenuItem)sender).Text;
            butCurrentMode.Image = ((ToolStripMenuItem)sender).Image;
            butCurrentMode.ImageTransparentColor = ((ToolStripMenuItem)sender).ImageTransparentColor;

            uscMap1.InputMode = uscMap.InputModeEnum.CreatePoint;

            _IsEditMode = false;
        }

        private void butCreateReferencePointGroup_Click(object sender, EventArgs e)
        {
            butCurrentMode.Text = ((ToolStripMenuItem)sender).Text;
            butCurrentMode.Image = ((ToolStripMenuItem)sender).Image;
            butCurrentMode.ImageTransparentColor = ((ToolStripMenuItem)sender).ImageTransparentColor;

            uscMap1.InputMode = uscMap.InputModeEnum.CreateRectangle;

            _IsEditMode = false;
        }

        private void butRead_Click(object sender, EventArgs e)
        {
            butCurrentMode.Text = ((ToolStripMenuItem)sender).Text;
            butCurrentMode.Image = ((ToolStripMenuItem)sender).Image;
            butCurrentMode.ImageTransparentColor = ((ToolStripMenuItem)sender).ImageTransparentColor;

            uscMap1.InputMode = uscMap.InputModeEnum.None;

            _IsEditMode = false;
        }

        private void butCopy_Click(object sender, EventArgs e)
        {
            this.Cursor = Cursors.WaitCursor;
            try
            {
                Clipboard.SetImage(uscMap1.Picture);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Kopírovat", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            this.Cursor = Cursors.Default;
        }

        /// <summary>
        /// The last-position text is updated before any event is raised. Both events receive the
        /// toolbar's auto-altitude state, and the update event is used while the update mode is
        /// active.
        /// </summary>
        private void uscMap1_OnMapCreatePoint(object sender, PointF point)
        {
            ShowDescription(point);

            if (OnCreateReferencePoint != null)
            {
                if (_IsEditMode)
                {
                    if (OnUpdateReferencePoint != null)
                    {
                        OnUpdateReferencePoint(this, point, butAutoSetAltitude.Checked);
                    }
                }
                else
                {
                    OnCreateReferencePoint(this, point, butAutoSetAltitude.Checked);
                }
            }
        }

        /// <summary>
        /// The rectangle's location and its right/bottom edge are taken as the two corners. The
        /// generator dialog proposes numbering from GetMaxNumber()+1, so new numbers follow the
        /// existing ones.
        /// </summary>
        private void uscMap1_OnMapCreateRectangle(object sender, RectangleF rectangle)
        {
            PointF startPoint = rectangle.Location;
            PointF endPoint = new PointF(rectangle.Right, rectangle.Bottom);

            ShowDescription(startPoint, endPoint);
            
            frmReferencePointGeneratorByMap frm = new frmReferencePointGeneratorByMap(startPoint, endPoint, butAutoSetAltitude.Checked, _ReferencePointColl.GetMaxNumber() + 1);
            if (frm.ShowDialog() == DialogResult.OK)
            {
                Cursor = Cursors.WaitCursor;

                // The points are added to the shared collection here, and the returned subset
                // becomes the new selection. The event then receives that subset with the dialog's
                // own altitude choice, which may differ from the toolbar check.
                _SelectedReferencePointColl = _ReferencePointColl.AddByArray(frm.Points, frm.Altitude, frm.HeightAboveGround, frm.StartId, frm.StepId, false, true);

                if (OnCreateReferencePointColl != null)
                {
                    OnCreateReferencePointColl(this, _SelectedReferencePointColl, frm.AutoSetAltitude);
                }

                ShowItem();

                Cursor = Cursors.Default;
            }
        }

        private void butAutoSetAltitude_Click(object sender, EventArgs e)
        {
            // The check state is toggled manually because CheckOnClick is not set on this item in
            // InitializeComponent.
            butAutoSetAltitude.Checked = !butAutoSetAltitude.Checked;
        }

        private void uscMap1_OnMapSelectPoint(object sender, PointF point)
        {
            ShowDescription(point);
        }

        private void butCurrentMode_Click(object sender, EventArgs e)
        {
            // A click on the button part opens the mode menu, unless the button reports itself as
            // pressed.
            if (!butCurrentMode.Pressed && butCurrentMode.Selected)
            {
                butCurrentMode.ShowDropDown();
            }
        }

        private void butSaveImage_Click(object sender, EventArgs e)
        {
            SaveFileDialog dialog = new SaveFileDialog();

            dialog.OverwritePrompt = true;
            dialog.AddExtension = true;
            dialog.Filter = "BMP - Windows Bitmap|*.bmp|GIF - Compuserve GIF|*.gif|JPG - Joint Photographic Experts Group|*.jpg|PNG - Portable Network Graphics|*.png";
            // FilterIndex is 1-based and follows the order of the filter string; the switch maps
            // 1–4 to BMP, GIF, JPEG and PNG, with PNG as the fallback.
            dialog.FilterIndex = 1;

            if (dialog.ShowDialog() == DialogResult.OK)
            {
                System.Drawing.Imaging.ImageFormat format = System.Drawing.Imaging.ImageFormat.Png;
                switch (dialog.FilterIndex)
                {
                    case 1:
                        format = System.Drawing.Imaging.ImageFormat.Bmp;
                        break;
                    case 2:
                        format = System.Drawing.Imaging.ImageFormat.Gif;
                        break;
                    case 3:
                        format = System.Drawing.Imaging.ImageFormat.Jpeg;
                        break;
                    case 4:
                        format = System.Drawing.Imaging.ImageFormat.Png;
                        break;
                }

                // Saves the rendered picture, including any drawn markers, not the raw map image.
                uscMap1.Picture.Save(dialog.FileName, format);
            }
        }

        private void frmReferencePointMap_Activated(object sender, EventArgs e)
        {
            this.Opacity = _MapSettings.ActivateOpacity;
        }

        private void frmReferencePointMap_Deactivate(object sender, EventArgs e)
        {
            this.Opacity = _MapSettings.DeactivateOpacity;
        }

        private void butSetting_Click(object sender, EventArgs e)
        {
            // The dialog receives this form and the same settings object. After OK the active
            // opacity is applied at once, because the window is active while the dialog closes.
            frmMapSettings frm = new frmMapSettings(this, _MapSettings);
            if (frm.ShowDialog() == DialogResult.OK)
            {
                this.Opacity = _MapSettings.ActivateOpacity;
            }
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// The components container owns imageList1 and realPosition1, which were created with it,
        /// so they are disposed here.
        /// </summary>
        protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}

			base.Dispose( disposing );
		}

		/// <summary>
		/// Creates and lays out the toolbar, mode menu, status bar and map control, and wires every
		/// handler in this class. The image list key "ReferencePoint" set here is what the
		/// constructor relies on to find the marker icon.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmReferencePointMap));
            this.labMode = new System.Windows.Forms.ToolStripLabel();
            this.labForFocus = new System.Windows.Forms.Label();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.labLastPosition = new System.Windows.Forms.ToolStripStatusLabel();
            this.texLastPosition = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.butSaveImage = new System.Windows.Forms.ToolStripButton();
            this.butCopy = new System.Windows.Forms.ToolStripButton();
            this.butSetting = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.labZoom = new System.Windows.Forms.ToolStripLabel();
            this.texZoom = new System.Windows.Forms.ToolStripComboBox();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.butCurrentMode = new System.Windows.Forms.ToolStripSplitButton();
            this.butRead = new System.Windows.Forms.ToolStripMenuItem();
            this.butOnlyUpdate = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.butCreateReferencePoint = new System.Windows.Forms.ToolStripMenuItem();
            this.butCreateReferencePointGroup = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.butAutoSetAltitude = new System.Windows.Forms.ToolStripMenuItem();
            this.texCurentPosition = new System.Windows.Forms.ToolStripStatusLabel();
            this.realPosition1 = new GALMEZA.Forms.RealPosition(this.components);
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.labCurentPosition = new System.Windows.Forms.ToolStripStatusLabel();
            this.uscMap1 = new GALMEZA.Symos97.GUI.uscMap();
            this.helpProvider1 = new System.Windows.Forms.HelpProvider();
            this.toolStrip1.SuspendLayout();
            this.statusStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // labMode
            // 
            this.labMode.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.labMode.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.labMode.Name = "labMode";
            this.labMode.Size = new System.Drawing.Size(35, 22);
            this.labMode.Text = "Mód:";
            this.labMode.TextDirection = System.Windows.Forms.ToolStripTextDirection.Horizontal;
            // 
            // labForFocus
            // 
            this.labForFocus.AutoSize = true;
            this.labForFocus.Location = new System.Drawing.Point(12, 32);
            this.labForFocus.Name = "labForFocus";
            this.labForFocus.Size = new System.Drawing.Size(107, 13);
            this.labForFocus.TabIndex = 3;
            this.labForFocus.Text = "Jen pro focus z mapy";
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Magenta;
            this.imageList1.Images.SetKeyName(0, "ViewDoc 16x16.png");
            this.imageList1.Images.SetKeyName(1, "Copy.png");
            this.imageList1.Images.SetKeyName(2, "GetAltitude.png");
            this.imageList1.Images.SetKeyName(3, "RefreshData.png");
            this.imageList1.Images.SetKeyName(4, "Save24.png");
            this.imageList1.Images.SetKeyName(5, "ReferencePoint");
            // 
            // labLastPosition
            // 
            this.labLastPosition.AutoSize = false;
            this.labLastPosition.Name = "labLastPosition";
            this.labLastPosition.Size = new System.Drawing.Size(100, 17);
            this.labLastPosition.Text = "Poslední pozice:";
            this.labLastPosition.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // texLastPosition
            // 
            this.texLastPosition.Name = "texLastPosition";
            this.texLastPosition.Size = new System.Drawing.Size(12, 17);
            this.texLastPosition.Text = "-";
            this.texLastPosition.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // toolStrip1
            // 
            this.toolStrip1.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.butSaveImage,
            this.butCopy,
            this.butSetting,
            this.toolStripSeparator3,
            this.labZoom,
            this.texZoom,
            this.toolStripSeparator2,
            this.labMode,
            this.butCurrentMode});
            this.toolStrip1.Location = new System.Drawing.Point(0, 0);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
            this.toolStrip1.Size = new System.Drawing.Size(651, 25);
            this.toolStrip1.TabIndex = 6;
            // 
            // butSaveImage
            // 
            this.butSaveImage.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.butSaveImage.Image = global::GALMEZA.Symos97.GUI.Properties.Resources.Save24;
            this.butSaveImage.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.butSaveImage.Name = "butSaveImage";
            this.butSaveImage.Size = new System.Drawing.Size(23, 22);
            this.butSaveImage.Text = "Uložit";
            this.butSaveImage.ToolTipText = "Uložit obrázek do souboru";
            this.butSaveImage.Click += new System.EventHandler(this.butSaveImage_Click);
            // 
            // butCopy
            // 
            this.butCopy.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.butCopy.Image = global::GALMEZA.Symos97.GUI.Properties.Resources.Copy;
            this.butCopy.ImageTransparentColor = System.Drawing.Color.Black;
            this.butCopy.Name = "butCopy";
            this.butCopy.Size = new System.Drawing.Size(23, 22);
            this.butCopy.Text = "Kopírovat";
            this.butCopy.ToolTipText = "Uložit obrázek do schránky";
            this.butCopy.Click += new System.EventHandler(this.butCopy_Click);
            // 
            // butSetting
            // 
            this.butSetting.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.butSetting.Image = global::GALMEZA.Symos97.GUI.Properties.Resources.Control_Panel2;
            this.butSetting.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.butSetting.Name = "butSetting";
            this.butSetting.Size = new System.Drawing.Size(23, 22);
            this.butSetting.Text = "Nastavení…";
            this.butSetting.ToolTipText = "Dialog nastavení vzhledu mapy";
            this.butSetting.Click += new System.EventHandler(this.butSetting_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(6, 25);
            // 
            // labZoom
            // 
            this.labZoom.Name = "labZoom";
            this.labZoom.Size = new System.Drawing.Size(42, 22);
            this.labZoom.Text = "Zoom:";
            this.labZoom.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // texZoom
            // 
            this.texZoom.Items.AddRange(new object[] {
            "25 %",
            "50 %",
            "100 %",
            "150 %",
            "200 %",
            "300 %",
            "400 %",
            "500 %"});
            this.texZoom.MaxLength = 5;
            this.texZoom.Name = "texZoom";
            this.texZoom.Size = new System.Drawing.Size(75, 25);
            this.texZoom.Text = "100 %";
            this.texZoom.ToolTipText = "Zvětšení";
            this.texZoom.Leave += new System.EventHandler(this.texZoom_Leave);
            this.texZoom.KeyDown += new System.Windows.Forms.KeyEventHandler(this.texZoom_KeyDown);
            this.texZoom.SelectedIndexChanged += new System.EventHandler(this.texZoom_SelectedIndexChanged);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(6, 25);
            // 
            // butCurrentMode
            // 
            this.butCurrentMode.BackColor = System.Drawing.SystemColors.Control;
            this.butCurrentMode.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.butRead,
            this.butOnlyUpdate,
            this.toolStripSeparator1,
            this.butCreateReferencePoint,
            this.butCreateReferencePointGroup,
            this.toolStripSeparator4,
            this.butAutoSetAltitude});
            this.butCurrentMode.Image = global::GALMEZA.Symos97.GUI.Properties.Resources.Search;
            this.butCurrentMode.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.butCurrentMode.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.butCurrentMode.ImageTransparentColor = System.Drawing.Color.Black;
            this.butCurrentMode.Name = "butCurrentMode";
            this.butCurrentMode.Size = new System.Drawing.Size(91, 22);
            this.butCurrentMode.Text = "Prohlížení";
            this.butCurrentMode.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.butCurrentMode.ButtonClick += new System.EventHandler(this.butCurrentMode_Click);
            // 
            // butRead
            // 
            this.butRead.Image = global::GALMEZA.Symos97.GUI.Properties.Resources.Search;
            this.butRead.Name = "butRead";
            this.butRead.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.R)));
            this.butRead.Size = new System.Drawing.Size(290, 22);
            this.butRead.Text = "P&rohlížení";
            this.butRead.Click += new System.EventHandler(this.butRead_Click);
            // 
            // butOnlyUpdate
            // 
            this.butOnlyUpdate.Name = "butOnlyUpdate";
            this.butOnlyUpdate.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.A)));
            this.butOnlyUpdate.Size = new System.Drawing.Size(290, 22);
            this.butOnlyUpdate.Text = "&Aktualizace souřadnic";
            this.butOnlyUpdate.Click += new System.EventHandler(this.OnlyUpdate_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(287, 6);
            // 
            // butCreateReferencePoint
            // 
            this.butCreateReferencePoint.Image = global::GALMEZA.Symos97.GUI.Properties.Resources.Cross;
            this.butCreateReferencePoint.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.butCreateReferencePoint.ImageTransparentColor = System.Drawing.Color.Black;
            this.butCreateReferencePoint.Name = "butCreateReferencePoint";
            this.butCreateReferencePoint.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.B)));
            this.butCreateReferencePoint.Size = new System.Drawing.Size(290, 22);
            this.butCreateReferencePoint.Text = "Nový referenční &bod";
            this.butCreateReferencePoint.Click += new System.EventHandler(this.NewPoint_Click);
            // 
            // butCreateReferencePointGroup
            // 
            this.butCreateReferencePointGroup.Image = global::GALMEZA.Symos97.GUI.Properties.Resources.Box;
            this.butCreateReferencePointGroup.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.butCreateReferencePointGroup.ImageTransparentColor = System.Drawing.Color.Black;
            this.butCreateReferencePointGroup.Name = "butCreateReferencePointGroup";
            this.butCreateReferencePointGroup.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.P)));
            this.butCreateReferencePointGroup.Size = new System.Drawing.Size(290, 22);
            this.butCreateReferencePointGroup.Text = "&Plošné přidání referenčních bodů";
            this.butCreateReferencePointGroup.Click += new System.EventHandler(this.butCreateReferencePointGroup_Click);
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            this.toolStripSeparator4.Size = new System.Drawing.Size(287, 6);
            // 
            // butAutoSetAltitude
            // 
            this.butAutoSetAltitude.Name = "butAutoSetAltitude";
            this.butAutoSetAltitude.Size = new System.Drawing.Size(290, 22);
            this.butAutoSetAltitude.Text = "Automaticky doplnit nadmořskou &výšku";
            this.butAutoSetAltitude.Click += new System.EventHandler(this.butAutoSetAltitude_Click);
            // 
            // texCurentPosition
            // 
            this.texCurentPosition.AutoSize = false;
            this.texCurentPosition.Name = "texCurentPosition";
            this.texCurentPosition.Size = new System.Drawing.Size(150, 17);
            this.texCurentPosition.Text = "[0;0]";
            this.texCurentPosition.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // statusStrip1
            // 
            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.labCurentPosition,
            this.texCurentPosition,
            this.labLastPosition,
            this.texLastPosition});
            this.statusStrip1.Location = new System.Drawing.Point(0, 506);
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.Size = new System.Drawing.Size(651, 22);
            this.statusStrip1.TabIndex = 5;
            this.statusStrip1.Text = "statusStrip1";
            // 
            // labCurentPosition
            // 
            this.labCurentPosition.Name = "labCurentPosition";
            this.labCurentPosition.Size = new System.Drawing.Size(91, 17);
            this.labCurentPosition.Text = "Aktuální pozice:";
            this.labCurentPosition.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // uscMap1
            // 
            this.uscMap1.AutoScroll = true;
            this.uscMap1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            this.uscMap1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.uscMap1.InputMode = GALMEZA.Symos97.GUI.uscMap.InputModeEnum.None;
            this.uscMap1.Location = new System.Drawing.Point(0, 25);
            this.uscMap1.MapBounds = ((System.Drawing.RectangleF)(resources.GetObject("uscMap1.MapBounds")));
            this.uscMap1.MapPicture = ((System.Drawing.Bitmap)(resources.GetObject("uscMap1.MapPicture")));
            this.uscMap1.MapSelectPoint = ((System.Drawing.PointF)(resources.GetObject("uscMap1.MapSelectPoint")));
            this.uscMap1.Name = "uscMap1";
            this.uscMap1.Size = new System.Drawing.Size(651, 481);
            this.uscMap1.TabIndex = 4;
            this.uscMap1.Zoom = 100;
            this.uscMap1.ZoomByWheel = true;
            this.uscMap1.OnZoomChanged += new GALMEZA.Symos97.GUI.uscMap.ZoomChangedCallBack(this.uscMap1_OnZoomChanged);
            this.uscMap1.OnMapCrossMoved += new GALMEZA.Symos97.GUI.uscMap.MapCrossMovedCallBack(this.uscMap1_OnMapCrossMoved);
            this.uscMap1.OnMapCreatePoint += new GALMEZA.Symos97.GUI.uscMap.MapCreatePointCallBack(this.uscMap1_OnMapCreatePoint);
            this.uscMap1.OnMapCreateRectangle += new GALMEZA.Symos97.GUI.uscMap.MapCreateRectangleCallBack(this.uscMap1_OnMapCreateRectangle);
            this.uscMap1.OnMapSelectPoint += new GALMEZA.Symos97.GUI.uscMap.MapSelectPointCallBack(this.uscMap1_OnMapSelectPoint);
            this.uscMap1.MouseClick += new System.Windows.Forms.MouseEventHandler(this.uscMap1_MouseClick);
            // 
            // frmReferencePointMap
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(651, 528);
            this.Controls.Add(this.labForFocus);
            this.Controls.Add(this.uscMap1);
            this.Controls.Add(this.toolStrip1);
            this.Controls.Add(this.statusStrip1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
            this.helpProvider1.SetHelpKeyword(this, "situanmapareferennchbod.htm");
            this.helpProvider1.SetHelpNavigator(this, System.Windows.Forms.HelpNavigator.Topic);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "frmReferencePointMap";
            this.realPosition1.SetRestoreLocation(this, true);
            this.helpProvider1.SetShowHelp(this, true);
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Situační mapa - referenční body";
            this.Deactivate += new System.EventHandler(this.frmReferencePointMap_Deactivate);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.frmReferencePointMap_FormClosed);
            this.Load += new System.EventHandler(this.frmReferencePointMap_Load);
            this.Activated += new System.EventHandler(this.frmReferencePointMap_Activated);
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

		}

		#endregion
    }
}
