/*
 * Drives the program's dialogs by queuing the steps each one should receive with Ui.On, then
 * opening it with ShowDialog and checking its result, the values it exposes and the message texts
 * collected in Ui.Messages. TwoTries wraps the common pattern of entering refused input, expecting
 * a message, then entering accepted input. Model builders come from MainWindowTests and
 * ModelRulesTests, and AddAttribute and AddConstraint from EditorTests.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Xunit;
using static MetaLanguage.Tests.EditorTests;
using static MetaLanguage.Tests.MainWindowTests;
using static MetaLanguage.Tests.ModelRulesTests;

namespace MetaLanguage.Tests
{
    public class DialogTests
    {
        /// <summary>Presses OK twice: first with the refused input, then with the accepted one.</summary>
        static DialogResult TwoTries<T>(T dialog, string field, string refused, string accepted, string button) where T : Form
        {
            Ui.On<T>(f =>
            {
                Ui.Set(f, field, refused);
                Ui.Message();
                Ui.Click(f, button);
                Ui.Set(f, field, accepted);
                Ui.Click(f, button);
            });
            return dialog.ShowDialog();
        }

        [Fact]
        public void Dialogs_RefuseAnEmptyName_AndADefaultThatIsNotOfTheType()
        {
            Ui.Reset();
            var model = new frmCreateModel("", "");
            // A single space is refused as an empty name, and "Classes" then closes the dialog
            // with OK.
            Assert.Equal(DialogResult.OK, TwoTries(model, "tbName", " ", "Classes", "btnOK"));
            Assert.Equal("Classes", model.ModelName);

            var attribute = new frmCreateAttribute(null);
            Ui.Set(attribute, "tbName", "Size");
            // The integer type is chosen by setting the combo's text directly, so "abc" is refused
            // as a default while "12" is stored as the integer 12.
            attribute.Controls.Find("cbType", true)[0].Text = "Целый";
            Assert.Equal(DialogResult.OK, TwoTries(attribute, "tbDefaultValue", "abc", "12", "btnCreate"));
            Assert.Equal(12, attribute.AttributeDefaultValue);
            // Exactly two messages, one per refused press and in that order; Ui.Reset at the start
            // cleared any earlier ones.
            Assert.Equal(new[] { "Не введено имя модели. Введите имя", "Введено некоректное значение по умолчанию для атрибута типа Целый" }, Ui.Messages);
        }

        [Fact]
        public void ValueDialog_RefusingALaterRowAndCancelling_KeepsEveryValue()
        {
            Ui.Reset();
            // Two integer attributes, of which only A has a value (1); it must still be 1 after
            // the cancel.
            var attributes = new List<Attribute> { new Attribute("A", AttributeType.integer, false, null, ""), new Attribute("B", AttributeType.integer, false, null, "") };
            attributes[0].Value = 1;
            Ui.On<frmAttributeValueSet>(v =>
            {
                // Row A gets a valid 5 and row B gets "x", which makes the save fail with a
                // message. Cancel then closes the dialog, and A keeping 1 shows the valid row was
                // not stored on a refused save.
                Ui.Get<List<TextBox>>(v, "TextBoxes")[0].Text = "5";
                Ui.Get<List<TextBox>>(v, "TextBoxes")[1].Text = "x";
                Ui.Message();
                Ui.Click(v, "btnSave");
                Ui.Click(v, "btnCancel");
            });
            Assert.Equal(DialogResult.Cancel, new frmAttributeValueSet(attributes).ShowDialog());
            Assert.Equal(1, attributes[0].Value);
        }

        [Fact]
        public void RelationDialog_LeavesEmptyNumbersUnset_AndDeletesTheChosenConstraint()
        {
            // The test relies on the metamodel "Classes" having an entity Node and the model "M1"
            // having an instance n1.
            var main = WithModel();
            var meta = Get(main, "Classes");
            var box = NewEntity("Box", meta, null, new Attribute("Width", AttributeType.integer, false, 0, ""));
            // A null prototype opens the dialog for a new relation type in the metamodel, from box
            // to Node.
            var type = new frmCreateRelation(meta, null, "Arrow", box, meta.GetEntity("Node"));
            Ui.On<frmCreateRelation>(r =>
            {
                Ui.Set(r, "tbName", "holds");
                // Count gets an empty default. The constraint on Width is then selected and
                // deleted, so the created type has one attribute and no constraints.
                AddAttribute(r, "Count", "Целый", "");
                AddConstraint(r, "Width", ">", "1", "too small");
                Ui.Get<ListView>(r, "lvConstraints").Items[0].Selected = true;
                Ui.Click(r, "btnConstraintDelete");
                Ui.Click(r, "btnCreate");
            });
            Assert.Equal(DialogResult.OK, type.ShowDialog());
            Assert.Equal("Count", type.RelationAttributes.Single().Name);
            Assert.Empty(type.RelationConstraints);

            // A relation type is built by hand around the dialog's attribute, so that an instance
            // dialog can be opened for it below.
            var holds = Link("holds", RelationType.Association, box, meta.GetEntity("Node"));
            holds.Attributes.Add(type.RelationAttributes[0]);
            var model = Get(main, "M1");
            // With holds as the prototype, the dialog creates an instance between b1 and n1. Only
            // a name is entered, so Count is left empty and its value must stay null rather than
            // become a number.
            var instance = new frmCreateRelation(model, holds, "Arrow", NewEntity("b1", model, box), model.GetEntity("n1"));
            Ui.On<frmCreateRelation>(r => { Ui.Set(r, "tbName", "h1"); Ui.Click(r, "btnCreate"); });
            Assert.Equal(DialogResult.OK, instance.ShowDialog());
            Assert.Null(instance.RelationAttributes.Single().Value);
            // No queued steps are left, so both dialogs were actually shown and answered.
            Assert.Equal(0, Ui.Pending);
        }

        [Fact]
        public void RuleDialog_RefusesTheNameOfAnotherRule_ButKeepsItsOwn()
        {
            Ui.Reset();
            Ui.Name("Classes");
            var meta = new Model(null);
            var node = NewEntity("Node", meta, null);
            var first = new Rule("first", new List<Entity> { node }, new List<Relation>(), "");
            meta.AddRule(first);
            meta.AddRule(new Rule("second", new List<Entity> { node }, new List<Relation>(), ""));

            // The dialog edits rule "first" with its own lists. "Second" differs from the other
            // rule's name only in case and is refused, so names are compared without case. "First"
            // is accepted because it only changes the case of the rule's own name.
            var edit = new frmCreateRule("first", first.LeftsideEntities, first.LeftsideRelations, meta, first.Conditions, "");
            Assert.Equal(DialogResult.OK, TwoTries(edit, "tbName", "Second", "First", "btnCreate"));
            Assert.Equal("First", edit.RuleName);
            Assert.StartsWith("Правило с таким именем уже существует", Assert.Single(Ui.Messages));
        }
    }
}
