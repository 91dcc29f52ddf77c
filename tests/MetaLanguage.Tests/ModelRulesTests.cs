/*
 * Tests the model classes directly, without the main window. It covers attribute inheritance down
 * a type hierarchy, the relation check, text output from TransformationMT, model building by
 * TransformationMM, and deletes that cascade to instances. The tests rely on the Model constructor
 * asking for its name through frmCreateModel, so NewModel queues that answer first. NewModel also
 * clears Ui's messages, so assertions on Ui.Messages see only what follows the last NewModel. Link
 * and NewEntity build relations and entities whose constructors attach them to their models and
 * ends.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Threading;
using Xunit;
using static MetaLanguage.Tests.MainWindowTests;

namespace MetaLanguage.Tests
{
    public class ModelRulesTests
    {
        /// <summary>
        /// Each call resets Ui. Queued answers and recorded messages from before the call are
        /// dropped.
        /// </summary>
        static Model NewModel(string name, Model meta = null)
        {
            Ui.Reset();
            Ui.Name(name);
            return new Model(meta);
        }

        /// <summary>
        /// The relation belongs to the model of its source end. sourceMax and targetMin take the
        /// defaults -1 and 0 unless a test gives them.
        /// </summary>
        internal static Relation Link(string name, RelationType type, Entity source, Entity target, Relation prototype = null,
            int sourceMax = -1, int targetMin = 0)
        {
            return new Relation(name, prototype, type, source, target, 0, sourceMax, targetMin, -1, new List<Attribute>(), new List<Constraint>(),
                Unique.UniquePerModel, "Arrow", SystemFonts.DefaultFont, "", "", false, "", source.Model);
        }

        [Fact]
        public void Inheritance_GivesTheChildTheParentsAttributes_AndDeletingItTakesThemBack()
        {
            var meta = NewModel("Shapes");
            var shape = NewEntity("Shape", meta, null, new Attribute("Color", AttributeType.str, false, "", ""), new Attribute("Width", AttributeType.integer, false, 0, ""));
            var circle = NewEntity("Circle", meta, null, new Attribute("Radius", AttributeType.integer, false, 0, ""));
            // In an inheritance relation the source is the child: circle gets shape as Parent and
            // its attributes after its own, Radius then Color, Width.
            var inheritance = Link("is", RelationType.Inheritance, circle, shape);
            Assert.Same(shape, circle.Parent);
            Assert.Equal(new[] { "Radius", "Color", "Width" }, circle.Attributes.Select(a => a.Name));

            // A grandchild and its instances lose what the grandparent removes; a new attribute
            // reaches a child's instance once.
            var ring = NewEntity("Ring", meta, null);
            Link("is", RelationType.Inheritance, ring, circle);
            var model = NewModel("M", meta);
            var c1 = NewEntity("c1", model, circle);
            var r1 = NewEntity("r1", model, ring);
            // Changes on the grandparent have to pass through circle to ring, and to the instances
            // c1 and r1. Depth arrives there exactly once.
            shape.RemoveAttribute("Width");
            shape.AddAttribute(new Attribute("Depth", AttributeType.integer, false, 0, ""));
            // Adding and then removing a constraint on the grandparent leaves ring with no
            // constraints.
            var round = new Constraint(shape.Attributes[0], "=", "red", "");
            shape.AddConstraint(round);
            shape.RemoveConstraint(round);
            Assert.Equal(new[] { "Radius", "Color", "Depth" }, ring.Attributes.Select(a => a.Name));
            Assert.Equal(new[] { "Radius", "Color", "Depth" }, r1.Attributes.Select(a => a.Name));
            Assert.Equal(new[] { "Radius", "Color", "Depth" }, c1.Attributes.Select(a => a.Name));
            Assert.Empty(ring.Constraints);
            // No message box was shown during all of this.
            Assert.Empty(Ui.Messages);

            // The child keeps its own attributes, though its own child has flagged them.
            meta.DeleteRelation(inheritance);
            // Deleting the inheritance relation clears Parent and takes Color and Depth back from
            // circle, while shape keeps them.
            Assert.Null(circle.Parent);
            Assert.Equal(new[] { "Radius" }, circle.Attributes.Select(a => a.Name));
            Assert.Equal(new[] { "Color", "Depth" }, shape.Attributes.Select(a => a.Name));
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

            // Circle descends from shape, so circle to label matches touches. Label to circle is
            // the reverse and needs Bidirectional.
            Assert.True(meta.CheckRelation(touches, circle, label));
            Assert.False(meta.CheckRelation(touches, label, circle));
            touches.Bidirectional = true;
            Assert.True(meta.CheckRelation(touches, label, circle));
            // Label to label fails even when bidirectional, because label is neither shape nor one
            // of its descendants.
            Assert.False(meta.CheckRelation(touches, label, label));
        }

        [Fact]
        public void TransformationMT_FollowsRelationPaths_AndJoinsConditionsLeftToRight()
        {
            var meta = NewModel("Boxes");
            var box = NewEntity("Box", meta, null, new Attribute("Width", AttributeType.integer, false, 0, ""));
            var item = NewEntity("Item", meta, null, new Attribute("Size", AttributeType.integer, false, 0, ""));
            var holds = Link("holds", RelationType.Association, box, item);
            holds.Attributes.Add(new Attribute("Count", AttributeType.integer, false, 0, ""));
            var model = NewModel("M", meta);
            // Two box-item pairs: b1 (Width 1) holds i1 (Size 3) with Count 2, and b2 (Width 9)
            // holds i2 (Size 4) with Count 5.
            foreach (var (b, width, i, size, count) in new[] { ("b1", 1, "i1", 3, 2), ("b2", 9, "i2", 4, 5) })
            {
                var source = NewEntity(b, model, box);
                source.GetAttribute("Width").Value = width;
                var target = NewEntity(i, model, item);
                target.GetAttribute("Size").Value = size;
                var h = Link("h" + b, RelationType.Association, source, target, holds);
                // Link starts with an empty attribute list, so each instance relation gets its own
                // Count before the value is set.
                h.Attributes.Add(new Attribute("Count", AttributeType.integer, false, 0, ""));
                h.GetAttribute("Count").Value = count;
            }

            // Placeholders name a type or a relation and one of its attributes. They are filled
            // with the values of the instances on each matching path.
            var rule = new Rule("r", new List<Entity> { box, item }, new List<Relation> { holds }, "<<E.Box.Width>>-<<R.holds.Count>>-<<E.Item.Size>>;");
            // (Width > Size OR Count = 2) AND Size != 4: true for b1 through Count, false for b2 through Size.
            rule.Conditions.Add(new Condition(box, null, box.Attributes[0], item, null, item.Attributes[0], ">", "OR"));
            rule.Conditions.Add(new Condition(null, holds, holds.Attributes[0], 2, "=", "AND"));
            rule.Conditions.Add(new Condition(item, null, item.Attributes[0], 4, "!=", "AND"));
            meta.AddRule(rule);

            // b1 passes (1 > 3 is false, but Count 2 = 2, and Size 3 != 4), giving Width, Count,
            // Size = "1-2-3;". b2 fails on Size 4 and adds nothing.
            Assert.Equal("1-2-3;", model.TransformationMT());
        }

        [Fact]
        public void TransformationMT_BacksOutOfABranchThatEndsShortOfThePath()
        {
            var meta = NewModel("Boxes");
            var box = NewEntity("Box", meta, null);
            var a = Link("a", RelationType.Association, box, box);
            var b = Link("b", RelationType.Association, box, box);
            var c = Link("c", RelationType.Association, box, box);
            var model = NewModel("M", meta);
            var x = new[] { "x", "y", "z", "w", "v" }.Select(n => NewEntity(n, model, box)).ToArray();
            // a1 starts the path; b1 leads nowhere, and the path goes on through b2 and c1.
            Link("a1", RelationType.Association, x[0], x[1], a);
            Link("b1", RelationType.Association, x[0], x[2], b);
            Link("b2", RelationType.Association, x[1], x[3], b);
            Link("c1", RelationType.Association, x[3], x[4], c);
            // The rule needs a path that follows a, then b, then c.
            meta.AddRule(new Rule("r", new List<Entity> { box }, new List<Relation> { a, b, c }, "found;"));

            // Only x-a1-y-b2-w-c1-v completes the path; the branch through b1 from x reaches z and
            // stops. The text appears once.
            Assert.Equal("found;", model.TransformationMT());
        }

        [Fact]
        public void TransformationMM_TwoPathsThroughOneEntity_BuildOneEntity()
        {
            var meta = NewModel("Boxes");
            var box = NewEntity("Box", meta, null, new Attribute("Title", AttributeType.str, false, "", ""));
            var item = NewEntity("Item", meta, null);
            var holds = Link("holds", RelationType.Association, box, item);
            var tables = NewModel("Tables");
            var table = NewEntity("Table", tables, null, new Attribute("Name", AttributeType.str, false, "", ""));
            var model = NewModel("M", meta);
            var b1 = NewEntity("b1", model, box);
            b1.GetAttribute("Title").Value = "t";
            Link("h1", RelationType.Association, b1, NewEntity("i1", model, item), holds);
            // Both relations start at b1, so two matching paths share the same box.
            Link("h2", RelationType.Association, b1, NewEntity("i2", model, item), holds);
            var rule = new RuleMM("r", new List<Entity> { box, item }, new List<Relation> { holds }, new List<Entity> { table }, new List<Relation>(), tables);
            rule.Mappings.Add(new Mapping(table, null, table.Attributes[0], box, null, box.Attributes[0]));
            meta.AddRuleMM(rule);

            // TransformationMM creates a new model, whose name dialog this answers.
            Ui.Name("T1");
            // A single Table is built for b1, named here by its mapped Title "t", although two
            // paths pass through it.
            Assert.Equal(new[] { "t" }, model.TransformationMM(tables).Entities.Select(e => e.Name));
            Assert.Empty(Ui.Messages);
        }

        [Fact]
        public void TransformationMT_FillsNestedPlaceholders_AndStopsAtOneItCannotFill()
        {
            var meta = NewModel("Boxes");
            var box = NewEntity("Box", meta, null, new Attribute("Title", AttributeType.str, false, "", ""));
            var model = NewModel("M", meta);
            // b1's Title is itself a placeholder pointing at b2's Title, so filling b1 needs a
            // second pass, which yields "deep".
            NewEntity("b1", model, box).GetAttribute("Title").Value = "<<E.b2.Title>>";
            NewEntity("b2", model, box).GetAttribute("Title").Value = "deep";
            meta.AddRule(new Rule("r", new List<Entity> { box }, new List<Relation>(), "<<E.Box.Title>>;<<R.holds.Count>>"));
            Ui.Message();
            // Two message boxes are expected while the text is built; Pending at the end confirms
            // that both appeared.
            Ui.Message();

            string text = null;
            // Runs on a background thread with a five-second Join, so a substitution that never
            // ends fails the test instead of hanging it.
            var run = new Thread(() => text = model.TransformationMT()) { IsBackground = true };
            run.Start();
            Assert.True(run.Join(5000), "the substitution does not end");
            // Each of b1 and b2 gives "deep;". The holds placeholder has no holds relation to fill
            // it and is left as written.
            Assert.Equal("deep;<<R.holds.Count>>deep;<<R.holds.Count>>", text);
            Assert.Equal(0, Ui.Pending);
        }

        [Fact]
        public void DeletingARelationType_OrZeroingAnEntityTypesCount_RemovesEachInstance()
        {
            var meta = NewModel("Boxes");
            var box = NewEntity("Box", meta, null);
            var holds = Link("holds", RelationType.Association, box, box);
            var model = NewModel("M", meta);
            var b1 = NewEntity("b1", model, box);
            var b2 = NewEntity("b2", model, box);
            Link("h1", RelationType.Association, b1, b2, holds);
            Link("h2", RelationType.Association, b2, b1, holds);

            // Deleting the relation type removes both instances from the model and from b1's own
            // list.
            meta.DeleteRelation(holds);
            Assert.Empty(model.Relations);
            Assert.Empty(b1.Relations);
            // Setting the count of instances to zero removes every instance of box.
            box.InstancesCount = 0;
            Assert.Empty(model.Entities);
        }

        [Fact]
        public void DeletingInstances_KeepsTheConstraintsTheyShareWithTheirTypes()
        {
            var meta = NewModel("Boxes");
            var box = NewEntity("Box", meta, null, new Attribute("Width", AttributeType.integer, false, 0, ""));
            box.Constraints.Add(new Constraint(box.Attributes[0], ">", "2", "too small"));
            var holds = Link("holds", RelationType.Association, box, box);
            holds.Constraints.Add(new Constraint(box.Attributes[0], ">=", "Width", "does not fit"));
            var model = NewModel("M", meta);
            // As the entity and relation dialogs do, instances share their type's constraint lists.
            var b1 = new Entity("b1", -1, new List<Attribute>(), box.Operations, box.Constraints, Unique.UniquePerModel, "", model, box,
                "RoundRect", "", new RectangleF(), SystemFonts.DefaultFont, Color.White);
            var h1 = new Relation("h1", holds, RelationType.Association, b1, b1, -1, -1, -1, -1, new List<Attribute>(), holds.Constraints,
                Unique.UniquePerModel, "Arrow", SystemFonts.DefaultFont, "", "", false, "", model);

            // The relation is deleted before its end entity. Afterwards the type lists shared with
            // the instances still hold their single constraint each.
            model.DeleteRelation(h1);
            model.DeleteEntity(b1);
            Assert.Empty(model.Entities);
            Assert.Single(box.Constraints);
            Assert.Single(holds.Constraints);
        }
    }
}
