using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Xunit;
using static MetaLanguage.Tests.MainWindowTests;
using static MetaLanguage.Tests.ModelRulesTests;

namespace MetaLanguage.Tests
{
    public class EditorTests
    {
        static Entity Instance(Model model, Entity type, string name, string attribute, object value)
        {
            var e = NewEntity(name, model, type);
            e.GetAttribute(attribute).Value = value;
            return e;
        }

        [Fact]
        public void CheckConstraints_ListsEachKindOfViolation()
        {
            var main = WithModel();
            var meta = Get(main, "Classes");
            var model = Get(main, "M1");
            var box = NewEntity("Box", meta, null, new Attribute("Width", AttributeType.integer, false, 0, ""));
            box.Constraints.Add(new Constraint(box.Attributes[0], ">", "2", "too small"));
            box.Constraints.Add(new Constraint(box.Attributes[0], "<", "!b2.Width", "not below b2"));
            var item = NewEntity("Item", meta, null, new Attribute("Size", AttributeType.integer, false, 0, ""));
            item.InstancesCount = 1;
            var holds = Link("holds", RelationType.Association, box, item, targetMin: 2);
            holds.Constraints.Add(new Constraint(box.Attributes[0], ">=", "Size", "does not fit"));

            var b1 = Instance(model, box, "b1", "Width", 1);
            Instance(model, box, "b2", "Width", 5);
            var i1 = Instance(model, item, "i1", "Size", 3);
            Instance(model, item, "i2", "Size", 4);
            Link("h1", RelationType.Association, b1, i1, holds);

            List<string> errors = null;
            Ui.On<frmEditor>(f =>
            {
                Ui.Click(f, "tsbCheckConstraints");
                errors = Ui.Get<ListView>(f, "lvErrors").Items.Cast<ListViewItem>().Select(i => i.Text).ToList();
                f.Close();
            });
            Select(main, "lvModels", "M1");
            Ui.Click(main, "cmModelModify");

            Assert.Equal(new[]
            {
                "Нарушение ограничения для сущности b1. too small",
                "Нарушение ограничения для сущности b2. not below b2",
                "Количество экземпляров сущности Item больше 1.",
                "Нарушение ограничения для отношения h1 .does not fit",
                "Нарушение кратности отношения holds. Кратность данного типа отношения для сущностей типа Item не может быть меньше 2.",
            }, errors);
        }
    }
}
