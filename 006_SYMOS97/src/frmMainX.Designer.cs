using System;
using System.ComponentModel;
using System.Windows.Forms;
using GALMEZA.Forms;
using GALMEZA.Library;
using GALMEZA.Symos97.GUI;

namespace SYMOS97
{
    partial class frmMainX
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private IContainer components;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmMainX));
            this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
            this.tsImissionMap = new System.Windows.Forms.ToolStripButton();
            this.tsSimulationStart = new System.Windows.Forms.ToolStripButton();
            this.panUserControlContainer = new System.Windows.Forms.Panel();
            this.uscPollutionSourceCollEdit1 = new GALMEZA.Symos97.GUI.uscPollutionSourceCollEdit();
            this.uscSimulationEngineControlPanel1 = new GALMEZA.Symos97.GUI.uscSimulationEngineControlPanel();
            this.uscHypsographyCollEdit1 = new GALMEZA.Symos97.GUI.uscHypsographyCollEdit();
            this.uscReferencePointCollEdit1 = new GALMEZA.Symos97.GUI.uscReferencePointCollEdit();
            this.uscEmissionComponentCollEdit1 = new GALMEZA.Symos97.GUI.uscEmissionComponentCollEdit();
            this.uscPollutionSourceClusterCollEdit1 = new GALMEZA.Symos97.GUI.uscPollutionSourceClusterCollEdit();
            this.uscPollutionSourceGroupCollEdit1 = new GALMEZA.Symos97.GUI.uscPollutionSourceGroupCollEdit();
            this.uscWindRoseCollEdit1 = new GALMEZA.Symos97.GUI.uscWindRoseCollEdit();
            this.uscDustGroupCollEdit1 = new GALMEZA.Symos97.GUI.uscDustGroupCollEdit();
            this.uscProjectDescriptionEdit1 = new GALMEZA.Symos97.GUI.uscProjectDescriptionEdit();
            this.uscSituationMapEdit1 = new GALMEZA.Symos97.GUI.uscSituationMapEdit();
            this.tsProjectProtocol = new System.Windows.Forms.ToolStripButton();
            this.c1CommandLink32 = new C1.Win.C1Command.C1CommandLink();
            this.OpenLastOpened = new C1.Win.C1Command.C1Command();
            this.c1CommandHolder1 = new C1.Win.C1Command.C1CommandHolder();
            this.ProjectSave = new C1.Win.C1Command.C1Command();
            this.ProjectNew = new C1.Win.C1Command.C1Command();
            this.ProjectOpen = new C1.Win.C1Command.C1Command();
            this.HelpFor = new C1.Win.C1Command.C1Command();
            this.ProjectClose = new C1.Win.C1Command.C1Command();
            this.ProjectSaveAs = new C1.Win.C1Command.C1Command();
            this.Exit = new C1.Win.C1Command.C1Command();
            this.mnuHelp = new C1.Win.C1Command.C1CommandMenu();
            this.c1CommandLink4 = new C1.Win.C1Command.C1CommandLink();
            this.c1CommandLink11 = new C1.Win.C1Command.C1CommandLink();
            this.ProgramOnWWW = new C1.Win.C1Command.C1Command();
            this.c1CommandLink14 = new C1.Win.C1Command.C1CommandLink();
            this.Registration = new C1.Win.C1Command.C1Command();
            this.c1CommandLink5 = new C1.Win.C1Command.C1CommandLink();
            this.About = new C1.Win.C1Command.C1Command();
            this.mnuFile = new C1.Win.C1Command.C1CommandMenu();
            this.c1CommandLink2 = new C1.Win.C1Command.C1CommandLink();
            this.c1CommandLink6 = new C1.Win.C1Command.C1CommandLink();
            this.c1CommandLink31 = new C1.Win.C1Command.C1CommandLink();
            this.c1CommandLink7 = new C1.Win.C1Command.C1CommandLink();
            this.c1CommandLink8 = new C1.Win.C1Command.C1CommandLink();
            this.c1CommandLink9 = new C1.Win.C1Command.C1CommandLink();
            this.c1CommandLink10 = new C1.Win.C1Command.C1CommandLink();
            this.mnuTools = new C1.Win.C1Command.C1CommandMenu();
            this.c1CommandLink17 = new C1.Win.C1Command.C1CommandLink();
            this.XSLTransformation = new C1.Win.C1Command.C1Command();
            this.c1CommandLink18 = new C1.Win.C1Command.C1CommandLink();
            this.ZIPTools = new C1.Win.C1Command.C1Command();
            this.c1CommandLink16 = new C1.Win.C1Command.C1CommandLink();
            this.CoordinateRange = new C1.Win.C1Command.C1Command();
            this.c1CommandLink19 = new C1.Win.C1Command.C1CommandLink();
            this.CreateBlindMap = new C1.Win.C1Command.C1Command();
            this.c1CommandLink30 = new C1.Win.C1Command.C1CommandLink();
            this.c1CommandLink12 = new C1.Win.C1Command.C1CommandLink();
            this.c1CommandLink13 = new C1.Win.C1Command.C1CommandLink();
            this.tsPollutionSourceGroupAdministration = new System.Windows.Forms.ToolStripButton();
            this.tsPollutionSourceClusterCollAdministration = new System.Windows.Forms.ToolStripButton();
            this.tsDustGroupAdministration = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.tsPollutionSourceAdministration = new System.Windows.Forms.ToolStripButton();
            this.tsSituationMapAdministration = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.tsReferencePointAdministration = new System.Windows.Forms.ToolStripButton();
            this.labControlName = new System.Windows.Forms.Label();
            this.c1CommandLink26 = new C1.Win.C1Command.C1CommandLink();
            this.c1CommandLink29 = new C1.Win.C1Command.C1CommandLink();
            this.c1ToolBar1 = new C1.Win.C1Command.C1ToolBar();
            this.c1CommandLink24 = new C1.Win.C1Command.C1CommandLink();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.helpProvider1 = new System.Windows.Forms.HelpProvider();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.tsProjectDescription = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.tsHypsographyAdministration = new System.Windows.Forms.ToolStripButton();
            this.tsWindRoseAdministration = new System.Windows.Forms.ToolStripButton();
            this.tsComponentAdministration = new System.Windows.Forms.ToolStripButton();
            this.c1CommandLink1 = new C1.Win.C1Command.C1CommandLink();
            this.c1CommandLink3 = new C1.Win.C1Command.C1CommandLink();
            this.c1MainMenu1 = new C1.Win.C1Command.C1MainMenu();
            this.c1CommandLink15 = new C1.Win.C1Command.C1CommandLink();
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.labStatus = new System.Windows.Forms.ToolStripStatusLabel();
            this.prgBar = new System.Windows.Forms.ToolStripProgressBar();
            this.realPosition1 = new GALMEZA.Forms.RealPosition(this.components);
            this.panUserControlContainer.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.c1CommandHolder1)).BeginInit();
            this.toolStrip1.SuspendLayout();
            this.statusStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // toolStripSeparator5
            // 
            this.toolStripSeparator5.Name = "toolStripSeparator5";
            this.toolStripSeparator5.Size = new System.Drawing.Size(126, 6);
            // 
            // tsImissionMap
            // 
            this.tsImissionMap.Enabled = false;
            this.tsImissionMap.Image = ((System.Drawing.Image)(resources.GetObject("tsImissionMap.Image")));
            this.tsImissionMap.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsImissionMap.Name = "tsImissionMap";
            this.tsImissionMap.Size = new System.Drawing.Size(126, 28);
            this.tsImissionMap.Text = "Mapa znečištění";
            this.tsImissionMap.ToolTipText = "Mapa znečištění";
            // 
            // tsSimulationStart
            // 
            this.tsSimulationStart.Image = ((System.Drawing.Image)(resources.GetObject("tsSimulationStart.Image")));
            this.tsSimulationStart.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.tsSimulationStart.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsSimulationStart.Name = "tsSimulationStart";
            this.tsSimulationStart.Size = new System.Drawing.Size(126, 28);
            this.tsSimulationStart.Text = "Výpočet";
            this.tsSimulationStart.ToolTipText = "Nastavení a spuštění výpočtu";
            // 
            // panUserControlContainer
            // 
            this.panUserControlContainer.BackColor = System.Drawing.SystemColors.Control;
            this.panUserControlContainer.Controls.Add(this.uscPollutionSourceCollEdit1);
            this.panUserControlContainer.Controls.Add(this.uscSimulationEngineControlPanel1);
            this.panUserControlContainer.Controls.Add(this.uscHypsographyCollEdit1);
            this.panUserControlContainer.Controls.Add(this.uscReferencePointCollEdit1);
            this.panUserControlContainer.Controls.Add(this.uscEmissionComponentCollEdit1);
            this.panUserControlContainer.Controls.Add(this.uscPollutionSourceClusterCollEdit1);
            this.panUserControlContainer.Controls.Add(this.uscPollutionSourceGroupCollEdit1);
            this.panUserControlContainer.Controls.Add(this.uscWindRoseCollEdit1);
            this.panUserControlContainer.Controls.Add(this.uscDustGroupCollEdit1);
            this.panUserControlContainer.Controls.Add(this.uscProjectDescriptionEdit1);
            this.panUserControlContainer.Controls.Add(this.uscSituationMapEdit1);
            this.panUserControlContainer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panUserControlContainer.Location = new System.Drawing.Point(129, 64);
            this.panUserControlContainer.Name = "panUserControlContainer";
            this.panUserControlContainer.Size = new System.Drawing.Size(474, 473);
            this.panUserControlContainer.TabIndex = 3;
            // 
            // uscPollutionSourceCollEdit1
            // 
            this.uscPollutionSourceCollEdit1.Enabled = false;
            this.helpProvider1.SetHelpKeyword(this.uscPollutionSourceCollEdit1, "zdroje.htm");
            this.helpProvider1.SetHelpNavigator(this.uscPollutionSourceCollEdit1, System.Windows.Forms.HelpNavigator.Topic);
            this.uscPollutionSourceCollEdit1.Location = new System.Drawing.Point(243, 82);
            this.uscPollutionSourceCollEdit1.Name = "uscPollutionSourceCollEdit1";
            this.uscPollutionSourceCollEdit1.Project = null;
            this.helpProvider1.SetShowHelp(this.uscPollutionSourceCollEdit1, true);
            this.uscPollutionSourceCollEdit1.Size = new System.Drawing.Size(150, 376);
            this.uscPollutionSourceCollEdit1.TabIndex = 25;
            // 
            // uscSimulationEngineControlPanel1
            // 
            this.helpProvider1.SetHelpKeyword(this.uscSimulationEngineControlPanel1, "vpoet.htm");
            this.helpProvider1.SetHelpNavigator(this.uscSimulationEngineControlPanel1, System.Windows.Forms.HelpNavigator.Topic);
            this.uscSimulationEngineControlPanel1.Location = new System.Drawing.Point(318, 6);
            this.uscSimulationEngineControlPanel1.Name = "uscSimulationEngineControlPanel1";
            this.uscSimulationEngineControlPanel1.Project = null;
            this.helpProvider1.SetShowHelp(this.uscSimulationEngineControlPanel1, true);
            this.uscSimulationEngineControlPanel1.Size = new System.Drawing.Size(150, 302);
            this.uscSimulationEngineControlPanel1.TabIndex = 24;
            // 
            // uscHypsographyCollEdit1
            // 
            this.uscHypsographyCollEdit1.Enabled = false;
            this.helpProvider1.SetHelpKeyword(this.uscHypsographyCollEdit1, "vkopisy.htm");
            this.helpProvider1.SetHelpNavigator(this.uscHypsographyCollEdit1, System.Windows.Forms.HelpNavigator.Topic);
            this.uscHypsographyCollEdit1.Location = new System.Drawing.Point(6, 82);
            this.uscHypsographyCollEdit1.Name = "uscHypsographyCollEdit1";
            this.uscHypsographyCollEdit1.Project = null;
            this.helpProvider1.SetShowHelp(this.uscHypsographyCollEdit1, true);
            this.uscHypsographyCollEdit1.Size = new System.Drawing.Size(150, 70);
            this.uscHypsographyCollEdit1.TabIndex = 23;
            // 
            // uscReferencePointCollEdit1
            // 
            this.uscReferencePointCollEdit1.AutoScroll = true;
            this.uscReferencePointCollEdit1.AutoScrollMinSize = new System.Drawing.Size(344, 312);
            this.uscReferencePointCollEdit1.Enabled = false;
            this.helpProvider1.SetHelpKeyword(this.uscReferencePointCollEdit1, "referennbody.htm");
            this.helpProvider1.SetHelpNavigator(this.uscReferencePointCollEdit1, System.Windows.Forms.HelpNavigator.Topic);
            this.uscReferencePointCollEdit1.Location = new System.Drawing.Point(162, 234);
            this.uscReferencePointCollEdit1.Name = "uscReferencePointCollEdit1";
            this.uscReferencePointCollEdit1.Project = null;
            this.helpProvider1.SetShowHelp(this.uscReferencePointCollEdit1, true);
            this.uscReferencePointCollEdit1.Size = new System.Drawing.Size(150, 70);
            this.uscReferencePointCollEdit1.TabIndex = 18;
            // 
            // uscEmissionComponentCollEdit1
            // 
            this.uscEmissionComponentCollEdit1.AutoScroll = true;
            this.uscEmissionComponentCollEdit1.AutoScrollMinSize = new System.Drawing.Size(152, 112);
            this.uscEmissionComponentCollEdit1.Enabled = false;
            this.helpProvider1.SetHelpKeyword(this.uscEmissionComponentCollEdit1, "veliiny.htm");
            this.helpProvider1.SetHelpNavigator(this.uscEmissionComponentCollEdit1, System.Windows.Forms.HelpNavigator.Topic);
            this.uscEmissionComponentCollEdit1.Location = new System.Drawing.Point(6, 234);
            this.uscEmissionComponentCollEdit1.Name = "uscEmissionComponentCollEdit1";
            this.uscEmissionComponentCollEdit1.Project = null;
            this.helpProvider1.SetShowHelp(this.uscEmissionComponentCollEdit1, true);
            this.uscEmissionComponentCollEdit1.Size = new System.Drawing.Size(150, 70);
            this.uscEmissionComponentCollEdit1.TabIndex = 17;
            // 
            // uscPollutionSourceClusterCollEdit1
            // 
            this.uscPollutionSourceClusterCollEdit1.AutoScroll = true;
            this.uscPollutionSourceClusterCollEdit1.AutoScrollMinSize = new System.Drawing.Size(200, 112);
            this.uscPollutionSourceClusterCollEdit1.Enabled = false;
            this.helpProvider1.SetHelpKeyword(this.uscPollutionSourceClusterCollEdit1, "shlukyzdroj.htm");
            this.helpProvider1.SetHelpNavigator(this.uscPollutionSourceClusterCollEdit1, System.Windows.Forms.HelpNavigator.Topic);
            this.uscPollutionSourceClusterCollEdit1.Location = new System.Drawing.Point(162, 82);
            this.uscPollutionSourceClusterCollEdit1.Name = "uscPollutionSourceClusterCollEdit1";
            this.uscPollutionSourceClusterCollEdit1.Project = null;
            this.helpProvider1.SetShowHelp(this.uscPollutionSourceClusterCollEdit1, true);
            this.uscPollutionSourceClusterCollEdit1.Size = new System.Drawing.Size(150, 70);
            this.uscPollutionSourceClusterCollEdit1.TabIndex = 16;
            this.uscPollutionSourceClusterCollEdit1.Visible = false;
            // 
            // uscPollutionSourceGroupCollEdit1
            // 
            this.uscPollutionSourceGroupCollEdit1.AutoScroll = true;
            this.uscPollutionSourceGroupCollEdit1.AutoScrollMinSize = new System.Drawing.Size(200, 112);
            this.uscPollutionSourceGroupCollEdit1.Enabled = false;
            this.helpProvider1.SetHelpKeyword(this.uscPollutionSourceGroupCollEdit1, "skupinyzdroj.htm");
            this.helpProvider1.SetHelpNavigator(this.uscPollutionSourceGroupCollEdit1, System.Windows.Forms.HelpNavigator.Topic);
            this.uscPollutionSourceGroupCollEdit1.Location = new System.Drawing.Point(162, 6);
            this.uscPollutionSourceGroupCollEdit1.Name = "uscPollutionSourceGroupCollEdit1";
            this.uscPollutionSourceGroupCollEdit1.Project = null;
            this.helpProvider1.SetShowHelp(this.uscPollutionSourceGroupCollEdit1, true);
            this.uscPollutionSourceGroupCollEdit1.Size = new System.Drawing.Size(150, 70);
            this.uscPollutionSourceGroupCollEdit1.TabIndex = 15;
            this.uscPollutionSourceGroupCollEdit1.Visible = false;
            // 
            // uscWindRoseCollEdit1
            // 
            this.uscWindRoseCollEdit1.AutoScroll = true;
            this.uscWindRoseCollEdit1.AutoScrollMinSize = new System.Drawing.Size(256, 272);
            this.uscWindRoseCollEdit1.Enabled = false;
            this.helpProvider1.SetHelpKeyword(this.uscWindRoseCollEdit1, "vtrnrice.htm");
            this.helpProvider1.SetHelpNavigator(this.uscWindRoseCollEdit1, System.Windows.Forms.HelpNavigator.Topic);
            this.uscWindRoseCollEdit1.Location = new System.Drawing.Point(6, 158);
            this.uscWindRoseCollEdit1.Name = "uscWindRoseCollEdit1";
            this.uscWindRoseCollEdit1.Project = null;
            this.helpProvider1.SetShowHelp(this.uscWindRoseCollEdit1, true);
            this.uscWindRoseCollEdit1.Size = new System.Drawing.Size(150, 70);
            this.uscWindRoseCollEdit1.TabIndex = 14;
            this.uscWindRoseCollEdit1.Visible = false;
            // 
            // uscDustGroupCollEdit1
            // 
            this.uscDustGroupCollEdit1.AutoScroll = true;
            this.uscDustGroupCollEdit1.AutoScrollMinSize = new System.Drawing.Size(360, 144);
            this.uscDustGroupCollEdit1.Enabled = false;
            this.helpProvider1.SetHelpKeyword(this.uscDustGroupCollEdit1, "prachovskupiny.htm");
            this.helpProvider1.SetHelpNavigator(this.uscDustGroupCollEdit1, System.Windows.Forms.HelpNavigator.Topic);
            this.uscDustGroupCollEdit1.Location = new System.Drawing.Point(6, 310);
            this.uscDustGroupCollEdit1.Name = "uscDustGroupCollEdit1";
            this.uscDustGroupCollEdit1.Project = null;
            this.helpProvider1.SetShowHelp(this.uscDustGroupCollEdit1, true);
            this.uscDustGroupCollEdit1.Size = new System.Drawing.Size(150, 70);
            this.uscDustGroupCollEdit1.TabIndex = 13;
            this.uscDustGroupCollEdit1.Visible = false;
            // 
            // uscProjectDescriptionEdit1
            // 
            this.uscProjectDescriptionEdit1.AutoScroll = true;
            this.uscProjectDescriptionEdit1.AutoScrollMinSize = new System.Drawing.Size(240, 344);
            this.helpProvider1.SetHelpKeyword(this.uscProjectDescriptionEdit1, "popisprojektu.htm");
            this.helpProvider1.SetHelpNavigator(this.uscProjectDescriptionEdit1, System.Windows.Forms.HelpNavigator.Topic);
            this.uscProjectDescriptionEdit1.Location = new System.Drawing.Point(6, 6);
            this.uscProjectDescriptionEdit1.Name = "uscProjectDescriptionEdit1";
            this.uscProjectDescriptionEdit1.Project = null;
            this.helpProvider1.SetShowHelp(this.uscProjectDescriptionEdit1, true);
            this.uscProjectDescriptionEdit1.Size = new System.Drawing.Size(150, 70);
            this.uscProjectDescriptionEdit1.TabIndex = 11;
            this.uscProjectDescriptionEdit1.Visible = false;
            // 
            // uscSituationMapEdit1
            // 
            this.uscSituationMapEdit1.AutoScroll = true;
            this.uscSituationMapEdit1.Enabled = false;
            this.helpProvider1.SetHelpKeyword(this.uscSituationMapEdit1, "mapa.htm");
            this.helpProvider1.SetHelpNavigator(this.uscSituationMapEdit1, System.Windows.Forms.HelpNavigator.Topic);
            this.uscSituationMapEdit1.Location = new System.Drawing.Point(7, 399);
            this.uscSituationMapEdit1.MinimumSize = new System.Drawing.Size(417, 210);
            this.uscSituationMapEdit1.Name = "uscSituationMapEdit1";
            this.uscSituationMapEdit1.Project = null;
            this.helpProvider1.SetShowHelp(this.uscSituationMapEdit1, true);
            this.uscSituationMapEdit1.Size = new System.Drawing.Size(417, 210);
            this.uscSituationMapEdit1.TabIndex = 26;
            this.uscSituationMapEdit1.Visible = false;
            // 
            // tsProjectProtocol
            // 
            this.tsProjectProtocol.Enabled = false;
            this.tsProjectProtocol.Image = ((System.Drawing.Image)(resources.GetObject("tsProjectProtocol.Image")));
            this.tsProjectProtocol.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.tsProjectProtocol.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsProjectProtocol.Name = "tsProjectProtocol";
            this.tsProjectProtocol.Size = new System.Drawing.Size(126, 28);
            this.tsProjectProtocol.Text = "Protokol";
            this.tsProjectProtocol.ToolTipText = "Protokol o projektu";
            // 
            // c1CommandLink32
            // 
            this.c1CommandLink32.Command = this.OpenLastOpened;
            // 
            // OpenLastOpened
            // 
            this.OpenLastOpened.Enabled = false;
            this.OpenLastOpened.Icon = ((System.Drawing.Icon)(resources.GetObject("OpenLastOpened.Icon")));
            this.OpenLastOpened.Name = "OpenLastOpened";
            this.OpenLastOpened.Shortcut = System.Windows.Forms.Shortcut.CtrlL;
            this.OpenLastOpened.ShortcutText = "";
            this.OpenLastOpened.Text = "Poslední použitý";
            this.OpenLastOpened.Click += new C1.Win.C1Command.ClickEventHandler(this.OpenLastOpened_Click);
            // 
            // c1CommandHolder1
            // 
            this.c1CommandHolder1.Commands.Add(this.OpenLastOpened);
            this.c1CommandHolder1.Commands.Add(this.ProjectSave);
            this.c1CommandHolder1.Commands.Add(this.ProjectNew);
            this.c1CommandHolder1.Commands.Add(this.ProjectOpen);
            this.c1CommandHolder1.Commands.Add(this.HelpFor);
            this.c1CommandHolder1.Commands.Add(this.ProjectClose);
            this.c1CommandHolder1.Commands.Add(this.ProjectSaveAs);
            this.c1CommandHolder1.Commands.Add(this.Exit);
            this.c1CommandHolder1.Commands.Add(this.mnuHelp);
            this.c1CommandHolder1.Commands.Add(this.ProgramOnWWW);
            this.c1CommandHolder1.Commands.Add(this.About);
            this.c1CommandHolder1.Commands.Add(this.mnuFile);
            this.c1CommandHolder1.Commands.Add(this.Registration);
            this.c1CommandHolder1.Commands.Add(this.mnuTools);
            this.c1CommandHolder1.Commands.Add(this.XSLTransformation);
            this.c1CommandHolder1.Commands.Add(this.ZIPTools);
            this.c1CommandHolder1.Commands.Add(this.CoordinateRange);
            this.c1CommandHolder1.Commands.Add(this.CreateBlindMap);
            this.c1CommandHolder1.Owner = this;
            // 
            // ProjectSave
            // 
            this.ProjectSave.Icon = ((System.Drawing.Icon)(resources.GetObject("ProjectSave.Icon")));
            this.ProjectSave.Name = "ProjectSave";
            this.ProjectSave.Shortcut = System.Windows.Forms.Shortcut.CtrlS;
            this.ProjectSave.ShortcutText = "";
            this.ProjectSave.Text = "&Uložit";
            this.ProjectSave.Click += new C1.Win.C1Command.ClickEventHandler(this.ProjectSave_Click);
            // 
            // ProjectNew
            // 
            this.ProjectNew.Icon = ((System.Drawing.Icon)(resources.GetObject("ProjectNew.Icon")));
            this.ProjectNew.Name = "ProjectNew";
            this.ProjectNew.Shortcut = System.Windows.Forms.Shortcut.CtrlN;
            this.ProjectNew.ShortcutText = "";
            this.ProjectNew.Text = "&Nový";
            this.ProjectNew.Click += new C1.Win.C1Command.ClickEventHandler(this.ProjectNew_Click);
            // 
            // ProjectOpen
            // 
            this.ProjectOpen.Icon = ((System.Drawing.Icon)(resources.GetObject("ProjectOpen.Icon")));
            this.ProjectOpen.Name = "ProjectOpen";
            this.ProjectOpen.Shortcut = System.Windows.Forms.Shortcut.CtrlO;
            this.ProjectOpen.ShortcutText = "";
            this.ProjectOpen.Text = "&Otevřít…";
            this.ProjectOpen.Click += new C1.Win.C1Command.ClickEventHandler(this.ProjectOpen_Click);
            // 
            // HelpFor
            // 
            this.HelpFor.Icon = ((System.Drawing.Icon)(resources.GetObject("HelpFor.Icon")));
            this.HelpFor.Name = "HelpFor";
            this.HelpFor.Shortcut = System.Windows.Forms.Shortcut.F1;
            this.HelpFor.ShortcutText = "";
            this.HelpFor.Text = "Nápo&věda pro {0} ";
            this.HelpFor.Click += new C1.Win.C1Command.ClickEventHandler(this.HelpFor_Click);
            // 
            // ProjectClose
            // 
            this.ProjectClose.Name = "ProjectClose";
            this.ProjectClose.ShortcutText = "";
            this.ProjectClose.Text = "&Zavřít";
            this.ProjectClose.Click += new C1.Win.C1Command.ClickEventHandler(this.ProjectClose_Click);
            // 
            // ProjectSaveAs
            // 
            this.ProjectSaveAs.Name = "ProjectSaveAs";
            this.ProjectSaveAs.ShortcutText = "";
            this.ProjectSaveAs.Text = "Uložit j&ako…";
            this.ProjectSaveAs.Click += new C1.Win.C1Command.ClickEventHandler(this.ProjectSaveAs_Click);
            // 
            // Exit
            // 
            this.Exit.Icon = ((System.Drawing.Icon)(resources.GetObject("Exit.Icon")));
            this.Exit.Name = "Exit";
            this.Exit.ShortcutText = "";
            this.Exit.Text = "&Konec";
            this.Exit.Click += new C1.Win.C1Command.ClickEventHandler(this.Exit_Click);
            // 
            // mnuHelp
            // 
            this.mnuHelp.CommandLinks.AddRange(new C1.Win.C1Command.C1CommandLink[] {
            this.c1CommandLink4,
            this.c1CommandLink11,
            this.c1CommandLink14,
            this.c1CommandLink5});
            this.mnuHelp.Name = "mnuHelp";
            this.mnuHelp.ShortcutText = "";
            this.mnuHelp.Text = "Nápo&věda";
            // 
            // c1CommandLink4
            // 
            this.c1CommandLink4.Command = this.HelpFor;
            // 
            // c1CommandLink11
            // 
            this.c1CommandLink11.Command = this.ProgramOnWWW;
            this.c1CommandLink11.SortOrder = 1;
            // 
            // ProgramOnWWW
            // 
            this.ProgramOnWWW.Icon = ((System.Drawing.Icon)(resources.GetObject("ProgramOnWWW.Icon")));
            this.ProgramOnWWW.Name = "ProgramOnWWW";
            this.ProgramOnWWW.ShortcutText = "";
            this.ProgramOnWWW.Text = "Program v síti &WWW";
            this.ProgramOnWWW.Click += new C1.Win.C1Command.ClickEventHandler(this.ProgramOnWWW_Click);
            // 
            // c1CommandLink14
            // 
            this.c1CommandLink14.Command = this.Registration;
            this.c1CommandLink14.SortOrder = 2;
            // 
            // Registration
            // 
            this.Registration.Icon = ((System.Drawing.Icon)(resources.GetObject("Registration.Icon")));
            this.Registration.Name = "Registration";
            this.Registration.ShortcutText = "";
            this.Registration.Text = "Aktualizace HASP…";
            this.Registration.ToolTipText = "Aktualizace hardwarového klíče HASP";
            this.Registration.Click += new C1.Win.C1Command.ClickEventHandler(this.Registration_Click);
            // 
            // c1CommandLink5
            // 
            this.c1CommandLink5.Command = this.About;
            this.c1CommandLink5.Delimiter = true;
            this.c1CommandLink5.SortOrder = 3;
            // 
            // About
            // 
            this.About.Name = "About";
            this.About.ShortcutText = "";
            this.About.Text = "&O aplikaci {0}…";
            this.About.Click += new C1.Win.C1Command.ClickEventHandler(this.About_Click);
            // 
            // mnuFile
            // 
            this.mnuFile.CommandLinks.AddRange(new C1.Win.C1Command.C1CommandLink[] {
            this.c1CommandLink2,
            this.c1CommandLink6,
            this.c1CommandLink31,
            this.c1CommandLink7,
            this.c1CommandLink8,
            this.c1CommandLink9,
            this.c1CommandLink10});
            this.mnuFile.Name = "mnuFile";
            this.mnuFile.ShortcutText = "";
            this.mnuFile.Text = "&Soubor";
            // 
            // c1CommandLink2
            // 
            this.c1CommandLink2.Command = this.ProjectNew;
            // 
            // c1CommandLink6
            // 
            this.c1CommandLink6.Command = this.ProjectOpen;
            // 
            // c1CommandLink31
            // 
            this.c1CommandLink31.Command = this.OpenLastOpened;
            // 
            // c1CommandLink7
            // 
            this.c1CommandLink7.Command = this.ProjectClose;
            // 
            // c1CommandLink8
            // 
            this.c1CommandLink8.Command = this.ProjectSave;
            this.c1CommandLink8.Delimiter = true;
            // 
            // c1CommandLink9
            // 
            this.c1CommandLink9.Command = this.ProjectSaveAs;
            // 
            // c1CommandLink10
            // 
            this.c1CommandLink10.Command = this.Exit;
            this.c1CommandLink10.Delimiter = true;
            // 
            // mnuTools
            // 
            this.mnuTools.CommandLinks.AddRange(new C1.Win.C1Command.C1CommandLink[] {
            this.c1CommandLink17,
            this.c1CommandLink18,
            this.c1CommandLink16,
            this.c1CommandLink19});
            this.mnuTools.Name = "mnuTools";
            this.mnuTools.ShortcutText = "";
            this.mnuTools.Text = "&Nástroje";
            // 
            // c1CommandLink17
            // 
            this.c1CommandLink17.Command = this.XSLTransformation;
            // 
            // XSLTransformation
            // 
            this.XSLTransformation.Icon = ((System.Drawing.Icon)(resources.GetObject("XSLTransformation.Icon")));
            this.XSLTransformation.Name = "XSLTransformation";
            this.XSLTransformation.ShortcutText = "";
            this.XSLTransformation.Text = "&XSL Transformace…";
            this.XSLTransformation.ToolTipText = "Převod dokumentů XML na jiné formáty.";
            this.XSLTransformation.Click += new C1.Win.C1Command.ClickEventHandler(this.XSLTransformation_Click);
            // 
            // c1CommandLink18
            // 
            this.c1CommandLink18.Command = this.ZIPTools;
            this.c1CommandLink18.SortOrder = 1;
            // 
            // ZIPTools
            // 
            this.ZIPTools.Icon = ((System.Drawing.Icon)(resources.GetObject("ZIPTools.Icon")));
            this.ZIPTools.Name = "ZIPTools";
            this.ZIPTools.ShortcutText = "";
            this.ZIPTools.Text = "&Rozbalení…";
            this.ZIPTools.ToolTipText = "Dekomprimace a komprimace datových souborů.";
            this.ZIPTools.Click += new C1.Win.C1Command.ClickEventHandler(this.ZIPTools_Click);
            // 
            // c1CommandLink16
            // 
            this.c1CommandLink16.Command = this.CoordinateRange;
            this.c1CommandLink16.SortOrder = 2;
            // 
            // CoordinateRange
            // 
            this.CoordinateRange.Name = "CoordinateRange";
            this.CoordinateRange.ShortcutText = "";
            this.CoordinateRange.Text = "Rozsah souřadnic";
            this.CoordinateRange.ToolTipText = "Zjistit rozsah souřadnic v rámci zdrojů znečištění a ref. bodů.";
            this.CoordinateRange.Click += new C1.Win.C1Command.ClickEventHandler(this.CoordinateRange_Click);
            // 
            // c1CommandLink19
            // 
            this.c1CommandLink19.Command = this.CreateBlindMap;
            this.c1CommandLink19.SortOrder = 3;
            // 
            // CreateBlindMap
            // 
            this.CreateBlindMap.Icon = ((System.Drawing.Icon)(resources.GetObject("CreateBlindMap.Icon")));
            this.CreateBlindMap.Name = "CreateBlindMap";
            this.CreateBlindMap.ShortcutText = "";
            this.CreateBlindMap.Text = "&Slepá mapa…";
            this.CreateBlindMap.Click += new C1.Win.C1Command.ClickEventHandler(this.CreateBlindMap_Click);
            // 
            // c1CommandLink30
            // 
            this.c1CommandLink30.Command = this.ProjectSave;
            // 
            // c1CommandLink12
            // 
            this.c1CommandLink12.Command = this.ProjectNew;
            // 
            // c1CommandLink13
            // 
            this.c1CommandLink13.Command = this.ProjectOpen;
            // 
            // tsPollutionSourceGroupAdministration
            // 
            this.tsPollutionSourceGroupAdministration.Image = ((System.Drawing.Image)(resources.GetObject("tsPollutionSourceGroupAdministration.Image")));
            this.tsPollutionSourceGroupAdministration.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.tsPollutionSourceGroupAdministration.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsPollutionSourceGroupAdministration.Name = "tsPollutionSourceGroupAdministration";
            this.tsPollutionSourceGroupAdministration.Size = new System.Drawing.Size(126, 28);
            this.tsPollutionSourceGroupAdministration.Text = "Skupiny zdrojů";
            this.tsPollutionSourceGroupAdministration.ToolTipText = "Skupiny zdrojů znečištění";
            // 
            // tsPollutionSourceClusterCollAdministration
            // 
            this.tsPollutionSourceClusterCollAdministration.Image = ((System.Drawing.Image)(resources.GetObject("tsPollutionSourceClusterCollAdministration.Image")));
            this.tsPollutionSourceClusterCollAdministration.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.tsPollutionSourceClusterCollAdministration.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsPollutionSourceClusterCollAdministration.Name = "tsPollutionSourceClusterCollAdministration";
            this.tsPollutionSourceClusterCollAdministration.Size = new System.Drawing.Size(126, 28);
            this.tsPollutionSourceClusterCollAdministration.Text = "Shluky zdrojů";
            this.tsPollutionSourceClusterCollAdministration.ToolTipText = "Shluky zdrojů znečištění";
            // 
            // tsDustGroupAdministration
            // 
            this.tsDustGroupAdministration.Image = ((System.Drawing.Image)(resources.GetObject("tsDustGroupAdministration.Image")));
            this.tsDustGroupAdministration.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.tsDustGroupAdministration.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsDustGroupAdministration.Name = "tsDustGroupAdministration";
            this.tsDustGroupAdministration.Size = new System.Drawing.Size(126, 28);
            this.tsDustGroupAdministration.Text = "Prachové skupiny";
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(126, 6);
            // 
            // tsPollutionSourceAdministration
            // 
            this.tsPollutionSourceAdministration.Image = ((System.Drawing.Image)(resources.GetObject("tsPollutionSourceAdministration.Image")));
            this.tsPollutionSourceAdministration.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.tsPollutionSourceAdministration.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsPollutionSourceAdministration.Name = "tsPollutionSourceAdministration";
            this.tsPollutionSourceAdministration.Size = new System.Drawing.Size(126, 28);
            this.tsPollutionSourceAdministration.Text = "Zdroje";
            this.tsPollutionSourceAdministration.ToolTipText = "Zdroje znečištění";
            // 
            // tsSituationMapAdministration
            // 
            this.tsSituationMapAdministration.Image = ((System.Drawing.Image)(resources.GetObject("tsSituationMapAdministration.Image")));
            this.tsSituationMapAdministration.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.tsSituationMapAdministration.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsSituationMapAdministration.Name = "tsSituationMapAdministration";
            this.tsSituationMapAdministration.Size = new System.Drawing.Size(126, 28);
            this.tsSituationMapAdministration.Text = "Mapa";
            this.tsSituationMapAdministration.ToolTipText = "Situační mapa";
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            this.toolStripSeparator4.Size = new System.Drawing.Size(126, 6);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(126, 6);
            // 
            // tsReferencePointAdministration
            // 
            this.tsReferencePointAdministration.Image = ((System.Drawing.Image)(resources.GetObject("tsReferencePointAdministration.Image")));
            this.tsReferencePointAdministration.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.tsReferencePointAdministration.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsReferencePointAdministration.Name = "tsReferencePointAdministration";
            this.tsReferencePointAdministration.Size = new System.Drawing.Size(126, 28);
            this.tsReferencePointAdministration.Text = "Referenční body";
            // 
            // labControlName
            // 
            this.labControlName.BackColor = System.Drawing.SystemColors.ControlDarkDark;
            this.labControlName.Dock = System.Windows.Forms.DockStyle.Top;
            this.labControlName.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.labControlName.ForeColor = System.Drawing.SystemColors.ControlLightLight;
            this.labControlName.Location = new System.Drawing.Point(129, 45);
            this.labControlName.Name = "labControlName";
            this.labControlName.Size = new System.Drawing.Size(474, 19);
            this.labControlName.TabIndex = 2;
            this.labControlName.Text = "<ControlName>";
            this.labControlName.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // c1CommandLink29
            // 
            this.c1CommandLink29.Command = this.HelpFor;
            this.c1CommandLink29.Delimiter = true;
            // 
            // c1ToolBar1
            // 
            this.c1ToolBar1.AccessibleName = "Tool Bar";
            this.c1ToolBar1.AutoSize = false;
            this.c1ToolBar1.CommandHolder = null;
            this.c1ToolBar1.CommandLinks.AddRange(new C1.Win.C1Command.C1CommandLink[] {
            this.c1CommandLink12,
            this.c1CommandLink13,
            this.c1CommandLink32,
            this.c1CommandLink30,
            this.c1CommandLink29});
            this.c1ToolBar1.Dock = System.Windows.Forms.DockStyle.Top;
            this.c1ToolBar1.Location = new System.Drawing.Point(0, 21);
            this.c1ToolBar1.Movable = false;
            this.c1ToolBar1.Name = "c1ToolBar1";
            this.c1ToolBar1.Size = new System.Drawing.Size(603, 24);
            this.c1ToolBar1.Text = "c1ToolBar1";
            this.c1ToolBar1.VisualStyle = C1.Win.C1Command.VisualStyle.Custom;
            // 
            // imageList1
            // 
            this.imageList1.ColorDepth = System.Windows.Forms.ColorDepth.Depth24Bit;
            this.imageList1.ImageSize = new System.Drawing.Size(32, 32);
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // helpProvider1
            // 
            this.helpProvider1.HelpNamespace = "SYMOS97.chm";
            // 
            // toolStrip1
            // 
            this.toolStrip1.BackColor = System.Drawing.SystemColors.Control;
            this.toolStrip1.Dock = System.Windows.Forms.DockStyle.Left;
            this.toolStrip1.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStrip1.ImageScalingSize = new System.Drawing.Size(24, 24);
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsProjectDescription,
            this.toolStripSeparator1,
            this.tsHypsographyAdministration,
            this.tsWindRoseAdministration,
            this.tsComponentAdministration,
            this.tsDustGroupAdministration,
            this.toolStripSeparator2,
            this.tsPollutionSourceGroupAdministration,
            this.tsPollutionSourceClusterCollAdministration,
            this.tsPollutionSourceAdministration,
            this.toolStripSeparator3,
            this.tsReferencePointAdministration,
            this.tsSituationMapAdministration,
            this.toolStripSeparator4,
            this.tsSimulationStart,
            this.toolStripSeparator5,
            this.tsImissionMap,
            this.tsProjectProtocol});
            this.toolStrip1.Location = new System.Drawing.Point(0, 45);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
            this.helpProvider1.SetShowHelp(this.toolStrip1, true);
            this.toolStrip1.Size = new System.Drawing.Size(129, 492);
            this.toolStrip1.TabIndex = 0;
            this.toolStrip1.Text = "toolStrip1";
            this.toolStrip1.ItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.toolStrip1_ItemClicked);
            // 
            // tsProjectDescription
            // 
            this.tsProjectDescription.Image = ((System.Drawing.Image)(resources.GetObject("tsProjectDescription.Image")));
            this.tsProjectDescription.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.tsProjectDescription.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsProjectDescription.Name = "tsProjectDescription";
            this.tsProjectDescription.Size = new System.Drawing.Size(126, 28);
            this.tsProjectDescription.Text = "Popis projektu";
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(126, 6);
            // 
            // tsHypsographyAdministration
            // 
            this.tsHypsographyAdministration.Image = ((System.Drawing.Image)(resources.GetObject("tsHypsographyAdministration.Image")));
            this.tsHypsographyAdministration.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.tsHypsographyAdministration.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsHypsographyAdministration.Name = "tsHypsographyAdministration";
            this.tsHypsographyAdministration.Size = new System.Drawing.Size(126, 28);
            this.tsHypsographyAdministration.Text = "Výškopisy";
            // 
            // tsWindRoseAdministration
            // 
            this.tsWindRoseAdministration.Image = ((System.Drawing.Image)(resources.GetObject("tsWindRoseAdministration.Image")));
            this.tsWindRoseAdministration.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.tsWindRoseAdministration.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsWindRoseAdministration.Name = "tsWindRoseAdministration";
            this.tsWindRoseAdministration.Size = new System.Drawing.Size(126, 28);
            this.tsWindRoseAdministration.Text = "Větrné růžice";
            // 
            // tsComponentAdministration
            // 
            this.tsComponentAdministration.Image = ((System.Drawing.Image)(resources.GetObject("tsComponentAdministration.Image")));
            this.tsComponentAdministration.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.tsComponentAdministration.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsComponentAdministration.Name = "tsComponentAdministration";
            this.tsComponentAdministration.Size = new System.Drawing.Size(126, 28);
            this.tsComponentAdministration.Text = "Veličiny";
            this.tsComponentAdministration.ToolTipText = "Seznam veličin";
            // 
            // c1CommandLink1
            // 
            this.c1CommandLink1.Command = this.mnuFile;
            // 
            // c1CommandLink3
            // 
            this.c1CommandLink3.Command = this.mnuHelp;
            this.c1CommandLink3.SortOrder = 2;
            // 
            // c1MainMenu1
            // 
            this.c1MainMenu1.AccessibleName = "Menu Bar";
            this.c1MainMenu1.CommandHolder = null;
            this.c1MainMenu1.CommandLinks.AddRange(new C1.Win.C1Command.C1CommandLink[] {
            this.c1CommandLink1,
            this.c1CommandLink15,
            this.c1CommandLink3});
            this.c1MainMenu1.Dock = System.Windows.Forms.DockStyle.Top;
            this.c1MainMenu1.Location = new System.Drawing.Point(0, 0);
            this.c1MainMenu1.Name = "c1MainMenu1";
            this.c1MainMenu1.Size = new System.Drawing.Size(603, 21);
            this.c1MainMenu1.VisualStyle = C1.Win.C1Command.VisualStyle.Custom;
            // 
            // c1CommandLink15
            // 
            this.c1CommandLink15.Command = this.mnuTools;
            this.c1CommandLink15.SortOrder = 1;
            // 
            // statusStrip1
            // 
            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.labStatus,
            this.prgBar});
            this.statusStrip1.Location = new System.Drawing.Point(0, 537);
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.Size = new System.Drawing.Size(603, 22);
            this.statusStrip1.TabIndex = 9;
            this.statusStrip1.Text = "statusStrip1";
            // 
            // labStatus
            // 
            this.labStatus.Name = "labStatus";
            this.labStatus.Size = new System.Drawing.Size(588, 17);
            this.labStatus.Spring = true;
            this.labStatus.Text = "Připraven";
            this.labStatus.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.labStatus.TextDirection = System.Windows.Forms.ToolStripTextDirection.Horizontal;
            // 
            // prgBar
            // 
            this.prgBar.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.prgBar.Name = "prgBar";
            this.prgBar.Size = new System.Drawing.Size(300, 16);
            this.prgBar.Step = 1;
            this.prgBar.Visible = false;
            // 
            // frmMainX
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.ClientSize = new System.Drawing.Size(603, 559);
            this.Controls.Add(this.panUserControlContainer);
            this.Controls.Add(this.labControlName);
            this.Controls.Add(this.toolStrip1);
            this.Controls.Add(this.c1ToolBar1);
            this.Controls.Add(this.statusStrip1);
            this.Controls.Add(this.c1MainMenu1);
            this.helpProvider1.SetHelpKeyword(this, "hlavnformul.htm");
            this.helpProvider1.SetHelpNavigator(this, System.Windows.Forms.HelpNavigator.Topic);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "frmMainX";
            this.realPosition1.SetRestoreLocation(this, true);
            this.helpProvider1.SetShowHelp(this, true);
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "SYMOS \'97 verze 2013";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmMain_FormClosing);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.frmMain_FormClosed);
            this.Load += new System.EventHandler(this.frmMain_Load);
            this.Shown += new System.EventHandler(this.frmMainX_Shown);
            this.panUserControlContainer.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.c1CommandHolder1)).EndInit();
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private ToolStripSeparator toolStripSeparator5;
        private ToolStripButton tsImissionMap;
        private ToolStripButton tsSimulationStart;
        private Panel panUserControlContainer;
        private uscReferencePointCollEdit uscReferencePointCollEdit1;
        private uscEmissionComponentCollEdit uscEmissionComponentCollEdit1;
        private uscPollutionSourceClusterCollEdit uscPollutionSourceClusterCollEdit1;
        private uscPollutionSourceGroupCollEdit uscPollutionSourceGroupCollEdit1;
        private uscWindRoseCollEdit uscWindRoseCollEdit1;
        private uscDustGroupCollEdit uscDustGroupCollEdit1;
        private uscProjectDescriptionEdit uscProjectDescriptionEdit1;
        private ToolStripButton tsProjectProtocol;
        private C1.Win.C1Command.C1CommandLink c1CommandLink32;
        private C1.Win.C1Command.C1Command OpenLastOpened;
        private C1.Win.C1Command.C1CommandHolder c1CommandHolder1;
        private C1.Win.C1Command.C1Command ProjectSave;
        private C1.Win.C1Command.C1Command ProjectNew;
        private C1.Win.C1Command.C1Command ProjectOpen;
        private C1.Win.C1Command.C1Command HelpFor;
        private C1.Win.C1Command.C1Command ProjectClose;
        private C1.Win.C1Command.C1Command ProjectSaveAs;
        private C1.Win.C1Command.C1Command Exit;
        private C1.Win.C1Command.C1CommandMenu mnuHelp;
        private C1.Win.C1Command.C1CommandLink c1CommandLink4;
        private C1.Win.C1Command.C1CommandLink c1CommandLink11;
        private C1.Win.C1Command.C1Command ProgramOnWWW;
        private C1.Win.C1Command.C1CommandLink c1CommandLink5;
        private C1.Win.C1Command.C1Command About;
        private C1.Win.C1Command.C1CommandMenu mnuFile;
        private C1.Win.C1Command.C1CommandLink c1CommandLink2;
        private C1.Win.C1Command.C1CommandLink c1CommandLink6;
        private C1.Win.C1Command.C1CommandLink c1CommandLink31;
        private C1.Win.C1Command.C1CommandLink c1CommandLink7;
        private C1.Win.C1Command.C1CommandLink c1CommandLink8;
        private C1.Win.C1Command.C1CommandLink c1CommandLink9;
        private C1.Win.C1Command.C1CommandLink c1CommandLink10;
        private Label labControlName;
        private C1.Win.C1Command.C1ToolBar c1ToolBar1;
        private C1.Win.C1Command.C1CommandLink c1CommandLink12;
        private C1.Win.C1Command.C1CommandLink c1CommandLink13;
        private C1.Win.C1Command.C1CommandLink c1CommandLink30;
        private C1.Win.C1Command.C1CommandLink c1CommandLink29;
        private ToolStrip toolStrip1;
        private ToolStripButton tsProjectDescription;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripButton tsHypsographyAdministration;
        private ToolStripButton tsWindRoseAdministration;
        private ToolStripButton tsComponentAdministration;
        private ToolStripButton tsDustGroupAdministration;
        private ToolStripSeparator toolStripSeparator2;
        private ToolStripButton tsPollutionSourceGroupAdministration;
        private ToolStripButton tsPollutionSourceClusterCollAdministration;
        private ToolStripButton tsPollutionSourceAdministration;
        private ToolStripSeparator toolStripSeparator3;
        private ToolStripButton tsReferencePointAdministration;
        private ToolStripButton tsSituationMapAdministration;
        private ToolStripSeparator toolStripSeparator4;
        private HelpProvider helpProvider1;
        private C1.Win.C1Command.C1MainMenu c1MainMenu1;
        private C1.Win.C1Command.C1CommandLink c1CommandLink1;
        private C1.Win.C1Command.C1CommandLink c1CommandLink3;
        private RealPosition realPosition1;
        private C1.Win.C1Command.C1CommandLink c1CommandLink26;
        private C1.Win.C1Command.C1CommandLink c1CommandLink24;
        private ImageList imageList1;
        private uscHypsographyCollEdit uscHypsographyCollEdit1;
        private uscSimulationEngineControlPanel uscSimulationEngineControlPanel1;
        private StatusStrip statusStrip1;
        private uscPollutionSourceCollEdit uscPollutionSourceCollEdit1;
        private ToolStripProgressBar prgBar;
        private ToolStripStatusLabel labStatus;
        private C1.Win.C1Command.C1CommandLink c1CommandLink14;
        private C1.Win.C1Command.C1Command Registration;
        private C1.Win.C1Command.C1CommandMenu mnuTools;
        private C1.Win.C1Command.C1CommandLink c1CommandLink15;
        private C1.Win.C1Command.C1Command XSLTransformation;
        private C1.Win.C1Command.C1Command ZIPTools;
        private C1.Win.C1Command.C1CommandLink c1CommandLink17;
        private C1.Win.C1Command.C1CommandLink c1CommandLink18;
        private uscSituationMapEdit uscSituationMapEdit1;
        private C1.Win.C1Command.C1Command CoordinateRange;
        private C1.Win.C1Command.C1CommandLink c1CommandLink16;
        private C1.Win.C1Command.C1CommandLink c1CommandLink19;

        private C1.Win.C1Command.C1Command CreateBlindMap;

        /// <summary>
        ///     Vytvoření instance hlavního okna aplikace se skrytými položkami
        ///     pro protokol a mapu znečištění.
        /// </summary>
        public frmMainX()
        {
            InitializeComponent();
            tsProjectProtocol.Visible = false;
            tsImissionMap.Visible = false;
            toolStripSeparator5.Visible = false;
        }

        /// <summary>
        ///     Vytvoření instance hlavního okna aplikace. V konstruktoru se
        ///     při vytvoření provádí inicializace základních prvků formuláře.
        ///     Také se předává odkaz na třídu editační v rámci jednotlivých panelů.
        /// </summary>
        /// <param name="commandLine">Třída obsahující zpracovaný příkazový řádek jako celek.</param>
        internal frmMainX(GALMEZA.Library.CCommandLine commandLine)
            : this()
        {
            CheckVersionTH = new System.Threading.Thread(CheckVersion);
            CheckVersionTH.IsBackground = true;            
            if (SYMOS97.Properties.Settings.Default.UpgradeRequired)
            {
                SYMOS97.Properties.Settings.Default.Upgrade();
                SYMOS97.Properties.Settings.Default.UpgradeRequired = false;
                SYMOS97.Properties.Settings.Default.Save();
            }

            CheckVersionTH.Start();
            m_CommandLine = commandLine;

            string appName = MyAssembly.GetAssemblyTitle();
            HelpFor.Text = string.Format(HelpFor.Text, appName);
            About.Text = string.Format(About.Text, appName);

            helpProvider1.HelpNamespace = MyAssembly.GetHelpNameSpace();

            m_RecentFiles = new RecentStack(constRecentFilesCount);

            panUserControlContainer.Visible = false;
            foreach (Control control in panUserControlContainer.Controls)
            {
                control.Visible = false;
                control.Enabled = false;
                control.Dock = DockStyle.Fill;
            }
            panUserControlContainer.Visible = true;

            tsProjectDescription.Tag = uscProjectDescriptionEdit1;
            tsHypsographyAdministration.Tag = uscHypsographyCollEdit1;
            tsWindRoseAdministration.Tag = uscWindRoseCollEdit1;
            tsDustGroupAdministration.Tag = uscDustGroupCollEdit1;
            tsReferencePointAdministration.Tag = uscReferencePointCollEdit1;
            tsPollutionSourceGroupAdministration.Tag = uscPollutionSourceGroupCollEdit1;
            tsPollutionSourceClusterCollAdministration.Tag = uscPollutionSourceClusterCollEdit1;
            tsComponentAdministration.Tag = uscEmissionComponentCollEdit1;
            tsPollutionSourceAdministration.Tag = uscPollutionSourceCollEdit1;
            tsSimulationStart.Tag = uscSimulationEngineControlPanel1;
            tsSituationMapAdministration.Tag = uscSituationMapEdit1;

            uscSimulationEngineControlPanel1.SetWatchControls(prgBar, labStatus);

            ShowProject();
        }

        /// <summary>
        /// Vlákno, ve kterém probíhá kontrola aktuálnosti verze.
        /// </summary>
        System.Threading.Thread CheckVersionTH;
    }
}
