/*
 * Edits a project's situation map: the image file name and the map's top-left and bottom-right
 * corner coordinates. Setting Project picks the project's SituationMap and calls RefreshData,
 * which fills the fields while their change handlers are detached. After that, each edit goes
 * through someValue_Changed or texFileName_TextChanged into Confirm, which writes the fields back
 * to the item, updates the map view and refreshes the quadrant indicators. Bulk updates, from the
 * coordinate range dialog or the two-point form, detach the handlers, write all four corners,
 * reattach them and then call Confirm once, so the item never holds a half-updated rectangle.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using C1.Win.C1Input;
using GALMEZA.Library;
using GALMEZA.Symos97.Base;


namespace GALMEZA.Symos97.GUI
{
    public partial class uscSituationMapEdit : UserControl, IProjectEdit
    {
        #region Member Variables

        /// <summary>
        /// The project being edited; the quadrant comparison in Confirm and the range button read
        /// its hypsography and coordinate range.
        /// </summary>
        private Project _Project;
        /// <summary>
        /// The map item taken from the project, or null when there is no project; every write-back
        /// targets this object.
        /// </summary>
        private SituationMap _EditedItem;

        /// <summary>
        /// Non-null only while the two-point form is open; the button checks it so that only one
        /// form exists at a time.
        /// </summary>
        private frmMapAdjustByTwoPoint _MapAdjustByTwoPoint;

        #endregion

        #region Constructors

        public uscSituationMapEdit()
        {
            InitializeComponent();
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// Stores the fields into the item as a rectangle whose width is right X minus left X and
        /// whose height is bottom Y minus top Y. Either can be negative when the corners are
        /// swapped: left X 100 and right X 40 give width -60. Does nothing when no item is loaded.
        /// </summary>
        public void Confirm()
        {
            if (_EditedItem != null)
            {
                _EditedItem.FileName = texFileName.Text;
                _EditedItem.Bounds = new System.Drawing.RectangleF
                (
                    System.Convert.ToSingle(texLeftTopCornerX.Value),
                    System.Convert.ToSingle(texLeftTopCornerY.Value),
                    System.Convert.ToSingle(texRightDownCornerX.Value) - System.Convert.ToSingle(texLeftTopCornerX.Value),
                    System.Convert.ToSingle(texRightDownCornerY.Value) - System.Convert.ToSingle(texLeftTopCornerY.Value)
                );
                this.uscMap1.MapBounds = _EditedItem.Bounds;
                // The warning icon shows when the quadrant derived from the hypsography differs
                // from the quadrant of the map's new bounds.
                if (_Project.HypsographyBaseColl.GetQuadrant() != _EditedItem.GetQuadrant())
                {
                    this.labBadQuadrant.Visible = true;
                }
                else
                {
                    this.labBadQuadrant.Visible = false;
                }
                ShowQuadrant();
            }
        }


        /// <summary>
        /// Loads the item into the fields. The handlers are detached first because each Value set
        /// would run Confirm and rebuild the item's Bounds from a mix of new and old field values
        /// before the remaining corners are read from it.
        /// </summary>
        public void RefreshData()
        {
            this.texLeftTopCornerX.ValueChanged -= new EventHandler(this.someValue_Changed);
            this.texLeftTopCornerY.ValueChanged -= new EventHandler(this.someValue_Changed);
            this.texRightDownCornerX.ValueChanged -= new EventHandler(this.someValue_Changed);
            this.texRightDownCornerY.ValueChanged -= new EventHandler(this.someValue_Changed);
            this.texFileName.TextChanged -= new EventHandler(this.texFileName_TextChanged);


            // With no item the text is empty and all corners are zero.
            this.texFileName.Text =  _EditedItem == null ? string.Empty : _EditedItem.FileName;
            this.texLeftTopCornerX.Value = _EditedItem == null ? 0f : _EditedItem.Bounds.Left;
            this.texLeftTopCornerY.Value = _EditedItem == null ? 0f : _EditedItem.Bounds.Top;
            this.texRightDownCornerX.Value = _EditedItem == null ? 0f : _EditedItem.Bounds.Right;
            this.texRightDownCornerY.Value = _EditedItem == null ? 0f : _EditedItem.Bounds.Bottom;

            // Only the coordinate boxes are disabled when there is no item; the file name box
            // stays enabled.
            this.texLeftTopCornerX.Enabled = _EditedItem != null; 
            this.texLeftTopCornerY.Enabled = _EditedItem != null; 
            this.texRightDownCornerX.Enabled = _EditedItem != null;
            this.texRightDownCornerY.Enabled = _EditedItem != null;

            if (_EditedItem == null)
            {
                this.uscMap1.MapPicture = null;
            }
            else
            {
                Image im = this._EditedItem.GetImage();
                // The map gets its own Bitmap built from the item's image; a null image clears the
                // picture.
                this.uscMap1.MapPicture = im == null ? null : new Bitmap(im);
                this.uscMap1.MapBounds = _EditedItem.Bounds;
            }

            this.texLeftTopCornerX.ValueChanged += new EventHandler(this.someValue_Changed);
            this.texLeftTopCornerY.ValueChanged += new EventHandler(this.someValue_Changed);
            this.texRightDownCornerX.ValueChanged += new EventHandler(this.someValue_Changed);
            this.texRightDownCornerY.ValueChanged += new EventHandler(this.someValue_Changed);
            this.texFileName.TextChanged += new EventHandler(this.texFileName_TextChanged);

            // Called directly because the detached handlers did not update the indicator.
            this.ShowQuadrant();
        }



        #endregion

        #region Public Properties

        public Project Project
        {
            get { return _Project; }
            // Every assignment, including null, reloads the whole control through RefreshData.
            set 
            {
                _Project = value;
                if (_Project != null)
                {
                    _EditedItem = _Project.SituationMap; 
                }
                else
                {
                    _EditedItem = null;
                }
                RefreshData();
            }
        }

        #endregion

        #region Event Handlers

        /// <summary>
        /// Confirm updates the indicator only when an item exists; this call also updates it when
        /// none does.
        /// </summary>
        private void someValue_Changed(object sender, EventArgs e)
        {
            Confirm();
            this.ShowQuadrant();
        }

        /// <summary>
        /// Confirm stores the new file name first, so GetImage reads from the path just typed; a
        /// missing item or a null image clears the picture.
        /// </summary>
        private void texFileName_TextChanged(object sender, EventArgs e)
        {
            Confirm();
            Image im = this._EditedItem == null ? null : this._EditedItem.GetImage();
            if (im == null)
            {
                this.uscMap1.MapPicture = null;
                return;
            }

            this.uscMap1.MapPicture = new Bitmap(im);
        }


        /// <summary>
        /// Opens a file dialog that starts at the current file name; choosing a file only sets the
        /// text box, and the TextChanged handler then loads the image.
        /// </summary>
        private void butOpenFile_Click(object sender, EventArgs e)
        {
            OpenFileDialog dialog = new OpenFileDialog();
            dialog.Filter = "Všechny obrázky (jpg;*.gif;*.png;*.bmp)|*.jpg;*.gif;*.png;*.bmp";
            dialog.DefaultExt = "jpg"; 
            dialog.FilterIndex = 1;               
            dialog.CheckPathExists = true;
            dialog.RestoreDirectory = false;
            dialog.ValidateNames = true;
            dialog.Multiselect = false; 
            dialog.FileName = this.texFileName .Text; 
            if (dialog.ShowDialog (this) == DialogResult.OK)
            {
                this.Cursor = Cursors.WaitCursor;                
                this.Refresh();
                try
                {
                    // Setting Text runs texFileName_TextChanged synchronously, so an exception
                    // from loading the image surfaces here and is shown as a message.
                    texFileName.Text = dialog.FileName; 
                }
                catch (Exception ex)
                {
                    MessageBox.Show(this, ex.Message, "Otevřít soubor s mapou",  MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                this.Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Fills the corners from the project's coordinate range, ordering the minimum and maximum
        /// of each axis by the quadrant of the hypsography.
        /// </summary>
        private void butSetMapBoundsByRange_Click(object sender, EventArgs e)
        {
            this.Cursor = Cursors.WaitCursor;
            CoordinateRange range = _Project. GetCoordinateRange();
            frmCoordinateRange Frm = new frmCoordinateRange(range, true);
            if (Frm.ShowDialog() == DialogResult.OK)
            {
                texLeftTopCornerX.ValueChanged -= new EventHandler(this.someValue_Changed);
                texLeftTopCornerY.ValueChanged -= new EventHandler(this.someValue_Changed);
                texRightDownCornerX.ValueChanged -= new EventHandler(this.someValue_Changed);
                texRightDownCornerY.ValueChanged -= new EventHandler(this.someValue_Changed);

                // Q1 puts minimum X on the left and minimum Y at the top; Q2 reverses X; Q3
                // reverses both axes; any other quadrant reverses only Y. Example: for X from 10
                // to 50 and Y from 20 to 80, Q2 gives left X 50, right X 10, top Y 20 and bottom Y
                // 80.
                switch (this._Project.HypsographyBaseColl.GetQuadrant())
	            {
                    case MyGeo.Quadrant.Q1: 
                        {
			                texLeftTopCornerX.Value = range. MinX.Value;
                            texRightDownCornerX.Value = range.MaxX.Value;
                            texLeftTopCornerY.Value = range.MinY.Value;
                            texRightDownCornerY.Value = range.MaxY.Value;
                            break; 
                        }
                    case MyGeo.Quadrant.Q2: 
                    {
		                texLeftTopCornerX.Value = range.MaxX.Value;
                        texRightDownCornerX.Value = range.MinX.Value;
                        texLeftTopCornerY.Value = range.MinY.Value;
                        texRightDownCornerY.Value = range.MaxY.Value;
                        break; 
                    }
                    case MyGeo.Quadrant.Q3: 
                        {
                            texLeftTopCornerX.Value = range.MaxX.Value;
                            texRightDownCornerX.Value = range.MinX.Value;
                            texLeftTopCornerY.Value = range.MaxY.Value;
                            texRightDownCornerY.Value = range.MinY.Value;
                            break; 
                        }
                    default: 
                        {
                            texLeftTopCornerX.Value = range.MinX.Value;
                            texRightDownCornerX.Value = range.MaxX.Value;
                            texLeftTopCornerY.Value = range.MaxY.Value;
                            texRightDownCornerY.Value = range.MinY.Value;
                            break; 
                        }
	            }                                     
                texLeftTopCornerX.ValueChanged += new EventHandler(this.someValue_Changed);
                texLeftTopCornerY.ValueChanged += new EventHandler(this.someValue_Changed);
                texRightDownCornerX.ValueChanged += new EventHandler(this.someValue_Changed);
                texRightDownCornerY.ValueChanged += new EventHandler(this.someValue_Changed);
                // A single Confirm after all four values are set, in place of the four that the
                // detached handlers would have run.
                this.Confirm();                
            }
            this.Cursor = Cursors.Default;
        }

        /// <summary>
        /// The form is modeless and owned by this control; a second click while it is open does
        /// nothing.
        /// </summary>
        private void butSetMapBoundsByTwoPoints_Click(object sender, EventArgs e)
        {
            if (_MapAdjustByTwoPoint == null)
            {
                _MapAdjustByTwoPoint = new frmMapAdjustByTwoPoint(this.uscMap1);
                _MapAdjustByTwoPoint.FormClosed += new FormClosedEventHandler(_MapAdjustByTwoPoint_FormClosed);
                _MapAdjustByTwoPoint.Show(this);
            }
        }

        /// <summary>
        /// Copies the form's bounds only when it closed with OK. Confirm runs in every case, and
        /// the reference is cleared so the button can open a new form.
        /// </summary>
        void _MapAdjustByTwoPoint_FormClosed(object sender, FormClosedEventArgs e)
        {
            if (_MapAdjustByTwoPoint.DialogResult == DialogResult.OK)
            {              
                texLeftTopCornerX.ValueChanged -= new EventHandler(this.someValue_Changed);
                texLeftTopCornerY.ValueChanged -= new EventHandler(this.someValue_Changed);
                texRightDownCornerX.ValueChanged -= new EventHandler(this.someValue_Changed);
                texRightDownCornerY.ValueChanged -= new EventHandler(this.someValue_Changed);

                // Right and Bottom of the form's MapBounds are X plus width and Y plus height,
                // matching how Confirm builds the rectangle.
                texLeftTopCornerX.Value = _MapAdjustByTwoPoint.MapBounds.Left;
                texLeftTopCornerY.Value = _MapAdjustByTwoPoint.MapBounds.Top;
                texRightDownCornerX.Value = _MapAdjustByTwoPoint.MapBounds.Right;
                texRightDownCornerY.Value = _MapAdjustByTwoPoint.MapBounds.Bottom;

                texLeftTopCornerX.ValueChanged += new EventHandler(this.someValue_Changed);
                texLeftTopCornerY.ValueChanged += new EventHandler(this.someValue_Changed);
                texRightDownCornerX.ValueChanged += new EventHandler(this.someValue_Changed);
                texRightDownCornerY.ValueChanged += new EventHandler(this.someValue_Changed);                
            }
            this.Confirm();
            _MapAdjustByTwoPoint = null; 
        }

        /// <summary>
        /// Hiding the control closes an open two-point form, which runs the FormClosed handler and
        /// confirms the current values.
        /// </summary>
        private void uscSituationMapEdit_VisibleChanged(object sender, EventArgs e)
        {
            if (_MapAdjustByTwoPoint != null)
            {
                if (!this.Visible)
                {
                    _MapAdjustByTwoPoint.Close();
                }
            }
        }

 


        /// <summary>
        /// Shows the map coordinates under the cross as the map reports them.
        /// </summary>
        private void uscMap1_OnMapCrossMoved(object sender, PointF point)
        {
            this.labCoordinates.Text = string.Format("Aktuální pozice: [{0}; {1}]", point.X, point.Y);
        }

        #endregion

        private void labChangeX_Click(object sender, EventArgs e)
        {
            ChangeValues(this.texLeftTopCornerX, this.texRightDownCornerX);
        }

        private void labChangeY_Click(object sender, EventArgs e)
        {
            ChangeValues(this.texLeftTopCornerY, this.texRightDownCornerY);
        }

        /// <summary>
        /// Swaps two boxes through Value. Each assignment fires ValueChanged, so Confirm runs
        /// twice. With A at 10 and B at 40, the first run sees both at 40 and stores width 0; the
        /// second run sees A at 40 and B at 10 and stores width -30.
        /// </summary>
        private void ChangeValues(C1NumericEdit textBoxA, C1NumericEdit textBoxB)
        {          
            object objTmp = textBoxA.Value;
            textBoxA.Value = textBoxB.Value;
            textBoxB.Value = objTmp; 

        }


        /// <summary>
        /// Builds the same rectangle as Confirm, but from the fields rather than from the item, so
        /// the indicator follows the boxes even when no item is loaded.
        /// </summary>
        private void ShowQuadrant()
        {
            RectangleF rect = new RectangleF
            (
                System.Convert.ToSingle(texLeftTopCornerX.Value),
                System.Convert.ToSingle(texLeftTopCornerY.Value),
                System.Convert.ToSingle(texRightDownCornerX.Value) - System.Convert.ToSingle(texLeftTopCornerX.Value),
                System.Convert.ToSingle(texRightDownCornerY.Value) - System.Convert.ToSingle(texLeftTopCornerY.Value)
            );
            this.uscQuadrantSemaphore1.Quadrant = GALMEZA.Library.MyGeo.GetQuadrant(rect) ; 
        }
 

    }
}
