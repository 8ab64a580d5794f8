/*
 * Exercises the program's tool forms, both through their static helpers and through their
 * controls: XSL transformation, compressing a project to its XML and back, building a blind map
 * from a project, and refusing a registration code. Form tests show the form, fill controls that
 * TestProject.Find looks up by name, then click a named button. The control names used here must
 * therefore match the forms' designers.
 */
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using GALMEZA.Forms;
using GALMEZA.Symos97.Base;
using GALMEZA.Symos97.GUI;
using Xunit;
using static SYMOS97.Tests.TestProject;

namespace SYMOS97.Tests
{
    public class ToolsTests
    {
        [Fact]
        public void XmlIsTransformedByStyleSheet()
        {
            string dir = TestProject.NewFolder();
            string xml = Path.Combine(dir, "a.xml"), xsl = Path.Combine(dir, "a.xsl"), output = Path.Combine(dir, "a.txt");
            File.WriteAllText(xml, "<zdroje><zdroj jmeno='Komín'/><zdroj jmeno='Silnice'/></zdroje>");
            File.WriteAllText(xsl, "<xsl:stylesheet version='1.0' xmlns:xsl='http://www.w3.org/1999/XSL/Transform'>" +
                "<xsl:output method='text'/><xsl:template match='/'><xsl:for-each select='zdroje/zdroj'>" +
                "<xsl:value-of select='@jmeno'/>;</xsl:for-each></xsl:template></xsl:stylesheet>");

            // With method='text' only the value-of output appears, so each name is followed by a
            // semicolon: "Komín;Silnice;".
            frmXSLTransformation.Transform(xml, xsl, output);

            Assert.Equal("Komín;Silnice;", File.ReadAllText(output));
        }

        [Fact]
        public void DecompressedProjectIsItsXmlAndCompressesBack()
        {
            string dir = TestProject.NewFolder();
            string s97 = Path.Combine(dir, "projekt.s97"), xml = Path.Combine(dir, "projekt.xml"), again = Path.Combine(dir, "znovu.s97");
            TestProject.Create().SaveAs(s97, true);

            frmZIPTool.Decompress(s97, xml);
            XmlDocument document = new XmlDocument();
            // Loading the decompressed file checks that it is well-formed XML.
            document.Load(xml);
            frmZIPTool.Compress(xml, again);

            Project project = new Project();
            project.Load(again);
            Assert.Equal("Zkušební projekt", project.ProjectDescription.Name);
            Assert.Equal(3, project.ReferencePointColl.Count);
            // Different bytes show that Compress did more than copy the XML.
            Assert.NotEqual(File.ReadAllBytes(xml), File.ReadAllBytes(again));
        }

        [Fact]
        public void BlindMapOfProjectBecomesItsSituationMap()
        {
            Project project = TestProject.Create();
            string file = Path.Combine(TestProject.NewFolder(), "mapa.jpg");
            using (frmBlindMap form = new frmBlindMap(project))
            {
                form.Show();
                Find<TextBox>(form, "texFileName").Text = file;
                Find<Button>(form, "butOk").PerformClick();
                Assert.Equal(DialogResult.OK, form.DialogResult);
            }

            Assert.Equal(file, project.SituationMap.FileName);
            Image image = project.SituationMap.GetImage();
            Assert.Equal(1000, image.Width);
            RectangleF bounds = project.SituationMap.Bounds;
            // The bounds match the project's extremes. Left is the square source at -740500, right
            // is the third reference point (-740000 + 2·200 = -739600), top is the chimney at
            // -1045000 and bottom is the reference-point row at -1045800. Disabled sources
            // therefore count too.
            Assert.Equal(-740500, bounds.Left);
            Assert.Equal(-1045000, bounds.Top);
            Assert.Equal(-739600, bounds.Right);
            Assert.Equal(-1045800, bounds.Bottom);
        }

        [Fact]
        public void RegistrationFormRefusesCodeWithoutKey()
        {
            using (frmRegistrationForm form = new frmRegistrationForm())
            {
                form.Show();
                // With no key found, the code typed next is refused.
                Assert.Equal("klíč nebyl nalezen", Find<Label>(form, "labHaspId").Text);
                Find<TextBox>(form, "texCode").Text = "0123456789ABCDEF";
                Find<Button>(form, "butRegister").PerformClick();
                Assert.Equal("Registrační kód nebyl přijat.", Find<Label>(form, "labAnswer").Text);
            }
        }
    }
}
