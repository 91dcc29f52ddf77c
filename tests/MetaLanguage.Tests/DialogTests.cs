using System.Collections.Generic;
using System.Windows.Forms;
using Xunit;
using static MetaLanguage.Tests.MainWindowTests;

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
            Assert.Equal(DialogResult.OK, TwoTries(model, "tbName", " ", "Classes", "btnOK"));
            Assert.Equal("Classes", model.ModelName);

            var attribute = new frmCreateAttribute(null);
            Ui.Set(attribute, "tbName", "Size");
            attribute.Controls.Find("cbType", true)[0].Text = "Целый";
            Assert.Equal(DialogResult.OK, TwoTries(attribute, "tbDefaultValue", "abc", "12", "btnCreate"));
            Assert.Equal(12, attribute.AttributeDefaultValue);
            Assert.Equal(new[] { "Не введено имя модели. Введите имя", "Введено некоректное значение по умолчанию для атрибута типа Целый" }, Ui.Messages);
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

            var edit = new frmCreateRule("first", first.LeftsideEntities, first.LeftsideRelations, meta, first.Conditions, "");
            Assert.Equal(DialogResult.OK, TwoTries(edit, "tbName", "Second", "First", "btnCreate"));
            Assert.Equal("First", edit.RuleName);
            Assert.StartsWith("Правило с таким именем уже существует", Assert.Single(Ui.Messages));
        }
    }
}
