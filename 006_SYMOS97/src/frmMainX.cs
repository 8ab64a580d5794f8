using System;
using System.IO;
using System.Net;
using System.Reflection;
using System.Windows.Forms;
using GALMEZA.Forms;
using GALMEZA.Library;
using GALMEZA.Symos97.Base;
using GALMEZA.Symos97.Common;
using GALMEZA.Symos97.GUI;

namespace SYMOS97
{
    /// <summary>
    ///     Představuje hlavní uživatelské rozhraní pro práci se SYMOS 97.
    /// </summary>
    public partial class frmMainX : Form
    {
        /// <summary>
        ///     Uzamykací objekt pro thread-safe kontrolu verze.
        /// </summary>
        private readonly object CheckVersionLock = new object();

        /// <summary>
        ///     Maximální počet položek v menu s historií otevřených projektů.
        /// </summary>
        private const int constRecentFilesCount = 5;

        /// <summary>
        ///     Název programu.
        /// </summary>
        private readonly string AssemblyTitle = MyAssembly.GetAssemblyTitle();

        /// <summary>
        ///     Aktuální pracovní projekt.
        /// </summary>
        private Project m_Project;

        /// <summary>
        ///     Zpracovaný příkazový řádek.
        /// </summary>
        private CCommandLine m_CommandLine;

        /// <summary>
        ///     Historie otevřených projektů.
        /// </summary>
        private RecentStack m_RecentFiles;

        /// <summary>
        ///     Zjistí, zda lze po uživatelském požadavku pokračovat v dalším zpracování.
        ///     Pokračovat lze i v případě, že je projekt nastaven na NULL, který se následně ve
        ///     volaném procesu vytvoří nový
        /// </summary>
        /// <param name="dialogTitle">Titulek v případě zobrazení dialogu</param>
        /// <returns>True - pokračování, False - zrušeno uživatelem</returns>
        private bool IsContinue(string dialogTitle)
        {
            DialogResult dialogResult;
            // Asks only when a project exists and has unsaved changes. With no project, or an
            // unchanged one, the caller may always continue.
            if (m_Project != null && m_Project.IsChanged)
            {
                dialogResult = MessageBox.Show(this, "Mají se změny provedené v projektu uložit?",
                    dialogTitle ?? (AssemblyTitle + " verze 2013"),
                    MessageBoxButtons.YesNoCancel,
                    MessageBoxIcon.Question);
                // "Yes" saves first. If the save dialog is cancelled or the save fails, the result
                // becomes Cancel and the caller's action is abandoned. "No" continues and discards
                // the changes.
                if (dialogResult == DialogResult.Yes)
                    dialogResult = SaveProjectWithDialog(false);
            }
            else
            {
                dialogResult = DialogResult.Yes;
            }

            return !(dialogResult == DialogResult.Cancel);
        }

        /// <summary>
        ///     Uloží projekt na disk.
        /// </summary>
        /// <param name="fileName">Jméno souboru</param>
        /// <returns>Yes - status OK, Cancel - při ukládání došlo k chybě</returns>
        private DialogResult SaveProject(string fileName)
        {
            DialogResult dialogResult;
            try
            {
                Cursor = Cursors.WaitCursor;
                Refresh();
                // The format is chosen by the file extension, compared case-insensitively. For
                // example, "a.S97" and "a.s97" give true, while "a.xml" or a name without an
                // extension gives false.
                bool isS97 = Path.GetExtension(fileName).ToUpper().EndsWith("S97");

                m_Project.SaveAs(fileName, isS97);
                // The history and caption are updated only after SaveAs succeeds. An exception
                // skips them and reports Cancel.
                m_RecentFiles.Add(fileName);
                ShowRecentFiles();
                ShowCaption();
                ShowCommand();
                uscProjectDescriptionEdit1.RefreshData();
                dialogResult = DialogResult.Yes;
            }
            catch (Exception ex)
            {
                dialogResult = DialogResult.Cancel;
                MessageBox.Show(this, ex.Message, @"Chyba při ukládání projektu", MessageBoxButtons.OK,
                    MessageBoxIcon.Error);
            }
            finally
            {
                Cursor = Cursors.Default;
            }

            return dialogResult;
        }

