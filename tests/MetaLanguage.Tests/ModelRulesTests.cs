using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Xunit;
using static MetaLanguage.Tests.MainWindowTests;

namespace MetaLanguage.Tests
{
    public class ModelRulesTests
    {
        static Model NewModel(string name, Model meta = null)
        {
            Ui.Reset();
            Ui.Name(name);
            return new Model(meta);
        }

        internal static Relation Link(string name, RelationType type, Entity source, Entity target, Relation prototype = null,
            int sourceMax = -1, int targetMin = -1)
        {
            return new Relation(name, prototype, type, source, target, -1, sourceMax, targetMin, -1, new List<Attribute>(), new List<Constraint>(),
                Unique.UniquePerModel, "Arrow", SystemFonts.DefaultFont, "", "", false, "", source.Model);
        }

        [Fact]
        public void Inheritance_GivesTheChildTheParentsAttributes_AndDeletingItTakesThemBack()
        {
            var meta = NewModel("Shapes");
            var shape = NewEntity("Shape", meta, null, new Attribute("Color", AttributeType.str, false, "", ""), new Attribute("Width", AttributeType.integer, false, 0, ""));
            var circle = NewEntity("Circle", meta, null, new Attribute("Radius", AttributeType.integer, false, 0, ""));
            var inheritance = Link("is", RelationType.Inheritance, circle, shape);
            Assert.Same(shape, circle.Parent);
            Assert.Equal(new[] { "Radius", "Color", "Width" }, circle.Attributes.Select(a => a.Name));

            meta.DeleteRelation(inheritance);
            Assert.Null(circle.Parent);
            Assert.Equal(new[] { "Radius" }, circle.Attributes.Select(a => a.Name));
            Assert.Equal(new[] { "Color", "Width" }, shape.Attributes.Select(a => a.Name));
        }

        [Fact]
        public void CheckRelation_AcceptsDescendantsOfTheEnds_AndReverseOnlyWhenBidirectional()
        {
            var meta = NewModel("Shapes");
            var shape = NewEntity("Shape", meta, null);
            var circle = NewEntity("Circle", meta, null);
            var label = NewEntity("Label", meta, null);
            Link("is", RelationType.Inheritance, circle, shape);
            var touches = Link("touches", RelationType.Association, shape, label);

            Assert.True(meta.CheckRelation(touches, circle, label));
            Assert.False(meta.CheckRelation(touches, label, circle));
            touches.Bidirectional = true;
            Assert.True(meta.CheckRelation(touches, label, circle));
            Assert.False(meta.CheckRelation(touches, label, label));
        }
    }
}
