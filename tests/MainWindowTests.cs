using System.IO;
using System.Reflection;
using System.Windows.Forms;
using C1.Win.C1Command;
using GALMEZA.Library;
using GALMEZA.Symos97.Base;
using GALMEZA.Symos97.GUI;
using Xunit;
using static SYMOS97.Tests.TestProject;

namespace SYMOS97.Tests
{
    public class MainWindowTests
    {
        /// <summary>
        /// Creates the window as Show does, up to its Load event; Shown asks for the program's own entry
        /// assembly, which a test host does not have.
        /// </summary>
        private static frmMainX Start(params string[] args)
        {
            frmMainX form = new frmMainX(new CCommandLine(args));
            // OnLoad is protected on Form, so it is reached by reflection. After it runs, the
            // project named on the command line must already be open.
            typeof(Form).GetMethod("OnLoad", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, new object[] { System.EventArgs.Empty });
            return form;
        }

        private static void Click(frmMainX form, string command)
        {
            ((C1Command)Field(form, command)).PerformClick();
        }

        [Fact]
        public void OpensProjectFromCommandLineSavesClosesAndReopensLast()
        {
            string file = Path.Combine(TestProject.NewFolder(), "projekt.s97");
            TestProject.Create().SaveAs(file, true);

            using (frmMainX form = Start(file))
            {
                Project project = (Project)Field(form, "m_Project");
                Assert.Equal(file, project.FileName);
                // Every project-editing panel must hold the very instance the window opened, not a
                // copy.
                foreach (Control panel in ((Panel)Field(form, "panUserControlContainer")).Controls)
                    if (panel is IProjectEdit editor)
                        Assert.Same(project, editor.Project);

                project.ProjectDescription.Name = "Upravený projekt";
                Assert.True(project.IsChanged);
                Click(form, "ProjectSave");
                Assert.False(project.IsChanged);

                Click(form, "ProjectClose");
                // Closing leaves no project at all, rather than an empty one.
                Assert.Null(Field(form, "m_Project"));
                Click(form, "ProjectNew");
                // A new project has an empty file name until it is saved.
                Assert.Equal(string.Empty, ((Project)Field(form, "m_Project")).FileName);
                // The form was never shown, so closing is raised by hand. The "/L" start below
                // must then open the saved file, not the unsaved new project that is open at
                // closing.
                typeof(Form).GetMethod("OnFormClosed", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, new object[] { new FormClosedEventArgs(CloseReason.UserClosing) });
            }

            using (frmMainX form = Start("/L"))
            {
                Project reopened = (Project)Field(form, "m_Project");
                Assert.Equal(file, reopened.FileName);
                // The renamed description shows that the save wrote the edited project to disk.
                Assert.Equal("Upravený projekt", reopened.ProjectDescription.Name);
            }
        }
    }
}