        /// <summary>
        ///     Vyvolá dialog pro uložení projektu na disk.
        /// </summary>
        /// <param name="forceDialog">Vynutí zobrazení dialogu</param>
        private DialogResult SaveProjectWithDialog(bool forceDialog)
        {
            DialogResult dialogResult;
            // Callers must ensure m_Project is not null. An empty FileName means the project was
            // never saved, so the dialog is always shown in that case.
            string dialogFileName = m_Project.FileName;
            if (dialogFileName.Length == 0 | forceDialog)
                dialogFileName = SaveDialog(m_Project.FileName);

            // An empty name means the user cancelled the dialog.
            if (dialogFileName.Length != 0)
                dialogResult = SaveProject(dialogFileName);
            else
                dialogResult = DialogResult.Cancel;

            return dialogResult;
        }

        /// <summary>
        ///     Reprezentuje standardní dialog pro výběr jména souboru.
        /// </summary>
        /// <param name="fileName">Jméno souboru</param>
        /// <returns>Vybrané jméno, případně prázdný řetězec.</returns>
        private string SaveDialog(string fileName)
        {
            var saveDlg = new SaveFileDialog();

            saveDlg.Filter = @"Projekt Symos'97 (*.s97)|*.s97|Soubor Xml (*.xml)|*.xml";

            // A new default name is proposed only for a project that has no file yet.
            if (fileName.Length == 0)
                saveDlg.FileName = Project.GetNewFileName();

            saveDlg.DefaultExt = "s97";
            saveDlg.FilterIndex = 0;
            saveDlg.OverwritePrompt = true;
            saveDlg.CheckPathExists = true;
            saveDlg.RestoreDirectory = false;
            saveDlg.ValidateNames = true;

            if (saveDlg.ShowDialog(this) == DialogResult.OK)
                return saveDlg.FileName;

            return string.Empty;
        }

        /// <summary>
        ///     Reprezentuje standardní dialog pro čtení ze systému souborů.
        /// </summary>   
        /// <param name="fileName">Jméno souboru</param>
        /// <returns>Vybrané jméno, případně prázdný řetězec.</returns>
        private string LoadDialog(string fileName)
        {
            var loadDlg = new OpenFileDialog();

            // Výrazy s maskami se zadávají pomocí filtru. 
            // Základní tvar je: description1 | filter1 | description2 | filter2 | ...
            loadDlg.FileName = fileName;
            loadDlg.Filter = @"Projekt Symos'97 (*.s97)|*.s97|Soubor Xml (*.xml)|*.xml";
            loadDlg.DefaultExt = "s97";
            loadDlg.FilterIndex = 0;
            loadDlg.CheckPathExists = true;
            loadDlg.RestoreDirectory = false;
            loadDlg.ValidateNames = true;

            if (loadDlg.ShowDialog(this) == DialogResult.OK)
                return loadDlg.FileName;

            return string.Empty;
        }

        /// <summary>
        ///     Zajistí vyvolání standardního dialogu, sestavení editačního
        ///     formuláře a aktualizaci menu s historií otevřených projektů
        /// </summary>
        private DialogResult LoadProjectWithDialog()
        {
            DialogResult dialogResult;
            // The dialog starts at the current project's file. If there is none, it starts at the
            // most recently used project.
            string dialogFileName = m_Project == null ? string.Empty : m_Project.FileName;

            if (dialogFileName.Length == 0 && m_RecentFiles.Count > 0)
                dialogFileName = m_RecentFiles[0];

            string loadFile = LoadDialog(dialogFileName);
            if (loadFile.Length == 0)
            {
                dialogResult = DialogResult.Cancel;
            }
            else
            {
                LoadProject(loadFile);
                dialogResult = DialogResult.OK;
            }

            return dialogResult;
        }

