using System.Linq;
using System.Windows.Forms;
using MindFusion.Diagramming;
using Xunit;
using static MetaLanguage.Tests.MainWindowTests;

namespace MetaLanguage.Tests
{
    public class TransformationTests
    {
        /// <summary>Metamodel "Classes" with entity type "Node" (Title, Size) and model "M1" with n1 (alpha, 5) and n2 (beta, 1).</summary>
        static frmMain WithNodes()
        {
            var main = Open();
            Ui.Name("Classes");
            Ui.Click(main, "mmCreate");
            Select(main, "lvMetaModels", "Classes");
            Ui.Name("M1");
            Ui.Click(main, "cmMetaModelCreateModel");
            var node = NewEntity("Node", Get(main, "Classes"), null,
                new Attribute("Title", AttributeType.str, false, "", ""), new Attribute("Size", AttributeType.integer, false, 0, ""));
            foreach (var (name, size) in new[] { ("alpha", 5), ("beta", 1) })
            {
                var e = NewEntity(name, Get(main, "M1"), node);
                e.GetAttribute("Title").Value = name;
                e.GetAttribute("Size").Value = size;
            }
            return main;
        }

        static void Pick(ComboBox box, string text)
        {
            box.SelectedIndex = box.Items.Cast<object>().Select(i => i.ToString()).ToList().IndexOf(text);
        }

        /// <summary>In frmTransformationMT: selects the Node type and creates rule r1 "Title;" for Size > 2.</summary>
        static void CreateRule(frmTransformationMT f)
        {
            Ui.Get<Diagram>(f, "Diagram").Nodes[0].Selected = true;
            Ui.On<frmCreateRule>(r =>
            {
                Ui.Set(r, "tbName", "r1");
                Ui.Set(r, "tbCode", "<<E.Node.Title>>;");
                Pick(Ui.Get<ComboBox>(r, "cbLeftAttribute"), "E.Node.Size");
                Pick(Ui.Get<ComboBox>(r, "cbSign"), ">");
                Ui.Set(r, "tbValue", "2");
                Ui.Click(r, "btnAdd");
                Ui.Click(r, "btnCreate");
            });
            Ui.Click(f, "tsbCreateRule");
        }

        [Fact]
        public void RulesMT_CreateEditDelete()
        {
            var main = WithNodes();
            var meta = Get(main, "Classes");
            Ui.On<frmTransformationMT>(f =>
            {
                CreateRule(f);
                var rules = Ui.Get<ListView>(f, "lvRules");
                Assert.Equal("r1", rules.Items.Cast<ListViewItem>().Single().Text);

                rules.Items[0].Selected = true;
                Ui.On<frmCreateRule>(r =>
                {
                    Assert.Equal("<<E.Node.Title>>;", Ui.Get<TextBox>(r, "tbCode").Text);
                    Ui.Set(r, "tbName", "renamed");
                    Ui.Click(r, "btnCreate");
                });
                Ui.Click(f, "cmEditRule");
                Assert.Equal("renamed", meta.Rules.Single().Name);
                Assert.Equal(">", meta.Rules.Single().Conditions.Single().Sign);

                Ui.Click(f, "cmDeleteRule");
                Assert.Empty(meta.Rules);
                f.Close();
            });
            Select(main, "lvMetaModels", "Classes");
            Ui.Click(main, "cmTransformationMT");
            Assert.Equal(0, Ui.Pending);
        }

        [Fact]
        public void RunMT_ShowsTheTextOfTheMatchingInstances()
        {
            var main = WithNodes();
            Ui.On<frmTransformationMT>(f => { CreateRule(f); f.Close(); });
            Select(main, "lvMetaModels", "Classes");
            Ui.Click(main, "cmTransformationMT");

            string text = null;
            Ui.On<frmText>(f => { text = Ui.Get<TextBox>(f, "tbText").Text; Ui.Click(f, "btnClose"); });
            Select(main, "lvModels", "M1");
            Ui.Click(main, "cmRunTransformationMT");
            Assert.Equal("alpha;", text);
        }
    }
}
