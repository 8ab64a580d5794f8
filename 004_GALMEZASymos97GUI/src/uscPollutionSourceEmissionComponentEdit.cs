/*
 * Edits the quantity attached to one PollutionSourceWithComponent. Init stores the object, shows
 * its pollution source's unit and calls RefreshData, which copies the component name and quantity
 * into the controls. Typing in the quantity box raises OnObjectChanged with the edited object as
 * sender. The object itself is updated only when the owner calls Confirm, so callers call Init
 * first and Confirm to commit.
 */
using System;
using System.Drawing;
using System.Resources;
using System.ComponentModel;
using System.Windows.Forms;
using GALMEZA.Symos97.Base;

namespace GALMEZA.Symos97.GUI
{
	/// <summary>
	/// Summary description for uscPollutionSourceEmissionComponentEdit.
	/// </summary>
	public class uscPollutionSourceEmissionComponentEdit : System.Windows.Forms.UserControl
	{
        #region Members
        /// <summary>
        /// Object being edited; null until Init, and while it is null RefreshData empties and
        /// disables the quantity box.
        /// </summary>
        private PollutionSourceWithComponent m_PollutionSourceWithComponent;
        public delegate void ObjectChangedCallBack(object sender);
        /// <summary>
        /// Backing delegate for OnObjectChanged; it stays null while nobody subscribes, which
        /// some_ValueChanged checks before invoking it.
        /// </summary>
        private ObjectChangedCallBack m_OnObjectChanged;
        private C1.Win.C1Input.C1NumericEdit texQuantity;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox texEmissionComponent;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.Label labUnit;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;
        #endregion

        #region Events
        public event ObjectChangedCallBack OnObjectChanged
        {
            add
            {
                m_OnObjectChanged += value;
            }
            remove
            {
                m_OnObjectChanged -= value;
            }
        }
        #endregion

        #region Constructors and destructors
        public uscPollutionSourceEmissionComponentEdit()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
            