        /// <summary>
        ///     Načte uložený projekt a aktualizuje stav menu s historií posledních čtených a uložených
        ///     projektů
        /// </summary>
        /// <param name="fileName">Jméno souboru</param>
        private void LoadProject(string fileName)
        {
            // Handlers must be detached from the old project before m_Project is replaced.
            // Otherwise the old project would keep updating this form.
            ProjectObservingOff();
            // The new instance is assigned before Load. If loading fails, the form is left with an
            // empty new project rather than the previous one.
            m_Project = new Project();
            try
            {
                Cursor = Cursors.WaitCursor;
                Refresh();
                m_Project.Load(fileName);
                // Records the name as the project reports it after loading.
                m_RecentFiles.Add(m_Project.FileName);
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, ex.Message, @"Otevřít projekt", MessageBoxButtons.OK,
                    MessageBoxIcon.Error);
            }
            finally
            {
                // Runs even after a failed load, so the form always shows and observes the current
                // m_Project.
                ProjectObservingOn();

                ShowProject();
                ShowRecentFiles();
                Cursor = Cursors.Default;
            }
        }

        /// <summary>
        ///     Vygeneruje položky menu s historií otevřených projektů.
        /// </summary>
        private void GenerateRecentFilesMenu()
        {
            // Creates MaxCount hidden commands. For example, with 5 they are "&1. " to "&5. " with
            // UserData 0 to 4. This must run only once, or the items are duplicated.
            for (int i = 1; i <= m_RecentFiles.MaxCount; i++)
            {
                var command = new C1.Win.C1Command.C1Command();

                command.Text = string.Format("&{0}. ", i);
                command.UserData = i - 1;
                command.Click += OpenRecentFile;
                command.Visible = false;

                var linkTmp = new C1.Win.C1Command.C1CommandLink(command);
                // Each item is inserted before the last link (Exit), so the history sits between
                // "Save as" and Exit. Only the first item gets a separator.
                mnuFile.CommandLinks.Insert(mnuFile.CommandLinks.Count - 1, linkTmp);

                if (i == 1)
                    linkTmp.Delimiter = true;
                else
                    linkTmp.Delimiter = false;
            }
        }

        /// <summary>
        ///     Otevře předchozí používaný projekt.
        /// </summary>
        private void OpenRecentFile(object sender, C1.Win.C1Command.ClickEventArgs e)
        {
            // UserData holds the zero-based position in m_RecentFiles, read at the moment of the
            // click.
            int index = Convert.ToInt32(e.CallerLink.Command.UserData);
            if (IsContinue("Otevřít"))
                LoadProject(m_RecentFiles[index]);
        }

        /// <summary>
        ///     Aktualizuje informace o seznamu posledních použitých souború.
        /// </summary>
        private void ShowRecentFiles()
        {
            foreach (C1.Win.C1Command.C1CommandLink commandLink in mnuFile.CommandLinks)
            {
                // Only the history commands carry an int in UserData. The fixed menu commands are
                // skipped this way.
                if (commandLink.Command.UserData is int)
                {
                    int index = Convert.ToInt32(commandLink.Command.UserData);
                    // Slots beyond the current history length stay hidden.
                    if (index < m_RecentFiles.Count)
                    {
                        // The menu text gets a shortened name (limit 32), while the tooltip keeps
                        // the full path.
                        commandLink.Command.Text = string.Format("&{0}. {1}", index + 1,
                            MyOther.ReduceLengthOfFileName(m_RecentFiles[index], 32));
                        commandLink.Command.ToolTipText = m_RecentFiles[index];
                        commandLink.Command.Visible = true;
                    }
                    else
                    {
                        commandLink.Command.Visible = false;
                    }
                }
            }

            // The "last opened" command is usable only when the history is non-empty.
            OpenLastOpened.Enabled = (m_RecentFiles.Count > 0);
        }

        /// <summary>
        ///     Tímto se ve skutečnosti neotevře nápověda hlavní formuláře, ale
        ///     nápověda ke spuštěnému .EXE souboru
        /// </summary>
        private void HelpFor_Click(object sender, C1.Win.C1Command.ClickEventArgs e)
        {
            // Opens the table of contents of the whole help file, whichever panel is active.
            Help.ShowHelp(this, helpProvider1.HelpNamespace, HelpNavigator.TableOfContents);
        }

