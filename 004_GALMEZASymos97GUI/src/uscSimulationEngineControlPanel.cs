/*
 * A WinForms user control that lets the user pick a simulation engine from the global engine
 * collection and run it on a background worker against the current project. It shows progress
 * while the engine runs and reports how the run ended. The Start button's Tag holds a state value:
 * SetVisualItems writes it and butStart_Click reads it, so one button both starts a run and asks
 * to cancel it. DoWork runs the engine and stores any exception in Result. RunWorkerCompleted then
 * releases altitude data, refreshes the result list, resets the controls and reports the outcome.
 * Project must be assigned before the button is clicked, and SetWatchControls optionally supplies
 * status-strip controls for progress.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;

using GALMEZA.Symos97.Base;
using GALMEZA.Symos97.Common;

namespace GALMEZA.Symos97.GUI
{
	/// <summary>
	/// Summary description for uscSimulationControlPanel.
	/// </summary>
	public class uscSimulationEngineControlPanel : System.Windows.Forms.UserControl, IProjectEdit
	{		
		/// <summary>
		/// Stays null until the Project setter runs; butStart_Click reads FileName from it, so a
		/// project must be assigned before any click.
		/// </summary>
		private Project m_Project = null;
		/// <summary>
		/// Created once in the constructor and reused for every run; each run also hands it to the
		/// project.
		/// </summary>
		private GALMEZA.Symos97.Base.SYMOSBackgroudWorker m_BackgroundWorker;
		/// <summary>
		/// Null until SetWatchControls is called. The code checks only this field for null before
		/// writing to _Label, so both controls should be supplied together.
		/// </summary>
		private ToolStripProgressBar _ToolStripProgressBar = null;
		private ToolStripLabel _Label = null;

		/// <summary>
		/// Kept boxed in butStart.Tag: Start means idle, Stop means a run is in progress, and
		/// Cancel means cancellation was requested and the run is still ending.
		/// </summary>
		private enum StartButtonStatusEnum { Start, Cancel, Stop };

		private System.Windows.Forms.Button butStart;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.ComboBox lisSimulationEngineColl;
		private System.Windows.Forms.Label labDescription;
		private System.Windows.Forms.CheckBox cheIsRecalculateTDZ;
		private uscSimulationResultCollEdit uscSimulationResultCollEdit1;
		private System.Windows.Forms.Panel panel1;
		private uscSimulationParametersEdit uscSimulationParametersEdit1;
		private System.Windows.Forms.GroupBox groSimulationParameters;
		private System.Windows.Forms.Label labDemo;
		/// <summary>
		/// Required designer variable.
		/// </summary>		
		private System.ComponentModel.Container components;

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

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.butStart = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.lisSimulationEngineColl = new System.Windows.Forms.ComboBox();
            this.labDescription = new System.Windows.Forms.Label();
            this.cheIsRecalculateTDZ = new System.Windows.Forms.CheckBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.groSimulationParameters = new System.Windows.Forms.GroupBox();
            this.labDemo = new System.Windows.Forms.Label();
            this.uscSimulationResultCollEdit1 = new GALMEZA.Symos97.GUI.uscSimulationResultCollEdit();
            this.uscSimulationParametersEdit1 = new GALMEZA.Symos97.GUI.uscSimulationParametersEdit();
            this.panel1.SuspendLayout();
            this.groSimulationParameters.SuspendLayout();
            this.SuspendLayout();
            // 
            // butStart
            // 
            this.butStart.BackColor = System.Drawing.SystemColors.Control;
            this.butStart.ForeColor = System.Drawing.Color.White;
            this.butStart.Location = new System.Drawing.Point(87, 140);
            this.butStart.Name = "butStart";
            this.butStart.Size = new System.Drawing.Size(96, 32);
            this.butStart.TabIndex = 3;
            this.butStart.Text = "Spustit výpočet";
            this.butStart.UseVisualStyleBackColor = false;
            this.butStart.Click += new System.EventHandler(this.butStart_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(8, 8);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(49, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Výpočet:";
            // 
            // lisSimulationEngineColl
            // 
            this.lisSimulationEngineColl.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.lisSimulationEngineColl.Location = new System.Drawing.Point(8, 24);
            this.lisSimulationEngineColl.Name = "lisSimulationEngineColl";
            this.lisSimulationEngineColl.Size = new System.Drawing.Size(256, 21);
            this.lisSimulationEngineColl.TabIndex = 1;
            this.lisSimulationEngineColl.SelectedValueChanged += new System.EventHandler(this.lisSimulationEngineColl_SelectedValueChanged);
            // 
            // labDescription
            // 
            this.labDescription.BackColor = System.Drawing.SystemColors.Info;
            this.labDescription.ForeColor = System.Drawing.SystemColors.InfoText;
            this.labDescription.Location = new System.Drawing.Point(8, 48);
            this.labDescription.Name = "labDescription";
            this.labDescription.Size = new System.Drawing.Size(256, 60);
            this.labDescription.TabIndex = 2;
            // 
            // cheIsRecalculateTDZ
            // 
            this.cheIsRecalculateTDZ.Location = new System.Drawing.Point(8, 184);
            this.cheIsRecalculateTDZ.Name = "cheIsRecalculateTDZ";
            this.cheIsRecalculateTDZ.Size = new System.Drawing.Size(168, 16);
            this.cheIsRecalculateTDZ.TabIndex = 1;
            this.cheIsRecalculateTDZ.Text = "Přepočítat koeficienty TDZ";
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.labDemo);
            this.panel1.Controls.Add(this.cheIsRecalculateTDZ);
            this.panel1.Controls.Add(this.groSimulationParameters);
            this.panel1.Controls.Add(this.lisSimulationEngineColl);
            this.panel1.Controls.Add(this.butStart);
            this.panel1.Controls.Add(this.labDescription);
            this.panel1.Controls.Add(this.label1);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(551, 208);
            this.panel1.TabIndex = 0;
            // 
            // groSimulationParameters
            // 
            this.groSimulationParameters.Controls.Add(this.uscSimulationParametersEdit1);
            this.groSimulationParameters.Location = new System.Drawing.Point(272, 16);
            this.groSimulationParameters.Name = "groSimulationParameters";
            this.groSimulationParameters.Size = new System.Drawing.Size(276, 184);
            this.groSimulationParameters.TabIndex = 4;
            this.groSimulationParameters.TabStop = false;
            this.groSimulationParameters.Text = "&Parametry výpočtu";
            // 
            // labDemo
            // 
            this.labDemo.BackColor = System.Drawing.Color.Red;
            this.labDemo.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.labDemo.ForeColor = System.Drawing.Color.White;
            this.labDemo.Location = new System.Drawing.Point(8, 118);
            this.labDemo.Name = "labDemo";
            this.labDemo.Size = new System.Drawing.Size(256, 19);
            this.labDemo.TabIndex = 5;
            this.labDemo.Text = "Používáte zkušební verzi programu";
            this.labDemo.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.labDemo.Click += new System.EventHandler(this.labDemo_Click);
            // 
            // uscSimulationResultCollEdit1
            // 
            this.uscSimulationResultCollEdit1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.uscSimulationResultCollEdit1.Location = new System.Drawing.Point(0, 208);
            this.uscSimulationResultCollEdit1.Name = "uscSimulationResultCollEdit1";
            this.uscSimulationResultCollEdit1.Project = null;
            this.uscSimulationResultCollEdit1.Size = new System.Drawing.Size(551, 94);
            this.uscSimulationResultCollEdit1.TabIndex = 1;
            // 
            // uscSimulationParametersEdit1
            // 
            this.uscSimulationParametersEdit1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.uscSimulationParametersEdit1.Location = new System.Drawing.Point(3, 16);
            this.uscSimulationParametersEdit1.Name = "uscSimulationParametersEdit1";
            this.uscSimulationParametersEdit1.Project = null;
            this.uscSimulationParametersEdit1.ReadOnly = false;
            this.uscSimulationParametersEdit1.SimulationParameters = null;
            this.uscSimulationParametersEdit1.Size = new System.Drawing.Size(270, 165);
            this.uscSimulationParametersEdit1.TabIndex = 0;
            // 
            // uscSimulationEngineControlPanel
            // 
            this.Controls.Add(this.uscSimulationResultCollEdit1);
            this.Controls.Add(this.panel1);
            this.Name = "uscSimulationEngineControlPanel";
            this.Size = new System.Drawing.Size(551, 302);
            this.VisibleChanged += new System.EventHandler(this.uscSimulationEngineControlPanel_VisibleChanged);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.groSimulationParameters.ResumeLayout(false);
            this.ResumeLayout(false);

		}
		#endregion
		
		#region Public methods
		/// <summary>
		/// Vytvoří instanci uživatelského panelu uscSimulationControlPanel.
		/// </summary>
		public uscSimulationEngineControlPanel()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
			InitializeBackgoundWorker();			  

 		  	// The engine objects themselves are stored as items, so the SimulationEngine property
 		  	// can cast SelectedItem straight back to an engine.
 		  	foreach (SimulationEngine_Base simulationEngine in SimulationEngineColl.EngineColl)
			{
			   lisSimulationEngineColl.Items.Add(simulationEngine);
			}

			// Setting the index fires SelectedValueChanged, which fills the description; no
			// external listener is attached yet at this point in the constructor.
			if (lisSimulationEngineColl.Items.Count > 0)
			   lisSimulationEngineColl.SelectedIndex = 0;
			butStart.Enabled = (lisSimulationEngineColl.SelectedItem != null);

			// Puts the first state into butStart.Tag; butStart_Click unboxes the Tag and needs it
			// to be set.
			SetVisualItems(StartButtonStatusEnum.Start);
		}	
	
		/// <summary>
		/// Shares one project with both child editors, so parameters and results are edited on the
		/// same object the engine will run on.
		/// </summary>
		public Project Project { 
			get { return m_Project; }
			set
			{
				m_Project = value;
				uscSimulationParametersEdit1.Project = m_Project;
				uscSimulationResultCollEdit1.Project = m_Project;
			}
		}	

		/// <summary>
		/// Vrátí aktuální objekt výpočtového stroje. Pokud není žádný nastaven, tak vrací null.
		/// </summary>
		public GALMEZA.Symos97.Base.SimulationEngine_Base SimulationEngine
		{
			// Returns null when nothing is selected, for example when the engine collection is
			// empty.
			get { return lisSimulationEngineColl.SelectedItem as GALMEZA.Symos97.Base.SimulationEngine_Base; }
		}
		
		/// <summary>
		/// Nastaví vizuální indikační kontroly, do kterých se budou zapisovat aktuální stavy
		/// běhu simulaci.
		/// </summary>
		/// <param name="toolStripProgressBar"></param>
		/// <param name="label"></param>
		public void SetWatchControls(System.Windows.Forms.ToolStripProgressBar toolStripProgressBar, System.Windows.Forms.ToolStripLabel label)
		{
			_ToolStripProgressBar = toolStripProgressBar;
			_Label = label;
		}

		#endregion

		#region Public Events
		/// <summary>
		/// Událost OnSimulationEngineChange je vyvolávána po změně výpočtového stroje.
		/// </summary>
		public event SimulationEngineChangedCallBack OnSimulationEngineChangedEvent;
		/// <summary>
		/// Obsluha události OnSimulatinEngine je vyvolávána po změně výpočtového stroje.
		/// </summary>
		public delegate void SimulationEngineChangedCallBack(object sender, SimulationEngine_Base simulationEngine);
		/// <summary>
		/// Událost OnStart je vyvolávána před spouštění výpočtu.
		/// </summary>
		public event StartCallBack OnStartEvent;
		/// <summary>
		/// Obsluha události OnStart je vyvolávána před spouštění výpočtu.
		/// </summary>
		public delegate void StartCallBack(object sender, SimulationEngine_Base simulationEngine);
		/// <summary>
		/// Událost OnEnd je vyvolávána po dokončení výpočtu.
		/// </summary>
		public event EndCallBack OnEndEvent;		
		/// <summary>
		/// Obsluha události OnEnd je vyvolávána po dokončení výpočtu.
		/// </summary>
		public delegate void EndCallBack(object sender, SimulationEngine_Base simulationEngine);		
		#endregion Public events

		#region Private methods for events
		private void butStart_Click(object sender, System.EventArgs e)
		{
			if (SimulationEngine == null)
			{
				MessageBox.Show(this,"Výpočtový stroj není nastaven","Start výpočtu",MessageBoxButtons.OK,MessageBoxIcon.Error);				
				return;
			}
		    // A project with an empty FileName has not been saved yet, so the run is refused.
		    if (m_Project.FileName.Length == 0)
			{
				MessageBox.Show(this,"Před spuštěním výpočtu je potřeba\r\nprojekt nejprve uložit.","Start výpočtu",MessageBoxButtons.OK,MessageBoxIcon.Warning);				
				return;
			}
			
			StartButtonStatusEnum startButtonStatus = (StartButtonStatusEnum)(butStart.Tag);			
			switch (startButtonStatus) 
			{
				case StartButtonStatusEnum.Start:
					
					Cursor = Cursors.AppStarting;
					// The state switches to Stop before the worker starts, so a second click takes
					// the cancel branch instead of starting a second run.
					SetVisualItems(StartButtonStatusEnum.Stop);

					SimulationEngine.IsRecalculateTDZ = cheIsRecalculateTDZ.Checked;
					SimulationEngine.Project = m_Project;					
					m_Project.BackgroudWorker = m_BackgroundWorker;
					// The engine is passed as the worker argument and read back from e.Argument in
					// backgroundWorker_DoWork.
					m_BackgroundWorker.RunWorkerAsync(SimulationEngine);
				   
					break;
				// Reached in the Stop state; in the Cancel state the button is disabled, so it
				// cannot be clicked.
				default ://Cancel simulation					
					if (MessageBox.Show("Ukončit výpočet ?", "Ukončení výpočtu", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
					{     					 
						// CancelAsync only sets CancellationPending; the Cancel state stays until
						// RunWorkerCompleted calls SetVisualItems with Start.
						m_BackgroundWorker.CancelAsync();
						SetVisualItems(StartButtonStatusEnum.Cancel);
					}
					break;
			}
		}

		
		private void lisSimulationEngineColl_SelectedValueChanged(object sender, System.EventArgs e)
		{
			labDescription.Text = SimulationEngine.Description;
			// The max-concentration engine turns off the option for calculating the
			// pollution-source-group quotient; every other engine turns it on.
			if (SimulationEngine is SimulationEngine_MaxConcentration)
			{				
				uscSimulationParametersEdit1.CalculationQuotientOfPollutionSourceGroupEnable = false;
			}
			else
			{				
				uscSimulationParametersEdit1.CalculationQuotientOfPollutionSourceGroupEnable = true;
			}

			// Listeners are notified only after the description and the parameter options already
			// match the new engine.
			if (OnSimulationEngineChangedEvent != null)
			    OnSimulationEngineChangedEvent(this, SimulationEngine);			
		}		

		/// <summary>
		/// The only place that maps a state to button text, color and enabled flag, to the
		/// parameter group, and to the status-strip display.
		/// </summary>
		private void SetVisualItems(StartButtonStatusEnum startButtonStatus)
		{
			butStart.Tag = startButtonStatus;
			switch (startButtonStatus) 
			{
				case StartButtonStatusEnum.Start :
					butStart.Text = "Start";
					butStart.Enabled = true;
					butStart.BackColor = Color.Green;
					
					groSimulationParameters.Enabled = true;

					if (_ToolStripProgressBar != null)
					{						
						_ToolStripProgressBar.Visible = false;
						// Resets the bar so the next run does not briefly show the value left over
						// from the last run.
						_ToolStripProgressBar.Value = _ToolStripProgressBar.Minimum;
						_Label.Text = "Připraven";
					}
					break;
				case StartButtonStatusEnum.Cancel :
					butStart.Text = "Ukončuji...";
					butStart.Enabled = false;
					butStart.BackColor = Color.Orange;

					groSimulationParameters.Enabled = false;

					if (_ToolStripProgressBar != null)
					{						
						_ToolStripProgressBar.Visible = true;					
						_Label.Text = "Ukončuji...";
					}
					break;
				default :
					butStart.Text = "Stop";
					butStart.Enabled = true;
					butStart.BackColor = Color.Red;

					groSimulationParameters.Enabled = false;

					if (_ToolStripProgressBar != null)
					{						
						_ToolStripProgressBar.Visible = true;					
						_Label.Text = "Pracuji...";
					}
					break;
			}		
		}

		private void labDemo_Click(object sender, System.EventArgs e)
		{
			Cursor = Cursors.WaitCursor;
			CheckFull();
			Cursor = Cursors.Default;
		}

		/// <summary>
		/// The licence check runs again each time the control is shown or hidden, so the trial
		/// label stays current.
		/// </summary>
		private void uscSimulationEngineControlPanel_VisibleChanged(object sender, System.EventArgs e)
		{
			CheckFull();
		}
		#endregion

		#region Private methods for workers
		private void InitializeBackgoundWorker()
		{			
			m_BackgroundWorker = new SYMOSBackgroudWorker();
			m_BackgroundWorker.WorkerReportsProgress = true;
			m_BackgroundWorker.WorkerSupportsCancellation = true;
		  			
			m_BackgroundWorker.DoWork += new DoWorkEventHandler(backgroundWorker_DoWork);
			m_BackgroundWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(backgroundWorker_RunWorkerCompleted);
			m_BackgroundWorker.ProgressChanged += new ProgressChangedEventHandler(backgroundWorker_ProgressChanged);
		}

		/// <summary>
		/// Runs on a worker thread, so controls must not be touched directly here.
		/// </summary>
		private void backgroundWorker_DoWork(object sender, DoWorkEventArgs e)		
		{			
			// Paired with DisposeAfterGetAltitude in the completion handler, which runs whether
			// the work succeeds, fails or is cancelled.
			m_Project.HypsographyBaseColl.InitBeforeGetAltitude();
			// Invoke runs the OnStartEvent handlers on the UI thread and blocks until they return,
			// before the engine starts.
			if (OnStartEvent != null)
				Invoke(new MethodInvoker(delegate { OnStartEvent(this, SimulationEngine); }));

			GALMEZA.Symos97.Base.SimulationEngine_Base simulationEngine = e.Argument as GALMEZA.Symos97.Base.SimulationEngine_Base;
			try 
			{					 
				simulationEngine.Start(e);				
			} 
			catch(Exception ex) 
			{
				// Engine exceptions are stored as the result rather than rethrown, so e.Error
				// stays null for them and the completion handler sorts them by type. Only an
				// exception thrown before the try block reaches e.Error.
				e.Result = ex;
			}
		}

		/// <summary>
		/// Runs on the UI thread after DoWork returns.
		/// </summary>
		private void backgroundWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
		{
			m_Project.HypsographyBaseColl.DisposeAfterGetAltitude();

			uscSimulationResultCollEdit1.RefreshData();
			uscSimulationResultCollEdit1.Focus();			

			SetVisualItems(StartButtonStatusEnum.Start);

			// Error and Cancelled are checked first because reading e.Result throws
			// InvalidOperationException when either is set. The Result checks then go from
			// specific exception types to System.Exception, so a branch placed after the generic
			// one would never match a derived type.
			if (e.Error!=null)
				MessageBox.Show(e.Error.Message,"Výpočet ukončen",MessageBoxButtons.OK,MessageBoxIcon.Error);
			else if(e.Cancelled)
				MessageBox.Show("Výpočet byl před dokončením přerušen uživatelem.", "Výpočet ukončen" , MessageBoxButtons.OK, MessageBoxIcon.Error);
			else if (e.Result is RecalculateWindRoseException)
			{
				RecalculateWindRoseException recalcEx = e.Result as RecalculateWindRoseException;
				// Only the message is shown when no wind rose is attached; otherwise the rose
				// description is added.
				if (recalcEx.WindRose == null)
					MessageBox.Show((recalcEx).Message, "Výpočet ukončen s chybou", MessageBoxButtons.OK, MessageBoxIcon.Error);
				else
					MessageBox.Show((recalcEx).Message + "\n\nRůžice: " + recalcEx.WindRose.Description, "Výpočet ukončen s chybou", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
			else if (e.Result is GALMEZA.Symos97.Common.LicenceException)
			{
				GALMEZA.Symos97.Common.LicenceException licEx = e.Result as GALMEZA.Symos97.Common.LicenceException;
				MessageBox.Show(licEx.Message, "Omezení testovací verze", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
			else if (e.Result is GALMEZA.Symos97.Common.HASPException)
			{
				GALMEZA.Symos97.Common.HASPException haspEx = e.Result as GALMEZA.Symos97.Common.HASPException;
				MessageBox.Show(haspEx.Message, "Chyba klíče HASP", MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}
			else if (e.Result is System.Exception)
			{
				Exception ex = e.Result as System.Exception;
				MessageBox.Show(ex.Message, "Výpočet ukončen s chybou", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
			else
				MessageBox.Show("Výpočet byl dokončen.", "Výpočet ukončen" , MessageBoxButtons.OK, MessageBoxIcon.Information);

			// The cursor is restored only after the outcome dialog has been closed.
			Cursor = Cursors.Default;			
			
			// Raised last, once the controls are reset and the results are refreshed.
			if (OnEndEvent != null)
				OnEndEvent(this, SimulationEngine);            
		}

		/// <summary>
		/// Runs on the UI thread. ToolStripProgressBar.Value must lie between Minimum and Maximum,
		/// so the range from the WorkerState is applied before the value. For example, with Minimum
		/// 0 and Maximum 500, a ProgressPercentage of 250 fills the bar halfway.
		/// </summary>
		private void backgroundWorker_ProgressChanged(object sender, ProgressChangedEventArgs e)
		{
			if (_ToolStripProgressBar != null)
			{
				if (e.UserState != null)
				{
					WorkerState ws = e.UserState as WorkerState;
					_ToolStripProgressBar.Minimum = ws.Minimum;
					_ToolStripProgressBar.Maximum = ws.Maximum;

					_Label.Text = ws.Text;
				}

				_ToolStripProgressBar.Value = e.ProgressPercentage;			
			}			
		}
		#endregion

        #region Private methods for calculating check owner
        private void CheckFull()
        {
            // The trial label is shown whenever full simulation permission is not granted.
            labDemo.Visible = !LicenceManager.IsPermission(LicenceManager.ProcessTypeEnum.SimulationProcessFull, true);
        }
        #endregion
	}	
}