            // Nastavení lablu pro jednotky
            this.labUnit.Text = "?";
            // The custom pattern applies only because FormatType is CustomFormat; it keeps one
            // integer digit and up to 15 optional decimals, so 2.5 shows as 2.5 and 0 as 0.
            this.texQuantity.FormatType = C1.Win.C1Input.FormatTypeEnum.CustomFormat;
            this.texQuantity.CustomFormat = "##0.###############";
        } 

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
					components.Dispose();
			}
			base.Dispose( disposing );
		}
		#endregion Constructors and destructors

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(uscPollutionSourceEmissionComponentEdit));
			this.texQuantity = new C1.Win.C1Input.C1NumericEdit();
			this.label1 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.texEmissionComponent = new System.Windows.Forms.TextBox();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.labUnit = new System.Windows.Forms.Label();
			this.pictureBox1 = new System.Windows.Forms.PictureBox();
			((System.ComponentModel.ISupportInitialize)(this.texQuantity)).BeginInit();
			this.groupBox1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
			this.SuspendLayout();
			// 
			// texQuantity
			// 
			this.texQuantity.Calculator.ButtonFlatStyle = System.Windows.Forms.FlatStyle.System;
			this.texQuantity.Location = new System.Drawing.Point(80, 48);
			this.texQuantity.MaxLength = 20;
			this.texQuantity.Name = "texQuantity";
			this.texQuantity.NullText = "1";
			this.texQuantity.Size = new System.Drawing.Size(98, 20);
			this.texQuantity.TabIndex = 3;
			this.texQuantity.Tag = null;
			this.texQuantity.VisibleButtons = C1.Win.C1Input.DropDownControlButtonFlags.DropDown;
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.label1.Location = new System.Drawing.Point(16, 53);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(54, 13);
			this.label1.TabIndex = 2;
			this.label1.Text = "&Množství:";
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.label2.Location = new System.Drawing.Point(16, 29);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(47, 13);
			this.label2.TabIndex = 0;
			this.label2.Text = "&Veličina:";
			// 
			// texEmissionComponent
			// 
			this.texEmissionComponent.Location = new System.Drawing.Point(80, 24);
			this.texEmissionComponent.Name = "texEmissionComponent";
			this.texEmissionComponent.ReadOnly = true;
			this.texEmissionComponent.Size = new System.Drawing.Size(136, 20);
			this.texEmissionComponent.TabIndex = 1;
			this.texEmissionComponent.TabStop = false;
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.labUnit);
			this.groupBox1.Controls.Add(this.texQuantity);
			this.groupBox1.Controls.Add(this.label2);
			this.groupBox1.Controls.Add(this.texEmissionComponent);
			this.groupBox1.Controls.Add(this.label1);
			this.groupBox1.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.groupBox1.Location = new System.Drawing.Point(96, 8);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(232, 80);
			this.groupBox1.TabIndex = 0;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "&Základní vlastnosti";
			// 
			// labUnit
			// 
			this.labUnit.AutoSize = true;
			this.labUnit.Location = new System.Drawing.Point(181, 53);
			this.labUnit.Name = "labUnit";
			this.labUnit.Size = new System.Drawing.Size(23, 13);
			this.labUnit.TabIndex = 6;
			this.labUnit.Text = "g/s";
			// 
			// pictureBox1
			// 
			this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
			this.pictureBox1.Location = new System.Drawing.Point(8, 8);
			this.pictureBox1.Name = "pictureBox1";
			this.pictureBox1.Size = new System.Drawing.Size(80, 64);
			this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			this.pictureBox1.TabIndex = 5;
			this.pictureBox1.TabStop = false;
			// 
			// uscPollutionSourceEmissionComponentEdit
			// 
			this.Controls.Add(this.pictureBox1);
			this.Controls.Add(this.groupBox1);
			this.Name = "uscPollutionSourceEmissionComponentEdit";
			this.Size = new System.Drawing.Size(336, 96);
			((System.ComponentModel.ISupportInitialize)(this.texQuantity)).EndInit();
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion
		#region Methods

        public void Init(PollutionSourceWithComponent pollutionSourceWithComponent)
        {
            m_PollutionSourceWithComponent = pollutionSourceWithComponent;
            // The unit label is set here rather than in RefreshData, so it keeps the value from
            // the last Init until Init is called again.
            this.labUnit.Text = m_PollutionSourceWithComponent.PollutionSource.Unit;
            RefreshData();
        }

        #endregion

        #region Properties
        public PollutionSourceWithComponent PollutionSourceWithComponent
        {
            get
            {
                return m_PollutionSourceWithComponent;
            }
        }

        #endregion

        #region Public methods
        public void Confirm()
        {
            m_PollutionSourceWithComponent.Quantity = Convert.ToDouble(this.texQuantity.Value);
        }

        public void RefreshData()
        {
            // Detaching before the controls are filled keeps the programmatic value change from
            // raising OnObjectChanged. Pairing this with the re-attach below keeps exactly one
            // subscription however often RefreshData runs.
            this.texQuantity.TextChanged -= new EventHandler(some_ValueChanged);

            // Pokud jsou data prázdná, nastavím priměřený default
            if (m_PollutionSourceWithComponent == null)
            {
                this.texEmissionComponent.Text = String.Empty;
                this.texQuantity.Value = null;
            }
            else
            {
                this.texEmissionComponent.Text = m_PollutionSourceWithComponent.EmissionComponent.Name;
                this.texQuantity.Value = m_PollutionSourceWithComponent.Quantity;
            }
            this.texQuantity.Enabled = (m_PollutionSourceWithComponent != null);

            this.texQuantity.TextChanged += new EventHandler(some_ValueChanged);
        }
        #endregion Public methods

        /// <summary>
        /// Forwards every text change of the quantity box to subscribers, passing the edited object
        /// rather than the control as the sender.
        /// </summary>
        private void some_ValueChanged(object sender, EventArgs e)
        {
            if (m_OnObjectChanged != null)
            {
                m_OnObjectChanged(m_PollutionSourceWithComponent);
            }
        }
    }
}