        /// <summary>
        ///     Zobrazí informace o programu na WEBu.
        /// </summary>
        private void ProgramOnWWW_Click(object sender, C1.Win.C1Command.ClickEventArgs e)
        {
            MyAssembly.ShowAppInfoOnWEB();
        }

        /// <summary>
        ///     Vyvolá dialogové okno s informacemi o programu.
        /// </summary>
        private void About_Click(object sender, C1.Win.C1Command.ClickEventArgs e)
        {
            frmAboutFormWithLicence form = new frmAboutFormWithLicence();

            form.WarningText =
                "Zpracováno na základě:\r\n" +
                " - Metodika SYMOS'97 - \"Příručka uživatele metodiky výpočtu značištění ovzduší u bodových, plošných nebo liniových zdrojů\", ČHMÚ Praha, 1997\r\n" +
                " - Metodika SYMOS'97 - \"Úpravy metodiky pro SYMOS'97 pro výpočet znečištění ovzduší\", ČHMÚ Praha, 2003\r\n" +
                " - Metodika SYMOS'97 - \"Úpravy metodiky pro SYMOS'97 pro výpočet znečištění ovzduší\", ČHMÚ Praha, 2013\r\n" +
                "\r\n" +
                "Autoři:\r\n" +
                " RNDr. Pavel Horák\r\n" +
                " RNDr. Tomáš Kučera CSc\r\n" +
                " Mgr. Martin Veselý\r\n" +
                " RNDr. Lukáš Černý\r\n" +
                "\r\n" + form.WarningText;


            form.Licence = GALMEZA.Symos97.Common.LicenceManager.GetLicenceDescription();
            form.ShowInTaskbar = false;
            form.ShowDialog();
        }

        /// <summary>
        ///     Vyvolá požadavek na vytvoření nového projektu.
        /// </summary>
        private void ProjectNew_Click(object sender, C1.Win.C1Command.ClickEventArgs e)
        {
            if (IsContinue("Nový projekt"))
            {
                ProjectObservingOff();
                m_Project = new Project();
                ProjectObservingOn();
                ShowProject();
            }
        }

        /// <summary>
        ///     Vyvolá požadavek na otevření projektu z disku.
        /// </summary>
        private void ProjectOpen_Click(object sender, C1.Win.C1Command.ClickEventArgs e)
        {
            if (IsContinue("Otevřít projekt"))
                LoadProjectWithDialog();
        }

        /// <summary>
        ///     Uzavře projekt - nastaví na hodnotu NULL.
        /// </summary>
        private void ProjectClose_Click(object sender, C1.Win.C1Command.ClickEventArgs e)
        {
            if (IsContinue("Zavřít projekt"))
            {
                ProjectObservingOff();
                // Observing is switched off and not back on, because there is no project to
                // observe.
                m_Project = null;
                ShowProject();
            }
        }

        /// <summary>
        ///     Reprezentuje akci pro uložení aktuálního pracovního projektu.
        /// </summary>
        private void ProjectSave_Click(object sender, C1.Win.C1Command.ClickEventArgs e)
        {
            SaveProjectWithDialog(false);
        }

        /// <summary>
        ///     Reprezetuje akci pro uložení aktuálního pracovního projektu pomocí standardního
        ///     dialogu.
        /// </summary>
        private void ProjectSaveAs_Click(object sender, C1.Win.C1Command.ClickEventArgs e)
        {
            SaveProjectWithDialog(true);
        }

        /// <summary>
        ///     Akce pro zavření formuláře.
        /// </summary>
        private void Exit_Click(object sender, C1.Win.C1Command.ClickEventArgs e)
        {
            Close();
        }

        /// <summary>
        ///     Otevřít poslední používaný projekt.
        /// </summary>
        private void OpenLastOpened_Click(object sender, C1.Win.C1Command.ClickEventArgs e)
        {
            if (m_RecentFiles.Count > 0 && IsContinue("Otevřít poslední použitý projekt"))
                LoadProject(m_RecentFiles[0]);
        }

