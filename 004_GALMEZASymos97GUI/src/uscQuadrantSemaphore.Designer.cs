namespace GALMEZA.Symos97.GUI {
    partial class uscQuadrantSemaphore {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            this.labQuadrant0 = new System.Windows.Forms.Label();
            this.labQuadrant2 = new System.Windows.Forms.Label();
            this.labQuadrant1 = new System.Windows.Forms.Label();
            this.labQuadrant3 = new System.Windows.Forms.Label();
            this.labQuadrant4 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // labQuadrant0
            // 
            this.labQuadrant0.Image = global::GALMEZA.Symos97.GUI.Properties.Resources.Quadrant0;
            this.labQuadrant0.Location = new System.Drawing.Point(0, 0);
            this.labQuadrant0.Name = "labQuadrant0";
            this.labQuadrant0.Size = new System.Drawing.Size(42, 42);
            this.labQuadrant0.TabIndex = 0;
            // 
            // labQuadrant2
            // 
            this.labQuadrant2.Image = global::GALMEZA.Symos97.GUI.Properties.Resources.Quadrant2;
            this.labQuadrant2.Location = new System.Drawing.Point(45, 62);
            this.labQuadrant2.Name = "labQuadrant2";
            this.labQuadrant2.Size = new System.Drawing.Size(42, 42);
            this.labQuadrant2.TabIndex = 1;
            this.labQuadrant2.Visible = false;
            // 
            // labQuadrant1
            // 
            this.labQuadrant1.Image = global::GALMEZA.Symos97.GUI.Properties.Resources.Quadrant1;
            this.labQuadrant1.Location = new System.Drawing.Point(93, 62);
            this.labQuadrant1.Name = "labQuadrant1";
            this.labQuadrant1.Size = new System.Drawing.Size(42, 42);
            this.labQuadrant1.TabIndex = 2;
            this.labQuadrant1.Visible = false;
            // 
            // labQuadrant3
            // 
            this.labQuadrant3.Image = global::GALMEZA.Symos97.GUI.Properties.Resources.Quadrant3;
            this.labQuadrant3.Location = new System.Drawing.Point(45, 104);
            this.labQuadrant3.Name = "labQuadrant3";
            this.labQuadrant3.Size = new System.Drawing.Size(42, 42);
            this.labQuadrant3.TabIndex = 3;
            this.labQuadrant3.Visible = false;
            // 
            // labQuadrant4
            // 
            this.labQuadrant4.Image = global::GALMEZA.Symos97.GUI.Properties.Resources.Quadrant4;
            this.labQuadrant4.Location = new System.Drawing.Point(93, 104);
            this.labQuadrant4.Name = "labQuadrant4";
            this.labQuadrant4.Size = new System.Drawing.Size(42, 42);
            this.labQuadrant4.TabIndex = 4;
            this.labQuadrant4.Visible = false;
            // 
            // uscQuadrantSemaphore
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.labQuadrant4);
            this.Controls.Add(this.labQuadrant3);
            this.Controls.Add(this.labQuadrant1);
            this.Controls.Add(this.labQuadrant2);
            this.Controls.Add(this.labQuadrant0);
            this.Name = "uscQuadrantSemaphore";
            this.Size = new System.Drawing.Size(42, 42);
            this.Resize += new System.EventHandler(this.uscQuadrantSemaphore_Resize);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Label labQuadrant0;
        private System.Windows.Forms.Label labQuadrant2;
        private System.Windows.Forms.Label labQuadrant1;
        private System.Windows.Forms.Label labQuadrant3;
        private System.Windows.Forms.Label labQuadrant4;
    }
}
