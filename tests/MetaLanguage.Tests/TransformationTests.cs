/*
 * Drives the transformation dialogs from the main window. frmTransformationMT holds rules that
 * turn a model into text, frmTransformationMM holds rules that map one metamodel's types onto
 * another's, and both are then run on model M1. Each helper queues answers for the nested dialogs
 * before the click that opens them. Each outer dialog closes itself at the end of its answer so
 * that the click can return. WithNodes gives M1 two instances that differ in Size, which the text
 * rule filters on.
 */
using System.Collections.Generic;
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
            // alpha (Size 5) passes the Size > 2 condition of CreateRule and beta (Size 1) fails
            // it.
            foreach (var (name, size) in new[] { ("alpha", 5), ("beta", 1) })
            {
                var e = NewEntity(name, Get(main, "M1"), node);
                e.GetAttribute("Title").Value = name;
                e.GetAttribute("Size").Value = size;
            }
            return main;
        }

        /// <summary>In frmTransformationMT: selects the Node type and creates rule r1 "Title;" for Size > 2.</summary>
        static void CreateRule(frmTransformationMT f)
        {
            // Node is the diagram's only type, and selecting it gives the rule dialog its entity.
            Ui.Get<Diagram>(f, "Diagram").Nodes[0].Selected = true;
            Ui.On<frmCreateRule>(r =>
            {
                Ui.Set(r, "tbName", "r1");
                Ui.Set(r, "tbCode", "<<E.Node.Title>>;");
                // Pick selects by displayed text. A text that is missing gives index -1, which
                // clears the selection.
                Ui.Pick(Ui.Get<ComboBox>(r, "cbLeftAttribute"), "E.Node.Size");
                Ui.Pick(Ui.Get<ComboBox>(r, "cbSign"), ">");
                Ui.Set(r, "tbValue", "2");
                // btnAdd adds the condition to the rule before btnCreate saves it.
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
            // The whole check runs inside the answer because frmTransformationMT is modal. The
            // click further down returns only after f.Close.
            Ui.On<frmTransformationMT>(f =>
            {
                CreateRule(f);
                var rules = Ui.Get<ListView>(f, "lvRules");
                Assert.Equal("r1", rules.Items.Cast<ListViewItem>().Single().Text);

                // The selected row is the rule that the edit and delete commands act on.
                rules.Items[0].Selected = true;
                Ui.On<frmCreateRule>(r =>
                {
                    Assert.Equal("<<E.Node.Title>>;", Ui.Get<TextBox>(r, "tbCode").Text);
                    Ui.Set(r, "tbName", "renamed");
                    Ui.Click(r, "btnCreate");
                });
                Ui.Click(f, "cmEditRule");
                Assert.Equal("renamed", meta.Rules.Single().Name);
                // Renaming keeps the condition made in CreateRule.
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
            // Queued before the run, so the text window's content is read before btnClose closes
            // it.
            Ui.On<frmText>(f => { text = Ui.Get<TextBox>(f, "tbText").Text; Ui.Click(f, "btnClose"); });
            Select(main, "lvModels", "M1");
            Ui.Click(main, "cmRunTransformationMT");
            // Only alpha passes Size > 2, so the text holds alpha's Title alone.
            Assert.Equal("alpha;", text);
        }

        /// <summary>Adds the target metamodel "Tables" with entity type "Table" (Name, Rows).</summary>
        static void WithTables(frmMain main)
        {
            Ui.Name("Tables");
            Ui.Click(main, "mmCreate");
            NewEntity("Table", Get(main, "Tables"), null,
                new Attribute("Name", AttributeType.str, false, "", ""), new Attribute("Rows", AttributeType.integer, false, 0, ""));
        }

        /// <summary>In frmTransformationMM: rule "toTable" turns each Node into a Table named by its Title.</summary>
        static void CreateRuleMM(frmTransformationMM f)
        {
            // The first node of each diagram is selected before the rule is created; the tests
            // rely on these selections for the rule's entities.
            Ui.Get<Diagram>(f, "Diagram").Nodes[0].Selected = true;
            Ui.On<frmCreateRuleMM>(r =>
            {
                Ui.Get<Diagram>(r, "Diagram").Nodes[0].Selected = true;
                Ui.Set(r, "tbName", "toTable");
                // The mapping fills Table.Name from Node.Title.
                Ui.Pick(Ui.Get<ComboBox>(r, "cbLeftAttribute"), "E.Table.Name");
                Ui.Pick(Ui.Get<ComboBox>(r, "cbRightAttribute"), "E.Node.Title");
                Ui.Click(r, "btnAdd");
                Ui.Click(r, "btnCreate");
            });
            Ui.Click(f, "tsbCreateRule");
        }

        /// <summary>Picks the target metamodel in frmModels and defines rule "toTable".</summary>
        static void DefineMM(frmMain main, System.Action<frmTransformationMM> more = null)
        {
            // The click opens frmModels first, to pick the target metamodel, and then
            // frmTransformationMM; the queue follows that order.
            Ui.On<frmModels>(m =>
            {
                Ui.Get<ListView>(m, "lvMetaModels").Items[0].Selected = true;
                Ui.Click(m, "btnOK");
            });
            // more runs while the rule form is still open, before it is closed.
            Ui.On<frmTransformationMM>(f => { CreateRuleMM(f); more?.Invoke(f); f.Close(); });
            Select(main, "lvMetaModels", "Classes");
            Ui.Click(main, "cmTransformationMM");
        }

        [Fact]
        public void RulesMM_CreateEditDelete()
        {
            var main = WithNodes();
            WithTables(main);
            var meta = Get(main, "Classes");
            DefineMM(main, f =>
            {
                var rule = meta.RulesMM.Single();
                Assert.Equal("Table", rule.RightsideEntities.Single().Name);
                Assert.Equal("Title", rule.Mappings.Single().RightsideAttribute.Name);

                Ui.Get<ListView>(f, "lvRules").Items[0].Selected = true;
                // Editing the name keeps the rule's target entity.
                Ui.On<frmCreateRuleMM>(r => { Ui.Set(r, "tbName", "renamed"); Ui.Click(r, "btnCreate"); });
                Ui.Click(f, "cmEditRule");
                Assert.Equal("renamed", rule.Name);
                Assert.Equal("Table", rule.RightsideEntities.Single().Name);

                Ui.Click(f, "cmDeleteRule");
                Assert.Empty(meta.RulesMM);
            });
            Assert.Equal(0, Ui.Pending);

            // A model's entity or type whose shape name is blank is drawn in the default shape.
            var m1 = Get(main, "M1");
            m1.Entities[0].PictureElementName = "";
            meta.Entities[0].PictureElementName = "";
            // Each form is only constructed, never shown. A node is still drawn for each entity
            // despite the blank shape names.
            using (var f = new frmEditor(m1))
                Assert.Equal(2, Ui.Get<Diagram>(f, "Diagram").Nodes.Count);
            using (var f = new frmTransformationMM(m1, Get(main, "Tables")))
                Assert.Equal(2, Ui.Get<Diagram>(f, "Diagram").Nodes.Count);
            using (var f = new frmTransformationMT(m1))
                Assert.Equal(2, Ui.Get<Diagram>(f, "Diagram").Nodes.Count);
        }

        [Fact]
        public void RunMM_BuildsANamedModelOfTheTarget_OrNeedsTheTargetOpen()
        {
            var main = WithNodes();
            WithTables(main);
            // Without rules the run does nothing.
            Select(main, "lvMetaModels", "Classes");
            Select(main, "lvModels", "M1");
            // With no MM rules the run builds nothing: the window still holds just Classes, M1 and
            // Tables.
            Ui.Click(main, "cmRunTransformationMM");
            Assert.Equal(3, Ui.Get<List<Model>>(main, "Models").Count);
            DefineMM(main);

            Select(main, "lvMetaModels", "Classes");
            Select(main, "lvModels", "M1");
            Ui.Name("T1");
            Ui.Message();
            Ui.Click(main, "cmRunTransformationMM");
            Assert.Equal("Трансформация выполнена. Создана модель T1", Ui.Messages.Single());
            var built = Get(main, "T1");
            Assert.Same(Get(main, "Tables"), built.MetaModel);
            // Both instances are built, beta included, because this rule carries no condition.
            Assert.Equal(new[] { "alpha", "beta" }, built.Entities.Select(e => e.Name));
            Assert.Equal("beta", built.Entities[1].GetAttribute("Name").Value);
            Select(main, "lvMetaModels", "Tables");
            Assert.Equal(new[] { "T1" }, Items(main, "lvModels"));

            // Tables, selected just before, is deleted. Running again then reports that the target
            // metamodel is not open; Last skips the earlier success message.
            Ui.Click(main, "cmMetaModelDelete");
            Select(main, "lvMetaModels", "Classes");
            Select(main, "lvModels", "M1");
            Ui.Message();
            Ui.Click(main, "cmRunTransformationMM");
            Assert.StartsWith("Не открыта целевая метамодель", Ui.Messages.Last());
        }
    }
}