        /// <summary>
        ///     Vyvolá registrační dialog.
        /// </summary>
        private void Registration_Click(object sender, C1.Win.C1Command.ClickEventArgs e)
        {
            var form = new frmRegistrationForm();
            form.ShowDialog();
        }

        /// <summary>
        ///     Spustí utilitu pro transformaci dokumentů XML.
        /// </summary>
        private void XSLTransformation_Click(object sender, C1.Win.C1Command.ClickEventArgs e)
        {
            var f = new frmXSLTransformation();
            f.ShowDialog();
        }

        /// <summary>
        ///     Zobrazí dialog komprimace a dekomprimace SPP souborů.
        /// </summary>
        private void ZIPTools_Click(object sender, C1.Win.C1Command.ClickEventArgs e)
        {
            var f = new frmZIPTool();
            f.ShowDialog();
        }

        /// <summary>
        ///     Vyvolá dialog pro zjištění rozsahu souřadnic.
        /// </summary>
        private void CoordinateRange_Click(object sender, C1.Win.C1Command.ClickEventArgs e)
        {
            Cursor = Cursors.WaitCursor;

            // The project is required here. ShowCommand disables this command while no project is
            // open.
            var f = new frmCoordinateRange(m_Project.GetCoordinateRange(), false);
            f.ShowDialog();

            Cursor = Cursors.Default;
        }

        /// <summary>
        ///     Zobrazuje dialog pro vytvoření slepé mapy.
        /// </summary>
        private void CreateBlindMap_Click(object sender, C1.Win.C1Command.ClickEventArgs e)
        {
            var f = new frmBlindMap(m_Project);
            if (f.ShowDialog() == DialogResult.OK && f.SetIntoProject)
            {
                // After the map is placed into the project, the map panel is refreshed and
                // switched to.
                uscSituationMapEdit1.RefreshData();
                toolStrip1_ItemClicked(toolStrip1, new ToolStripItemClickedEventArgs(tsSituationMapAdministration));
            }
        }

        private void Project_OnObjectChanged(object sender)
        {
            // Keeps the "*" in the caption and the Save command in step with the project's change
            // flag.
            ShowCaption();
            ShowCommand();
        }

        private void Project_OnDustGroupRemoved(object sender, DustGroup dustGroup)
        {
        }

        private void Project_OnPollutionSourceClusterRemoved(object sender, PollutionSourceCluster pollutionSourceCluster)
        {
            uscPollutionSourceCollEdit1.RefreshData();            
        }

        private void Project_OnPollutionSourceGroupRemoved(object sender, PollutionSourceGroup pollutionSourceGroup)
        {
            uscPollutionSourceCollEdit1.RefreshData();
        }

        private void Project_OnWindRoseRemoved(object sender, WindRose windRose)
        {
            uscEmissionComponentCollEdit1.RefreshData();
        }

        private void Project_OnWindRoseChanged(object sender, WindRose windRose)
        {
            uscEmissionComponentCollEdit1.RefreshData();
        }

        private void Project_OnPollutionSourceGroupCollChanged(object sender, PollutionSourceGroupColl pollutionSourceGroupColl)
        {
            uscPollutionSourceGroupCollEdit1.RefreshData();
        }

        private void Project_OnPollutionSourceClusterCollChanged(object sender, PollutionSourceClusterColl pollutionSourceClusterColl)
        {
            uscPollutionSourceClusterCollEdit1.RefreshData();
        }

        private void Project_OnPollutionSourceGroupChanged(object sender, PollutionSourceGroup pollutionSourceGroup)
        {
            uscPollutionSourceCollEdit1.RefreshData(pollutionSourceGroup);
        }

        private void Project_OnPollutionSourceClusterChanged(object sender, PollutionSourceCluster pollutionSourceCluster)
        {
            uscPollutionSourceCollEdit1.RefreshData(pollutionSourceCluster);
        }


