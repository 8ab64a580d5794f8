using System.Collections;
using System.Drawing;
using System.IO;
using System.Linq;
using GALMEZA.Symos97.Base;
using Xunit;

namespace SYMOS97.Tests
{
    public class ProjectTests
    {
        /// <summary>
        /// The compressed .s97 and the plain .xml forms must load the same content.
        /// </summary>
        [Theory]
        [InlineData("projekt.s97", true)]
        [InlineData("projekt.xml", false)]
        public void SavedProjectOpensAgainWithAllItsParts(string name, bool compress)
        {
            Project saved = TestProject.Create();
            string file = Path.Combine(TestProject.NewFolder(), name);
            saved.SaveAs(file, compress);

            Project loaded = new Project();
            loaded.Load(file);

            Assert.Equal(file, loaded.FileName);
            // A freshly loaded project counts as unchanged.
            Assert.False(loaded.IsChanged);
            Assert.Equal("Zkušební projekt", loaded.ProjectDescription.Name);

            WindRose rose = loaded.WindRoseColl[0];
            Assert.Equal("Růžice Praha", rose.Description);
            // The wind-rose data are compared by their sum to 6 decimal places, not value by
            // value.
            Assert.Equal(saved.WindRoseColl[0].WindRoseDataColl.Sum(), rose.WindRoseDataColl.Sum(), 6);

            EmissionComponent[] components = TestProject.Items<EmissionComponent>(loaded.EmissionComponentColl.GetEnumerator()).ToArray();
            Assert.Equal(new[] { "SO2", "TZL" }, components.Select(c => c.Abbrev).OrderBy(a => a).ToArray());
            // References load as links to the same objects: every component holds the loaded rose
            // instance itself.
            Assert.All(components, c => Assert.Same(rose, c.WindRose));

            DustGroup dustGroup = loaded.DustGroupColl.Cast<DustGroup>().Single();
            Assert.Equal(new[] { 5.0, 20.0 }, dustGroup.Cast<DustElement>().Select(e => e.Diameter).ToArray());

            PollutionSourcePoint point = loaded.PollutionSourceColl.OfType<PollutionSourcePoint>().Single();
            Assert.Equal(new PointF(-740000, -1045000), point.Location);
            Assert.Equal(40, point.H);
            Assert.Equal("Kotelna", point.PollutionSourceGroup.Description);
            Assert.Equal("Řada komínů", point.PollutionSourceCluster.Description);
            Assert.Equal(new PointF(-740100, -1045300), loaded.PollutionSourceColl.OfType<PollutionSourceLine>().Single().EndPoint);
            PollutionSourceSquare square = loaded.PollutionSourceColl.OfType<PollutionSourceSquare>().Single();

            // This collection enumerates DictionaryEntry pairs, and only the values are sources
            // with components.
            PollutionSourceWithComponentDust dustEmission = TestProject.Items<DictionaryEntry>(loaded.PollutionSourceWithComponentColl.GetEnumerator())
                .Select(entry => entry.Value).OfType<PollutionSourceWithComponentDust>().Single();
            // The dust emission must point to the loaded square and dust group instances, not to
            // equal copies.
            Assert.Same(square, dustEmission.PollutionSource);
            Assert.Same(dustGroup, dustEmission.DustGroup);
            Assert.Equal(1.25, dustEmission.Quantity);

            Assert.Equal(3, loaded.ReferencePointColl.Count);
            HypsographyInternal terrain = TestProject.Items<HypsographyInternal>(loaded.HypsographyBaseColl.GetEnumerator()).Single();
            Assert.Equal(265, terrain.GetAltitude(new PointF(-739500, -1045500)));
        }
    }
}
