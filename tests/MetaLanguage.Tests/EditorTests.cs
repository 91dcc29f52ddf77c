/*
 * Drives the diagram editor frmEditor with simulated mouse, keyboard and drag-and-drop input, and
 * checks both the canvas and the Model behind it. Non-public members are reached by name through
 * Ui: the DiagramView's protected mouse and key handlers, the form's DragDrop handler, and fields
 * such as Diagram, lbEntity and lvErrors. Edit queues the test's steps for the next editor, opens
 * it from the main window's context menu and closes it, so the asserts after Edit see what the
 * editor left in the model. The dialog helpers queue answers before the click or drop that opens
 * each dialog.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using MindFusion.Diagramming;
using MindFusion.Diagramming.WinForms;
using Xunit;
using static MetaLanguage.Tests.MainWindowTests;
using static MetaLanguage.Tests.ModelRulesTests;

namespace MetaLanguage.Tests
{
    public class EditorTests
    {
        /// <summary>
        /// Creates an entity of the given type in the model and sets one of its attributes, giving
        /// the constraint checks concrete values to compare.
        /// </summary>
        static Entity Instance(Model model, Entity type, string name, string attribute, object value)
        {
            var e = NewEntity(name, model, type);
            e.GetAttribute(attribute).Value = value;
            return e;
        }

        static DiagramView View(frmEditor f) => Ui.Get<DiagramView>(f, "DiagramView");

        static Diagram Canvas(frmEditor f) => Ui.Get<Diagram>(f, "Diagram");

        /// <summary>
        /// Every node text followed by every link text, each in the diagram's collection order; the
        /// asserted arrays depend on that order.
        /// </summary>
        static string[] Texts(frmEditor f) => Canvas(f).Nodes.Cast<DiagramItem>().Concat(Canvas(f).Links).Select(i => i.Text).ToArray();

        static void Mouse(frmEditor f, string what, Point at, MouseButtons button = MouseButtons.Left)
        {
            // The view's protected OnMouseDown, OnMouseMove or OnMouseUp is called by name with a
            // one-click event at a client point, so no real window input is needed.
            Ui.Call(View(f), "OnMouse" + what, new MouseEventArgs(button, 1, at.X, at.Y, 0));
        }

        /// <summary>Presses the left button at one point and lets it go at another, as a user's drag.</summary>
        static void Drag(frmEditor f, Point from, Point to)
        {
            Mouse(f, "Down", from);
            // The view sees movement away from the start before the move to the target. This holds
            // even when from and to coincide, as in the Shape-to-Shape attempt.
            Mouse(f, "Move", new Point(from.X + 30, from.Y + 30));
            Mouse(f, "Move", to);
            Mouse(f, "Up", to);
            Pause();
        }

        /// <summary>Keeps the next press apart from this one, so it is not taken for a double click.</summary>
        static void Pause()
        {
            System.Threading.Thread.Sleep(SystemInformation.DoubleClickTime + 50);
        }

        static void Click(frmEditor f, Point at, MouseButtons button = MouseButtons.Left)
        {
            Mouse(f, "Down", at, button);
            Mouse(f, "Up", at, button);
            // Every click ends with Pause, so clicks in a row are never read as a double click.
            // The double-click step therefore calls Mouse directly.
            Pause();
        }

        /// <summary>The client point at the middle of the node with that text.</summary>
        static Point At(frmEditor f, string node)
        {
            // Takes the first node with that text. Bounds are in document coordinates and are
            // converted to the client point that Mouse expects.
            var b = Canvas(f).Nodes.Cast<ShapeNode>().First(n => n.Text == node).Bounds;
            return View(f).DocToClient(new PointF(b.X + b.Width / 2, b.Y + b.Height / 2));
        }

        /// <summary>
        /// Drops the palette's entity item at a client point, as dragging it from the palette does;
        /// the palette's selection is left as it is, since under Mono it follows the pointer.
        /// </summary>
        static void Drop(frmEditor f, int item, Point at)
        {
            // NodeDragItem is a non-public nested type of frmEditor. It is built by reflection
            // with the palette index as its constructor argument and wrapped in a DataObject, as a
            // real drag would carry it.
            var payload = System.Activator.CreateInstance(typeof(frmEditor).GetNestedType("NodeDragItem", System.Reflection.BindingFlags.NonPublic), item);
            // DragEventArgs carries screen coordinates, so the client point is converted first.
            var screen = View(f).PointToScreen(at);
            Ui.Call(f, "DiagramView_DragDrop", View(f), new DragEventArgs(new DataObject(payload), 0, screen.X, screen.Y, DragDropEffects.Copy, DragDropEffects.Copy));
        }

        internal static void AddAttribute(Form owner, string name, string type, string defaultValue)
        {
            // The answers are queued before btnAddAttribute is pressed, because that press opens
            // the attribute dialog. The type is picked by its displayed text; "Целый" gives
            // AttributeType.integer, as the entity test shows.
            Ui.On<frmCreateAttribute>(a =>
            {
                Ui.Set(a, "tbName", name);
                Ui.Pick(Ui.Get<ComboBox>(a, "cbType"), type);
                Ui.Set(a, "tbDefaultValue", defaultValue);
                Ui.Click(a, "btnCreate");
            });
            Ui.Click(owner, "btnAddAttribute");
        }

        internal static void AddConstraint(Form owner, string attribute, string sign, string value, string message)
        {
            // The attribute is picked from the combo by name, so an attribute of that name must
            // already exist on the owner, for example through AddAttribute.
            Ui.On<frmCreateConstraint>(c =>
            {
                Ui.Pick(Ui.Get<ComboBox>(c, "cbAttribute"), attribute);
                Ui.Pick(Ui.Get<ComboBox>(c, "cbSign"), sign);
                Ui.Set(c, "tbValue", value);
                Ui.Set(c, "tbErrorMessage", message);
                Ui.Click(c, "btnCreate");
            });
            Ui.Click(owner, "btnConstraintAdd");
        }

        /// <summary>Answers the entity dialog with a name and presses its OK button.</summary>
        static void NameEntity(string name, System.Action<frmCreateEntity> more = null)
        {
            Ui.On<frmCreateEntity>(e => { Ui.Set(e, "tbName", name); more?.Invoke(e); Ui.Click(e, "btnCreate"); });
        }

        static void NameRelation(string name)
        {
            Ui.On<frmCreateRelation>(r => { Ui.Set(r, "tbName", name); Ui.Click(r, "btnCreate"); });
        }

        /// <summary>Opens the editor of the metamodel "Classes" (or of a selected model) and runs the steps in it.</summary>
        static void Edit(frmMain main, string list, string name, System.Action<frmEditor> steps)
        {
            // Closing the editor inside the steps ends its modal loop. Pending at zero then proves
            // that the editor and every dialog answer queued in the steps were used.
            Ui.On<frmEditor>(f => { steps(f); f.Close(); });
            Select(main, list, name);
            // Models and metamodels are opened through different context menu items.
            Ui.Click(main, list == "lvModels" ? "cmModelModify" : "cmMetaModelModify");
            Assert.Equal(0, Ui.Pending);
        }

        [Fact]
        public void AddEntity_DropAsksForItsDetails_CancelAndDuplicateRemoveTheNode()
        {
            var main = Open();
            // Ui.Name supplies the name that the mmCreate command asks for, here the metamodel
            // "Classes".
            Ui.Name("Classes");
            Ui.Click(main, "mmCreate");
            var meta = Get(main, "Classes");
            Edit(main, "lvMetaModels", "Classes", f =>
            {
                // Three drops use three queued answers. The first creates Node with two attributes
                // and a constraint on Size. The second is cancelled. The third enters "node",
                // which is refused as a duplicate differing only in case, and is then cancelled.
                // Both later drops must take their nodes off the canvas.
                NameEntity("Node", e =>
                {
                    AddAttribute(e, "Title", "Строковый", "none");
                    AddAttribute(e, "Size", "Целый", "3");
                    AddConstraint(e, "Size", ">", "1", "too small");
                });
                Drop(f, 0, new Point(40, 40));
                Ui.On<frmCreateEntity>(e => Ui.Click(e, "btnCancel"));
                Drop(f, 0, new Point(200, 40));
                Ui.On<frmCreateEntity>(e =>
                {
                    Ui.Set(e, "tbName", "node");
                    Ui.Message();
                    Ui.Click(e, "btnCreate");
                    Ui.Click(e, "btnCancel");
                });
                Drop(f, 0, new Point(200, 200));
                Assert.Equal(new[] { "Node" }, Canvas(f).Nodes.Cast<ShapeNode>().Select(n => n.Text));
            });

            var node = meta.Entities.Single();
            Assert.Equal("Node", node.Name);
            // Defaults keep their types: the string "none", and 3 parsed as an integer for the
            // integer attribute.
            Assert.Equal(new object[] { "none", 3 }, node.Attributes.Select(a => a.DefaultValue));
            Assert.Equal(AttributeType.integer, node.Attributes[1].Type);
            var constraint = node.Constraints.Single();
            Assert.Equal(new object[] { "Size", ">", "too small" }, new object[] { constraint.Attribute.Name, constraint.Sign, constraint.ErrorMessage });
            // The constraint holds the same attribute object as the entity, not a separate one of
            // the same name.
            Assert.Same(node.Attributes[1], constraint.Attribute);
            Assert.StartsWith("Сущность с таким именем уже существует", Ui.Messages.Single());
        }

        /// <summary>The metamodel "Classes" with entity types Shape (Color), Circle and Label, drawn on the canvas.</summary>
        static frmMain WithShapes()
        {
            var main = WithModel();
            var meta = Get(main, "Classes");
            // The layout is chosen so that Label, covering 60,10 to 80,30, can be caught alone by
            // a rubber band from 55,5 to 85,35, while the other nodes lie outside it.
            NewEntity("Shape", meta, null, new Attribute("Color", AttributeType.str, false, "red", ""));
            NewEntity("Circle", meta, null);
            NewEntity("Label", meta, null).Position = new RectangleF(60, 10, 20, 20);
            meta.GetEntity("Circle").Position = new RectangleF(10, 60, 20, 20);
            meta.GetEntity("Shape").Position = new RectangleF(60, 60, 20, 20);
            meta.GetEntity("Node").Position = new RectangleF(110, 110, 20, 20);
            return main;
        }

        [Fact]
        public void AddRelation_DragBetweenNodes_InheritanceRulesAndDuplicateNames()
        {
            var main = WithShapes();
            var meta = Get(main, "Classes");
            Edit(main, "lvMetaModels", "Classes", f =>
            {
                // Index 0 draws inheritance and index 1 association, as the relation types
                // asserted afterwards confirm.
                var kinds = Ui.Get<ListBox>(f, "lbRelation");
                kinds.SelectedIndex = 0;
                NameRelation("is");
                // Circle to Shape uses the queued "is" answer. Circle to Label is then refused as
                // a second parent, and Shape to itself is refused too; each refusal shows a
                // message and opens no dialog.
                Drag(f, At(f, "Circle"), At(f, "Shape"));
                Ui.Message();
                Drag(f, At(f, "Circle"), At(f, "Label"));
                Ui.Message();
                Drag(f, At(f, "Shape"), At(f, "Shape"));

                kinds.SelectedIndex = 1;
                NameRelation("touches");
                Drag(f, At(f, "Shape"), At(f, "Label"));
                // "Touches" differs from "touches" only in case and is refused, so Node and Label
                // stay unlinked.
                NameRelation("Touches");
                Ui.Message();
                Drag(f, At(f, "Node"), At(f, "Label"));
                Assert.Equal(new[] { "is", "touches" }, Canvas(f).Links.Cast<DiagramLink>().Select(l => l.Text));
            });

            Assert.Equal(new[] { "is", "touches" }, meta.Relations.Select(r => r.Name));
            Assert.Equal(RelationType.Inheritance, meta.Relations[0].Type);
            Assert.Equal(RelationType.Association, meta.Relations[1].Type);
            // The inheritance sets Circle's Parent and gives Circle Shape's Color attribute.
            Assert.Same(meta.GetEntity("Shape"), meta.GetEntity("Circle").Parent);
            Assert.Equal("Color", meta.GetEntity("Circle").Attributes.Single().Name);
            Assert.Equal(3, Ui.Messages.Count);
            Assert.StartsWith("Нельзя создать множественное наследование", Ui.Messages[0]);
            Assert.StartsWith("Нельзя создать отношение наследования или агрегации", Ui.Messages[1]);
            Assert.StartsWith("Отношение с таким именем уже существует", Ui.Messages[2]);
        }

        [Fact]
        public void CheckConstraints_ListsEachKindOfViolation()
        {
            var main = WithModel();
            var meta = Get(main, "Classes");
            var model = Get(main, "M1");
            var box = NewEntity("Box", meta, null, new Attribute("Width", AttributeType.integer, false, 0, ""));
            // b1 with Width 1 fails "> 2" and gets "too small". b2 with 5 passes that, but fails
            // the second constraint, whose value names b2's own Width, since 5 < 5 is false; b1
            // passes it because 1 < 5.
            box.Constraints.Add(new Constraint(box.Attributes[0], ">", "2", "too small"));
            box.Constraints.Add(new Constraint(box.Attributes[0], "<", "!b2.Width", "not below b2"));
            var item = NewEntity("Item", meta, null, new Attribute("Size", AttributeType.integer, false, 0, ""));
            // Item allows one instance, but i1 and i2 are created, which gives the instance-count
            // error.
            item.InstancesCount = 1;
            // With a target minimum of 2, i1 is reached by h1 and H1 but i2 by none, which gives
            // the multiplicity error for Item. The link constraint Width >= Size fails only for h1
            // (1 >= 3), not for H1 (5 >= 3).
            var holds = Link("holds", RelationType.Association, box, item, targetMin: 2);
            holds.Constraints.Add(new Constraint(box.Attributes[0], ">=", "Size", "does not fit"));
            // A model has no inheritance instances: an inheritance's multiplicity is not checked.
            Link("is", RelationType.Inheritance, NewEntity("Crate", meta, null), box, targetMin: 1);

            var b1 = Instance(model, box, "b1", "Width", 1);
            Instance(model, box, "b2", "Width", 5);
            var i1 = Instance(model, item, "i1", "Size", 3);
            Instance(model, item, "i2", "Size", 4);
            Link("h1", RelationType.Association, b1, i1, holds);
            // "h1" and "H1" differ only in case, so each is reported as a duplicate name.
            Link("H1", RelationType.Association, model.GetEntity("b2"), i1, holds);

            List<string> errors = null;
            Ui.On<frmEditor>(f =>
            {
                Ui.Click(f, "tsbCheckConstraints");
                // The errors are read before closing, while the editor's list is still filled.
                errors = Ui.Get<ListView>(f, "lvErrors").Items.Cast<ListViewItem>().Select(i => i.Text).ToList();
                f.Close();
            });
            Select(main, "lvModels", "M1");
            Ui.Click(main, "cmModelModify");

            // The expected order is entity violations, instance counts, then each relation's name
            // and constraint checks, and finally multiplicity.
            Assert.Equal(new[]
            {
                "Нарушение ограничения для сущности b1. too small",
                "Нарушение ограничения для сущности b2. not below b2",
                "Количество экземпляров сущности Item больше 1.",
                "Нарушается ограничечение на уникальность имени отношения h1. Отношение с таким именем уже существует в данной модели.",
                "Нарушение ограничения для отношения h1 .does not fit",
                "Нарушается ограничечение на уникальность имени отношения H1. Отношение с таким именем уже существует в данной модели.",
                "Нарушение кратности отношения holds. Кратность данного типа отношения для сущностей типа Item не может быть меньше 2.",
            }, errors);
        }

        [Fact]
        public void Edit_PropertyGridDeleteKeyZoomGrid_AndClosingKeepsPositions()
        {
            var main = WithShapes();
            var meta = Get(main, "Classes");
            Link("is", RelationType.Inheritance, meta.GetEntity("Circle"), meta.GetEntity("Shape"));
            Link("touches", RelationType.Association, meta.GetEntity("Shape"), meta.GetEntity("Label"));
            Edit(main, "lvMetaModels", "Classes", f =>
            {
                var grid = Ui.Get<PropertyGrid>(f, "PropertyGrid");
                Click(f, At(f, "Shape"));
                // Clicking a node puts its Entity in the property grid. The change handler is then
                // called by hand, because setting Name in code raises no grid event.
                var shape = (Entity)grid.SelectedObject;
                Assert.Equal("Shape", shape.Name);
                shape.Name = "Figure";
                Ui.Call(f, "PropertyGrid_PropertyValueChanged", grid, null);
                Assert.True(Canvas(f).Nodes.Cast<ShapeNode>().Any(n => n.Text == "Figure"));

                var from = Point.Empty;
                foreach (var link in Canvas(f).Links.Cast<DiagramLink>())
                {
                    // Clicks 10 pixels past the midpoint of the two nodes' corners, a point meant
                    // to lie on the link. After the loop, from holds the point on the last link,
                    // touches, which the right click below uses.
                    from = View(f).DocToClient(new PointF((link.Origin.Bounds.X + link.Destination.Bounds.X) / 2 + 10, (link.Origin.Bounds.Y + link.Destination.Bounds.Y) / 2 + 10));
                    Click(f, from);
                    var relation = (Relation)grid.SelectedObject;
                    Assert.Equal(link.Text, relation.Name);
                    // Only association relations expose a SourceRole property to the grid.
                    Assert.Equal(relation.Type == RelationType.Association, System.ComponentModel.TypeDescriptor.GetProperties(relation).Find("SourceRole", false) != null);
                }

                // Свойства from a link's menu opens the link, though a node was clicked before, and
                // a rename there or in the grid reaches that link, not the selected node.
                Click(f, At(f, "Circle"));
                Click(f, from, MouseButtons.Right);
                string opened = null;
                Ui.On<frmCreateRelation>(r => { opened = Ui.Get<TextBox>(r, "tbName").Text; Ui.Set(r, "tbName", "meets"); Ui.Click(r, "btnCreate"); });
                Ui.Click(f, "cmProperties");
                Assert.Equal("touches", opened);
                Assert.Equal(new[] { "Node", "Figure", "Circle", "Label", "is", "meets" }, Texts(f));
                ((Relation)grid.SelectedObject).Name = "touches";
                Ui.Call(f, "PropertyGrid_PropertyValueChanged", grid, null);
                Assert.Equal(new[] { "Node", "Figure", "Circle", "Label", "is", "touches" }, Texts(f));

                // Renaming an entity there keeps its inherited attribute; a node whose entity is
                // gone does nothing on a double click.
                Click(f, At(f, "Circle"), MouseButtons.Right);
                NameEntity("Ring");
                Ui.Click(f, "cmProperties");
                Assert.Equal("Color", meta.GetEntity("Ring").Attributes.Single().Name);
                // Node is renamed in the model only, so the canvas still shows "Node" and At can
                // find it. The four Mouse calls without Pause form a double click on that node.
                meta.GetEntity("Node").Name = "Knot";
                Mouse(f, "Down", At(f, "Node"));
                Mouse(f, "Up", At(f, "Node"));
                Mouse(f, "Down", At(f, "Node"));
                Mouse(f, "Up", At(f, "Node"));
                Pause();

                // A rubber band selects the node that Delete takes away.
                Drag(f, View(f).DocToClient(new PointF(55, 5)), View(f).DocToClient(new PointF(85, 35)));
                // Delete removes Label and the "touches" relation that ended at it, leaving only
                // "is".
                Ui.Call(View(f), "OnKeyDown", new KeyEventArgs(Keys.Delete));
                Assert.Null(meta.GetEntity("Label"));
                Assert.Equal(new[] { "is" }, meta.Relations.Select(r => r.Name));

                Ui.Click(f, "tsbZoomIn");
                Assert.True(View(f).ZoomFactor > 100);
                Ui.Click(f, "tsbNoZoom");
                Assert.Equal(100, View(f).ZoomFactor);
                var grid0 = Canvas(f).ShowGrid;
                Ui.Click(f, "tsbShowGrid");
                Assert.NotEqual(grid0, Canvas(f).ShowGrid);

                Click(f, At(f, "Ring"));
                // Ring starts at 10,60 in document units. The horizontal drag of 40 client pixels
                // must raise its X once closing the editor writes positions back, while Y stays
                // 60.
                var start = At(f, "Ring");
                Drag(f, start, new Point(start.X + 40, start.Y));
            });
            Assert.True(meta.GetEntity("Ring").Position.X > 10);
            Assert.Equal(60, meta.GetEntity("Ring").Position.Y, 0);
        }

        [Fact]
        public void AddInstance_NeedsMandatoryValues_AndKeepsTheTypesLimit()
        {
            var main = WithModel();
            var part = NewEntity("Part", Get(main, "Classes"), null, new Attribute("Title", AttributeType.str, true, null, ""));
            part.InstancesCount = 1;
            Edit(main, "lvModels", "M1", f =>
            {
                // The palette lists the metamodel's entity types by name, here Node and Part.
                var palette = Ui.Get<ListBox>(f, "lbEntity").Items.Cast<DrawNode>().Select(d => d.Text).ToList();
                Assert.Equal(new[] { "Node", "Part" }, palette);
                // The first press has no value for the mandatory Title and is refused. The
                // attribute dialog then sets "hello", and the second press creates p1.
                Ui.On<frmCreateEntity>(e =>
                {
                    Ui.Set(e, "tbName", "p1");
                    Ui.Message();
                    Ui.Click(e, "btnCreate");
                    Ui.On<frmAttributeValueSet>(v =>
                    {
                        Ui.Get<List<TextBox>>(v, "TextBoxes")[0].Text = "hello";
                        Ui.Click(v, "btnSave");
                    });
                    Ui.Click(e, "btnSetAttributes");
                    Ui.Click(e, "btnCreate");
                });
                Drop(f, 1, new Point(60, 120));
                // The second drop exceeds Part's limit of one instance and is refused with a
                // message, without opening the entity dialog; no answer is queued for it.
                Ui.Message();
                Drop(f, 1, new Point(160, 120));
                Assert.Equal(new[] { "n1", "p1" }, Canvas(f).Nodes.Cast<ShapeNode>().Select(n => n.Text));
            });
            Assert.Equal("hello", Get(main, "M1").GetEntity("p1").GetAttributeValue("Title"));
            Assert.StartsWith("Не введено значение для обязательного атрибута Title", Ui.Messages[0]);
            Assert.StartsWith("Сущностей типа Part можно создать 1", Ui.Messages[1]);
        }

        [Fact]
        public void AddInstance_FromAPaletteRowPastTheBuiltInShapes_MarksTheEditorModified()
        {
            var main = WithModel();
            for (int i = 0; i < 28; i++)
                NewEntity("E" + i, Get(main, "Classes"), null);
            Edit(main, "lvModels", "M1", f =>
            {
                // 29 palette rows: Node plus the 28 added entity types.
                Assert.Equal(29, Ui.Get<ListBox>(f, "lbEntity").Items.Count);
                NameEntity("x");
                Drop(f, 28, new Point(60, 120));
                Assert.Equal(new[] { "n1", "x" }, Canvas(f).Nodes.Cast<ShapeNode>().Select(n => n.Text));
                Assert.True(f.Modified);
            });
        }

        [Fact]
        public void AddRelationInstance_OnlyWhereTheMetamodelAllowsIt_InheritedTypesIncluded()
        {
            var main = WithShapes();
            var meta = Get(main, "Classes");
            var model = Get(main, "M1");
            Link("is", RelationType.Inheritance, meta.GetEntity("Circle"), meta.GetEntity("Shape"));
            Link("touches", RelationType.Association, meta.GetEntity("Shape"), meta.GetEntity("Label"));
            NewEntity("c1", model, meta.GetEntity("Circle")).Position = new RectangleF(10, 60, 20, 20);
            NewEntity("l1", model, meta.GetEntity("Label")).Position = new RectangleF(60, 10, 20, 20);
            Edit(main, "lvModels", "M1", f =>
            {
                // Only the association "touches" is listed for drawing in a model, not the
                // inheritance "is".
                Assert.Equal(new[] { "touches" }, Ui.Get<ListBox>(f, "lbRelation").Items.Cast<DrawConnector>().Select(c => c.Text));
                NameRelation("t1");
                // c1 is a Circle, and Circle inherits from Shape, so touches, drawn from Shape to
                // Label, allows c1 to l1. The reverse drag is refused because the relation runs
                // only from Shape to Label.
                Drag(f, At(f, "c1"), At(f, "l1"));
                Ui.Message();
                Drag(f, At(f, "l1"), At(f, "c1"));
                Assert.Equal(new[] { "t1" }, Canvas(f).Links.Cast<DiagramLink>().Select(l => l.Text));
                Assert.True(f.Modified);
            });
            var t1 = model.Relations.Single();
            // The drawn instance refers to the metamodel's "touches" relation as its prototype.
            Assert.Same(meta.GetRelation("touches"), t1.RelationPrototype);
            Assert.Equal("Отношение данного типа между сущностями l1 и c1 провести невозможно", Ui.Messages.Single());
        }
    }
}