        /// <summary>
        ///     Zajišťuje zobrazení informací v titulku okna.
        /// </summary>
        private void ShowCaption()
        {
            string versinfo = @" verze 2013";

            // When called from another thread, the caption is left unchanged.
            if (!InvokeRequired)
            {

                if (m_Project == null)
                {
                    Text = string.Format("{0}", AssemblyTitle + versinfo);
                }
                else
                {
                    // An unsaved project is shown as "<Nový projekt>". A trailing "*" marks
                    // unsaved changes.
                    string projectFileName = m_Project.FileName.Length == 0 ? "<Nový projekt>" : m_Project.FileName;
                    Text = string.Format("{0} - [{1}{2}]", AssemblyTitle + versinfo,
                        projectFileName, m_Project.IsChanged ? "*" : string.Empty);
                }
            }
        }

        /// <summary>
        ///     Zobrazuje položky nabídky v nabídkovém pruhu v závislosti na tom,
        ///     zda je či není definován pracovní projekt a zda je či není tento projekt k
        ///     dispozici pro změnu.
        /// </summary>
        private void ShowCommand()
        {
            // Save needs unsaved changes. The other commands need only an open project.
            ProjectSave.Enabled = (m_Project != null && m_Project.IsChanged);
            ProjectSaveAs.Enabled = (m_Project != null);
            ProjectClose.Enabled = (m_Project != null);
            CoordinateRange.Enabled = (m_Project != null);
            CreateBlindMap.Enabled = (m_Project != null);
        }

        /// <summary>
        ///     Uloží uživatelské nastavení do XML souboru.
        /// </summary>
        private void SaveSetting()
        {
            m_RecentFiles.Save();
        }

        /// <summary>
        ///     Načte uživatelské nastavení z XML souboru.
        /// </summary>
        private void LoadSetting()
        {
            m_RecentFiles.Load();
        }


        /// <summary>
        ///     Zajišťuje zobrazení hlavního formuláře v závislosti na tom,
        ///     zda je či není definován pracovní projekt.
        /// </summary>
        private void ShowProject()
        {
            ShowCaption();
            ShowCommand();

            // Every project switch returns the view to the project description panel.
            toolStrip1_ItemClicked(toolStrip1, new ToolStripItemClickedEventArgs(tsProjectDescription));
            // Without a project, the side toolbar is disabled and all panels stay hidden.
            toolStrip1.Enabled = (m_Project != null);

            foreach (Control control in panUserControlContainer.Controls)
            {
                IProjectEdit editor = control as IProjectEdit;
                if (editor != null)
                {
                    // Every editor receives the current project, including null after close.
                    editor.Project = m_Project;
                }
            }

        }

        /// <summary>
        ///     Zapne sledování události nad aktuálním projektem.
        /// </summary>
        private void ProjectObservingOn()
        {
            // This must stay paired with ProjectObservingOff, handler for handler. A handler left
            // attached would fire for a project that is no longer current.
            if (m_Project != null)
            {
                m_Project.OnObjectChanged += Project_OnObjectChanged;
                m_Project.OnDustGroupRemoved += Project_OnDustGroupRemoved;
                m_Project.OnPollutionSourceClusterRemoved += Project_OnPollutionSourceClusterRemoved;
                m_Project.OnPollutionSourceGroupRemoved += Project_OnPollutionSourceGroupRemoved;
                m_Project.OnWindRoseRemoved += Project_OnWindRoseRemoved;
                m_Project.OnWindRoseChanged += Project_OnWindRoseChanged;

                m_Project.OnPollutionSourceGroupCollChanged += Project_OnPollutionSourceGroupCollChanged;
                m_Project.OnPollutionSourceClusterCollChanged += Project_OnPollutionSourceClusterCollChanged;
            
                m_Project.OnPollutionSourceGroupChanged += Project_OnPollutionSourceGroupChanged;
                m_Project.OnPollutionSourceClusterChanged += Project_OnPollutionSourceClusterChanged;
            }
        }

