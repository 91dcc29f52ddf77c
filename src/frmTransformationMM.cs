/*
 * Shows a source model as an editable diagram and manages the model-to-model transformation rules
 * whose left side is picked from that diagram. The constructor builds the controls, fills two
 * static catalogs of named node shapes and arrowheads, and then draws every entity as a shape node
 * and every relation as a link. Nodes are created first because links find their end nodes by
 * matching node text against entity names. The same name matching, ignoring case and outer spaces,
 * later ties list items to rules, selected diagram items to model objects, and rule sides back to
 * diagram items. Each rule action goes through a frmCreateRuleMM dialog and then sets
 * _SourceModel.Modified.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using MindFusion.Diagramming;
using MindFusion.Diagramming.Layout;
using MindFusion.Diagramming.WinForms;
using System.IO;

namespace MetaLanguage
{
    /// <summary>
    /// Form for the source model's rules; it holds references to both models but draws only the
    /// source model, and the target model is only passed on to the rule dialog and to new RuleMM
    /// objects.
    /// </summary>
    public class frmTransformationMM : System.Windows.Forms.Form
    {
        /// <summary>
        /// Construction order matters: controls first, then shape catalogs, then nodes, then links,
        /// then the rule list. Each later step reads what an earlier step built.
        /// </summary>
        public frmTransformationMM(Model pSourceModel, Model pTargerModel)
        {
            // Creates Diagram, DiagramView and lvRules; every later step in the constructor writes
            // to these objects, so this call must stay first.
            InitializeComponent();
            // Fills the static catalogs that GetEntityShape and GetRelationShape search; calling
            // either before this would iterate a null list.
            InitDrawComponents();
            // Both models are kept for the form's lifetime and shared by every rule handler below.
            _SourceModel = pSourceModel;
            _TargetModel = pTargerModel;

            // Reused on each pass of the entity loop; only the node created last stays in it, and
            // later code finds nodes again through GetNode rather than through this variable.
            ShapeNode vCurrentNode;
            DiagramLink vDiagramLink;
            
            // One shape node is created per entity, at the entity's stored Position, so the
            // diagram layout mirrors the saved model.
            foreach (Entity vEntity in _SourceModel.Entities)
            {
                // When the model has a metamodel, each entity uses the shape named by its
                // PictureElementName. Without one, or when that name is blank or unknown, the
                // entity is drawn as RoundRect.
                if (_SourceModel.MetaModel != null) 
                    vCurrentNode = Diagram.Factory.CreateShapeNode(vEntity.Position, (GetEntityShape(vEntity.PictureElementName) ?? GetEntityShape("RoundRect")).Template);
                else
                    vCurrentNode = Diagram.Factory.CreateShapeNode(vEntity.Position, GetEntityShape("RoundRect").Template);

                // The empty-string test runs before File.Exists, so an entity with no picture
                // never reaches the file system; a null name passes the first test but File.Exists
                // returns false for null, so it also takes the else branch.
                if (vEntity.PictureFileName != "" && File.Exists(vEntity.PictureFileName))
                {
                    // The picture is read into memory, so the file is not kept locked.
                    vCurrentNode.Image = Image.FromStream(new MemoryStream(File.ReadAllBytes(vEntity.PictureFileName)));
                    // With a picture, the caption is pushed to the top edge of the node; without
                    // one it is centred vertically, as set in the else branch.
                    vCurrentNode.TextFormat.LineAlignment = StringAlignment.Near;
                }
                else
                {
                    vCurrentNode.TextFormat.LineAlignment = StringAlignment.Center;
                }
                // The node text is the entity name, and it is the only link back to the entity:
                // GetNode, cmCreateRule_Click and lvRules_MouseClick all find entities and nodes
                // by this text. Two entities whose names differ only in case or outer spaces
                // cannot be told apart, and the first node wins.
                vCurrentNode.Text = vEntity.Name;
                // Font and fill colour are copied from the entity, so the diagram shows the
                // styling stored in the model.
                vCurrentNode.Font = vEntity.TextFont;
                vCurrentNode.Brush = new MindFusion.Drawing.SolidBrush(vEntity.FillColor); 
            }

            // Runs only after every entity has a node, because each link looks up both end nodes
            // by entity name in Diagram.Nodes.
            foreach (Relation vRelation in _SourceModel.Relations)
            {
                // Both ends are found by name with GetNode, which compares case-insensitively
                // after trimming; for example, a relation whose SourceEntity is named " Order "
                // attaches to the node with text "ORDER".
                vDiagramLink = Diagram.Factory.CreateDiagramLink(GetNode(vRelation.SourceEntity.Name), GetNode(vRelation.TargetEntity.Name));
                // The link text is the relation name; GetRelation and cmCreateRule_Click find
                // links and relations by this text, in the same way that nodes are found by entity
                // name.
                vDiagramLink.Text = vRelation.Name;
                vDiagramLink.Font = vRelation.TextFont;

                // Without a metamodel, the head shape comes from the relation type; with one, it
                // comes from the relation's own element name, looked up in the arrowhead catalog.
                if (_SourceModel.MetaModel == null)
                    switch (vRelation.Type)
                    {
                        // Aggregation gets a rhombus, Association an arrow and Inheritance a
                        // triangle; any other RelationType value matches no case and keeps the
                        // link's default head. These three names must stay in the catalog built by
                        // InitDrawComponents.
                        case RelationType.Aggregation:
                            vDiagramLink.HeadShape = GetRelationShape("Rhombus").Head; break;
                        case RelationType.Association:
                            vDiagramLink.HeadShape = GetRelationShape("Arrow").Head; break;
                        case RelationType.Inheritance:
                            vDiagramLink.HeadShape = GetRelationShape("Triangle").Head; break;
                    }
                else 
                    vDiagramLink.HeadShape = GetRelationShape(vRelation.PicterElementName).Head;                    
            }
            
            // The list is rebuilt from the model in RulesMM order. Each item's text is exactly the
            // rule name, which GetRuleMM and cmDeleteRule_Click later use as the key for the rule.
            lvRules.Items.Clear();
            foreach (RuleMM vRule in _SourceModel.RulesMM)
            {
                lvRules.Items.Add(vRule.Name);
            }
        }

        /// <summary>
        /// Standard dispose pattern: managed components are released only when called with
        /// disposing true, and the base form cleans up in both cases.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // components holds the two context menus, which are created with this.components as
            // their container; it stays null if InitializeComponent never ran, hence the null
            // test.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        /// <summary>
        /// Метод вызывается конструктором класса для
        /// инициализации интерфейса пользователя
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmTransformationMM));
            this.Diagram = new MindFusion.Diagramming.Diagram();
            this.splitContainer2 = new System.Windows.Forms.SplitContainer();
            this.DiagramView = new MindFusion.Diagramming.WinForms.DiagramView();
            this.ContextMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.cmCreateRule = new System.Windows.Forms.ToolStripMenuItem();
            this.tsMainMenu = new System.Windows.Forms.ToolStrip();
            this.tsbZoomIn = new System.Windows.Forms.ToolStripButton();
            this.tsbZoomOut = new System.Windows.Forms.ToolStripButton();
            this.tsbNoZoom = new System.Windows.Forms.ToolStripButton();
            this.tsbShowGrid = new System.Windows.Forms.ToolStripButton();
            this.tsbCreateRule = new System.Windows.Forms.ToolStripButton();
            this.lvRules = new System.Windows.Forms.ListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.cmRules = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.cmAddRule = new System.Windows.Forms.ToolStripMenuItem();
            this.cmEditRule = new System.Windows.Forms.ToolStripMenuItem();
            this.cmDeleteRule = new System.Windows.Forms.ToolStripMenuItem();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer2)).BeginInit();
            this.splitContainer2.Panel1.SuspendLayout();
            this.splitContainer2.Panel2.SuspendLayout();
            this.splitContainer2.SuspendLayout();
            this.ContextMenu.SuspendLayout();
            this.tsMainMenu.SuspendLayout();
            this.cmRules.SuspendLayout();
            this.SuspendLayout();
            // 
            // Diagram
            // 
            this.Diagram.AllowSplitLinks = true;
            this.Diagram.BackBrush = new MindFusion.Drawing.SolidBrush("#FFFFFFFF");
            this.Diagram.GridSizeX = 3F;
            this.Diagram.GridSizeY = 3F;
            this.Diagram.LinkBrush = new MindFusion.Drawing.SolidBrush("#FFFFFFFF");
            this.Diagram.LinkCrossings = MindFusion.Diagramming.LinkCrossings.Arcs;
            this.Diagram.LinkEndsMovable = false;
            this.Diagram.SelectedItemHandlesStyle.DashPen = new MindFusion.Drawing.Pen("0/#FFAAAAAA/1/0/0//0/0/10/");
            this.Diagram.SelectedItemHandlesStyle.HandleBrush = new MindFusion.Drawing.SolidBrush("#FFFFFFFF");
            this.Diagram.ShadowsStyle = MindFusion.Diagramming.ShadowsStyle.None;
            this.Diagram.ShowGrid = true;
            // 
            // splitContainer2
            // 
            this.splitContainer2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer2.Location = new System.Drawing.Point(0, 0);
            this.splitContainer2.Name = "splitContainer2";
            this.splitContainer2.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainer2.Panel1
            // 
            this.splitContainer2.Panel1.Controls.Add(this.DiagramView);
            this.splitContainer2.Panel1.Controls.Add(this.tsMainMenu);
            // 
            // splitContainer2.Panel2
            // 
            this.splitContainer2.Panel2.Controls.Add(this.lvRules);
            this.splitContainer2.Size = new System.Drawing.Size(529, 508);
            this.splitContainer2.SplitterDistance = 348;
            this.splitContainer2.TabIndex = 0;
            // 
            // DiagramView
            // 
            this.DiagramView.AllowDrop = true;
            this.DiagramView.AllowLinkCursor = System.Windows.Forms.Cursors.Cross;
            this.DiagramView.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.DiagramView.Behavior = MindFusion.Diagramming.Behavior.Modify;
            this.DiagramView.ContextMenuStrip = this.ContextMenu;
            this.DiagramView.DelKeyAction = MindFusion.Diagramming.DelKeyAction.None;
            this.DiagramView.Diagram = this.Diagram;
            this.DiagramView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.DiagramView.Location = new System.Drawing.Point(0, 25);
            this.DiagramView.Name = "DiagramView";
            this.DiagramView.Size = new System.Drawing.Size(529, 323);
            this.DiagramView.TabIndex = 1;
            // 
            // ContextMenu
            // 
            this.ContextMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.cmCreateRule});
            this.ContextMenu.Name = "ContextMenu";
            this.ContextMenu.Size = new System.Drawing.Size(132, 26);
            // 
            // cmCreateRule
            // 
            this.cmCreateRule.Image = ((System.Drawing.Image)(resources.GetObject("cmCreateRule.Image")));
            this.cmCreateRule.ImageTransparentColor = System.Drawing.Color.White;
            this.cmCreateRule.Name = "cmCreateRule";
            this.cmCreateRule.Size = new System.Drawing.Size(131, 22);
            this.cmCreateRule.Text = "Create rule";
            this.cmCreateRule.Click += new System.EventHandler(this.cmCreateRule_Click);
            // 
            // tsMainMenu
            // 
            this.tsMainMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsbZoomIn,
            this.tsbZoomOut,
            this.tsbNoZoom,
            this.tsbShowGrid,
            this.tsbCreateRule});
            this.tsMainMenu.Location = new System.Drawing.Point(0, 0);
            this.tsMainMenu.Name = "tsMainMenu";
            this.tsMainMenu.Size = new System.Drawing.Size(529, 25);
            this.tsMainMenu.TabIndex = 2;
            this.tsMainMenu.Text = "toolStrip1";
            // 
            // tsbZoomIn
            // 
            this.tsbZoomIn.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbZoomIn.Image = ((System.Drawing.Image)(resources.GetObject("tsbZoomIn.Image")));
            this.tsbZoomIn.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbZoomIn.Name = "tsbZoomIn";
            this.tsbZoomIn.Size = new System.Drawing.Size(23, 22);
            this.tsbZoomIn.Text = "Увеличить";
            this.tsbZoomIn.Click += new System.EventHandler(this.tsbZoomIn_Click);
            // 
            // tsbZoomOut
            // 
            this.tsbZoomOut.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbZoomOut.Image = ((System.Drawing.Image)(resources.GetObject("tsbZoomOut.Image")));
            this.tsbZoomOut.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbZoomOut.Name = "tsbZoomOut";
            this.tsbZoomOut.Size = new System.Drawing.Size(23, 22);
            this.tsbZoomOut.Text = "Уменьшить";
            this.tsbZoomOut.Click += new System.EventHandler(this.tsbZoomOut_Click);
            // 
            // tsbNoZoom
            // 
            this.tsbNoZoom.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbNoZoom.Image = ((System.Drawing.Image)(resources.GetObject("tsbNoZoom.Image")));
            this.tsbNoZoom.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbNoZoom.Name = "tsbNoZoom";
            this.tsbNoZoom.Size = new System.Drawing.Size(23, 22);
            this.tsbNoZoom.Text = "Нормальный масштаб";
            this.tsbNoZoom.Click += new System.EventHandler(this.tsbNoZoom_Click);
            // 
            // tsbShowGrid
            // 
            this.tsbShowGrid.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbShowGrid.Image = ((System.Drawing.Image)(resources.GetObject("tsbShowGrid.Image")));
            this.tsbShowGrid.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbShowGrid.Name = "tsbShowGrid";
            this.tsbShowGrid.Size = new System.Drawing.Size(23, 22);
            this.tsbShowGrid.Text = "Показать сетку";
            this.tsbShowGrid.Click += new System.EventHandler(this.tsbShowGrid_Click);
            // 
            // tsbCreateRule
            // 
            this.tsbCreateRule.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbCreateRule.Image = ((System.Drawing.Image)(resources.GetObject("tsbCreateRule.Image")));
            this.tsbCreateRule.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbCreateRule.Name = "tsbCreateRule";
            this.tsbCreateRule.Size = new System.Drawing.Size(23, 22);
            this.tsbCreateRule.Text = "Создать правило трансформаци";
            this.tsbCreateRule.Click += new System.EventHandler(this.tsbCreateRule_Click);
            // 
            // lvRules
            // 
            this.lvRules.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1});
            this.lvRules.ContextMenuStrip = this.cmRules;
            this.lvRules.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lvRules.FullRowSelect = true;
            this.lvRules.GridLines = true;
            this.lvRules.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.lvRules.Location = new System.Drawing.Point(0, 0);
            this.lvRules.Name = "lvRules";
            this.lvRules.Size = new System.Drawing.Size(529, 156);
            this.lvRules.TabIndex = 4;
            this.lvRules.UseCompatibleStateImageBehavior = false;
            this.lvRules.View = System.Windows.Forms.View.Details;
            this.lvRules.MouseClick += new System.Windows.Forms.MouseEventHandler(this.lvRules_MouseClick);
            this.lvRules.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.lvRules_MouseDoubleClick);
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "Transformation rules";
            this.columnHeader1.Width = 522;
            // 
            // cmRules
            // 
            this.cmRules.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.cmAddRule,
            this.cmEditRule,
            this.cmDeleteRule});
            this.cmRules.Name = "cmRules";
            this.cmRules.Size = new System.Drawing.Size(179, 70);
            // 
            // cmAddRule
            // 
            this.cmAddRule.Name = "cmAddRule";
            this.cmAddRule.Size = new System.Drawing.Size(178, 22);
            this.cmAddRule.Text = "Create rule";
            this.cmAddRule.Click += new System.EventHandler(this.cmAddRule_Click);
            // 
            // cmEditRule
            // 
            this.cmEditRule.Name = "cmEditRule";
            this.cmEditRule.Size = new System.Drawing.Size(178, 22);
            this.cmEditRule.Text = "Изменить правило";
            this.cmEditRule.Click += new System.EventHandler(this.cmEditRule_Click);
            // 
            // cmDeleteRule
            // 
            this.cmDeleteRule.Name = "cmDeleteRule";
            this.cmDeleteRule.Size = new System.Drawing.Size(178, 22);
            this.cmDeleteRule.Text = "Удалить правило";
            this.cmDeleteRule.Click += new System.EventHandler(this.cmDeleteRule_Click);
            // 
            // frmTransformationMM
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(529, 508);
            this.Controls.Add(this.splitContainer2);
            this.Name = "frmTransformationMM";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "\"Model-Model\" transformation";
            this.splitContainer2.Panel1.ResumeLayout(false);
            this.splitContainer2.Panel1.PerformLayout();
            this.splitContainer2.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer2)).EndInit();
            this.splitContainer2.ResumeLayout(false);
            this.ContextMenu.ResumeLayout(false);
            this.tsMainMenu.ResumeLayout(false);
            this.tsMainMenu.PerformLayout();
            this.cmRules.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        /// <summary>
        /// Container for components that need disposal with the form; InitializeComponent replaces
        /// the null with a new Container before anything is added to it.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        
        /// <summary>
        /// Builds the two name-keyed catalogs: node templates, each pairing a MindFusion shape with
        /// an anchor pattern and a display name, and arrowhead entries, each pairing an ArrowHeads
        /// shape with a display name. Both lists are stored in static fields, so every construction
        /// of this form rebuilds them and replaces the lists that all instances share.
        /// </summary>
        private void InitDrawComponents()
        {
            // Entries are searched in insertion order, and GetEntityShape returns the first whose
            // name matches, so a duplicate name added later would never be found.
            List<DrawNode> nodes = new List<DrawNode>();
            // Every custom anchor point below is marked in this colour.
            Color vColorPoint = Color.Red;

            // Decision uses the library's predefined two-in, two-out anchor pattern instead of a
            // hand-made point list. Its display name "Decision" is what an entity's
            // PictureElementName must contain to get this shape.
            nodes.Add(new DrawNode(AnchorPattern.Decision2In2Out,
                                   MindFusion.Diagramming.Shape.FromId("Decision"),
                                   "Decision",
                                   ""));

            // Anchor point coordinates run from 0 to 100 across the node's width and height, and
            // both flags allow incoming and outgoing links at every point. Delay gets six points:
            // two on the top edge, one at the middle right, one at the bottom centre, and two on
            // the left side.
            nodes.Add(new DrawNode(new AnchorPattern(
                                                     new AnchorPoint[]{ 
                                                                        new AnchorPoint(0f, 0f, true, true, MindFusion.Diagramming.MarkStyle.Star5, vColorPoint),
                                                                        new AnchorPoint(50f, 0f, true, true, MindFusion.Diagramming.MarkStyle.Star5, vColorPoint),
                                                                        new AnchorPoint(100f, 50f, true, true, MindFusion.Diagramming.MarkStyle.Star5, vColorPoint),
                                                                        new AnchorPoint(50f, 100f, true, true, MindFusion.Diagramming.MarkStyle.Star5, vColorPoint),
                                                                        new AnchorPoint(0f, 100f, true, true, MindFusion.Diagramming.MarkStyle.Star5, vColorPoint),
                                                                        new AnchorPoint(0f, 50f, true, true, MindFusion.Diagramming.MarkStyle.Star5, vColorPoint)
                                                                      }),
                                   MindFusion.Diagramming.Shape.FromId("Delay"), "Delay", ""));

            // This entry takes its shape from the Shapes class property instead of Shape.FromId,
            // and its display name "Direct data" differs from the shape's identifier. Entities
            // must use the display name, because GetEntityShape compares only against that.
            nodes.Add(new DrawNode(new AnchorPattern(
                                                     new AnchorPoint[]{ 
                                                                        new AnchorPoint(15f, 0f, true, true, MindFusion.Diagramming.MarkStyle.Star5, vColorPoint),
                                                                        new AnchorPoint(50f, 0f, true, true, MindFusion.Diagramming.MarkStyle.Star5, vColorPoint),
                                                                        new AnchorPoint(85f, 0f, true, true, MindFusion.Diagramming.MarkStyle.Star5, vColorPoint),
                                                                        new AnchorPoint(100f, 50f, true, true, MindFusion.Diagramming.MarkStyle.Star5, vColorPoint),
                                                                        new AnchorPoint(85f, 100f, true, true, MindFusion.Diagramming.MarkStyle.Star5, vColorPoint),
                                                                        new AnchorPoint(50f, 100f, true, true, MindFusion.Diagramming.MarkStyle.Star5, vColorPoint),
                                                                        new AnchorPoint(15f, 100f, true, true, MindFusion.Diagramming.MarkStyle.Star5, vColorPoint),
                                                                        new AnchorPoint(0f, 50f, true, true, MindFusion.Diagramming.MarkStyle.Star5, vColorPoint)
                                                                      }),
                                   MindFusion.Diagramming.Shapes.DirectAccessStorage, "Direct data", ""));

            // DiskStorage has eight points: top and bottom centres plus three on each side at 20,
            // 50 and 80 percent of the height.
            nodes.Add(new DrawNode(new AnchorPattern(
                                                     new AnchorPoint[]{ 
                                                                        new AnchorPoint(50f, 0f, true, true, MindFusion.Diagramming.MarkStyle.Star5, vColorPoint),
                                                                        new AnchorPoint(100f, 20f, true, true, MindFusion.Diagramming.MarkStyle.Star5, vColorPoint),
                                                                        new AnchorPoint(100f, 50f, true, true, MindFusion.Diagramming.MarkStyle.Star5, vColorPoint),
                                                                        new AnchorPoint(100f, 80f, true, true, MindFusion.Diagramming.MarkStyle.Star5, vColorPoint),
                                                                        new AnchorPoint(50f, 100f, true, true, MindFusion.Diagramming.MarkStyle.Star5, vColorPoint),
                                                                        new AnchorPoint(0f, 80f, true, true, MindFusion.Diagramming.MarkStyle.Star5, vColorPoint),
                                                                        new AnchorPoint(0f, 50f, true, true, MindFusion.Diagramming.MarkStyle.Star5, vColorPoint),
                                                                        new AnchorPoint(0f, 20f, true, true, MindFusion.Diagramming.MarkStyle.Star5, vColorPoint)
                                                                      }),
                                   MindFusion.Diagramming.Shape.FromId("DiskStorage"), "DiskStorage", ""));

            // Display's side points sit at 40 and 85 percent of the width on the top and bottom
            // edges, with one point at the middle of each side.
            nodes.Add(new DrawNode(new AnchorPattern(
                                                     new AnchorPoint[]{ 
                                                                        new AnchorPoint(40f, 0f, true, true, MindFusion.Diagramming.MarkStyle.Star5, vColorPoint),
                                                                        new AnchorPoint(85f, 0f, true, true, MindFusion.Diagramming.MarkStyle.Star5, vColorPoint),
                                                                        new AnchorPoint(100f, 50f, true, true, MindFusion.Diagramming.MarkStyle.Star5, vColorPoint),
                                                                        new AnchorPoint(85f, 100f, true, true, MindFusion.Diagramming.MarkStyle.Star5, vColorPoint),
                                                                        new AnchorPoint(40f, 100f, true, true, MindFusion.Diagramming.MarkStyle.Star5, vColorPoint),
                                                                        new AnchorPoint(0f, 50f, true, true, MindFusion.Diagramming.MarkStyle.Star5, vColorPoint)
                                                                      }),
                                   MindFusion.Diagramming.Shape.FromId("Display"), "Display", ""));

            // Divided event has one point at the middle of each edge.
            nodes.Add(new DrawNode(new AnchorPattern(
                                                     new AnchorPoint[]{ 
                                                                        new AnchorPoint(50f, 0f, true, true, MindFusion.Diagramming.MarkStyle.Star5, vColorPoint),
                                                                        new AnchorPoint(100f, 50f, true, true, MindFusion.Diagramming.MarkStyle.Star5, vColorPoint),
                                                                        new AnchorPoint(50f, 100f, true, true, MindFusion.Diagramming.MarkStyle.Star5, vColorPoint),
                                                                        new AnchorPoint(0f, 50f, true, true, MindFusion.Diagramming.MarkStyle.Star5, vColorPoint)
                                                                      }),
                                   MindFusion.Diagramming.Shape.FromId("DividedEvent"), "Divided event", ""));

            // Divided process has eight points: the four corners and the four edge midpoints.
            nodes.Add(new DrawNode(new AnchorPattern(
                                                     new AnchorPoint[]{ 
                                                                        new AnchorPoint(0f, 0f, true, true, MindFusion.Diagramming.MarkStyle.Star5, vColorPoint),
                                                                        new AnchorPoint(50f, 0f, true, true, MindFusion.Diagramming.MarkStyle.Star5, vColorPoint),
                                                                        new AnchorPoint(100f, 0f, true, true, MindFusion.Diagramming.MarkStyle.Star5, vColorPoint),
                                                                        new AnchorPoint(100f, 50f, true, true, MindFusion.Diagramming.MarkStyle.Star5, vColorPoint),
                                                                        new AnchorPoint(100f, 100f, true, true, MindFusion.Diagramming.MarkStyle.Star5, vColorPoint),
                                                                        new AnchorPoint(50f, 100f, true, true, MindFusion.Diagramming.MarkStyle.Star5, vColorPoint),
                                                                        new AnchorPoint(0f, 100f, true, true, MindFusion.Diagramming.MarkStyle.Star5, vColorPoint),
                                                                        new AnchorPoint(0f, 50f, true, true, MindFusion.Diagramming.MarkStyle.Star5, vColorPoint)
                                                                      }),
                                   MindFusion.Diagramming.Shape.FromId("DividedProcess"), "Divided process", ""));

            // Document's lower points sit at 90 percent of the height instead of 100.
            nodes.Add(new DrawNode(new AnchorPattern(
                                                     new AnchorPoint[]{ 
                                                                        new AnchorPoint(0f, 0f, true, true, MindFusion.Diagramming.MarkStyle.Star5, vColorPoint),
                                                                        new AnchorPoint(50f, 0f, true, true, MindFusion.Diagramming.MarkStyle.Star5, vColorPoint),
                                                                        new AnchorPoint(100f, 0f, true, true, MindFusion.Diagramming.MarkStyle.Star5, vColorPoint),
                                                                        new AnchorPoint(100f, 50f, true, true, MindFusion.Diagramming.MarkStyle.Star5, vColorPoint),
                                                                        new AnchorPoint(100f, 90f, true, true, MindFusion.Diagramming.MarkStyle.Star5, vColorPoint),
                                                                        new AnchorPoint(50f, 90f, true, true, MindFusion.Diagramming.MarkStyle.Star5, vColorPoint),
                                                                        new AnchorPoint(0f, 90f, true, true, MindFusion.Diagramming.MarkStyle.Star5, vColorPoint),
                                                                        new AnchorPoint(0f, 50f, true, true, MindFusion.Diagramming.MarkStyle.Star5, vColorPoint)
                                                                      }),
                                   MindFusion.Diagramming.Shape.FromId("Document"), "Document", ""));

            // Internal storage uses the same eight-point corner-and-midpoint layout as Divided
            // process.
            nodes.Add(new DrawNode(new AnchorPattern(
                                                     new AnchorPoint[]{ 
                                                                        new AnchorPoint(0f, 0f, true, true, MindFusion.Diagramming.MarkStyle.Star5, vColorPoint),
                                                                        new AnchorPoint(50f, 0f, true, true, MindFusion.Diagramming.MarkStyle.Star5, vColorPoint),
                                                                        new AnchorPoint(100f, 0f, true, true, MindFusion.Diagramming.MarkStyle.Star5, vColorPoint),
                                                                        new AnchorPoint(100f, 50f, true, true, MindFusion.Diagramming.MarkStyle.Star5, vColorPoint),
                                                                        new AnchorPoint(100f, 100f, true, true, MindFusion.Diagramming.MarkStyle.Star5, vColorPoint),
                                                                        new AnchorPoint(50f, 100f, true, true, MindFusion.Diagramming.MarkStyle.Star5, vColorPoint),
                                                                        new AnchorPoint(0f, 100f, true, true, MindFusion.Diagramming.MarkStyle.Star5, vColorPoint),
                                                                        new AnchorPoint(0f, 50f, true, true, MindFusion.Diagramming.MarkStyle.Star5, vColorPoint)
                                                                      }),
                                   MindFusion.Diagramming.Shape.FromId("InternalStorage"), "Internal storage", ""));

            // Registered under the display name "Loop limit" although the shape identifier is
            // BeginLoop; the extra points at 25 percent follow the cut top corners.
            nodes.Add(new DrawNode(new AnchorPattern(
                                                     new AnchorPoint[]{ 
                                                                        new AnchorPoint(25f, 0f, true, true, MindFusion.Diagramming.MarkStyle.Star5, vColorPoint),
                                                                        new AnchorPoint(50f, 0f, true, true, MindFusion.Diagramming.MarkStyle.Star5, vColorPoint),
                                                                        new AnchorPoint(75f, 0f, true, true, MindFusion.Diagramming.MarkStyle.Star5, vColorPoint),
                                                                        new AnchorPoint(100f, 25f, true, true, MindFusion.Diagramming.MarkStyle.Star5, vColorPoint),
                                                                        new AnchorPoint(100f, 50f, true, true, MindFusion.Diagramming.MarkStyle.Star5, vColorPoint),
                                                                        new AnchorPoint(100f, 100f, true, true, MindFusion.Diagramming.MarkStyle.Star5, vColorPoint),
                                                                        new AnchorPoint(50f, 100f, true, true, MindFusion.Diagramming.MarkStyle.Star5, vColorPoint),
                                                                        new AnchorPoint(0f, 100f, true, true, MindFusion.Diagramming.MarkStyle.Star5, vColorPoint),
                                                                        new AnchorPoint(0f, 50f, true, true, MindFusion.Diagramming.MarkStyle.Star5, vColorPoint),
                                                                        new AnchorPoint(0f, 25f, true, true, MindFusion.Diagramming.MarkStyle.Star5, vColorPoint)
                                                                      }),
                                   MindFusion.Diagramming.Shape.FromId("BeginLoop"), "Loop limit", ""));

            // Registered as "Manual input" for the Input shape; its top-left point sits at 20
            // percent of the height.
            nodes.Add(new DrawNode(new AnchorPattern(
                                                     new AnchorPoint[]{ 
                                                                        new AnchorPoint(50f, 20f, true, true, MindFusion.Diagramming.MarkStyle.Star5, vColorPoint),
                                                                        new AnchorPoint(100f, 0f, true, true, MindFusion.Diagramming.MarkStyle.Star5, vColorPoint),
                                                                        new AnchorPoint(100f, 50f, true, true, MindFusion.Diagramming.MarkStyle.Star5, vColorPoint),
                                                                        new AnchorPoint(100f, 100f, true, true, MindFusion.Diagramming.MarkStyle.Star5, vColorPoint),
                                                                        new AnchorPoint(50f, 100f, true, true, MindFusion.Diagramming.MarkStyle.Star5, vColorPoint),
                                                                        new AnchorPoint(0f, 100f, true, true, MindFusion.Diagramming.MarkStyle.Star5, vColorPoint),
                                                                        new AnchorPoint(0f, 50f, true, true, MindFusion.Diagramming.MarkStyle.Star5, vColorPoint),
                                                                        new AnchorPoint(0f, 40f, true, true, MindFusion.Diagramming.MarkStyle.Star5, vColorPoint)
                                                                      }),
                                   MindFusion.Diagramming.Shape.FromId("Input"), "Manual input", ""));

            // Manual operation has three points on the full-width top edge and three on the
            // narrower bottom edge, between 20 and 80 percent.
            nodes.Add(new DrawNode(new AnchorPattern(
                                                     new AnchorPoint[]{ 
                                                                        new AnchorPoint(0f, 0f, true, true, MindFusion.Diagramming.MarkStyle.Star5, vColorPoint),
                                                                        new AnchorPoint(50f, 0f, true, true, MindFusion.Diagramming.MarkStyle.Star5, vColorPoint),
                                                                        new AnchorPoint(100f, 0f, true, true, MindFusion.Diagramming.MarkStyle.Star5, vColorPoint),
                                                                        new AnchorPoint(80f, 100f, true, true, MindFusion.Diagramming.MarkStyle.Star5, vColorPoint),
                                                                        new AnchorPoint(50f, 100f, true, true, MindFusion.Diagramming.MarkStyle.Star5, vColorPoint),
                                                                        new AnchorPoint(20f, 100f, true, true, MindFusion.Diagramming.MarkStyle.Star5, vColorPoint)
                                                                      }),
                                   MindFusion.Diagramming.Shape.FromId("ManualOperation"), "Manual operation", ""));

            // Message from User has a point at 80 percent of the width on the right side instead
            // of at the edge.
            nodes.Add(new DrawNode(new AnchorPattern(
                                                     new AnchorPoint[]{ 
                                                                        new AnchorPoint(0f, 0f, true, true, MindFusion.Diagramming.MarkStyle.Star5, vColorPoint),
                                                                        new AnchorPoint(50f, 0f, true, true, MindFusion.Diagramming.MarkStyle.Star5, vColorPoint),
                                                                        new AnchorPoint(100f, 0f, true, true, MindFusion.Diagramming.MarkStyle.Star5, vColorPoint),
                                                                        new AnchorPoint(80f, 50f, true, true, MindFusion.Diagramming.MarkStyle.Star5, vColorPoint),
                                                                        new AnchorPoint(100f, 100f, true, true, MindFusion.Diagramming.MarkStyle.Star5, vColorPoint),
                                                                        new AnchorPoint(50f, 100f, true, true, MindFusion.Diagramming.MarkStyle.Star5, vColorPoint),
                                                                        new AnchorPoint(0f, 100f, true, true, MindFusion.Diagramming.MarkStyle.Star5, vColorPoint),
                                                                        new AnchorPoint(0f, 50f, true, true, MindFusion.Diagramming.MarkStyle.Star5, vColorPoint)
                                                                      }),
                                   MindFusion.Diagramming.Shape.FromId("MessageFromUser"), "Message from User", ""));

            // Message to User shifts its left points to 20 percent on the top and bottom edges.
            nodes.Add(new DrawNode(new AnchorPattern(
                                                     new AnchorPoint[]{ 
                                                                        new AnchorPoint(20f, 0f, true, true, MindFusion.Diagramming.MarkStyle.Star5, vColorPoint),
                                                                        new AnchorPoint(50f, 0f, true, true, MindFusion.Diagramming.MarkStyle.Star5, vColorPoint),
                                                                        new AnchorPoint(100f, 0f, true, true, MindFusion.Diagramming.MarkStyle.Star5, vColorPoint),
                                                                        new AnchorPoint(100f, 50f, true, true, MindFusion.Diagramming.MarkStyle.Star5, vColorPoint),
                                                                        new AnchorPoint(100f, 100f, true, true, MindFusion.Diagramming.MarkStyle.Star5, vColorPoint),
                                                                        new AnchorPoint(50f, 100f, true, true, MindFusion.Diagramming.MarkStyle.Star5, vColorPoint),
                                                                        new AnchorPoint(20f, 100f, true, true, MindFusion.Diagramming.MarkStyle.Star5, vColorPoint),
                                                                        new AnchorPoint(0f, 50f, true, true, MindFusion.Diagramming.MarkStyle.Star5, vColorPoint)
                                                                      }),
                                   MindFusion.Diagramming.Shape.FromId("MessageToUser"), "Message to User", ""));

            // Registered as "Paper tape" for the Microform shape; its top and bottom points sit at
            // 10 and 90 percent of the height.
            nodes.Add(new DrawNode(new AnchorPattern(
                                                     new AnchorPoint[]{ 
                                                                        new AnchorPoint(0f, 10f, true, true, MindFusion.Diagramming.MarkStyle.Star5, vColorPoint),
                                                                        new AnchorPoint(50f, 10f, true, true, MindFusion.Diagramming.MarkStyle.Star5, vColorPoint),
                                                                        new AnchorPoint(100f, 10f, true, true, MindFusion.Diagramming.MarkStyle.Star5, vColorPoint),
                                                                        new AnchorPoint(100f, 50f, true, true, MindFusion.Diagramming.MarkStyle.Star5, vColorPoint),
                                                                        new AnchorPoint(100f, 90f, true, true, MindFusion.Diagramming.MarkStyle.Star5, vColorPoint),
                                                                        new AnchorPoint(50f, 90f, true, true, MindFusion.Diagramming.MarkStyle.Star5, vColorPoint),
                                                                        new AnchorPoint(0f, 90f, true, true, MindFusion.Diagramming.MarkStyle.Star5, vColorPoint),
                                                                        new AnchorPoint(0f, 50f, true, true, MindFusion.Diagramming.MarkStyle.Star5, vColorPoint)
                                                                      }),
                                   MindFusion.Diagramming.Shape.FromId("Microform"), "Paper tape", ""));

            // Primitive from Call uses the same eight points as Message from User.
            nodes.Add(new DrawNode(new AnchorPattern(
                                                     new AnchorPoint[]{ 
                                                                        new AnchorPoint(0f, 0f, true, true, MindFusion.Diagramming.MarkStyle.Star5, vColorPoint),
                                                                        new AnchorPoint(50f, 0f, true, true, MindFusion.Diagramming.MarkStyle.Star5, vColorPoint),
                                                                        new AnchorPoint(100f, 0f, true, true, MindFusion.Diagramming.MarkStyle.Star5, vColorPoint),
                                                                        new AnchorPoint(80f, 50f, true, true, MindFusion.Diagramming.MarkStyle.Star5, vColorPoint),
                                                                        new AnchorPoint(100f, 100f, true, true, MindFusion.Diagramming.MarkStyle.Star5, vColorPoint),
                                                                        new AnchorPoint(50f, 100f, true, true, MindFusion.Diagramming.MarkStyle.Star5, vColorPoint),
                                                                        new AnchorPoint(0f, 100f, true, true, MindFusion.Diagramming.MarkStyle.Star5, vColorPoint),
                                                                        new AnchorPoint(0f, 50f, true, true, MindFusion.Diagramming.MarkStyle.Star5, vColorPoint)
                                                                      }),
                                   MindFusion.Diagramming.Shape.FromId("PrimitiveFromCall"), "Primitive from Call", ""));

            // Primitive to Call uses the same eight points as Message to User.
            nodes.Add(new DrawNode(new AnchorPattern(
                                                     new AnchorPoint[]{ 
                                                                        new AnchorPoint(20f, 0f, true, true, MindFusion.Diagramming.MarkStyle.Star5, vColorPoint),
                                                                        new AnchorPoint(50f, 0f, true, true, MindFusion.Diagramming.MarkStyle.Star5, vColorPoint),
                                                                        new AnchorPoint(100f, 0f, true, true, MindFusion.Diagramming.MarkStyle.Star5, vColorPoint),
                                                                        new AnchorPoint(100f, 50f, true, true, MindFusion.Diagramming.MarkStyle.Star5, vColorPoint),
                                                                        new AnchorPoint(100f, 100f, true, true, MindFusion.Diagramming.MarkStyle.Star5, vColorPoint),
                                                                        new AnchorPoint(50f, 100f, true, true, MindFusion.Diagramming.MarkStyle.Star5, vColorPoint),
                                                                        new AnchorPoint(20f, 100f, true, true, MindFusion.Diagramming.MarkStyle.Star5, vColorPoint),
                                                                        new AnchorPoint(0f, 50f, true, true, MindFusion.Diagramming.MarkStyle.Star5, vColorPoint)
                                                                      }),
                                   MindFusion.Diagramming.Shape.FromId("PrimitiveToCall"), "Primitive to Call", ""));

            // Procedure uses the corner-and-midpoint layout.
            nodes.Add(new DrawNode(new AnchorPattern(
                                                     new AnchorPoint[]{ 
                                                                        new AnchorPoint(0f, 0f, true, true, MindFusion.Diagramming.MarkStyle.Star5, vColorPoint),
                                                                        new AnchorPoint(50f, 0f, true, true, MindFusion.Diagramming.MarkStyle.Star5, vColorPoint),
                                                                        new AnchorPoint(100f, 0f, true, true, MindFusion.Diagramming.MarkStyle.Star5, vColorPoint),
                                                                        new AnchorPoint(100f, 50f, true, true, MindFusion.Diagramming.MarkStyle.Star5, vColorPoint),
                                                                        new AnchorPoint(100f, 100f, true, true, MindFusion.Diagramming.MarkStyle.Star5, vColorPoint),
                                                                        new AnchorPoint(50f, 100f, true, true, MindFusion.Diagramming.MarkStyle.Star5, vColorPoint),
                                                                        new AnchorPoint(0f, 100f, true, true, MindFusion.Diagramming.MarkStyle.Star5, vColorPoint),
                                                                        new AnchorPoint(0f, 50f, true, true, MindFusion.Diagramming.MarkStyle.Star5, vColorPoint)
                                                                      }),
                                   MindFusion.Diagramming.Shape.FromId("Procedure"), "Procedure", ""));

            // Start carries twelve points, the most of any entry: three on each of the top and
            // bottom edges and three on each side.
            nodes.Add(new DrawNode(new AnchorPattern(
                                                     new AnchorPoint[]{ 
                                                                        new AnchorPoint(15f, 0f, true, true, MindFusion.Diagramming.MarkStyle.Star5, vColorPoint),
                                                                        new AnchorPoint(50f, 0f, true, true, MindFusion.Diagramming.MarkStyle.Star5, vColorPoint),
                                                                        new AnchorPoint(85f, 0f, true, true, MindFusion.Diagramming.MarkStyle.Star5, vColorPoint),
                                                                        new AnchorPoint(100f, 30f, true, true, MindFusion.Diagramming.MarkStyle.Star5, vColorPoint),
                                                                        new AnchorPoint(100f, 50f, true, true, MindFusion.Diagramming.MarkStyle.Star5, vColorPoint),
                                                                        new AnchorPoint(100f, 70f, true, true, MindFusion.Diagramming.MarkStyle.Star5, vColorPoint),
                                                                        new AnchorPoint(15f, 100f, true, true, MindFusion.Diagramming.MarkStyle.Star5, vColorPoint),
                                                                        new AnchorPoint(50f, 100f, true, true, MindFusion.Diagramming.MarkStyle.Star5, vColorPoint),
                                                                        new AnchorPoint(85f, 100f, true, true, MindFusion.Diagramming.MarkStyle.Star5, vColorPoint),
                                                                        new AnchorPoint(0f, 30f, true, true, MindFusion.Diagramming.MarkStyle.Star5, vColorPoint),
                                                                        new AnchorPoint(0f, 50f, true, true, MindFusion.Diagramming.MarkStyle.Star5, vColorPoint),
                                                                        new AnchorPoint(0f, 70f, true, true, MindFusion.Diagramming.MarkStyle.Star5, vColorPoint)
                                                                      }),
                                   MindFusion.Diagramming.Shape.FromId("Start"), "Start", ""));

            // Cloud shares the DiskStorage point layout.
            nodes.Add(new DrawNode(new AnchorPattern(
                                                     new AnchorPoint[]{ 
                                                                        new AnchorPoint(50f, 0f, true, true, MindFusion.Diagramming.MarkStyle.Star5, vColorPoint),
                                                                        new AnchorPoint(100f, 20f, true, true, MindFusion.Diagramming.MarkStyle.Star5, vColorPoint),
                                                                        new AnchorPoint(100f, 50f, true, true, MindFusion.Diagramming.MarkStyle.Star5, vColorPoint),
                                                                        new AnchorPoint(100f, 80f, true, true, MindFusion.Diagramming.MarkStyle.Star5, vColorPoint),
                                                                        new AnchorPoint(50f, 100f, true, true, MindFusion.Diagramming.MarkStyle.Star5, vColorPoint),
                                                                        new AnchorPoint(0f, 80f, true, true, MindFusion.Diagramming.MarkStyle.Star5, vColorPoint),
                                                                        new AnchorPoint(0f, 50f, true, true, MindFusion.Diagramming.MarkStyle.Star5, vColorPoint),
                                                                        new AnchorPoint(0f, 20f, true, true, MindFusion.Diagramming.MarkStyle.Star5, vColorPoint)
                                                                      }),
                                   MindFusion.Diagramming.Shape.FromId("Cloud"), "Cloud", ""));

            // Database shares the DiskStorage point layout.
            nodes.Add(new DrawNode(new AnchorPattern(
                                                     new AnchorPoint[]{ 
                                                                        new AnchorPoint(50f, 0f, true, true, MindFusion.Diagramming.MarkStyle.Star5, vColorPoint),
                                                                        new AnchorPoint(100f, 20f, true, true, MindFusion.Diagramming.MarkStyle.Star5, vColorPoint),
                                                                        new AnchorPoint(100f, 50f, true, true, MindFusion.Diagramming.MarkStyle.Star5, vColorPoint),
                                                                        new AnchorPoint(100f, 80f, true, true, MindFusion.Diagramming.MarkStyle.Star5, vColorPoint),
                                                                        new AnchorPoint(50f, 100f, true, true, MindFusion.Diagramming.MarkStyle.Star5, vColorPoint),
                                                                        new AnchorPoint(0f, 80f, true, true, MindFusion.Diagramming.MarkStyle.Star5, vColorPoint),
                                                                        new AnchorPoint(0f, 50f, true, true, MindFusion.Diagramming.MarkStyle.Star5, vColorPoint),
                                                                        new AnchorPoint(0f, 20f, true, true, MindFusion.Diagramming.MarkStyle.Star5, vColorPoint)
                                                                      }),
                                   MindFusion.Diagramming.Shape.FromId("Database"), "Database", ""));

            // BmpnStartMessage has one point at the middle of each edge, listed anticlockwise from
            // the top.
            nodes.Add(new DrawNode(new AnchorPattern(
                                                     new AnchorPoint[]{ 
                                                                        new AnchorPoint(50f, 0f, true, true, MindFusion.Diagramming.MarkStyle.Star5, vColorPoint),
                                                                        new AnchorPoint(0f, 50f, true, true, MindFusion.Diagramming.MarkStyle.Star5, vColorPoint),
                                                                        new AnchorPoint(50f, 100f, true, true, MindFusion.Diagramming.MarkStyle.Star5, vColorPoint),
                                                                        new AnchorPoint(100f, 50f, true, true, MindFusion.Diagramming.MarkStyle.Star5, vColorPoint)
                                                                      }),
                                   MindFusion.Diagramming.Shape.FromId("BmpnStartMessage"), "BmpnStartMessage", ""));

            // BmpnStartTimer uses the same four edge midpoints.
            nodes.Add(new DrawNode(new AnchorPattern(
                                                     new AnchorPoint[]{ 
                                                                        new AnchorPoint(50f, 0f, true, true, MindFusion.Diagramming.MarkStyle.Star5, vColorPoint),
                                                                        new AnchorPoint(0f, 50f, true, true, MindFusion.Diagramming.MarkStyle.Star5, vColorPoint),
                                                                        new AnchorPoint(50f, 100f, true, true, MindFusion.Diagramming.MarkStyle.Star5, vColorPoint),
                                                                        new AnchorPoint(100f, 50f, true, true, MindFusion.Diagramming.MarkStyle.Star5, vColorPoint)
                                                                      }),
                                   MindFusion.Diagramming.Shape.FromId("BmpnStartTimer"), "BmpnStartTimer", ""));

            // Multi-document has six points, with the lower two at 90 percent of the height and
            // the bottom one at 45 percent of the width.
            nodes.Add(new DrawNode(new AnchorPattern(
                                                     new AnchorPoint[]{ 
                                                                        new AnchorPoint(50f, 0f, true, true, MindFusion.Diagramming.MarkStyle.Star5, vColorPoint),
                                                                        new AnchorPoint(100f, 0f, true, true, MindFusion.Diagramming.MarkStyle.Star5, vColorPoint),
                                                                        new AnchorPoint(100f, 50f, true, true, MindFusion.Diagramming.MarkStyle.Star5, vColorPoint),
                                                                        new AnchorPoint(45f, 90f, true, true, MindFusion.Diagramming.MarkStyle.Star5, vColorPoint),
                                                                        new AnchorPoint(0f, 90f, true, true, MindFusion.Diagramming.MarkStyle.Star5, vColorPoint),
                                                                        new AnchorPoint(0f, 50f, true, true, MindFusion.Diagramming.MarkStyle.Star5, vColorPoint)
                                                                      }),
                                   MindFusion.Diagramming.Shape.FromId("MultiDocument"), "Multi-document", ""));

            // Actor uses the same eight-point layout as Paper tape.
            nodes.Add(new DrawNode(new AnchorPattern(
                                                     new AnchorPoint[]{ 
                                                                        new AnchorPoint(0f, 10f, true, true, MindFusion.Diagramming.MarkStyle.Star5, vColorPoint),
                                                                        new AnchorPoint(50f, 10f, true, true, MindFusion.Diagramming.MarkStyle.Star5, vColorPoint),
                                                                        new AnchorPoint(100f, 10f, true, true, MindFusion.Diagramming.MarkStyle.Star5, vColorPoint),
                                                                        new AnchorPoint(100f, 50f, true, true, MindFusion.Diagramming.MarkStyle.Star5, vColorPoint),
                                                                        new AnchorPoint(100f, 90f, true, true, MindFusion.Diagramming.MarkStyle.Star5, vColorPoint),
                                                                        new AnchorPoint(50f, 90f, true, true, MindFusion.Diagramming.MarkStyle.Star5, vColorPoint),
                                                                        new AnchorPoint(0f, 90f, true, true, MindFusion.Diagramming.MarkStyle.Star5, vColorPoint),
                                                                        new AnchorPoint(0f, 50f, true, true, MindFusion.Diagramming.MarkStyle.Star5, vColorPoint)
                                                                      }),
                                   MindFusion.Diagramming.Shape.FromId("Actor"), "Actor", ""));

            // Alternative has a top point and three bottom points at 0, 50 and 100 percent of the
            // width.
            nodes.Add(new DrawNode(new AnchorPattern(
                                                     new AnchorPoint[]{ 
                                                                        new AnchorPoint(50f, 0f, true, true, MindFusion.Diagramming.MarkStyle.Star5, vColorPoint),
                                                                        new AnchorPoint(0f, 100f, true, true, MindFusion.Diagramming.MarkStyle.Star5, vColorPoint),
                                                                        new AnchorPoint(50f, 100f, true, true, MindFusion.Diagramming.MarkStyle.Star5, vColorPoint),
                                                                        new AnchorPoint(100f, 100f, true, true, MindFusion.Diagramming.MarkStyle.Star5, vColorPoint)
                                                                      }),
                                MindFusion.Diagramming.Shape.FromId("Alternative"), "Alternative", ""));

            // The name "Circle" also appears in the arrowhead catalog, but the two catalogs are
            // searched separately, so this causes no conflict.
            nodes.Add(new DrawNode(new AnchorPattern(
                                                     new AnchorPoint[]{ 
                                                                        new AnchorPoint(50f, 0f, true, true, MindFusion.Diagramming.MarkStyle.Star5, vColorPoint),
                                                                        new AnchorPoint(0f, 50f, true, true, MindFusion.Diagramming.MarkStyle.Star5, vColorPoint),
                                                                        new AnchorPoint(50f, 100f, true, true, MindFusion.Diagramming.MarkStyle.Star5, vColorPoint),
                                                                        new AnchorPoint(100f, 50f, true, true, MindFusion.Diagramming.MarkStyle.Star5, vColorPoint)
                                                                      }),
                                   MindFusion.Diagramming.Shape.FromId("Circle"), "Circle", ""));

            // RoundRect is the fallback node shape in the constructor, used when there is no
            // metamodel or no shape name matches. Removing or renaming this entry would make that
            // fallback lookup return null. Its points are the four corners.
            nodes.Add(new DrawNode(new AnchorPattern(
                                                     new AnchorPoint[]{ 
                                                                        new AnchorPoint(0f, 0f, true, true, MindFusion.Diagramming.MarkStyle.Star5, vColorPoint),
                                                                        new AnchorPoint(100f, 0f, true, true, MindFusion.Diagramming.MarkStyle.Star5, vColorPoint),
                                                                        new AnchorPoint(100f, 100f, true, true, MindFusion.Diagramming.MarkStyle.Star5, vColorPoint),
                                                                        new AnchorPoint(0f, 100f, true, true, MindFusion.Diagramming.MarkStyle.Star5, vColorPoint)
                                                                      }),
                                   MindFusion.Diagramming.Shape.FromId("RoundRect"), "RoundRect", ""));
                   
            // Published only after the whole list is built, so the static field never holds a
            // partly built catalog.
            _EntityPicterElements = nodes;

            // Arrowhead catalog searched by GetRelationShape; the display name, not the ArrowHeads
            // member name, is the key, for example "Pointer" for PointerArrow.
            List<DrawConnector> elements = new List<DrawConnector>(); 
            // "Arrow" is required by the Association case in the constructor.
            elements.Add(new DrawConnector(ArrowHeads.Arrow, "Arrow", ""));
            elements.Add(new DrawConnector(ArrowHeads.BackSlash, "Back slash", ""));
            elements.Add(new DrawConnector(ArrowHeads.BowArrow, "Bow arrow", ""));
            elements.Add(new DrawConnector(ArrowHeads.Circle, "Circle", ""));
            elements.Add(new DrawConnector(ArrowHeads.DoubleArrow, "Double arrow", ""));
            // "None" lets a metamodel relation choose a link with no head.
            elements.Add(new DrawConnector(ArrowHeads.None, "None", ""));
            elements.Add(new DrawConnector(ArrowHeads.Pentagon, "Pentagon", ""));
            elements.Add(new DrawConnector(ArrowHeads.PointerArrow, "Pointer", ""));
            elements.Add(new DrawConnector(ArrowHeads.Quill, "Quill", ""));
            elements.Add(new DrawConnector(ArrowHeads.Reversed, "Reversed", ""));
            elements.Add(new DrawConnector(ArrowHeads.RevTriangle, "Reversed triangle", ""));
            elements.Add(new DrawConnector(ArrowHeads.RevWithCirc, "Reversed with Circle", ""));
            elements.Add(new DrawConnector(ArrowHeads.RevWithLine, "Reversed with Line", ""));
            // "Rhombus" is required by the Aggregation case in the constructor.
            elements.Add(new DrawConnector(ArrowHeads.Rhombus, "Rhombus", ""));
            elements.Add(new DrawConnector(ArrowHeads.Slash, "Slash", ""));
            elements.Add(new DrawConnector(ArrowHeads.Tetragon, "Tetragon", ""));
            // "Triangle" is required by the Inheritance case in the constructor.
            elements.Add(new DrawConnector(ArrowHeads.Triangle, "Triangle", ""));

            // Replaces the static arrowhead list shared by all instances of this form.
            _RelationPicterElements = elements;
        }

        /// <summary>
        /// Linear search of the node catalog, comparing names upper-cased and trimmed, so "
        /// roundrect " finds "RoundRect". Inner spaces still count: "DividedEvent" does not match
        /// "Divided event". pShapeName must not be null, because ToUpper is called on it.
        /// </summary>
        private DrawNode GetEntityShape(String pShapeName)
        {
            foreach (DrawNode vDrawNode in _EntityPicterElements)
                if (vDrawNode.Name.ToUpper().Trim() == pShapeName.ToUpper().Trim())
                    return vDrawNode;
            

            // No match returns null; the constructor turns that into the RoundRect fallback with
            // the ?? operator.
            return null;
        }

        /// <summary>
        /// Same case-insensitive, trimmed search as GetEntityShape, over the arrowhead catalog; the
        /// first match is returned and null is returned when none matches.
        /// </summary>
        private DrawConnector GetRelationShape(String pShapeName)
        {
            foreach (DrawConnector vDrawConnector in _RelationPicterElements)
                if (vDrawConnector.Name.ToUpper().Trim() == pShapeName.ToUpper().Trim())
                    return vDrawConnector;

            return null;
        }

        /// <summary>
        /// Finds a diagram node whose text equals NodeName, ignoring case and outer spaces. Each
        /// node is treated as a ShapeNode, which matches what the constructor creates. Because node
        /// text is the entity name, this maps an entity name to its node.
        /// </summary>
        private DiagramNode GetNode(String NodeName)
        {
            foreach (DiagramNode dn in Diagram.Nodes)
            {
                if ((dn as ShapeNode).Text.ToUpper().Trim() == NodeName.ToUpper().Trim())
                    return dn;
            }
            // No matching node gives null.
            return null;
        }

        /// <summary>
        /// Finds a link whose text equals LinkName under the same case-insensitive, trimmed
        /// comparison, so a relation name maps to its link; the first match wins and null is
        /// returned if none matches.
        /// </summary>
        private DiagramLink GetRelation(String LinkName)
        {
            foreach (DiagramLink dl in Diagram.Links)
            {
                if (dl.Text.ToUpper().Trim() == LinkName.ToUpper().Trim())
                    return dl;
            }
            return null;
        }

        /// <summary>
        /// Builds a new rule whose left side is the current diagram selection. Selected nodes and
        /// links are mapped back to model objects by their text, the rule dialog is shown, and on
        /// OK the rule is added to the model and to the list. The toolbar button and the list's
        /// context menu both route here.
        /// </summary>
        private void cmCreateRule_Click(object sender, EventArgs e)
        {
            // Nodes and links both count; selecting a single link without any node is enough to
            // open the dialog.
            if (Diagram.Selection.Items.Count > 0)
            {
                // Left-side lists are filled in selection order and handed unchanged to both the
                // dialog and the new rule.
                List<Entity> vLeftsideEntities = new List<Entity>();
                List<Relation> vLeftsideRelations = new List<Relation>();
                foreach (DiagramNode dn in Diagram.Selection.Nodes)
                    vLeftsideEntities.Add(_SourceModel.GetEntity((dn as ShapeNode).Text.Trim()));

                // Links are mapped to relations by their trimmed text, just as nodes are mapped to
                // entities.
                foreach (DiagramLink dl in Diagram.Selection.Links)
                    vLeftsideRelations.Add(_SourceModel.GetRelation(dl.Text.Trim()));

                // The dialog gets the left side plus both models and supplies the name, right side
                // and mappings of the rule.
                frmCreateRuleMM vfrmCreateRuleMM = new frmCreateRuleMM(vLeftsideEntities, vLeftsideRelations, _SourceModel, _TargetModel);
                // Anything other than OK discards the dialog's results; the model and list stay
                // unchanged.
                if(vfrmCreateRuleMM.ShowDialog() == DialogResult.OK)
                {
                    // The rule's right side comes straight from the dialog's RightsideEntities and
                    // RightsideRelations.
                    RuleMM vRuleMM = new RuleMM(vfrmCreateRuleMM.RuleName, vLeftsideEntities, vLeftsideRelations, vfrmCreateRuleMM.RightsideEntities, vfrmCreateRuleMM.RightsideRelations, _TargetModel);
                    // Mappings are added one by one into the rule's own Mappings collection rather
                    // than assigning the dialog's collection.
                    foreach(Mapping map in vfrmCreateRuleMM.Mappings)
                       vRuleMM.Mappings.Add(map);
                    vRuleMM.Name = vfrmCreateRuleMM.RuleName;
                    // The model entry and the list item are added together, so the list keeps one
                    // item per rule name, in the same order as the model.
                    _SourceModel.AddRuleMM(vRuleMM);
                    lvRules.Items.Add(vRuleMM.Name);
                    // Set only on OK, so a cancelled dialog leaves the model unmodified.
                    _SourceModel.Modified = true;
                }
                // A form shown with ShowDialog is not disposed when it closes, so it is disposed
                // here whatever the result.
                vfrmCreateRuleMM.Dispose();

            }
            else
                MessageBox.Show( "Не выбран ни один объект для левой части правила", "Ошибка при создании правила", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        /// <summary>
        /// Double-clicking a rule opens it for editing, like the Edit menu item, but only for the
        /// left button and with no message when nothing is selected.
        /// </summary>
        private void lvRules_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                // Only the first selected item is used, and its text is the rule's name key.
                if (lvRules.SelectedItems.Count > 0)
                {
                    // A missing rule gives null, and the edit dialog is skipped.
                    RuleMM vRule = GetRuleMM(lvRules.SelectedItems[0].Text);

                    if (vRule != null)
                    {
                        // The dialog receives the rule's existing name, both sides, its mappings
                        // and both models.
                        frmCreateRuleMM vfrmCreateRuleMM = new frmCreateRuleMM( vRule.Name,vRule.LeftsideEntities, vRule.LeftsideRelations, vRule.RightsideEntities, vRule.RightsideRelations, vRule.Mappings, _SourceModel, _TargetModel);
                        // Only the name is copied back here; any change to the sides or mappings
                        // has to happen inside the dialog on the objects passed to it.
                        if (vfrmCreateRuleMM.ShowDialog() == DialogResult.OK)
                        {
                            // The model rule and the list item are renamed together, so later
                            // GetRuleMM lookups by item text keep finding this rule.
                            vRule.Name = vfrmCreateRuleMM.RuleName;
                            lvRules.SelectedItems[0].Text = vRule.Name;
                        }
                        // Disposed after ShowDialog for the same reason as in cmCreateRule_Click.
                        vfrmCreateRuleMM.Dispose();
                    }
                    // Set whenever a rule item is selected, whatever the dialog returned and even
                    // when no matching rule was found.
                    _SourceModel.Modified = true;
                }
            }
        }

        /// <summary>
        /// Adding from the list's context menu behaves exactly like the diagram's Create rule item,
        /// including the need for a diagram selection.
        /// </summary>
        private void cmAddRule_Click(object sender, EventArgs e)
        {
            this.cmCreateRule_Click(sender, e);
        }

        /// <summary>
        /// Same edit flow as the double-click handler; the only difference is that an empty list
        /// selection produces an error message.
        /// </summary>
        private void cmEditRule_Click(object sender, EventArgs e)
        {
            if (lvRules.SelectedItems.Count > 0)
            {
                // The first selected item's text is the key, matched by GetRuleMM.
                RuleMM vRule = GetRuleMM(lvRules.SelectedItems[0].Text);
                if (vRule != null)
                {
                    frmCreateRuleMM vfrmCreateRuleMM = new frmCreateRuleMM(vRule.Name, vRule.LeftsideEntities, vRule.LeftsideRelations, vRule.RightsideEntities, vRule.RightsideRelations, vRule.Mappings, _SourceModel, _TargetModel);
                    if (vfrmCreateRuleMM.ShowDialog() == DialogResult.OK)
                    {
                        // The name is copied to both the rule and the list item, so the two stay
                        // equal.
                        vRule.Name = vfrmCreateRuleMM.RuleName;
                        lvRules.SelectedItems[0].Text = vRule.Name;
                    }
                    vfrmCreateRuleMM.Dispose();
                }
                // Set once any item is selected, even when the dialog was cancelled.
                _SourceModel.Modified = true;

            }
            else
                MessageBox.Show("Выберите правило для изменения", "Ошибка при изменении правила", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        /// <summary>
        /// Deletes the first selected rule from the model by name and then removes its list item,
        /// so the two stay in step.
        /// </summary>
        private void cmDeleteRule_Click(object sender, EventArgs e)
        {
            if (lvRules.SelectedItems.Count > 0)
            {
                // The model is told to delete by the item text; how a missing or duplicate name is
                // handled depends on Model.DeleteRuleMM.
                _SourceModel.DeleteRuleMM(lvRules.SelectedItems[0].Text);
                // The item is removed after the model call, because SelectedItems[0] would refer
                // to a different item, or none, once this item is gone.
                lvRules.Items.Remove(lvRules.SelectedItems[0]);
                _SourceModel.Modified = true;
            }
            else
                MessageBox.Show("Выберите правило для удаления", "Ошибка при удалении правила", MessageBoxButtons.OK, MessageBoxIcon.Error);

        }

        /// <summary>
        /// Linear search of the model's rules by name, trimmed and upper-cased; with duplicate
        /// names the earliest rule in RulesMM is returned. Returns null when nothing matches.
        /// </summary>
        private RuleMM GetRuleMM(String pName)
        {
            foreach (RuleMM vRuleMM in _SourceModel.RulesMM)
                if (vRuleMM.Name.Trim().ToUpper() == pName.Trim().ToUpper())
                    return vRuleMM;

            return null;
        }

        /// <summary>
        /// The toolbar button shares the context menu's creation logic.
        /// </summary>
        private void tsbCreateRule_Click(object sender, EventArgs e)
        {
            this.cmCreateRule_Click(sender, e);
        }

        /// <summary>
        /// Clicking a rule highlights its left side in the diagram. Every node and link is
        /// deselected first, so only this rule's items remain selected. Each left-side entity and
        /// relation is then found by name through GetNode and GetRelation.
        /// </summary>
        private void lvRules_MouseClick(object sender, MouseEventArgs e)
        {
            if (lvRules.SelectedItems.Count > 0)
            {
                // Selection is cleared item by item across all nodes and links, not only the ones
                // previously selected.
                foreach (DiagramNode dn in Diagram.Nodes)
                    dn.Selected = false;

                foreach (DiagramLink dl in Diagram.Links)
                    dl.Selected = false;

                RuleMM vRule = GetRuleMM(lvRules.SelectedItems[0].Text);
                // Relies on each left-side entity name still matching a node's text, as set by the
                // constructor.
                foreach (Entity vEntity in vRule.LeftsideEntities)
                    GetNode(vEntity.Name).Selected = true;

                // Relies on each left-side relation name matching a link's text.
                foreach (Relation vRelation in vRule.LeftsideRelations)
                    GetRelation(vRelation.Name).Selected = true;
            }
        }

        /// <summary>
        /// Toggles grid display; the grid starts visible because InitializeComponent sets ShowGrid
        /// to true.
        /// </summary>
        private void tsbShowGrid_Click(object sender, EventArgs e)
        {
            this.Diagram.ShowGrid = !this.Diagram.ShowGrid;
        }

        /// <summary>
        /// A zoom factor of 100 gives the view its unscaled size.
        /// </summary>
        private void tsbNoZoom_Click(object sender, EventArgs e)
        {
            this.DiagramView.ZoomFactor = 100;
        }

        /// <summary>
        /// The step size of each zoom out is the DiagramView's own.
        /// </summary>
        private void tsbZoomOut_Click(object sender, EventArgs e)
        {
            this.DiagramView.ZoomOut();
        }

        /// <summary>
        /// The step size of each zoom in is the DiagramView's own.
        /// </summary>
        private void tsbZoomIn_Click(object sender, EventArgs e)
        {
            this.DiagramView.ZoomIn();
        }
        #region Private fields

        /// <summary>
        /// The model being drawn; its rules, Modified flag and name lookups are used by every
        /// handler.
        /// </summary>
        private Model _SourceModel;
        /// <summary>
        /// Only passed on to the rule dialog and to new RuleMM objects; this form never draws it.
        /// </summary>
        private Model _TargetModel;

        /// <summary>
        /// Node shape catalog shared by all instances of the form and replaced by each call to
        /// InitDrawComponents.
        /// </summary>
        private static List<DrawNode> _EntityPicterElements = null;
        /// <summary>
        /// Arrowhead catalog, shared and replaced in the same way as the node catalog.
        /// </summary>
        private static List<DrawConnector> _RelationPicterElements = null;

        #endregion

        #region Windows Form Objects

        /// <summary>
        /// The diagram model behind DiagramView; its node and link texts act as keys for model
        /// lookups.
        /// </summary>
        private Diagram Diagram;
        private DiagramView DiagramView;
        /// <summary>
        /// This field hides the form's inherited ContextMenu property; it is the menu attached to
        /// DiagramView.
        /// </summary>
        private ContextMenuStrip ContextMenu;
        private ToolStripMenuItem cmCreateRule;
        private ToolStrip tsMainMenu;
        private ToolStripButton tsbZoomIn;
        private ToolStripButton tsbZoomOut;
        private ToolStripButton tsbNoZoom;
        private ToolStripButton tsbShowGrid;
        private SplitContainer splitContainer2;
        /// <summary>
        /// One item per rule, with the rule name as text; the handlers treat the item text as the
        /// key for the rule.
        /// </summary>
        private ListView lvRules;
        private ColumnHeader columnHeader1;
        /// <summary>
        /// Context menu of lvRules with the create, edit and delete commands.
        /// </summary>
        private ContextMenuStrip cmRules;
        private ToolStripMenuItem cmEditRule;
        private ToolStripMenuItem cmDeleteRule;
        private ToolStripMenuItem cmAddRule;
        private ToolStripButton tsbCreateRule;

        #endregion

    }
}
