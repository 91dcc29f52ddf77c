/*
 * Lets the user build or edit the right-hand side of a transformation rule. The whole target model
 * is drawn as a diagram, the selected nodes and links become the rule's target elements, and their
 * attributes are paired with same-typed attributes of the given source-side elements. Construction
 * draws the diagram, each selection change rebuilds the target lists and the attribute combo, and
 * Add, Modify and Delete edit text rows of the form "E.owner.attribute" or "R.owner.attribute".
 * Create checks the name and selection, parses the rows back into Mapping objects through model
 * lookups and closes with OK. Model elements and diagram items are matched by name.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.IO;
using MindFusion.Diagramming;
using MindFusion.Drawing;
using Brush = System.Drawing.Brush;

namespace MetaLanguage
{
    public partial class frmCreateRuleMM : Form
    {
        #region Private Variables from Version 0.1

        /// <summary>
        /// Source-side elements given by the caller; they only feed the value combo in
        /// cbLeftAttribute_SelectedIndexChanged and are never changed here.
        /// </summary>
        private List<Entity> _LeftsideEntities;
        private List<Relation> _LeftsideRelations;
        /// <summary>
        /// Target elements chosen on the diagram. Diagram_SelectionChanged clears and refills these
        /// lists in place, and the properties return the same instances, so with the editing
        /// constructor the list passed in is the one that changes.
        /// </summary>
        private List<Entity> _RightsideEntities;
        private List<Relation> _RightsideRelations;
        /// <summary>
        /// _SourceModel answers source-side name lookups and holds RulesMM, which GetRuleMM
        /// searches; _TargetModel is the model drawn on the diagram and answers target-side
        /// lookups.
        /// </summary>
        private Model _SourceModel;
        private Model _TargetModel;
        /// <summary>
        /// Rebuilt from the rows of lvMappings only when Create succeeds; until then it holds the
        /// mappings given at construction, or an empty list.
        /// </summary>
        private List<Mapping> _Mappings;
        /// <summary>
        /// Name of the rule as first given, empty for a new rule. btnCreate_Click compares it with
        /// an existing rule's name so that an edited rule keeping its own name is not reported as a
        /// duplicate.
        /// </summary>
        private string _Name = "";
        /// <summary>
        /// Static, so every form shares them; each InitDrawComponents call replaces both lists with
        /// fresh catalogues that GetEntityShape and GetRelationShape search by name.
        /// </summary>
        private static List<DrawNode> _EntityPicterElements = null;
        private static List<DrawConnector> _RelationPicterElements = null;
        private bool _RestoringSelection = false;


        #endregion

        #region Constructors from Version 0.1

        /// <summary>
        /// Used for a new rule: right-side lists and mappings start empty. InitializeComponent must
        /// run first because InitDrawComponents draws into the Diagram it creates.
        /// </summary>
        public frmCreateRuleMM(List<Entity> pLeftsideEntities, List<Relation> pLeftsideRelations,
                                Model pSourceModel, Model pTargetModel)
        {
            InitializeComponent();
            _LeftsideEntities = pLeftsideEntities;
            _LeftsideRelations = pLeftsideRelations;
            _RightsideEntities = new List<Entity>();
            _RightsideRelations = new List<Relation>();
            _SourceModel = pSourceModel;
            _TargetModel = pTargetModel;
            _Mappings = new List<Mapping>();
            InitDrawComponents();
        }

        /// <summary>
        /// Used to edit a stored rule: it keeps the given lists themselves rather than copies,
        /// relabels the form, and marks the stored right-side elements as selected on the freshly
        /// drawn diagram.
        /// </summary>
        public frmCreateRuleMM (string pName, List<Entity> pLeftsideEntities, List<Relation> pLeftsideRelations,
                                List<Entity> pRightsideEntities, List<Relation> pRightsideRelations,
                                List<Mapping> pMappings, Model pSourceModel, Model pTargetModel)
        {
            InitializeComponent();
            _Name = pName;
            _LeftsideEntities = pLeftsideEntities;
            _LeftsideRelations = pLeftsideRelations;
            _RightsideEntities = pRightsideEntities;
            _RightsideRelations = pRightsideRelations;
            _SourceModel = pSourceModel;
            _TargetModel = pTargetModel;
            _Mappings = pMappings;
            InitDrawComponents();

            this.Text = "Изменение правила трансформации";
            btnCreate.Text = "Изменить";
            // _RestoringSelection suppresses Diagram_SelectionChanged while the stored rule's elements
            // are reselected; without it each Selected = true would clear and refill
            // _RightsideEntities, which is the same list as pRightsideEntities being iterated
            // here.
            _RestoringSelection = true;

            // Elements are found by name; GetNode and GetRelation return the first diagram item
            // whose text matches ignoring case and surrounding spaces.
            for (int i = 0; i < pRightsideEntities.Count; i++)
                GetNode(pRightsideEntities[i].Name).Selected = true;

            for (int i = 0; i < pRightsideRelations.Count; i++)
                GetRelation(pRightsideRelations[i].Name).Selected = true;
            // From here on, selection changes made by the user rebuild the lists again; the
            // attribute combo is filled from the preloaded lists in frmCreateRuleMM_Load instead.
            _RestoringSelection = false;
        }

        /// <summary>
        /// Builds the shape and arrow-head catalogues, then draws every entity of the target model
        /// as a node and every relation as a link between the nodes named by its source and target
        /// entities. Nodes must exist before links, since links find their ends through GetNode.
        /// </summary>
        private void InitDrawComponents()
        {
            Color markColor = Color.Red;
            // Turns a flat coordinate array into anchor points by reading it in x, y pairs;
            // rectangle8's 16 values give 8 points, and an odd trailing value would be dropped by
            // the integer division.
            Func<float[], AnchorPattern> createPattern = pCoords =>
            {
                AnchorPoint[] points = new AnchorPoint[pCoords.Length / 2];
                for (int i = 0; i < points.Length; i++)
                    points[i] = new AnchorPoint(pCoords[i * 2], pCoords[i * 2 + 1], true, true, MarkStyle.Rectangle, markColor);
                return new AnchorPattern(points);
            };

            float[] rectangle8 = { 0, 0, 50, 0, 100, 0, 100, 50, 100, 100, 50, 100, 0, 100, 0, 50 };
            float[] oval8 = { 50, 0, 100, 20, 100, 50, 100, 80, 50, 100, 0, 80, 0, 50, 0, 20 };
            float[] fromUser8 = { 0, 0, 50, 0, 100, 0, 80, 50, 100, 100, 50, 100, 0, 100, 0, 50 };
            float[] toUser8 = { 20, 0, 50, 0, 100, 0, 100, 50, 100, 100, 50, 100, 20, 100, 0, 50 };
            float[] tape8 = { 0, 10, 50, 10, 100, 10, 100, 50, 100, 90, 50, 90, 0, 90, 0, 50 };
            float[] round4 = { 50, 0, 0, 50, 50, 100, 100, 50 };

            // Each entry pairs a diagram shape with the display name that an entity's
            // PictureElementName is matched against, so these names are the keys stored on model
            // elements.
            List<DrawNode> entityShapes = new List<DrawNode>();
            entityShapes.Add(new DrawNode(AnchorPattern.Decision2In2Out, Shape.FromId("Decision"), "Decision", ""));
            entityShapes.Add(new DrawNode(createPattern(new float[] { 0, 0, 50, 0, 100, 50, 50, 100, 0, 100, 0, 50 }), Shape.FromId("Delay"), "Delay", ""));
            entityShapes.Add(new DrawNode(createPattern(new float[] { 15, 0, 50, 0, 85, 0, 100, 50, 85, 100, 50, 100, 15, 100, 0, 50 }), Shapes.DirectAccessStorage, "Direct data", ""));
            entityShapes.Add(new DrawNode(createPattern(oval8), Shape.FromId("DiskStorage"), "DiskStorage", ""));
            entityShapes.Add(new DrawNode(createPattern(new float[] { 40, 0, 85, 0, 100, 50, 85, 100, 40, 100, 0, 50 }), Shape.FromId("Display"), "Display", ""));
            entityShapes.Add(new DrawNode(createPattern(new float[] { 50, 0, 100, 50, 50, 100, 0, 50 }), Shape.FromId("DividedEvent"), "Divided event", ""));
            entityShapes.Add(new DrawNode(createPattern(rectangle8), Shape.FromId("DividedProcess"), "Divided process", ""));
            entityShapes.Add(new DrawNode(createPattern(new float[] { 0, 0, 50, 0, 100, 0, 100, 50, 100, 90, 50, 90, 0, 90, 0, 50 }), Shape.FromId("Document"), "Document", ""));
            entityShapes.Add(new DrawNode(createPattern(rectangle8), Shape.FromId("InternalStorage"), "Internal storage", ""));
            entityShapes.Add(new DrawNode(createPattern(new float[] { 25, 0, 50, 0, 75, 0, 100, 25, 100, 50, 100, 100, 50, 100, 0, 100, 0, 50, 0, 25 }), Shape.FromId("BeginLoop"), "Loop limit", ""));
            entityShapes.Add(new DrawNode(createPattern(new float[] { 50, 20, 100, 0, 100, 50, 100, 100, 50, 100, 0, 100, 0, 50, 0, 40 }), Shape.FromId("Input"), "Manual input", ""));
            entityShapes.Add(new DrawNode(createPattern(new float[] { 0, 0, 50, 0, 100, 0, 80, 100, 50, 100, 20, 100 }), Shape.FromId("ManualOperation"), "Manual operation", ""));
            entityShapes.Add(new DrawNode(createPattern(fromUser8), Shape.FromId("MessageFromUser"), "Message from User", ""));
            entityShapes.Add(new DrawNode(createPattern(toUser8), Shape.FromId("MessageToUser"), "Message to User", ""));
            entityShapes.Add(new DrawNode(createPattern(tape8), Shape.FromId("Microform"), "Paper tape", ""));
            entityShapes.Add(new DrawNode(createPattern(fromUser8), Shape.FromId("PrimitiveFromCall"), "Primitive from Call", ""));
            entityShapes.Add(new DrawNode(createPattern(toUser8), Shape.FromId("PrimitiveToCall"), "Primitive to Call", ""));
            entityShapes.Add(new DrawNode(createPattern(rectangle8), Shape.FromId("Procedure"), "Procedure", ""));
            entityShapes.Add(new DrawNode(createPattern(new float[] { 15, 0, 50, 0, 85, 0, 100, 30, 100, 50, 100, 70, 15, 100, 50, 100, 85, 100, 0, 30, 0, 50, 0, 70 }), Shape.FromId("Start"), "Start", ""));
            entityShapes.Add(new DrawNode(createPattern(oval8), Shape.FromId("Cloud"), "Cloud", ""));
            entityShapes.Add(new DrawNode(createPattern(oval8), Shape.FromId("Database"), "Database", ""));
            entityShapes.Add(new DrawNode(createPattern(round4), Shape.FromId("BmpnStartMessage"), "BmpnStartMessage", ""));
            entityShapes.Add(new DrawNode(createPattern(round4), Shape.FromId("BmpnStartTimer"), "BmpnStartTimer", ""));
            entityShapes.Add(new DrawNode(createPattern(new float[] { 50, 0, 100, 0, 100, 50, 45, 90, 0, 90, 0, 50 }), Shape.FromId("MultiDocument"), "Multi-document", ""));
            entityShapes.Add(new DrawNode(createPattern(tape8), Shape.FromId("Actor"), "Actor", ""));
            entityShapes.Add(new DrawNode(createPattern(new float[] { 50, 0, 0, 100, 50, 100, 100, 100 }), Shape.FromId("Alternative"), "Alternative", ""));
            entityShapes.Add(new DrawNode(createPattern(round4), Shape.FromId("Circle"), "Circle", ""));
            entityShapes.Add(new DrawNode(createPattern(new float[] { 0, 0, 100, 0, 100, 100, 0, 100 }), Shape.FromId("RoundRect"), "RoundRect", ""));
            _EntityPicterElements = entityShapes;

            // Arrow-head catalogue; a relation's PicterElementName and the three built-in defaults
            // below pick entries by these names.
            List<DrawConnector> relationShapes = new List<DrawConnector>();
            relationShapes.Add(new DrawConnector(ArrowHeads.Arrow, "Arrow", ""));
            relationShapes.Add(new DrawConnector(ArrowHeads.BackSlash, "Back slash", ""));
            relationShapes.Add(new DrawConnector(ArrowHeads.BowArrow, "Bow arrow", ""));
            relationShapes.Add(new DrawConnector(ArrowHeads.Circle, "Circle", ""));
            relationShapes.Add(new DrawConnector(ArrowHeads.DoubleArrow, "Double arrow", ""));
            relationShapes.Add(new DrawConnector(ArrowHeads.None, "None", ""));
            relationShapes.Add(new DrawConnector(ArrowHeads.Pentagon, "Pentagon", ""));
            relationShapes.Add(new DrawConnector(ArrowHeads.PointerArrow, "Pointer", ""));
            relationShapes.Add(new DrawConnector(ArrowHeads.Quill, "Quill", ""));
            relationShapes.Add(new DrawConnector(ArrowHeads.Reversed, "Reversed", ""));
            relationShapes.Add(new DrawConnector(ArrowHeads.RevTriangle, "Reversed triangle", ""));
            relationShapes.Add(new DrawConnector(ArrowHeads.RevWithCirc, "Reversed with Circle", ""));
            relationShapes.Add(new DrawConnector(ArrowHeads.RevWithLine, "Reversed with Line", ""));
            relationShapes.Add(new DrawConnector(ArrowHeads.Rhombus, "Rhombus", ""));
            relationShapes.Add(new DrawConnector(ArrowHeads.Slash, "Slash", ""));
            relationShapes.Add(new DrawConnector(ArrowHeads.Tetragon, "Tetragon", ""));
            relationShapes.Add(new DrawConnector(ArrowHeads.Triangle, "Triangle", ""));
            _RelationPicterElements = relationShapes;

            foreach (Entity ent in _TargetModel.Entities)
            {
                ShapeNode node;
                // Without a metamodel every entity is drawn as RoundRect and relations get heads
                // by RelationType; otherwise the picture names stored on the elements choose the
                // shape, and a blank or unknown name gives a RoundRect.
                if (_TargetModel.MetaModel == null)
                    node = Diagram.Factory.CreateShapeNode(ent.Position, GetEntityShape("RoundRect").Template);
                else
                    node = Diagram.Factory.CreateShapeNode(ent.Position, (GetEntityShape(ent.PictureElementName) ?? GetEntityShape("RoundRect")).Template);

                // A picture is shown only when a file name is set and the file exists; the text
                // then moves to the top so it does not sit over the image, otherwise it is
                // centred.
                if (ent.PictureFileName != "" && File.Exists(ent.PictureFileName))
                {
                    node.Image = Image.FromFile(ent.PictureFileName);
                    node.TextFormat.LineAlignment = StringAlignment.Near;
                }
                else
                    node.TextFormat.LineAlignment = StringAlignment.Center;

                // The node text is the entity name and is the key for GetNode, selection restore
                // and the target-model lookups in the selection handler.
                node.Text = ent.Name;
                node.Font = ent.TextFont;
                node.Brush = new MindFusion.Drawing.SolidBrush(ent.FillColor);
            }

            foreach (Relation rel in _TargetModel.Relations)
            {
                // Ends are looked up among the nodes just created, whose text was set to each
                // entity's name.
                DiagramLink link = Diagram.Factory.CreateDiagramLink(GetNode(rel.SourceEntity.Name), GetNode(rel.TargetEntity.Name));
                link.Text = rel.Name;
                link.Font = rel.TextFont;
                // Relation types other than the three listed keep the link's default head.
                if (_TargetModel.MetaModel == null)
                {
                    switch (rel.Type)
                    {
                        case RelationType.Aggregation:
                            link.HeadShape = GetRelationShape("Rhombus").Head;
                            break;
                        case RelationType.Association:
                            link.HeadShape = GetRelationShape("Arrow").Head;
                            break;
                        case RelationType.Inheritance:
                            link.HeadShape = GetRelationShape("Triangle").Head;
                            break;
                    }
                }
                else
                    link.HeadShape = GetRelationShape(rel.PicterElementName).Head;
            }
        }

        /// <summary>
        /// Fills the first combo from the right-side lists (non-empty only when editing) and
        /// rebuilds the rows from _Mappings in the same "E.owner.attribute" or "R.owner.attribute"
        /// text that btnCreate_Click parses back. An entity owner takes precedence; the relation
        /// branch is used when the entity slot is null.
        /// </summary>
        private void frmCreateRuleMM_Load(object sender, EventArgs e)
        {
            tbName.Text = _Name;

            #region Code from Version 0.1

            
            cbLeftAttribute.Items.Clear();
            foreach (Entity ent in _RightsideEntities)
                foreach (Attribute att in ent.Attributes)
                    cbLeftAttribute.Items.Add("E."+ent.Name+"."+att.Name);
            foreach (Relation rel in _RightsideRelations)
                foreach (Attribute att in rel.Attributes)
                    cbLeftAttribute.Items.Add("R." + rel.Name + "." + att.Name);

            lvMappings.Items.Clear();
            foreach (Mapping map in _Mappings)
            { 
                ListViewItem item;
                if (map.LeftsideEntity != null)
                    item = lvMappings.Items.Add("E." + map.LeftsideEntity.Name + "." + map.LeftsideAttribute.Name);
                else
                    item = lvMappings.Items.Add("R." + map.LeftsideRelation.Name + "." + map.LeftsideAttribute.Name);

                if (map.RightsideEntity != null)
                    item.SubItems.Add("E." + map.RightsideEntity.Name + "." + map.RightsideAttribute.Name);
                else
                    item.SubItems.Add("R." + map.RightsideRelation.Name + "." + map.RightsideAttribute.Name);
            }

            #endregion
            tbName.Focus();
        }

        /// <summary>
        /// Case-insensitive, space-trimmed search of the shape catalogue; returns the first match
        /// or null, which the metamodel branch of InitDrawComponents replaces with the RoundRect
        /// entry.
        /// </summary>
        private DrawNode GetEntityShape(string pShapeName)
        {
            foreach (DrawNode shape in _EntityPicterElements)
                if (shape.Name.ToUpper().Trim() == pShapeName.ToUpper().Trim())
                    return shape;
            return null;
        }

        private DrawConnector GetRelationShape(string pShapeName)
        {
            foreach (DrawConnector connector in _RelationPicterElements)
                if (connector.Name.ToUpper().Trim() == pShapeName.ToUpper().Trim())
                    return connector;
            return null;
        }

        /// <summary>
        /// Every node is treated as a ShapeNode, which holds because InitDrawComponents creates
        /// only shape nodes.
        /// </summary>
        private DiagramNode GetNode(string NodeName)
        {
            foreach (DiagramNode node in Diagram.Nodes)
                if ((node as ShapeNode).Text.ToUpper().Trim() == NodeName.ToUpper().Trim())
                    return node;
            return null;
        }

        private DiagramLink GetRelation(string LinkName)
        {
            foreach (DiagramLink link in Diagram.Links)
                if (link.Text.ToUpper().Trim() == LinkName.ToUpper().Trim())
                    return link;
            return null;
        }


        #endregion

        #region Actions from Version 0.1

        private void tsbZoomIn_Click(object sender, EventArgs e)
        {
            DiagramView.ZoomIn();
        }

        private void tsbZoomOut_Click(object sender, EventArgs e)
        {
            DiagramView.ZoomOut();
        }

        private void tsbNoZoom_Click(object sender, EventArgs e)
        {
            // A factor of 100 is the unscaled view.
            DiagramView.ZoomFactor = 100;
        }

        private void tsbShowGrid_Click(object sender, EventArgs e)
        {
            Diagram.ShowGrid = !Diagram.ShowGrid;
        }

        /// <summary>
        /// Checks run in order: a non-blank name, no other rule with that name in the source model,
        /// and at least one selected node or link. Only when all pass are the mappings rebuilt and
        /// the form closed with OK.
        /// </summary>
        private void btnCreate_Click(object sender, EventArgs e)
        {
            Entity le = null;
            Relation lr = null;
            Attribute la = null;

            Entity re = null;
            Relation rr = null;
            Attribute ra = null;

            // GetRuleMM matches ignoring case, but the comparison with _Name is exact: editing
            // "R1" and typing "r1" finds "R1", whose name equals _Name, so it passes; for a new
            // rule _Name is empty, so any match is an error.
            if (tbName.Text.Trim() == "")
                MessageBox.Show("Не введено имя правила. Введите имя", "Ошибка при создании/изменении правила", MessageBoxButtons.OK, MessageBoxIcon.Error);
            else
                if (GetRuleMM(tbName.Text.Trim()) != null && GetRuleMM(tbName.Text.Trim()).Name != _Name)//проверка на тот случай если изменяю п/правило и назв. то же если не тоже ошибка
                    MessageBox.Show("Правило с таким именем уже существует. Введите другое имя правила", "Ошибка при создании/изменении правила", MessageBoxButtons.OK, MessageBoxIcon.Error);
                else
                {
                    if (Diagram.Selection.Nodes.Count == 0 && Diagram.Selection.Links.Count == 0)
                        MessageBox.Show("Не выбран ни один объект целевой метамодели. Выберите необходимый объект!", "Ошибка при создании/изменении правила", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    else
                    {
                        // Mappings are rebuilt from scratch from the list rows, so rows removed
                        // with Delete or Modify drop out of the result.
                        _Mappings.Clear();
                        foreach (ListViewItem item in lvMappings.Items)
                        {
                            // Owner slots are reset for each row because Mapping receives both the
                            // entity and relation slots and only one of each pair is set; la and
                            // ra need no reset since every branch assigns them.
                            le = null;
                            lr = null;
                            re = null;
                            rr = null;
                            // Each cell is split on dots and read as kind, owner name and
                            // attribute name at positions 0, 1 and 2; anything but "E" in position
                            // 0 is treated as a relation. The first column is looked up in the
                            // target model, the second in the source model.
                            string[] subItemL = item.SubItems[0].Text.Trim().Split('.');
                            string[] subItemR = item.SubItems[1].Text.Trim().Split('.');
                            if (subItemL[0] == "E")
                            {
                                le = _TargetModel.GetEntity(subItemL[1]);
                                la = le.GetAttribute(subItemL[2]);
                            }
                            else
                            {
                                lr = _TargetModel.GetRelation(subItemL[1]);
                                la = lr.GetAttribute(subItemL[2]);
                            }
                            if (subItemR[0] == "E")
                            {
                                re = _SourceModel.GetEntity(subItemR[1]);
                                ra = re.GetAttribute(subItemR[2]);
                            }
                            else
                            {
                                rr = _SourceModel.GetRelation(subItemR[1]);
                                ra = rr.GetAttribute(subItemR[2]);
                            }
                            _Mappings.Add(new Mapping(le, lr, la, re, rr, ra));
                        }

                        // When a rule with this name already exists in the source model's RulesMM,
                        // its own right-side lists are replaced in place from the current diagram
                        // selection; otherwise the result is available only through this form's
                        // properties.
                        if (GetRuleMM(tbName.Text.Trim()) != null)
                        {
                            GetRuleMM(tbName.Text.Trim()).RightsideEntities.Clear();
                            GetRuleMM(tbName.Text.Trim()).RightsideRelations.Clear();
                            foreach (DiagramNode node in Diagram.Selection.Nodes)
                                GetRuleMM(tbName.Text.Trim()).RightsideEntities.Add(_TargetModel.GetEntity((node as ShapeNode).Text.Trim()));

                            foreach (DiagramLink link in Diagram.Selection.Links)
                                GetRuleMM(tbName.Text.Trim()).RightsideRelations.Add(_TargetModel.GetRelation(link.Text.Trim()));
                        }

                        // RuleName then returns the trimmed name entered, which may differ from
                        // the one passed in when editing.
                        _Name = tbName.Text.Trim();
                        DialogResult = DialogResult.OK;
                        Close();
                    }
                }
            
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }

        /// <summary>
        /// Adds a row from the two combos' current text. Resetting SelectedIndex to -1 afterwards
        /// does not refill cbRightAttribute, because its handler returns on -1.
        /// </summary>
        private void btnAdd_Click(object sender, EventArgs e)
        {
            if (cbLeftAttribute.Text.Trim() != "" && cbRightAttribute.Text.Trim() != "")
            {
                ListViewItem item = lvMappings.Items.Add(cbLeftAttribute.Text.Trim());
                item.SubItems.Add(cbRightAttribute.Text.Trim());

                cbLeftAttribute.SelectedIndex = -1;
                cbRightAttribute.SelectedIndex = -1;
            }
            else
                MessageBox.Show("Введены не все значения", "Ошибка при задании соответствия", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        private void btnDelete_Click(object sender, EventArgs e)
        {
            // MultiSelect is off in the designer, so at most one row is selected and index 0 is
            // that row.
            if (lvMappings.SelectedItems.Count != 0)
                lvMappings.Items.Remove(lvMappings.SelectedItems[0]);
            else
                MessageBox.Show("Выберите соответствие для удаления", "Ошибка при удалении соответствия", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        /// <summary>
        /// Moves the selected row back into the combos and removes it, so it returns only when Add
        /// is pressed again. Left is set before right: a matching left item changes the selection,
        /// the handler refills cbRightAttribute, and its text is then set against the new items.
        /// </summary>
        private void btnEdit_Click(object sender, EventArgs e)
        {
            if (lvMappings.SelectedItems.Count != 0)
            {
                cbLeftAttribute.Text = lvMappings.SelectedItems[0].SubItems[0].Text;
                cbRightAttribute.Text = lvMappings.SelectedItems[0].SubItems[1].Text;
                lvMappings.Items.Remove(lvMappings.SelectedItems[0]);
            }
            else
                MessageBox.Show("Выберите соответствие для изменения", "Ошибка при изменении соответствия", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        /// <summary>
        /// Limits the value combo to source-side attributes whose Type equals the chosen target
        /// attribute's Type; entity attributes are listed before relation attributes, each as kind,
        /// owner and attribute name joined by dots.
        /// </summary>
        private void cbLeftAttribute_SelectedIndexChanged(object sender, EventArgs e)
        {
            // -1 occurs when btnAdd_Click resets the combo; returning keeps the previous value
            // list.
            if (cbLeftAttribute.SelectedIndex == -1)
                return;
            cbRightAttribute.Items.Clear();

            string[] parts = cbLeftAttribute.Text.Trim().Split('.');
            Attribute leftAttribute = null;
            if (parts[0] == "E")
                leftAttribute = _TargetModel.GetEntity(parts[1]).GetAttribute(parts[2]);
            else
                leftAttribute = _TargetModel.GetRelation(parts[1]).GetAttribute(parts[2]);

            foreach (Entity ent in _LeftsideEntities)
                foreach (Attribute att in ent.Attributes)
                    if (leftAttribute.Type == att.Type)
                        cbRightAttribute.Items.Add("E." + ent.Name + "." + att.Name);
            foreach (Relation rel in _LeftsideRelations)
                foreach (Attribute att in rel.Attributes)
                    if (leftAttribute.Type == att.Type)
                        cbRightAttribute.Items.Add("R." + rel.Name + "." + att.Name);
        }

        #endregion

        #region Methods from Version 0.1

        /// <summary>
        /// Holds the trimmed name once Create succeeds.
        /// </summary>
        public string RuleName
        {
            get { return _Name; }
            set { _Name = value; }
        }

        /// <summary>
        /// The same list instance that btnCreate_Click clears and refills.
        /// </summary>
        public List<Mapping> Mappings
        {
            get { return _Mappings; }
        }

        public List<Entity> RightsideEntities
        {
            get { return _RightsideEntities; }
        }

        public List<Relation> RightsideRelations
        {
            get { return _RightsideRelations; }
        }

        #endregion

        /// <summary>
        /// Searches the source model's RulesMM ignoring case and surrounding spaces; returns the
        /// first match or null.
        /// </summary>
        private RuleMM GetRuleMM(string pName)
        {
            foreach (RuleMM rule in _SourceModel.RulesMM)
                if (rule.Name.Trim().ToUpper() == pName.Trim().ToUpper())
                    return rule;
            return null;
        }

        /// <summary>
        /// Rebuilds the right-side lists and the attribute combo from the whole current selection
        /// each time, so their order follows the selection's order; entities and relations are
        /// found in the target model by the trimmed node or link text.
        /// </summary>
        private void Diagram_SelectionChanged(object sender, EventArgs e)
        {
            // Selecting nodes from the editing constructor would otherwise rebuild the right-side
            // lists and combo while the preloaded lists are still being marked, so this handler
            // only acts when _RestoringSelection is false.
            if (!_RestoringSelection)
            {
                _RightsideEntities.Clear();
                _RightsideRelations.Clear();
                foreach (DiagramNode node in Diagram.Selection.Nodes)
                    _RightsideEntities.Add(_TargetModel.GetEntity((node as ShapeNode).Text.Trim()));

                foreach (DiagramLink link in Diagram.Selection.Links)
                    _RightsideRelations.Add(_TargetModel.GetRelation(link.Text.Trim()));


                // The value combo is not cleared here, so it keeps the items from the last chosen
                // attribute until another one is picked.
                cbLeftAttribute.Items.Clear();
                foreach (Entity ent in _RightsideEntities)
                    foreach (Attribute att in ent.Attributes)
                        cbLeftAttribute.Items.Add("E." + ent.Name + "." + att.Name);
                foreach (Relation rel in _RightsideRelations)
                    foreach (Attribute att in rel.Attributes)
                        cbLeftAttribute.Items.Add("R." + rel.Name + "." + att.Name);
            }
        }
    }
}