        /// <summary>
        ///     Vypne sledování události nad aktuálním projektem.
        /// </summary>
        private void ProjectObservingOff()
        {
            if (m_Project != null)
            {
                m_Project.OnObjectChanged -= Project_OnObjectChanged;
                m_Project.OnDustGroupRemoved -= Project_OnDustGroupRemoved;
                m_Project.OnPollutionSourceClusterRemoved -= Project_OnPollutionSourceClusterRemoved;
                m_Project.OnPollutionSourceGroupRemoved -= Project_OnPollutionSourceGroupRemoved;
                m_Project.OnWindRoseRemoved -= Project_OnWindRoseRemoved;
                m_Project.OnWindRoseChanged -= Project_OnWindRoseChanged;

                m_Project.OnPollutionSourceGroupCollChanged -= Project_OnPollutionSourceGroupCollChanged;
                m_Project.OnPollutionSourceClusterCollChanged -= Project_OnPollutionSourceClusterCollChanged;

                m_Project.OnPollutionSourceGroupChanged -= Project_OnPollutionSourceGroupChanged;
                m_Project.OnPollutionSourceClusterChanged -= Project_OnPollutionSourceClusterChanged;
            }
        }

        /// <summary>
        ///     Akce vyvolaná při uzavření formuláře.
        /// </summary>
        private void frmMain_FormClosed(object sender, FormClosedEventArgs e)
        {
            SaveSetting();
        }

        /// <summary>
        ///     Akce vyvolaná před uzavřením hlavního formuláře. Zde je potřeba ošetřit případ,
        ///     kdy uživatel potřebuje pracovat bez zbytečného dotazování na změny v projektu a nechce
        ///     se tedy program uzavřít, pokud je projekt změněn.
        /// </summary>
        private void frmMain_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Closing is cancelled if the user cancels the save prompt or the save fails.
            e.Cancel = !IsContinue("Ukočit program");
        }

        /// <summary>
        ///     Akce vyvolaná při načtení formuláře. Vygeneruje menu s historií projektů, načte
        ///     nastavení a zpracuje příkazový řádek.
        /// </summary>
        private void frmMain_Load(object sender, EventArgs e)
        {
            // The history items must exist before the settings are loaded and shown in them.
            GenerateRecentFilesMenu();
            LoadSetting();
            ShowRecentFiles();

            if (m_CommandLine != null)
            {
                // The /L switch takes precedence. Otherwise, only exactly one argument is treated
                // as a project file.
                if (m_CommandLine.IsExistSwitch("/L"))
                {
                    OpenLastOpened.PerformClick();
                }
                else if (m_CommandLine.Count == 1)
                {
                    LoadProject(m_CommandLine[0]);
                }
            }
        }


        /// <summary>
        ///     Zajišťuje zobrazení konkrétního uživatelského rozhraní.
        /// </summary>
        private void toolStrip1_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            // Buttons map to their panels through Tag, which the constructor sets. Separators and
            // untagged items are ignored.
            var clickedControl = e.ClickedItem.Tag as Control;
            if (clickedControl != null)
            {
                labControlName.Visible = (m_Project != null);
                labControlName.Text = e.ClickedItem.ToolTipText;

                foreach (ToolStripItem item in toolStrip1.Items)
                {
                    if (item is ToolStripButton)
                    {
                        var tsButton = item as ToolStripButton;
                        // Only one button stays checked: all are cleared, then the clicked one is
                        // checked.
                        if (tsButton.CheckState != CheckState.Unchecked)
                            tsButton.CheckState = CheckState.Unchecked;
                    }
                }

                (e.ClickedItem as ToolStripButton).CheckState = CheckState.Checked;

                // All panels are hidden and disabled first, so at most one is active at a time.
                foreach (Control control in panUserControlContainer.Controls)
                {
                    if (control.Visible)
                    {
                        control.Visible = false;
                        control.Enabled = false;
                    }
                }

                // Without a project the selected panel also stays hidden, and only the button is
                // checked.
                if (m_Project != null)
                {
                    clickedControl.Enabled = true;
                    clickedControl.Visible = true;
                    clickedControl.Focus();
                }
            }
        }

        /// <summary>
        ///     <para>
        ///         Zkontroluje, zda byla kontrola aktuálnosti verze provedena dnes. Pokud ne, provede se pokus o kontaktování
        ///         serveru
        ///         <a href="http://www.vendor.example/download/symos_version.txt">
        ///             http://www.vendor.example/download/symos_version.txt
        ///         </a> .
        ///     </para>
        /// </summary>
        private void CheckVersion()
        {
            // datum poslední kontroly je dover kratší 1 den, tak se kontroluje
            if (SYMOS97.Properties.Settings.Default.LastCheckDate.Date < DateTime.Now.Date)
            {
                // Runs on the background thread and at most once per calendar day, because
                // LastCheckDate is compared by date only. On any failure LastCheckDate is not
                // updated, so the next start retries.
                try
                {
                    string tmp = string.Empty;
                    using (var client = new WebClient())
                    {
                        tmp = client.DownloadString("http://www.vendor.example/download/symos_version.txt");
                    }

                    //vlastni uložení 
                    lock (CheckVersionLock)
                    {
                        // Written under the same lock that frmMainX_Shown uses for reading.
                        SYMOS97.Properties.Settings.Default.VersionList = tmp;
                        SYMOS97.Properties.Settings.Default.LastCheckDate = DateTime.Now;
                        SYMOS97.Properties.Settings.Default.Save();
                    }

                }
                catch (Exception)
                {
                    // pokud se nepovede uložit data z webu, nevadí; ready for next run check ...
                }
            }


        }

        /// <summary>
        ///     Zkontroluje, zda byla provedena kontrola aktuálnosti verze.
        /// </summary>
        private void frmMainX_Shown(object sender, EventArgs e)
        {
            // Waits at most 3 s for the background check. If it is still running, the code below
            // works with whatever version list an earlier run stored, and the fresh result is only
            // used on a later start.
            CheckVersionTH.Join(3000); // nechat nejvýše 3 s pro check ver.

            Version newversion;
            // Version of the started executable, compared against the published one.
            Version currversion = System.Reflection.Assembly.GetEntryAssembly().GetName().Version;

            try
            {
                string str;
                lock (CheckVersionLock)
                {
                    // The lock is shared with CheckVersion, so the stored list is never read while
                    // that thread is writing and saving it. Any failure here, such as a missing or
                    // malformed list, falls into the catch below.
                    str = SimpleCrypto.Des2String("DES_KEY_PLACEHOLDER", SYMOS97.Properties.Settings.Default.VersionList);
                }

                // The count of 2 splits off only the first line, which is the version. Everything
                // after it is passed unsplit as a single string to SetInvalidKeys.
                var pos = str.Split(new[] { '\n', '\r' }, 2, StringSplitOptions.RemoveEmptyEntries);
                // With no lines, strver stays empty and the Version constructor throws, which the
                // catch turns into an empty version.
                var strver = pos.Length > 0 ? pos[0] : string.Empty;

                if (pos.Length > 1)
                {
                    // mame klice, plnime staticku obsazka z LicenceManageru
                    GALMEZA.Symos97.Common.LicenceManager.SetInvalidKeys(pos[1]);
                }

                // prevod na versi
                newversion = new Version(strver);

            }
            catch
            {
                // v pripade chyby se pouzije prazdna verze
                newversion = new Version();
            }

            // pokud newver je pozdeji nez current ver, dotazuj se usera ...
            // Pokud není verze shodná s eventuální již uživatelem přeskočenou verzí tak ... forma dialogu
            if (newversion > currversion
                && newversion.ToString() != SYMOS97.Properties.Settings.Default.NoQuestionVersion)
            {
                // The prompt appears only when the published version is newer and is not the
                // version the user chose to skip. An empty Version from the catch is never
                // greater, so a failed check never prompts.
                var dialog = new frmNewVersionDialog(currversion, newversion);
                dialog.ShowDialog();

                // user ma príznak,že nechce otravy-lze uložit settings.
                if (dialog.NoQuestionVersion)
                {
                    // Stores the exact version string the user skipped. A later, higher version no
                    // longer matches it and prompts again.
                    SYMOS97.Properties.Settings.Default.NoQuestionVersion = newversion.ToString();
                    SYMOS97.Properties.Settings.Default.Save();
                }
            }
        }

    }
}
