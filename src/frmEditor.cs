/*
 * Shows a model's entities and relations as nodes and links on a MindFusion diagram, and keeps the
 * diagram and the model in step while the user edits. The constructor builds two palettes, one of
 * node shapes and one of arrowheads. It fills the two palette list boxes from them, then draws one
 * node per entity and one link per relation. Dropping a palette row on the view opens an entity
 * dialog, and drawing a link opens a relation dialog. Deletions and property-grid edits are pushed
 * into the model. Nodes and links are tied to model objects only by their text, compared
 * case-insensitively after trimming, so renaming must update both sides. On closing, node bounds,
 * fonts and fills are written back to the entities.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using MindFusion.Drawing;
using MindFusion.Diagramming;
using MindFusion.Diagramming.WinForms;
using MindFusion.Diagramming.Commands;
using System.Collections.Generic;

namespace MetaLanguage
{
	public class frmEditor : System.Windows.Forms.Form
	{
		/// <summary>
		/// Main diagram shown by DiagramView. The text of each node and link is the only link back
		/// to an entity or relation in _CurrentModel.
		/// </summary>
		private MindFusion.Diagramming.Diagram Diagram;

		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.SplitContainer splitContainer1;
		/// <summary>
		/// Color given to every anchor point of a node dropped from the palette, replacing the
		/// color the palette entry was built with.
		/// </summary>
		private Color _anchorColor = Color.Red;
		/// <summary>
		/// Mark style given to the anchor points of a dropped node, set together with _anchorColor
		/// in DiagramView_DragDrop.
		/// </summary>
		private MindFusion.Diagramming.MarkStyle _anchorStyle = MindFusion.Diagramming.MarkStyle.Rectangle;
		private SplitContainer splitContainer2;
		private TabControl TabControl;
		private TabPage TabEntity;
		private TabPage TabRelation;
		private DiagramView DiagramView;
		private PropertyGrid PropertyGrid;
		private ListBox lbEntity;
		private ListBox lbRelation;
		/// <summary>
		/// Scratch diagram, never shown in a view. Each palette row clears it, draws its icon into
		/// it and renders that to a bitmap.
		/// </summary>
		private Diagram SmallDiagram;
		private ContextMenuStrip ContextMenu;
		private ToolStripMenuItem cmProperties;
		/// <summary>
		/// Entity shown in the property grid. A node click sets it and clears _SelectedRelation, so
		/// at most one of the two is non-null after a click.
		/// </summary>
		private Entity _SelectedEntity = null;
		/// <summary>
		/// Relation shown in the property grid, set by a link click, which also clears
		/// _SelectedEntity.
		/// </summary>
		private Relation _SelectedRelation = null;
		// The node or link last clicked, whose text shows _SelectedEntity or _SelectedRelation.
		private DiagramItem _SelectedItem = null;


		/// <summary>
		/// Static, so every editor instance shares it, and each new frmEditor replaces it. It holds
		/// the node shape palette that GetEntityShape searches.
		/// </summary>
		private static List<DrawNode> _EntityPicterElements = null;
		/// <summary>
		/// Static arrowhead palette searched by GetRelationShape, replaced along with
		/// _EntityPicterElements by each new editor.
		/// </summary>
		private static List<DrawConnector> _RelationPicterElements = null;

		private List<Image> _Images = new List<Image>();

		/// <summary>
		/// Order matters: the model is stored first, then the palettes and list boxes are built,
		/// and only then are nodes and links drawn, because drawing looks up shapes in the
		/// palettes.
		/// </summary>
		public frmEditor(Model pModel)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			// Must be set before LoadDrawComponents, which reads MetaModel to choose how the
			// palettes are filled.
			_CurrentModel = pModel;

			//Загружаем элементы из заранее подготовленного списка
			_EntityPicterElements = new List<DrawNode>();
			// These empty lists stand in only until InitDrawComponents assigns the filled ones. A
			// shape lookup made before then finds nothing and returns null.
			_RelationPicterElements = new List<DrawConnector>();
			//Разрешаем отмену и повтор действий
			Diagram.UndoManager.UndoEnabled = true;
			// The undo history keeps at most 30 commands.
			Diagram.UndoManager.History.Capacity = 30;
			// Runs before the entity loop, because the loop dereferences GetEntityShape results,
			// and those are null while the palette is empty.
			LoadDrawComponents();
			//Загружаем модель - создаем ноды и связи между ними
			foreach (Entity entity in _CurrentModel.Entities)
			{
				ShapeNode node;
				// Without a metamodel every entity is drawn as a RoundRect. With one, the entity's
				// own picture element name chooses the shape, matched to a palette name ignoring
				// case and outer spaces; a blank or unknown name gives a RoundRect.
				if (_CurrentModel.MetaModel == null)
					node = Diagram.Factory.CreateShapeNode(entity.Position, GetEntityShape("RoundRect").Template);
				else
				{
					// An entity without a valid PictureElementName, for example "Hexagon" when no
					// palette entry has that name, falls back to the RoundRect template through
					// the ?? operator.
					node = Diagram.Factory.CreateShapeNode(entity.Position, (GetEntityShape(entity.PictureElementName) ?? GetEntityShape("RoundRect")).Template);
					// A picture is loaded only when a file name is set and the file exists. The
					// node's text then moves to the top (Near) so it sits above the image;
					// otherwise the text stays vertically centered.
					if ((entity.PictureFileName != "") && (System.IO.File.Exists(entity.PictureFileName)))
						{
							node.Image = Image.FromFile(entity.PictureFileName);
							node.TextFormat.LineAlignment = StringAlignment.Near;
						}
					else
						node.TextFormat.LineAlignment = StringAlignment.Center;
				}
				// The node's text is the entity's name. GetNode, the click handlers and
				// FormClosing all find the entity again through this text.
				node.Text = entity.Name;
				node.Font = entity.TextFont;
				node.Brush = new MindFusion.Drawing.SolidBrush(entity.FillColor);
			}
			// Links come after all nodes, because each link finds its two end nodes by entity name
			// through GetNode.
			foreach (Relation relation in _CurrentModel.Relations)
			{
				// An exception while building a link is swallowed, so the drawing continues with
				// the next relation and no message is shown.
				try
				{
					// GetNode returns the first node whose trimmed text matches
					// case-insensitively, so entities with duplicate names all connect to the
					// earliest node.
					DiagramLink link = Diagram.Factory.CreateDiagramLink(GetNode(Diagram, relation.SourceEntity.Name), GetNode(Diagram, relation.TargetEntity.Name));
					link.Text = relation.Name;
					link.Font = relation.TextFont;
					// Without a metamodel the head follows the relation type: Aggregation gets
					// Rhombus, Association gets Arrow, and Inheritance gets Triangle. Any other
					// type keeps the diagram's default head.
					if (_CurrentModel.MetaModel == null)
						switch (relation.Type)
						{
							case RelationType.Aggregation: link.HeadShape = GetRelationShape("Rhombus").Head;
								break;
							case RelationType.Association: link.HeadShape = GetRelationShape("Arrow").Head;
								break;
							case RelationType.Inheritance: link.HeadShape = GetRelationShape("Triangle").Head;
								break;
						}
					else
						link.HeadShape = GetRelationShape(relation.PicterElementName).Head;
				}
				catch
				{
				}
			}
			// Loading the model does not count as an edit, so the flag is cleared after all nodes
			// and links exist.
			_Modified = false;
		}

		/// <summary>
		/// Builds both palettes. Every node anchor point is given as a percent of the node's
		/// bounds, (0,0) top-left to (100,100) bottom-right, and every point accepts both incoming
		/// and outgoing links. The names passed to DrawNode and DrawConnector are the keys that
		/// GetEntityShape and GetRelationShape match.
		/// </summary>
		private void InitDrawComponents()
		{
			Color anchPointColor = Color.Red;
			List<DrawNode> entityPicterElements = new List<DrawNode>();
			// Decision uses the library's ready-made pattern with two inputs and two outputs
			// instead of a hand-built point list.
			entityPicterElements.Add(new DrawNode(MindFusion.Diagramming.AnchorPattern.Decision2In2Out,
				MindFusion.Diagramming.Shape.FromId("Decision"), "Decision", ""));
			// Twelve points: three along the top (15, 50 and 85 percent), three down each side
			// (30, 50 and 70 percent) and three along the bottom. For a 20-wide node, the point
			// (15, 0) lands 3 units from the left on the top edge.
			entityPicterElements.Add(new DrawNode(new AnchorPattern(
				new AnchorPoint(15, 00, true, true, MarkStyle.Rectangle, anchPointColor),
				new AnchorPoint(50F, 00, true, true, MarkStyle.Rectangle, anchPointColor),
				new AnchorPoint(85, 00, true, true, MarkStyle.Rectangle, anchPointColor),
				new AnchorPoint(100, 30, true, true, MarkStyle.Rectangle, anchPointColor),
				new AnchorPoint(100F, 50F, true, true, MarkStyle.Rectangle, anchPointColor),
				new AnchorPoint(100, 70, true, true, MarkStyle.Rectangle, anchPointColor),
				new AnchorPoint(15, 100, true, true, MarkStyle.Rectangle, anchPointColor),
				new AnchorPoint(50F, 100, true, true, MarkStyle.Rectangle, anchPointColor),
				new AnchorPoint(85, 100, true, true, MarkStyle.Rectangle, anchPointColor),
				new AnchorPoint(0, 30, true, true, MarkStyle.Rectangle, anchPointColor),
				new AnchorPoint(0, 50, true, true, MarkStyle.Rectangle, anchPointColor),
				new AnchorPoint(0, 70, true, true, MarkStyle.Rectangle, anchPointColor)),
				MindFusion.Diagramming.Shape.FromId("Start"), "Start", ""));
			entityPicterElements.Add(new DrawNode(new AnchorPattern(
				new AnchorPoint(0, 0, true, true, MarkStyle.Rectangle, anchPointColor),
				new AnchorPoint(50F, 0, true, true, MarkStyle.Rectangle, anchPointColor),
				new AnchorPoint(100F, 50F, true, true, MarkStyle.Rectangle, anchPointColor),
				new AnchorPoint(50, 100, true, true, MarkStyle.Rectangle, anchPointColor),
				new AnchorPoint(0, 100, true, true, MarkStyle.Rectangle, anchPointColor),
				new AnchorPoint(0, 50, true, true, MarkStyle.Rectangle, anchPointColor)),
				MindFusion.Diagramming.Shape.FromId("Delay"), "Delay", ""));
			// Built from a shape object of the library rather than by Shape.FromId, unlike most
			// entries here.
			entityPicterElements.Add(new DrawNode(new AnchorPattern(
				new AnchorPoint(15, 00, true, true, MarkStyle.Rectangle, anchPointColor),
				new AnchorPoint(50, 00, true, true, MarkStyle.Rectangle, anchPointColor),
				new AnchorPoint(85, 00, true, true, MarkStyle.Rectangle, anchPointColor),
				new AnchorPoint(100, 50, true, true, MarkStyle.Rectangle, anchPointColor),
				new AnchorPoint(85, 100, true, true, MarkStyle.Rectangle, anchPointColor),
				new AnchorPoint(50, 100, true, true, MarkStyle.Rectangle, anchPointColor),
				new AnchorPoint(15, 100, true, true, MarkStyle.Rectangle, anchPointColor),
				new AnchorPoint(0, 50, true, true, MarkStyle.Rectangle, anchPointColor)),
				MindFusion.Diagramming.Shapes.DirectAccessStorage, "Direct data", ""));
			entityPicterElements.Add(new DrawNode(new AnchorPattern(
				new AnchorPoint(50, 00, true, true, MarkStyle.Rectangle, anchPointColor),
				new AnchorPoint(100, 20, true, true, MarkStyle.Rectangle, anchPointColor),
				new AnchorPoint(100, 50, true, true, MarkStyle.Rectangle, anchPointColor),
				new AnchorPoint(100, 80, true, true, MarkStyle.Rectangle, anchPointColor),
				new AnchorPoint(50, 100, true, true, MarkStyle.Rectangle, anchPointColor),
				new AnchorPoint(0, 80, true, true, MarkStyle.Rectangle, anchPointColor),
				new AnchorPoint(0, 50, true, true, MarkStyle.Rectangle, anchPointColor),
				new AnchorPoint(0, 20, true, true, MarkStyle.Rectangle, anchPointColor)),
				MindFusion.Diagramming.Shape.FromId("DiskStorage"), "DiskStorage", ""));
			entityPicterElements.Add(new DrawNode(new AnchorPattern(
				new AnchorPoint(40, 00, true, true, MarkStyle.Rectangle, anchPointColor),
				new AnchorPoint(85, 00, true, true, MarkStyle.Rectangle, anchPointColor),
				new AnchorPoint(100, 50, true, true, MarkStyle.Rectangle, anchPointColor),
				new AnchorPoint(85, 100, true, true, MarkStyle.Rectangle, anchPointColor),
				new AnchorPoint(40, 100, true, true, MarkStyle.Rectangle, anchPointColor),
				new AnchorPoint(0, 50, true, true, MarkStyle.Rectangle, anchPointColor)),
				MindFusion.Diagramming.Shape.FromId("Display"), "Display", ""));
			entityPicterElements.Add(new DrawNode(new AnchorPattern(
				new AnchorPoint(50, 00, true, true, MarkStyle.Rectangle, anchPointColor),
				new AnchorPoint(100, 50, true, true, MarkStyle.Rectangle, anchPointColor),
				new AnchorPoint(50, 100, true, true, MarkStyle.Rectangle, anchPointColor),
				new AnchorPoint(0, 50, true, true, MarkStyle.Rectangle, anchPointColor)),
				MindFusion.Diagramming.Shape.FromId("DividedEvent"), "Divided event", ""));
			entityPicterElements.Add(new DrawNode(new AnchorPattern(
				new AnchorPoint(0, 0, true, true, MarkStyle.Rectangle, anchPointColor),
				new AnchorPoint(50, 0, true, true, MarkStyle.Rectangle, anchPointColor),
				new AnchorPoint(100, 0, true, true, MarkStyle.Rectangle, anchPointColor),
				new AnchorPoint(100, 50, true, true, MarkStyle.Rectangle, anchPointColor),
				new AnchorPoint(100, 100, true, true, MarkStyle.Rectangle, anchPointColor),
				new AnchorPoint(50, 100, true, true, MarkStyle.Rectangle, anchPointColor),
				new AnchorPoint(0, 100, true, true, MarkStyle.Rectangle, anchPointColor),
				new AnchorPoint(0, 50, true, true, MarkStyle.Rectangle, anchPointColor)),
				MindFusion.Diagramming.Shape.FromId("DividedProcess"), "Divided process", ""));
			// The bottom anchors sit at 90 percent height rather than 100, so links attach above
			// the lowest part of the outline.
			entityPicterElements.Add(new DrawNode(new AnchorPattern(
				new AnchorPoint(0, 0, true, true, MarkStyle.Rectangle, anchPointColor),
				new AnchorPoint(50, 0, true, true, MarkStyle.Rectangle, anchPointColor),
				new AnchorPoint(100, 0, true, true, MarkStyle.Rectangle, anchPointColor),
				new AnchorPoint(100, 50, true, true, MarkStyle.Rectangle, anchPointColor),
				new AnchorPoint(100, 90, true, true, MarkStyle.Rectangle, anchPointColor),
				new AnchorPoint(50, 90, true, true, MarkStyle.Rectangle, anchPointColor),
				new AnchorPoint(00, 90, true, true, MarkStyle.Rectangle, anchPointColor),
				new AnchorPoint(0, 50, true, true, MarkStyle.Rectangle, anchPointColor)),
				MindFusion.Diagramming.Shape.FromId("Document"), "Document", ""));
			entityPicterElements.Add(new DrawNode(new AnchorPattern(
				new AnchorPoint(0, 0, true, true, MarkStyle.Rectangle, anchPointColor),
				new AnchorPoint(50, 0, true, true, MarkStyle.Rectangle, anchPointColor),
				new AnchorPoint(100, 0, true, true, MarkStyle.Rectangle, anchPointColor),
				new AnchorPoint(100, 50, true, true, MarkStyle.Rectangle, anchPointColor),
				new AnchorPoint(100, 100, true, true, MarkStyle.Rectangle, anchPointColor),
				new AnchorPoint(50, 100, true, true, MarkStyle.Rectangle, anchPointColor),
				new AnchorPoint(0, 100, true, true, MarkStyle.Rectangle, anchPointColor),
				new AnchorPoint(0, 50, true, true, MarkStyle.Rectangle, anchPointColor)),
				MindFusion.Diagramming.Shape.FromId("InternalStorage"), "Internal storage", ""));
			// Two top-corner points are moved in to 25 and 75 percent, and there are side points
			// at 25 percent height, giving ten points in all.
			entityPicterElements.Add(new DrawNode(new AnchorPattern(
				new AnchorPoint(25, 0, true, true, MarkStyle.Rectangle, anchPointColor),
				new AnchorPoint(50, 0, true, true, MarkStyle.Rectangle, anchPointColor),
				new AnchorPoint(75, 0, true, true, MarkStyle.Rectangle, anchPointColor),
				new AnchorPoint(100, 25, true, true, MarkStyle.Rectangle, anchPointColor),
				new AnchorPoint(100, 50, true, true, MarkStyle.Rectangle, anchPointColor),
				new AnchorPoint(100, 100, true, true, MarkStyle.Rectangle, anchPointColor),
				new AnchorPoint(50, 100, true, true, MarkStyle.Rectangle, anchPointColor),
				new AnchorPoint(0, 100, true, true, MarkStyle.Rectangle, anchPointColor),
				new AnchorPoint(0, 50, true, true, MarkStyle.Rectangle, anchPointColor),
				new AnchorPoint(0, 25, true, true, MarkStyle.Rectangle, anchPointColor)),
				MindFusion.Diagramming.Shape.FromId("BeginLoop"), "Loop limit", ""));
			// The top-middle point sits at 20 percent height and the top-right one at the corner,
			// so the top points follow a slanted upper edge.
			entityPicterElements.Add(new DrawNode(new AnchorPattern(
				new AnchorPoint(50, 20, true, true, MarkStyle.Rectangle, anchPointColor),
				new AnchorPoint(100, 00, true, true, MarkStyle.Rectangle, anchPointColor),
				new AnchorPoint(100, 50, true, true, MarkStyle.Rectangle, anchPointColor),
				new AnchorPoint(100, 100, true, true, MarkStyle.Rectangle, anchPointColor),
				new AnchorPoint(50, 100, true, true, MarkStyle.Rectangle, anchPointColor),
				new AnchorPoint(0, 100, true, true, MarkStyle.Rectangle, anchPointColor),
				new AnchorPoint(0, 50, true, true, MarkStyle.Rectangle, anchPointColor),
				new AnchorPoint(0, 40, true, true, MarkStyle.Rectangle, anchPointColor)),
				MindFusion.Diagramming.Shape.FromId("Input"), "Manual input", ""));
			entityPicterElements.Add(new DrawNode(new AnchorPattern(
				new AnchorPoint(0, 0, true, true, MarkStyle.Rectangle, anchPointColor),
				new AnchorPoint(50, 0, true, true, MarkStyle.Rectangle, anchPointColor),
				new AnchorPoint(100, 0, true, true, MarkStyle.Rectangle, anchPointColor),
				new AnchorPoint(80, 100, true, true, MarkStyle.Rectangle, anchPointColor),
				new AnchorPoint(50, 100, true, true, MarkStyle.Rectangle, anchPointColor),
				new AnchorPoint(20, 100, true, true, MarkStyle.Rectangle, anchPointColor)),
				MindFusion.Diagramming.Shape.FromId("ManualOperation"), "Manual operation", ""));
			entityPicterElements.Add(new DrawNode(new AnchorPattern(
				new AnchorPoint(0, 0, true, true, MarkStyle.Rectangle, anchPointColor),
				new AnchorPoint(50, 0, true, true, MarkStyle.Rectangle, anchPointColor),
				new AnchorPoint(100, 0, true, true, MarkStyle.Rectangle, anchPointColor),
				new AnchorPoint(80, 50, true, true, MarkStyle.Rectangle, anchPointColor),
				new AnchorPoint(100, 100, true, true, MarkStyle.Rectangle, anchPointColor),
				new AnchorPoint(50, 100, true, true, MarkStyle.Rectangle, anchPointColor),
				new AnchorPoint(0, 100, true, true, MarkStyle.Rectangle, anchPointColor),
				new AnchorPoint(0, 50, true, true, MarkStyle.Rectangle, anchPointColor)),
				MindFusion.Diagramming.Shape.FromId("MessageFromUser"), "Message from User", ""));
			entityPicterElements.Add(new DrawNode(new AnchorPattern(
				new AnchorPoint(20, 0, true, true, MarkStyle.Rectangle, anchPointColor),
				new AnchorPoint(50, 0, true, true, MarkStyle.Rectangle, anchPointColor),
				new AnchorPoint(100, 0, true, true, MarkStyle.Rectangle, anchPointColor),
				new AnchorPoint(100, 50, true, true, MarkStyle.Rectangle, anchPointColor),
				new AnchorPoint(100, 100, true, true, MarkStyle.Rectangle, anchPointColor),
				new AnchorPoint(50, 100, true, true, MarkStyle.Rectangle, anchPointColor),
				new AnchorPoint(20, 100, true, true, MarkStyle.Rectangle, anchPointColor),
				new AnchorPoint(0, 50, true, true, MarkStyle.Rectangle, anchPointColor)),
				MindFusion.Diagramming.Shape.FromId("MessageToUser"), "Message to User", ""));
			entityPicterElements.Add(new DrawNode(new AnchorPattern(
				new AnchorPoint(0, 10, true, true, MarkStyle.Rectangle, anchPointColor),
				new AnchorPoint(50, 10, true, true, MarkStyle.Rectangle, anchPointColor),
				new AnchorPoint(100, 10, true, true, MarkStyle.Rectangle, anchPointColor),
				new AnchorPoint(100, 50, true, true, MarkStyle.Rectangle, anchPointColor),
				new AnchorPoint(100, 90, true, true, MarkStyle.Rectangle, anchPointColor),
				new AnchorPoint(50, 90, true, true, MarkStyle.Rectangle, anchPointColor),
				new AnchorPoint(0, 90, true, true, MarkStyle.Rectangle, anchPointColor),
				new AnchorPoint(0, 50, true, true, MarkStyle.Rectangle, anchPointColor)),
				MindFusion.Diagramming.Shape.FromId("Microform"), "Paper tape", ""));
			entityPicterElements.Add(new DrawNode(new AnchorPattern(
				new AnchorPoint(0, 0, true, true, MarkStyle.Rectangle, anchPointColor),
				new AnchorPoint(50, 0, true, true, MarkStyle.Rectangle, anchPointColor),
				new AnchorPoint(100, 0, true, true, MarkStyle.Rectangle, anchPointColor),
				new AnchorPoint(80, 50, true, true, MarkStyle.Rectangle, anchPointColor),
				new AnchorPoint(100, 100, true, true, MarkStyle.Rectangle, anchPointColor),
				new AnchorPoint(50, 100, true, true, MarkStyle.Rectangle, anchPointColor),
				new AnchorPoint(0, 100, true, true, MarkStyle.Rectangle, anchPointColor),
				new AnchorPoint(0, 50, true, true, MarkStyle.Rectangle, anchPointColor)),
				MindFusion.Diagramming.Shape.FromId("PrimitiveFromCall"), "Primitive from Call", ""));
			entityPicterElements.Add(new DrawNode(new AnchorPattern(
				new AnchorPoint(20, 0, true, true, MarkStyle.Rectangle, anchPointColor),
				new AnchorPoint(50, 0, true, true, MarkStyle.Rectangle, anchPointColor),
				new AnchorPoint(100, 0, true, true, MarkStyle.Rectangle, anchPointColor),
				new AnchorPoint(100, 50, true, true, MarkStyle.Rectangle, anchPointColor),
				new AnchorPoint(100, 100, true, true, MarkStyle.Rectangle, anchPointColor),
				new AnchorPoint(50, 100, true, true, MarkStyle.Rectangle, anchPointColor),
				new AnchorPoint(20, 100, true, true, MarkStyle.Rectangle, anchPointColor),
				new AnchorPoint(0, 50, true, true, MarkStyle.Rectangle, anchPointColor)),
				MindFusion.Diagramming.Shape.FromId("PrimitiveToCall"), "Primitive to Call", ""));
			entityPicterElements.Add(new DrawNode(new AnchorPattern(
				new AnchorPoint(0, 0, true, true, MarkStyle.Rectangle, anchPointColor),
				new AnchorPoint(50, 0, true, true, MarkStyle.Rectangle, anchPointColor),
				new AnchorPoint(100, 0, true, true, MarkStyle.Rectangle, anchPointColor),
				new AnchorPoint(100, 50, true, true, MarkStyle.Rectangle, anchPointColor),
				new AnchorPoint(100, 100, true, true, MarkStyle.Rectangle, anchPointColor),
				new AnchorPoint(50, 100, true, true, MarkStyle.Rectangle, anchPointColor),
				new AnchorPoint(0, 100, true, true, MarkStyle.Rectangle, anchPointColor),
				new AnchorPoint(0, 50, true, true, MarkStyle.Rectangle, anchPointColor)),
				MindFusion.Diagramming.Shape.FromId("Procedure"), "Procedure", ""));
			entityPicterElements.Add(new DrawNode(new AnchorPattern(
				new AnchorPoint(50, 0, true, true, MarkStyle.Rectangle, anchPointColor),
				new AnchorPoint(100, 20, true, true, MarkStyle.Rectangle, anchPointColor),
				new AnchorPoint(100, 50, true, true, MarkStyle.Rectangle, anchPointColor),
				new AnchorPoint(100, 80, true, true, MarkStyle.Rectangle, anchPointColor),
				new AnchorPoint(50, 100, true, true, MarkStyle.Rectangle, anchPointColor),
				new AnchorPoint(0, 80, true, true, MarkStyle.Rectangle, anchPointColor),
				new AnchorPoint(0, 50, true, true, MarkStyle.Rectangle, anchPointColor),
				new AnchorPoint(0, 20, true, true, MarkStyle.Rectangle, anchPointColor)),
				MindFusion.Diagramming.Shape.FromId("Cloud"), "Cloud", ""));
			entityPicterElements.Add(new DrawNode(new AnchorPattern(
				new AnchorPoint(50, 0, true, true, MarkStyle.Rectangle, anchPointColor),
				new AnchorPoint(100, 20, true, true, MarkStyle.Rectangle, anchPointColor),
				new AnchorPoint(100, 50, true, true, MarkStyle.Rectangle, anchPointColor),
				new AnchorPoint(100, 80, true, true, MarkStyle.Rectangle, anchPointColor),
				new AnchorPoint(50, 100, true, true, MarkStyle.Rectangle, anchPointColor),
				new AnchorPoint(0, 80, true, true, MarkStyle.Rectangle, anchPointColor),
				new AnchorPoint(0, 50, true, true, MarkStyle.Rectangle, anchPointColor),
				new AnchorPoint(0, 20, true, true, MarkStyle.Rectangle, anchPointColor)),
				MindFusion.Diagramming.Shape.FromId("Database"), "Database", ""));
			// Four points, one at the middle of each side: top, left, bottom and right.
			entityPicterElements.Add(new DrawNode(new AnchorPattern(
				new AnchorPoint(50, 0, true, true, MarkStyle.Rectangle, anchPointColor),
				new AnchorPoint(00, 50, true, true, MarkStyle.Rectangle, anchPointColor),
				new AnchorPoint(50, 100, true, true, MarkStyle.Rectangle, anchPointColor),
				new AnchorPoint(100, 50, true, true, MarkStyle.Rectangle, anchPointColor)),
				MindFusion.Diagramming.Shape.FromId("BmpnStartMessage"), "BmpnStartMessage", ""));
			entityPicterElements.Add(new DrawNode(new AnchorPattern(
				new AnchorPoint(50, 0, true, true, MarkStyle.Rectangle, anchPointColor),
				new AnchorPoint(00, 50, true, true, MarkStyle.Rectangle, anchPointColor),
				new AnchorPoint(50, 100, true, true, MarkStyle.Rectangle, anchPointColor),
				new AnchorPoint(100, 50, true, true, MarkStyle.Rectangle, anchPointColor)),
				MindFusion.Diagramming.Shape.FromId("BmpnStartTimer"), "BmpnStartTimer", ""));
			entityPicterElements.Add(new DrawNode(new AnchorPattern(
				new AnchorPoint(50, 0, true, true, MarkStyle.Rectangle, anchPointColor),
				new AnchorPoint(100, 0, true, true, MarkStyle.Rectangle, anchPointColor),
				new AnchorPoint(100, 50, true, true, MarkStyle.Rectangle, anchPointColor),
				new AnchorPoint(45, 90, true, true, MarkStyle.Rectangle, anchPointColor),
				new AnchorPoint(00, 90, true, true, MarkStyle.Rectangle, anchPointColor),
				new AnchorPoint(0, 50, true, true, MarkStyle.Rectangle, anchPointColor)),
				MindFusion.Diagramming.Shape.FromId("MultiDocument"), "Multi-document", ""));
			entityPicterElements.Add(new DrawNode(new AnchorPattern(
				new AnchorPoint(0, 10, true, true, MarkStyle.Rectangle, anchPointColor),
				new AnchorPoint(50, 10, true, true, MarkStyle.Rectangle, anchPointColor),
				new AnchorPoint(100, 10, true, true, MarkStyle.Rectangle, anchPointColor),
				new AnchorPoint(100, 50, true, true, MarkStyle.Rectangle, anchPointColor),
				new AnchorPoint(100, 90, true, true, MarkStyle.Rectangle, anchPointColor),
				new AnchorPoint(50, 90, true, true, MarkStyle.Rectangle, anchPointColor),
				new AnchorPoint(00, 90, true, true, MarkStyle.Rectangle, anchPointColor),
				new AnchorPoint(0, 50, true, true, MarkStyle.Rectangle, anchPointColor)),
				MindFusion.Diagramming.Shape.FromId("Actor"), "Actor", ""));
			// One point at the top middle and three along the bottom edge at 0, 50 and 100
			// percent.
			entityPicterElements.Add(new DrawNode(new AnchorPattern(
				new AnchorPoint(50, 0, true, true, MarkStyle.Rectangle, anchPointColor),
				new AnchorPoint(00, 100, true, true, MarkStyle.Rectangle, anchPointColor),
				new AnchorPoint(50, 100, true, true, MarkStyle.Rectangle, anchPointColor),
				new AnchorPoint(100, 100, true, true, MarkStyle.Rectangle, anchPointColor)),
				MindFusion.Diagramming.Shape.FromId("Alternative"), "Alternative", ""));
			entityPicterElements.Add(new DrawNode(new AnchorPattern(
				new AnchorPoint(50, 0, true, true, MarkStyle.Rectangle, anchPointColor),
				new AnchorPoint(00, 50, true, true, MarkStyle.Rectangle, anchPointColor),
				new AnchorPoint(50, 100, true, true, MarkStyle.Rectangle, anchPointColor),
				new AnchorPoint(100, 50, true, true, MarkStyle.Rectangle, anchPointColor)),
				MindFusion.Diagramming.Shape.FromId("Circle"), "Circle", ""));
			// The fallback entry. The constructor, LoadDrawComponents and the no-metamodel palette
			// all ask for "RoundRect" by name, so renaming it breaks them. It has one anchor at
			// each corner.
			entityPicterElements.Add(new DrawNode(new AnchorPattern(
				new AnchorPoint(0, 0, true, true, MarkStyle.Rectangle, anchPointColor),
				new AnchorPoint(100, 0, true, true, MarkStyle.Rectangle, anchPointColor),
				new AnchorPoint(100, 100, true, true, MarkStyle.Rectangle, anchPointColor),
				new AnchorPoint(0, 100, true, true, MarkStyle.Rectangle, anchPointColor)),
				MindFusion.Diagramming.Shape.FromId("RoundRect"), "RoundRect", ""));
			// Replaces the static list the constructor created, so any editor still open now
			// shares this new palette.
			_EntityPicterElements = entityPicterElements;

			// Arrowhead palette. The names "Arrow", "Rhombus" and "Triangle" are looked up by name
			// in the constructor and in LoadDrawComponents. Relations stored with a
			// PicterElementName are matched against these names too.
			List<DrawConnector> relationPicterElements = new List<DrawConnector>();
			relationPicterElements.Add(new DrawConnector(MindFusion.Diagramming.ArrowHeads.Arrow, "Arrow", ""));
			relationPicterElements.Add(new DrawConnector(MindFusion.Diagramming.ArrowHeads.BackSlash, "Back slash", ""));
			relationPicterElements.Add(new DrawConnector(MindFusion.Diagramming.ArrowHeads.BowArrow, "Bow arrow", ""));
			relationPicterElements.Add(new DrawConnector(MindFusion.Diagramming.ArrowHeads.Circle, "Circle", ""));
			relationPicterElements.Add(new DrawConnector(MindFusion.Diagramming.ArrowHeads.DoubleArrow, "Double arrow", ""));
			relationPicterElements.Add(new DrawConnector(MindFusion.Diagramming.ArrowHeads.None, "None", ""));
			relationPicterElements.Add(new DrawConnector(MindFusion.Diagramming.ArrowHeads.Pentagon, "Pentagon", ""));
			relationPicterElements.Add(new DrawConnector(MindFusion.Diagramming.ArrowHeads.PointerArrow, "Pointer", ""));
			relationPicterElements.Add(new DrawConnector(MindFusion.Diagramming.ArrowHeads.Quill, "Quill", ""));
			relationPicterElements.Add(new DrawConnector(MindFusion.Diagramming.ArrowHeads.Reversed, "Reversed", ""));
			relationPicterElements.Add(new DrawConnector(MindFusion.Diagramming.ArrowHeads.RevTriangle, "Reversed triangle", ""));
			relationPicterElements.Add(new DrawConnector(MindFusion.Diagramming.ArrowHeads.RevWithCirc, "Reversed with Circle", ""));
			relationPicterElements.Add(new DrawConnector(MindFusion.Diagramming.ArrowHeads.RevWithLine, "Reversed with Line", ""));
			relationPicterElements.Add(new DrawConnector(MindFusion.Diagramming.ArrowHeads.Rhombus, "Rhombus", ""));
			relationPicterElements.Add(new DrawConnector(MindFusion.Diagramming.ArrowHeads.Slash, "Slash", ""));
			relationPicterElements.Add(new DrawConnector(MindFusion.Diagramming.ArrowHeads.Tetragon, "Tetragon", ""));
			relationPicterElements.Add(new DrawConnector(MindFusion.Diagramming.ArrowHeads.Triangle, "Triangle", ""));
			_RelationPicterElements = relationPicterElements;
		}

		/// <summary>
		/// Builds the palettes, then fills the two list boxes. Without a metamodel it adds one
		/// entity row and three relation rows. With one, it adds a row for each metamodel type that
		/// may be instantiated.
		/// </summary>
		private void LoadDrawComponents()
		{
			InitDrawComponents();
			if (_CurrentModel.MetaModel == null)
			{
				// The palette's own RoundRect entry is captioned "Сущность" (entity) and added
				// directly, so the list row and the palette entry are the same object.
				DrawNode shape = GetEntityShape("RoundRect");
				shape.Text = ("Сущность");
				lbEntity.Items.Add(shape);
				lbEntity.SelectedIndex = 0;
				// The captions "Наследование", "Ассоциация" and "Агрегация" (inheritance,
				// association, aggregation) must stay the same: Diagram_LinkCreated matches these
				// exact strings to choose the relation type.
				DrawConnector con = GetRelationShape("Triangle");
				con.Text = ("Наследование");
				lbRelation.Items.Add(con);
				con = GetRelationShape("Arrow");
				con.Text = ("Ассоциация");
				lbRelation.Items.Add(con);
				con = GetRelationShape("Rhombus");
				con.Text = ("Агрегация");
				lbRelation.Items.Add(con);

				// Moving the splitter to the full form height pushes the constraint-error list out
				// of view. Fixing the splitter keeps the user from dragging it back.
				splitContainer3.SplitterDistance = this.Size.Height;
				splitContainer3.IsSplitterFixed = true;
			}
			else
			{
				// Each row is a new DrawNode. It reuses the palette shape's anchors, template and
				// name, and its Text is the metamodel entity name. DiagramView_DragDrop and
				// lbEntity_DrawItem look up the metamodel entity by that Text.
				foreach (Entity entity in _CurrentModel.MetaModel.Entities)
				{
					// Types with InstancesCount 0 get no row. DiagramView_DragDrop treats -1 as no
					// limit, and any positive count as a cap.
					if (entity.InstancesCount != 0) 
					{
						DrawNode shape = GetEntityShape(entity.PictureElementName) ?? GetEntityShape("RoundRect");
						lbEntity.Items.Add(new DrawNode(shape.Anchor, shape.Template, shape.Name, entity.Name));
					}
				}
				// Preselects the first row only when there is one, since setting index 0 on an
				// empty list would throw.
				if (lbEntity.Items.Count > 0)
					lbEntity.SelectedIndex = 0;

				// A metarelation is offered only if it is not inheritance and each of its two ends
				// either has a nonzero InstancesCount or a non-null Children.
				foreach (Relation relation in _CurrentModel.MetaModel.Relations)
				{
					if ((relation.Type != RelationType.Inheritance) &&
						   ((relation.SourceEntity.InstancesCount != 0) || (relation.SourceEntity.Children != null)) &&
						   ((relation.TargetEntity.InstancesCount != 0) || (relation.TargetEntity.Children != null)))
					{
						DrawConnector connector = GetRelationShape(relation.PicterElementName);
						// The row's Text is the metarelation name, which Diagram_LinkCreated
						// passes to MetaModel.GetRelation.
						lbRelation.Items.Add(new DrawConnector(connector.Head, connector.Name, relation.Name));
					}
				}
				if (lbRelation.Items.Count > 0)
					lbRelation.SelectedIndex = 0;
			}
		}
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// Disposes designer-created components only on an explicit dispose, not when called
			// from a finalizer.
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmEditor));
			this.Diagram = new MindFusion.Diagramming.Diagram();
			this.splitContainer1 = new System.Windows.Forms.SplitContainer();
			this.splitContainer3 = new System.Windows.Forms.SplitContainer();
			this.tsMainMenu = new System.Windows.Forms.ToolStrip();
			this.tsbZoomIn = new System.Windows.Forms.ToolStripButton();
			this.tsbZoomOut = new System.Windows.Forms.ToolStripButton();
			this.tsbNoZoom = new System.Windows.Forms.ToolStripButton();
			this.tsbShowGrid = new System.Windows.Forms.ToolStripButton();
			this.tsbCheckConstraints = new System.Windows.Forms.ToolStripButton();
			this.DiagramView = new MindFusion.Diagramming.WinForms.DiagramView();
			this.lvErrors = new System.Windows.Forms.ListView();
			this.columnHeader1 = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
			this.splitContainer2 = new System.Windows.Forms.SplitContainer();
			this.TabControl = new System.Windows.Forms.TabControl();
			this.TabEntity = new System.Windows.Forms.TabPage();
			this.lbEntity = new System.Windows.Forms.ListBox();
			this.TabRelation = new System.Windows.Forms.TabPage();
			this.lbRelation = new System.Windows.Forms.ListBox();
			this.PropertyGrid = new System.Windows.Forms.PropertyGrid();
			this.SmallDiagram = new MindFusion.Diagramming.Diagram();
			this.ContextMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.cmProperties = new System.Windows.Forms.ToolStripMenuItem();
			((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
			this.splitContainer1.Panel1.SuspendLayout();
			this.splitContainer1.Panel2.SuspendLayout();
			this.splitContainer1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.splitContainer3)).BeginInit();
			this.splitContainer3.Panel1.SuspendLayout();
			this.splitContainer3.Panel2.SuspendLayout();
			this.splitContainer3.SuspendLayout();
			this.tsMainMenu.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.splitContainer2)).BeginInit();
			this.splitContainer2.Panel1.SuspendLayout();
			this.splitContainer2.Panel2.SuspendLayout();
			this.splitContainer2.SuspendLayout();
			this.TabControl.SuspendLayout();
			this.TabEntity.SuspendLayout();
			this.TabRelation.SuspendLayout();
			this.ContextMenu.SuspendLayout();
			this.SuspendLayout();
			// 
			// Diagram
			// 
			this.Diagram.AllowSplitLinks = true;
			this.Diagram.BackBrush = new MindFusion.Drawing.SolidBrush("#FFFFFFFF");
			this.Diagram.GridSizeX = 3F;
			this.Diagram.GridSizeY = 3F;
			this.Diagram.LinkBrush = new MindFusion.Drawing.SolidBrush("#FFFFFFFF");
			this.Diagram.LinkCrossings = MindFusion.Diagramming.LinkCrossings.Draw;
			this.Diagram.ShadowsStyle = MindFusion.Diagramming.ShadowsStyle.NoShadow;
			this.Diagram.ShowGrid = true;
			this.Diagram.LinkCreated += new MindFusion.Diagramming.LinkEventHandler(this.Diagram_LinkCreated);
			this.Diagram.LinkModified += new MindFusion.Diagramming.LinkEventHandler(this.Diagram_LinkModified);
			this.Diagram.NodeModified += new MindFusion.Diagramming.NodeEventHandler(this.Diagram_NodeModified);
			this.Diagram.LinkClicked += new MindFusion.Diagramming.LinkEventHandler(this.Diagram_LinkClicked);
			this.Diagram.NodeClicked += new MindFusion.Diagramming.NodeEventHandler(this.Diagram_NodeClicked);
			this.Diagram.LinkDoubleClicked += new MindFusion.Diagramming.LinkEventHandler(this.Diagram_LinkDoubleClicked);
			this.Diagram.NodeDoubleClicked += new MindFusion.Diagramming.NodeEventHandler(this.Diagram_NodeDoubleClicked);
			this.Diagram.LinkDeactivated += new MindFusion.Diagramming.LinkEventHandler(this.Diagram_LinkDeactivated);
			this.Diagram.NodeDeactivated += new MindFusion.Diagramming.NodeEventHandler(this.Diagram_NodeDeactivated);
			this.Diagram.LinkDeleting += new MindFusion.Diagramming.LinkValidationEventHandler(this.Diagram_LinkDeleting);
			this.Diagram.NodeDeleting += new MindFusion.Diagramming.NodeValidationEventHandler(this.Diagram_NodeDeleting);
			// 
			// splitContainer1
			// 
			this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.splitContainer1.Location = new System.Drawing.Point(0, 0);
			this.splitContainer1.Name = "splitContainer1";
			// 
			// splitContainer1.Panel1
			// 
			this.splitContainer1.Panel1.Controls.Add(this.splitContainer3);
			// 
			// splitContainer1.Panel2
			// 
			this.splitContainer1.Panel2.Controls.Add(this.splitContainer2);
			this.splitContainer1.Size = new System.Drawing.Size(1113, 698);
			this.splitContainer1.SplitterDistance = 810;
			this.splitContainer1.TabIndex = 0;
			// 
			// splitContainer3
			// 
			this.splitContainer3.Dock = System.Windows.Forms.DockStyle.Fill;
			this.splitContainer3.Location = new System.Drawing.Point(0, 0);
			this.splitContainer3.Name = "splitContainer3";
			this.splitContainer3.Orientation = System.Windows.Forms.Orientation.Horizontal;
			// 
			// splitContainer3.Panel1
			// 
			this.splitContainer3.Panel1.Controls.Add(this.tsMainMenu);
			this.splitContainer3.Panel1.Controls.Add(this.DiagramView);
			// 
			// splitContainer3.Panel2
			// 
			this.splitContainer3.Panel2.Controls.Add(this.lvErrors);
			this.splitContainer3.Size = new System.Drawing.Size(810, 698);
			this.splitContainer3.SplitterDistance = 518;
			this.splitContainer3.TabIndex = 4;
			// 
			// tsMainMenu
			// 
			this.tsMainMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsbZoomIn,
            this.tsbZoomOut,
            this.tsbNoZoom,
            this.tsbShowGrid,
            this.tsbCheckConstraints});
			this.tsMainMenu.Location = new System.Drawing.Point(0, 0);
			this.tsMainMenu.Name = "tsMainMenu";
			this.tsMainMenu.Size = new System.Drawing.Size(810, 25);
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
			// tsbCheckConstraints
			// 
			this.tsbCheckConstraints.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.tsbCheckConstraints.Image = ((System.Drawing.Image)(resources.GetObject("tsbCheckConstraints.Image")));
			this.tsbCheckConstraints.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.tsbCheckConstraints.Name = "tsbCheckConstraints";
			this.tsbCheckConstraints.Size = new System.Drawing.Size(23, 22);
			this.tsbCheckConstraints.Text = "Проверить ограничения";
			this.tsbCheckConstraints.Click += new System.EventHandler(this.tsbCheckConstraints_Click);
			// 
			// DiagramView
			// 
			this.DiagramView.AllowDrop = true;
			this.DiagramView.AllowLinkCursor = System.Windows.Forms.Cursors.Cross;
			this.DiagramView.BackColor = System.Drawing.SystemColors.ControlLightLight;
			this.DiagramView.Behavior = MindFusion.Diagramming.Behavior.LinkCreation;
			this.DiagramView.Diagram = this.Diagram;
			this.DiagramView.Dock = System.Windows.Forms.DockStyle.Fill;
			this.DiagramView.Location = new System.Drawing.Point(0, 0);
			this.DiagramView.Name = "DiagramView";
			this.DiagramView.Size = new System.Drawing.Size(810, 518);
			this.DiagramView.TabIndex = 1;
			this.DiagramView.DragDrop += new System.Windows.Forms.DragEventHandler(this.DiagramView_DragDrop);
			this.DiagramView.DragOver += new System.Windows.Forms.DragEventHandler(this.DiagramView_DragOver);
			// 
			// lvErrors
			// 
			this.lvErrors.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1});
			this.lvErrors.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lvErrors.GridLines = true;
			this.lvErrors.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
			this.lvErrors.Location = new System.Drawing.Point(0, 0);
			this.lvErrors.Name = "lvErrors";
			this.lvErrors.Size = new System.Drawing.Size(810, 176);
			this.lvErrors.TabIndex = 3;
			this.lvErrors.UseCompatibleStateImageBehavior = false;
			this.lvErrors.View = System.Windows.Forms.View.Details;
			// 
			// columnHeader1
			// 
			this.columnHeader1.Text = "Нарушения ограничений, налагаемых на модель";
			this.columnHeader1.Width = 904;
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
			this.splitContainer2.Panel1.Controls.Add(this.TabControl);
			// 
			// splitContainer2.Panel2
			// 
			this.splitContainer2.Panel2.Controls.Add(this.PropertyGrid);
			this.splitContainer2.Size = new System.Drawing.Size(299, 698);
			this.splitContainer2.SplitterDistance = 355;
			this.splitContainer2.TabIndex = 0;
			// 
			// TabControl
			// 
			this.TabControl.Controls.Add(this.TabEntity);
			this.TabControl.Controls.Add(this.TabRelation);
			this.TabControl.Dock = System.Windows.Forms.DockStyle.Fill;
			this.TabControl.Location = new System.Drawing.Point(0, 0);
			this.TabControl.Name = "TabControl";
			this.TabControl.SelectedIndex = 0;
			this.TabControl.Size = new System.Drawing.Size(299, 355);
			this.TabControl.TabIndex = 0;
			// 
			// TabEntity
			// 
			this.TabEntity.Controls.Add(this.lbEntity);
			this.TabEntity.Location = new System.Drawing.Point(4, 22);
			this.TabEntity.Name = "TabEntity";
			this.TabEntity.Padding = new System.Windows.Forms.Padding(3);
			this.TabEntity.Size = new System.Drawing.Size(291, 329);
			this.TabEntity.TabIndex = 0;
			this.TabEntity.Text = "Сущности";
			this.TabEntity.UseVisualStyleBackColor = true;
			// 
			// lbEntity
			// 
			this.lbEntity.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.lbEntity.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lbEntity.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
			this.lbEntity.Location = new System.Drawing.Point(3, 3);
			this.lbEntity.Name = "lbEntity";
			this.lbEntity.Size = new System.Drawing.Size(285, 323);
			this.lbEntity.Sorted = true;
			this.lbEntity.TabIndex = 0;
			this.lbEntity.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.lbEntity_DrawItem);
			this.lbEntity.MeasureItem += new System.Windows.Forms.MeasureItemEventHandler(this.lbEntity_MeasureItem);
			this.lbEntity.MouseDown += new System.Windows.Forms.MouseEventHandler(this.lbEntity_MouseDown);
			// 
			// TabRelation
			// 
			this.TabRelation.Controls.Add(this.lbRelation);
			this.TabRelation.Location = new System.Drawing.Point(4, 22);
			this.TabRelation.Name = "TabRelation";
			this.TabRelation.Padding = new System.Windows.Forms.Padding(3);
			this.TabRelation.Size = new System.Drawing.Size(291, 329);
			this.TabRelation.TabIndex = 1;
			this.TabRelation.Text = "Отношения";
			this.TabRelation.UseVisualStyleBackColor = true;
			// 
			// lbRelation
			// 
			this.lbRelation.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.lbRelation.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lbRelation.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
			this.lbRelation.Location = new System.Drawing.Point(3, 3);
			this.lbRelation.Name = "lbRelation";
			this.lbRelation.Size = new System.Drawing.Size(285, 323);
			this.lbRelation.Sorted = true;
			this.lbRelation.TabIndex = 0;
			this.lbRelation.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.lbRelation_DrawItem);
			this.lbRelation.MeasureItem += new System.Windows.Forms.MeasureItemEventHandler(this.lbRelation_MeasureItem);
			this.lbRelation.SelectedIndexChanged += new System.EventHandler(this.lbRelation_SelectedIndexChanged);
			// 
			// PropertyGrid
			// 
			this.PropertyGrid.Dock = System.Windows.Forms.DockStyle.Fill;
			this.PropertyGrid.HelpVisible = false;
			this.PropertyGrid.LineColor = System.Drawing.Color.White;
			this.PropertyGrid.Location = new System.Drawing.Point(0, 0);
			this.PropertyGrid.Name = "PropertyGrid";
			this.PropertyGrid.PropertySort = System.Windows.Forms.PropertySort.NoSort;
			this.PropertyGrid.Size = new System.Drawing.Size(299, 339);
			this.PropertyGrid.TabIndex = 0;
			this.PropertyGrid.ToolbarVisible = false;
			this.PropertyGrid.PropertyValueChanged += new System.Windows.Forms.PropertyValueChangedEventHandler(this.PropertyGrid_PropertyValueChanged);
			// 
			// SmallDiagram
			// 
			this.SmallDiagram.GridSizeX = 3F;
			this.SmallDiagram.GridSizeY = 3F;
			this.SmallDiagram.LinkBrush = new MindFusion.Drawing.SolidBrush("#FFFFFFFF");
			this.SmallDiagram.LinkCrossings = MindFusion.Diagramming.LinkCrossings.Draw;
			this.SmallDiagram.LinkEndsMovable = false;
			this.SmallDiagram.MeasureUnit = System.Drawing.GraphicsUnit.Pixel;
			this.SmallDiagram.RoutingOptions.GridSize = 16F;
			this.SmallDiagram.RoutingOptions.NodeVicinitySize = 48F;
			this.SmallDiagram.ShadowsStyle = MindFusion.Diagramming.ShadowsStyle.NoShadow;
			this.SmallDiagram.ShowGrid = true;
			this.SmallDiagram.LinkClicked += new MindFusion.Diagramming.LinkEventHandler(this.Diagram_LinkClicked);
			this.SmallDiagram.NodeClicked += new MindFusion.Diagramming.NodeEventHandler(this.Diagram_NodeClicked);
			this.SmallDiagram.NodeDeactivated += new MindFusion.Diagramming.NodeEventHandler(this.Diagram_NodeDeactivated);
			// 
			// ContextMenu
			// 
			this.ContextMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.cmProperties});
			this.ContextMenu.Name = "ContextMenu";
			this.ContextMenu.Size = new System.Drawing.Size(126, 26);
			// 
			// cmProperties
			// 
			this.cmProperties.Image = ((System.Drawing.Image)(resources.GetObject("cmProperties.Image")));
			this.cmProperties.ImageTransparentColor = System.Drawing.Color.White;
			this.cmProperties.Name = "cmProperties";
			this.cmProperties.Size = new System.Drawing.Size(125, 22);
			this.cmProperties.Text = "Свойства";
			this.cmProperties.Click += new System.EventHandler(this.cmProperties_Click);
			// 
			// frmEditor
			//
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(1113, 698);
			this.Controls.Add(this.splitContainer1);
			this.Name = "frmEditor";
			this.Text = "Редактирование модели";
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmEditor_FormClosing);
			this.splitContainer1.Panel1.ResumeLayout(false);
			this.splitContainer1.Panel2.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
			this.splitContainer1.ResumeLayout(false);
			this.splitContainer3.Panel1.ResumeLayout(false);
			this.splitContainer3.Panel1.PerformLayout();
			this.splitContainer3.Panel2.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.splitContainer3)).EndInit();
			this.splitContainer3.ResumeLayout(false);
			this.tsMainMenu.ResumeLayout(false);
			this.tsMainMenu.PerformLayout();
			this.splitContainer2.Panel1.ResumeLayout(false);
			this.splitContainer2.Panel2.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.splitContainer2)).EndInit();
			this.splitContainer2.ResumeLayout(false);
			this.TabControl.ResumeLayout(false);
			this.TabEntity.ResumeLayout(false);
			this.TabRelation.ResumeLayout(false);
			this.ContextMenu.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// True once the user has dropped, deleted, linked, moved or edited anything since the
		/// constructor cleared it.
		/// </summary>
		public bool Modified
		{
			get
			{
				return _Modified;
			}
		}

		/// <summary>
		/// Linear search of the node palette. Both names are upper-cased and trimmed before
		/// comparison, so " roundrect " finds "RoundRect". Returns the shared palette object
		/// itself, or null when no entry matches.
		/// </summary>
		private DrawNode GetEntityShape(string pShapeName)
		{
			foreach (DrawNode item in _EntityPicterElements)
			{
				if (item.Name.ToUpper().Trim() == pShapeName.ToUpper().Trim())
					return item;
			}
			return null;
		}

		/// <summary>
		/// Same case-insensitive, trimmed search as GetEntityShape, over the arrowhead palette.
		/// Returns null when nothing matches.
		/// </summary>
		private DrawConnector GetRelationShape(string pShapeName)
		{
			foreach (DrawConnector item in _RelationPicterElements)
			{
				if (item.Name.ToUpper().Trim() == pShapeName.ToUpper().Trim())
					return item;
			}
			return null;
		}

		/// <summary>
		/// Returns the first node of pDiagram whose text equals NodeName after trimming and
		/// upper-casing, or null. Each node is read through a ShapeNode cast.
		/// </summary>
		private DiagramNode GetNode(MindFusion.Diagramming.Diagram pDiagram, string NodeName)
		{
			foreach (DiagramNode item in pDiagram.Nodes)
			{
				if ((item as ShapeNode).Text.ToUpper().Trim() == NodeName.ToUpper().Trim())
					return item;
			}
			return null;
		}

		/// <summary>
		/// Returns the first link of the main diagram whose text matches LinkName
		/// case-insensitively after trimming, or null.
		/// </summary>
		private DiagramLink GetLink(string LinkName)
		{
			foreach (DiagramLink item in Diagram.Links)
			{
				if (item.Text.ToUpper().Trim() == LinkName.ToUpper().Trim())
					return item;
			}
			return null;
		}

		/// <summary>
		/// Clears only the entity side of the selection. _SelectedItem keeps the last clicked item.
		/// </summary>
		private void Diagram_NodeDeactivated(object sender, MindFusion.Diagramming.NodeEventArgs e)
		{
			PropertyGrid.SelectedObject = null;
			_SelectedEntity = null;

		}

		/// <summary>
		/// Clears only the relation side of the selection and empties the property grid.
		/// </summary>
		private void Diagram_LinkDeactivated(object sender, MindFusion.Diagramming.LinkEventArgs e)
		{
			PropertyGrid.SelectedObject = null;
			_SelectedRelation = null;
		}

		/// <summary>
		/// Selects the entity whose name equals the node's text. If no entity has that name,
		/// GetEntity's result goes straight to the grid, and nothing shows there.
		/// </summary>
		private void Diagram_NodeClicked(object sender, MindFusion.Diagramming.NodeEventArgs e)
		{
			
			ShapeNode node = e.Node as ShapeNode;

			if (node != null)
			{
				_SelectedEntity = _CurrentModel.GetEntity(node.Text);
				_SelectedRelation = null;
				_SelectedItem = node;
				PropertyGrid.SelectedObject = _SelectedEntity;
			}

			// The selection is set before the menu opens, so "Свойства" (properties) acts on the
			// node just clicked. The click point is in document units and is converted to view
			// client pixels.
			if (e.MouseButton != MouseButtons.Right)
				return;
			Point MousePos = DiagramView.DocToClient(e.MousePosition);
			ContextMenu.Show(DiagramView, MousePos);
		}

		/// <summary>
		/// Mirrors Diagram_NodeClicked for links: the relation is found by the link's text and the
		/// entity selection is cleared.
		/// </summary>
		private void Diagram_LinkClicked(object sender, MindFusion.Diagramming.LinkEventArgs e)
		{
			
			DiagramLink link = e.Link;

			if (link != null)
			{
				_SelectedRelation = _CurrentModel.GetRelation(link.Text);
				_SelectedEntity = null;
				_SelectedItem = link;
				PropertyGrid.SelectedObject = _SelectedRelation;
			}

			if (e.MouseButton != MouseButtons.Right)
				return;
			Point MousePos = DiagramView.DocToClient(e.MousePosition);
			ContextMenu.Show(DiagramView, MousePos);
		}

		/// <summary>
		/// Shared row painter for both palettes. The text starts 32 pixels from the left, leaving
		/// room for the 24-pixel icon the calling handler draws at an offset of 3.
		/// </summary>
		private void ListBox_DrawItem(ListBox lb, System.Windows.Forms.DrawItemEventArgs e)
		{
			Rectangle r = e.Bounds;
			r.Inflate(-1, -1);

			RectangleF rectf = new RectangleF(e.Bounds.Left + 32, e.Bounds.Top, e.Bounds.Width - 32, e.Bounds.Height);

			System.Drawing.SolidBrush brush = new System.Drawing.SolidBrush(Color.Black);
			System.Drawing.Pen pen = new System.Drawing.Pen(Color.Goldenrod);
			System.Drawing.SolidBrush highlightBrush = new System.Drawing.SolidBrush(Color.LightYellow);
			StringFormat sf = StringFormat.GenericDefault;
			sf.LineAlignment = StringAlignment.Center;

			// A selected row gets a light-yellow fill and a goldenrod border inside a rectangle
			// shrunk by one pixel on each side. An unselected row is filled white over its full
			// bounds.
			if ((e.State & DrawItemState.Selected) > 0)
			{
				e.Graphics.FillRectangle(highlightBrush, r);
				e.Graphics.DrawRectangle(pen, r);

			}
			else
			{
				System.Drawing.SolidBrush bckBrush = new System.Drawing.SolidBrush(Color.White);
				e.Graphics.FillRectangle(bckBrush, e.Bounds);
				bckBrush.Dispose();
			}

			// The list box's Name decides whether its items are read as DrawNode or as
			// DrawConnector.
			if (lb.Name == "lbEntity")
			{
				DrawNode shape = lb.Items[e.Index] as DrawNode;
				e.Graphics.DrawString(shape.Text, lbEntity.Font, brush, rectf, sf);

			}
			else
			{
				DrawConnector con = lb.Items[e.Index] as DrawConnector;
				e.Graphics.DrawString(con.Text, lbRelation.Font, brush, rectf, sf);
			}

			brush.Dispose();
			pen.Dispose();
			highlightBrush.Dispose();
		}

		/// <summary>
		/// Draws an entity palette row: text through ListBox_DrawItem, then an icon rendered by
		/// SmallDiagram. Index is -1 when there is no item to draw, so nothing is painted.
		/// </summary>
		private void lbEntity_DrawItem(object sender, System.Windows.Forms.DrawItemEventArgs e)
		{
			if (e.Index < 0)
				return;

			ListBox_DrawItem(lbEntity, e);

			// The scratch diagram's background matches the row highlight, so the icon blends with
			// the row.
			if ((e.State & DrawItemState.Selected) > 0)
				SmallDiagram.BackBrush = new MindFusion.Drawing.SolidBrush(Color.LightYellow);
			else
				SmallDiagram.BackBrush = new MindFusion.Drawing.SolidBrush(Color.White);

			// Cleared on every row, so only one node is rendered. With SmallDiagram measured in
			// pixels, the node is 24x24 at (1,1).
			SmallDiagram.ClearAll();
			ShapeNode node = SmallDiagram.Factory.CreateShapeNode(1, 1, 24, 24);
			DrawNode dNode = lbEntity.Items[e.Index] as DrawNode;
			node.Shape = dNode.Template;
			// Only with a metamodel does the icon take the fill color of the metamodel entity
			// named by the row's Text. Otherwise the node keeps the default brush.
			if (_CurrentModel.MetaModel != null)
				node.Brush = new MindFusion.Drawing.SolidBrush(_CurrentModel.MetaModel.GetEntity(dNode.Text).FillColor);
			if (_CurrentModel.MetaModel != null)
			{
				Entity entity = _CurrentModel.MetaModel.GetEntity(dNode.Text);
				if ((entity != null) && (entity.PictureFileName != "") && (System.IO.File.Exists(entity.PictureFileName)))
				{
					node.Image = Image.FromFile(entity.PictureFileName);
					node.TextFormat.LineAlignment = StringAlignment.Near;
				}
				else
					node.TextFormat.LineAlignment = StringAlignment.Center;
			}

			Bitmap bitmap = SmallDiagram.CreateImage();
			// The picture is loaded for this one draw, so it is released, with its file, here.
			if (node.Image != null)
				node.Image.Dispose();
			Rectangle destRect = new Rectangle(e.Bounds.Left + 3, e.Bounds.Top + 4, 24, 24);
			// Copies the 26x26 pixel area starting at (1,1) of the rendered bitmap into a 24x24
			// box, 3 pixels in and 4 pixels down from the row's corner.
			e.Graphics.DrawImage(bitmap, destRect, 1, 1, 26, 26, GraphicsUnit.Pixel);
			bitmap.Dispose();
		}

		/// <summary>
		/// Draws a relation palette row. Its icon is a link between two hidden nodes, so only the
		/// line and its arrowhead appear.
		/// </summary>
		private void lbRelation_DrawItem(object sender, System.Windows.Forms.DrawItemEventArgs e)
		{
			if (e.Index < 0)
				return;

			ListBox_DrawItem(lbRelation, e);

			if ((e.State & DrawItemState.Selected) > 0)
				SmallDiagram.BackBrush = new MindFusion.Drawing.SolidBrush(Color.LightYellow);
			else
				SmallDiagram.BackBrush = new MindFusion.Drawing.SolidBrush(Color.White);

			SmallDiagram.ClearAll();
			// The hidden end nodes are 5 units wide, at x -4 and x 18, so the link runs across
			// roughly the 24-pixel icon width.
			ShapeNode origin = SmallDiagram.Factory.CreateShapeNode(-4, 1, 5, 24);
			ShapeNode destination = SmallDiagram.Factory.CreateShapeNode(18, 1, 5, 24);
			DiagramLink link = SmallDiagram.Factory.CreateDiagramLink(origin, destination);
			origin.Visible = false;
			destination.Visible = false;
			DrawConnector dlink = lbRelation.Items[e.Index] as DrawConnector;
			link.HeadShape = dlink.Head;

			Bitmap bitmap = SmallDiagram.CreateImage();
			Rectangle destRect = new Rectangle(e.Bounds.Left + 3, e.Bounds.Top + 4, 24, 24);
			e.Graphics.DrawImage(bitmap, destRect, 1, 1, 26, 26, GraphicsUnit.Pixel);
			bitmap.Dispose();
		}

		/// <summary>
		/// Drag-and-drop payload holding the entity palette row index. Its type also serves as the
		/// data format that DragOver and DragDrop test for.
		/// </summary>
		internal class NodeDragItem
		{
			private int _index;

			public NodeDragItem(int index)
			{
				_index = index;
			}

			public int Index { get { return _index; } }

			/// <summary>
			/// Returns the runtime type by creating a throwaway instance. The result is the same as
			/// typeof(NodeDragItem).
			/// </summary>
			public static Type _GetType()
			{
				return (new NodeDragItem(0)).GetType();
			}

		}

		/// <summary>
		/// Drop flow: a 20x20 node with the palette shape is created at the drop point, then the
		/// entity dialog runs. On cancel, a failed uniqueness check or an exceeded instance limit,
		/// the last node in Diagram.Nodes is removed, and that is the node just created.
		/// </summary>
		private void DiagramView_DragDrop(object sender, DragEventArgs e)
		{
			if (e.Data.GetDataPresent(NodeDragItem._GetType()))
			{
				NodeDragItem item = (NodeDragItem)e.Data.GetData(NodeDragItem._GetType());
				// The shape comes from the palette row in the drag payload, taken at mouse-down.
				DrawNode draggedPicter = lbEntity.Items[item.Index] as DrawNode;

				ShapeNode node = null;

				// The node is built only for an index that is within the palette's rows.
				if ((item.Index >= 0) && (item.Index < lbEntity.Items.Count))
				{

					// Drag coordinates are screen pixels. They are mapped to view client pixels
					// and then to diagram document units.
					Point m = DiagramView.PointToClient(new Point(e.X, e.Y));
					PointF p = DiagramView.ClientToDoc(m);
					
					AnchorPattern anchors = draggedPicter.Anchor;
					foreach (AnchorPoint anchorPoint in anchors.Points)
					{
						anchorPoint.MarkStyle = _anchorStyle;
						anchorPoint.Color = _anchorColor;
					}
					node = Diagram.Factory.CreateShapeNode(p, new SizeF(20,20));
					node.Shape = draggedPicter.Template;
					node.AnchorPattern = anchors;
					// InvisibleMove hides the node's selection handles but still lets the node be
					// moved.
					node.HandlesStyle = HandlesStyle.InvisibleMove;
				}
				// Without a metamodel the dialog gets no prototype. The new entity takes its font
				// and fill from the node's current font and brush.
				if (_CurrentModel.MetaModel == null)
				{
					frmCreateEntity FrmCEnt = new frmCreateEntity(_CurrentModel, null, draggedPicter.Name);
					if (FrmCEnt.ShowDialog() == DialogResult.OK)
					{
						// The entity is created only if CheckEntityUniqueness accepts the name
						// together with the unique flag chosen in the dialog.
						if (_CurrentModel.CheckEntityUniqueness(FrmCEnt.EntityName, FrmCEnt.EntityUnique, null))
						{
							Entity entity = new Entity(FrmCEnt.EntityName, FrmCEnt.InstancesCount, FrmCEnt.EntityAttributes,
								FrmCEnt.EntityOperations, FrmCEnt.EntityConstraints, FrmCEnt.EntityUnique, FrmCEnt.EntityDescription,
								_CurrentModel, FrmCEnt.PrototypeEntity, FrmCEnt.PictureElementName, FrmCEnt.PictureFileName, node.Bounds, node.Font, ((node.Brush as MindFusion.Drawing.SolidBrush).Color));
							_Modified = true;
							if (node != null)
							{
								node.Text = FrmCEnt.EntityName;
								if (FrmCEnt.EntityName != "")
								{
									// The fill is read back from the entity the model returns for
									// the new name, so the node shows the model's color.
									node.Brush = new MindFusion.Drawing.SolidBrush(_CurrentModel.GetEntity(FrmCEnt.EntityName).FillColor);
								}
							}
						}
						else
						{
							MessageBox.Show("Сущность с таким именем уже существует. Введите другое имя сущности",
								"Ошибка при создании сущности", MessageBoxButtons.OK, MessageBoxIcon.Error);
							Diagram.Nodes.Remove(Diagram.Nodes[Diagram.Nodes.Count - 1]);
						}
					}
					else
						Diagram.Nodes.Remove(Diagram.Nodes[Diagram.Nodes.Count - 1]);
				}
				else
				{
					// The metamodel entity chosen as prototype is the one named by the palette
					// row's Text.
					frmCreateEntity FrmCEnt = new frmCreateEntity(_CurrentModel, _CurrentModel.MetaModel.GetEntity(draggedPicter.Text), draggedPicter.Name);
					// A type may be instantiated when its InstancesCount is -1, or when the
					// model's current count of entities built from it is below that number. For
					// example, a limit of 2 with 2 already placed leads to the error branch.
					if ((_CurrentModel.MetaModel.GetEntity(draggedPicter.Text).InstancesCount == -1) ||
						(_CurrentModel.MetaModel.GetEntity(draggedPicter.Text).InstancesCount > _CurrentModel.GetEntityCountFromPrototype(_CurrentModel.MetaModel.GetEntity(draggedPicter.Text))))
					{
						if (FrmCEnt.ShowDialog() == DialogResult.OK)
						{
							// In this mode the unique flag, font and fill come from the prototype
							// entity rather than from the dialog.
							Entity entity = new Entity(FrmCEnt.EntityName, FrmCEnt.InstancesCount, FrmCEnt.EntityAttributes,
								FrmCEnt.EntityOperations, FrmCEnt.EntityConstraints, FrmCEnt.PrototypeEntity.UniqueFlag, FrmCEnt.EntityDescription,
								_CurrentModel, FrmCEnt.PrototypeEntity, FrmCEnt.PictureElementName, FrmCEnt.PictureFileName, node.Bounds, FrmCEnt.PrototypeEntity.TextFont, FrmCEnt.PrototypeEntity.FillColor);
							_Modified = true;
							if (node != null)
							{
								node.Text = FrmCEnt.EntityName;
								if (FrmCEnt.EntityName != "")
								{
									node.Brush = new MindFusion.Drawing.SolidBrush(_CurrentModel.GetEntity(FrmCEnt.EntityName).FillColor);
								}
								if ((FrmCEnt.PictureFileName != "") && (System.IO.File.Exists(FrmCEnt.PictureFileName)))
								{
									node.Image = Image.FromFile(FrmCEnt.PictureFileName);
									node.TextFormat.LineAlignment = StringAlignment.Near;
								}
								else
									node.TextFormat.LineAlignment = StringAlignment.Center;
							}
						}
						else
							Diagram.Nodes.Remove(Diagram.Nodes[Diagram.Nodes.Count - 1]);
					}
					else
					{
						// The message quotes the type name and its instance limit, then the
						// freshly created node is removed.
						MessageBox.Show("Сущностей типа " + draggedPicter.Text + " можно создать "+_CurrentModel.MetaModel.GetEntity(draggedPicter.Text).InstancesCount+                            
							" экземпляра. Допустимое число сущностей на диаграмме уже создано",
							"Ошибка при создании сущности", MessageBoxButtons.OK);
						Diagram.Nodes.Remove(Diagram.Nodes[Diagram.Nodes.Count - 1]);
					}
				}
			}
		}

		/// <summary>
		/// Only a NodeDragItem payload may be dropped, and only as a copy. Any other data shows the
		/// no-drop cursor.
		/// </summary>
		private void DiagramView_DragOver(object sender, DragEventArgs e)
		{
			if (e.Data.GetDataPresent(NodeDragItem._GetType()))
			{
				e.Effect = DragDropEffects.Copy;
			}
			else
			{
				e.Effect = DragDropEffects.None;
			}
		}

		/// <summary>
		/// The entity removed from the model is the one whose name is the text of the node passed
		/// in the event.
		/// </summary>
		private void Diagram_NodeDeleting(object sender, MindFusion.Diagramming.NodeValidationEventArgs e)
		{
			// The handler does not cancel the event, so the node is always deleted along with its
			// model entity.
			ShapeNode node = e.Node as ShapeNode;
			_CurrentModel.DeleteEntity(node.Text);
			_Modified = true;
		}

		private void lbEntity_MeasureItem(object sender, System.Windows.Forms.MeasureItemEventArgs e)
		{
			// Rows are 32 pixels high, enough for the 24-pixel icon drawn 4 pixels below the row
			// top.
			e.ItemHeight = 32;
		}

		private void lbEntity_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			// Any mouse button starts a copy drag carrying SelectedIndex as it stands when the
			// button goes down, or -1 when no row is selected.
			DoDragDrop(new NodeDragItem(lbEntity.SelectedIndex), DragDropEffects.Copy);
		}

		/// <summary>
		/// As with nodes, the relation removed is the one named by the text of the link passed in
		/// the event.
		/// </summary>
		private void Diagram_LinkDeleting(object sender, MindFusion.Diagramming.LinkValidationEventArgs e)
		{
			// The deletion is not cancelled, so the link and the relation named by its text go
			// together.
			_CurrentModel.DeleteRelation(e.Link.Text);
			_Modified = true;
		}

		private void lbRelation_MeasureItem(object sender, System.Windows.Forms.MeasureItemEventArgs e)
		{
			// Same 32-pixel row height as the entity palette, matching the arrowhead icon.
			e.ItemHeight = 32;
		}

		/// <summary>
		/// Sets the head shape for links the user draws next.
		/// </summary>
		private void lbRelation_SelectedIndexChanged(object sender, EventArgs e)
		{
			int index = lbRelation.SelectedIndex;
			// SelectedIndex is -1 when nothing is selected, so the range check skips that case.
			if ((index >= 0) && (index < lbRelation.Items.Count))
			{
				DrawConnector dlink = lbRelation.Items[index] as DrawConnector;
				Diagram.LinkHeadShape = dlink.Head;
			}
		}

		/// <summary>
		/// Checks a newly drawn link against the selected relation row and the model's rules. If
		/// anything fails it removes the link; otherwise it creates the relation and names the link
		/// after it. Each failed check removes the link at the end of Diagram.Links, which is the
		/// one just drawn.
		/// </summary>
		private void Diagram_LinkCreated(object sender, MindFusion.Diagramming.LinkEventArgs e)
		{


			if (lbRelation.SelectedItems.Count == 0)
			{
				Diagram.Links.Remove(Diagram.Links[Diagram.Links.Count - 1]);
				MessageBox.Show("Не выбран тип отношения. Выберите тип создаваемого отношения.", "Ошибка при создании отношения", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
			else
			{
                // AlignAlways keeps the relation name laid out along the link.
                e.Link.TextStyle = LinkTextStyle.AlignAlways;
				ShapeNode origin = e.Link.Origin as ShapeNode;
				ShapeNode destination = e.Link.Destination as ShapeNode;
				DrawConnector dlink = lbRelation.SelectedItems[0] as DrawConnector;
				// The end entities are found by node text. Both endpoints are read as ShapeNode.
				Entity sourceEntity = _CurrentModel.GetEntity(origin.Text);
				Entity targetEntity = _CurrentModel.GetEntity(destination.Text);

				if (_CurrentModel.MetaModel == null)
				{
					frmCreateRelation FrmCRel = new frmCreateRelation(_CurrentModel, null, dlink.Name, sourceEntity, targetEntity);
					RelationType relationType = RelationType.Association;
					// The type comes from the row caption set in LoadDrawComponents. A caption
					// matching none of the three cases leaves the Association default.
					switch (dlink.Text)
					{
						case "Агрегация": relationType = RelationType.Aggregation;
							break;
						case "Ассоциация": relationType = RelationType.Association;
							break;
						case "Наследование": relationType = RelationType.Inheritance;
							break;
					}
					// Only single inheritance is allowed: an inheritance link is rejected when the
					// source entity already has a Parent.
					if ((relationType == RelationType.Inheritance) && (sourceEntity.Parent != null))
					{
						MessageBox.Show("Нельзя создать множественное наследование", "Ошибка при создании отношения наследования", MessageBoxButtons.OK, MessageBoxIcon.Error);
						Diagram.Links.Remove(Diagram.Links[Diagram.Links.Count - 1]);
					}
					else if ((origin == destination) && (relationType != RelationType.Association))
					{
						MessageBox.Show("Нельзя создать отношение наследования или агрегации, у которого сущность-источник и сущность-приемник совпадают",
							"Ошибка при создании отношения", MessageBoxButtons.OK, MessageBoxIcon.Error);
						Diagram.Links.Remove(Diagram.Links[Diagram.Links.Count - 1]);
					}
					else if (FrmCRel.ShowDialog() == DialogResult.OK)
					{
						// Inheritance relations skip the name uniqueness check. Every other type
						// needs CheckRelationUniqueness to pass with the dialog's unique flag.
						if (_CurrentModel.CheckRelationUniqueness(FrmCRel.RelationName, FrmCRel.RelationUnique, null) || (relationType == RelationType.Inheritance))
						{
							Relation relation = new Relation(FrmCRel.RelationName, null, relationType, sourceEntity, targetEntity,
								FrmCRel.SourceMultiplicityMin, FrmCRel.SourceMultiplicityMax, FrmCRel.TargetMultiplicityMin, FrmCRel.TargetMultiplicityMax,
								FrmCRel.RelationAttributes, FrmCRel.RelationConstraints,
								FrmCRel.RelationUnique, FrmCRel.RelationPicterElementName, e.Link.Font, FrmCRel.RelationSourceRole,
								FrmCRel.RelationTargetRole, FrmCRel.Bidirectional, FrmCRel.RelationDescription, _CurrentModel);
							// Setting the link's text to the relation name creates the key that
							// click, delete and close handlers use to find the relation.
							e.Link.Text = relation.Name;
							_Modified = true;
						}
						else
						{
							MessageBox.Show("Отношение с таким именем уже существует. Введите другое имя отношения", 
								"Ошибка при создании отношения", MessageBoxButtons.OK, MessageBoxIcon.Error);
							Diagram.Links.Remove(Diagram.Links[Diagram.Links.Count - 1]);
						}
					}
					else
						Diagram.Links.Remove(e.Link);
				}
				else
				{
					// The row's Text names a metarelation. CheckRelation must allow it between the
					// prototypes of the two end entities; a missing metarelation or one without a
					// name is rejected too.
					Relation metarelation = _CurrentModel.MetaModel.GetRelation(dlink.Text);
					if ((metarelation == null) || (metarelation.Name == null) ||
						(!_CurrentModel.CheckRelation(metarelation, sourceEntity.PrototypeEntity, targetEntity.PrototypeEntity)))
					{
						MessageBox.Show("Отношение данного типа между сущностями "+origin.Text+" и "+destination.Text+" провести невозможно",
							"Ошибка при создании отношения", MessageBoxButtons.OK);
						Diagram.Links.Remove(Diagram.Links[Diagram.Links.Count - 1]);
					}
					else
					{
						frmCreateRelation FrmCRel = new frmCreateRelation(_CurrentModel, metarelation, metarelation.PicterElementName, sourceEntity, targetEntity);
						if (FrmCRel.ShowDialog() == DialogResult.OK)
						{
							if (_CurrentModel.CheckRelationUniqueness(FrmCRel.RelationName, metarelation.UniqueFlag, null))
							{
								// Type, unique flag and font come from the metarelation. Names,
								// multiplicities, attributes, roles and description come from the
								// dialog.
								Relation relation = new Relation(FrmCRel.RelationName, metarelation, metarelation.Type, sourceEntity, targetEntity, 
									FrmCRel.SourceMultiplicityMin, FrmCRel.SourceMultiplicityMax, FrmCRel.TargetMultiplicityMin, FrmCRel.TargetMultiplicityMax, 
									FrmCRel.RelationAttributes, FrmCRel.RelationConstraints,
									metarelation.UniqueFlag, FrmCRel.RelationPicterElementName, metarelation.TextFont, FrmCRel.RelationSourceRole,
									FrmCRel.RelationTargetRole, FrmCRel.Bidirectional, FrmCRel.RelationDescription, _CurrentModel);
								e.Link.Text = relation.Name;
								_Modified = true;
							}
							else
							{
								MessageBox.Show("Отношение с таким именем уже существует. Введите другое имя отношения",
									"Ошибка при создании отношения", MessageBoxButtons.OK, MessageBoxIcon.Error);
								Diagram.Links.Remove(Diagram.Links[Diagram.Links.Count - 1]);
							}
						}
						else
							Diagram.Links.Remove(e.Link);
					}
				}
			}
		}

		/// <summary>
		/// Pushes edited entity or relation values back to the node or link last clicked, and
		/// records the change as an undoable command.
		/// </summary>
		private void PropertyGrid_PropertyValueChanged(object s, System.Windows.Forms.PropertyValueChangedEventArgs e)
		{
			// Every property edit marks the form modified, even one that leaves the diagram
			// unchanged.
			PropertyGrid.Refresh();
			_Modified = true;
			// The diagram is updated only when _SelectedItem is of the matching kind. Otherwise
			// the edit stays in the model alone.
			if (_SelectedEntity != null)
			{
				ShapeNode node = _SelectedItem as ShapeNode;
				if (node == null)
					return;
				// The command is made before the change, so it keeps the state that undo restores.
				ChangeItemCmd cmd = new ChangeItemCmd(node, "Property change");
				node.Text = _SelectedEntity.Name;
				node.Font = _SelectedEntity.TextFont;
				node.Brush = new MindFusion.Drawing.SolidBrush(_SelectedEntity.FillColor);
				// Execute is called after the changes above, so the command's saved "before"
				// state, taken at construction, is what undo returns to.
				cmd.Execute();
			}
			else
				if (_SelectedRelation != null)
				{
					DiagramLink link = _SelectedItem as DiagramLink;
					if (link == null)
						return;
					ChangeItemCmd cmd = new ChangeItemCmd(link, "Property change");
					// A link takes back only its name and font. Relations have no fill to copy.
					link.Text = _SelectedRelation.Name;
					link.Font = _SelectedRelation.TextFont;
					cmd.Execute();
				}
		}

		/// <summary>
		/// Handles the context menu's properties item. After Modify on the selected object, the
		/// item's text is reset to that object's name, so a rename keeps the node or link matched
		/// to it.
		/// </summary>
		private void cmProperties_Click(object sender, EventArgs e)
		{
			if (_SelectedEntity != null)
			{
				_SelectedEntity.Modify();
				_SelectedItem.Text = _SelectedEntity.Name;
			}
			else
				if (_SelectedRelation != null)
				{
					_SelectedRelation.Modify();
					_SelectedItem.Text = _SelectedRelation.Name;
				}
		}

		private void Diagram_NodeDoubleClicked(object sender, MindFusion.Diagramming.NodeEventArgs e)
		{
			// Only a left double-click edits. A node whose text names no entity is ignored.
			if (e.MouseButton != MouseButtons.Left)
				return;
			ShapeNode node = e.Node as ShapeNode;

			if (node != null)
			{
				Entity entity = _CurrentModel.GetEntity(node.Text);
				if (entity == null)
					return;
				// The node is renamed after Modify, so a renamed entity is still found by its node
				// text later.
				entity.Modify();
				node.Text = entity.Name;
			}
		}

		/// <summary>
		/// Same flow as Diagram_NodeDoubleClicked, for links and relations.
		/// </summary>
		private void Diagram_LinkDoubleClicked(object sender, MindFusion.Diagramming.LinkEventArgs e)
		{
			if (e.MouseButton != MouseButtons.Left)
				return;
			DiagramLink link = e.Link;

			if (link != null)
			{
				Relation relation = _CurrentModel.GetRelation(link.Text);
				if (relation == null)
					return;
				relation.Modify();
				link.Text = relation.Name;
			}
		}

		/// <summary>
		/// Copies layout back to the model before the form closes. Each node matched by name gives
		/// its entity's bounds, font and solid fill color; each link gives only its font. Items
		/// whose text names nothing in the model are skipped.
		/// </summary>
		private void frmEditor_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
		{
			Entity entity;

			foreach (DiagramNode item in Diagram.Nodes)
			{
				entity = _CurrentModel.GetEntity((item as ShapeNode).Text);
				if (entity != null)
				{
					entity.Position = item.Bounds;
					entity.TextFont = item.Font;
					// Reads the fill through a SolidBrush cast, the brush type every node gets in
					// this form.
					entity.FillColor = (item.Brush as MindFusion.Drawing.SolidBrush).Color;
				}
			}
			Relation relation;
			foreach (DiagramLink item in Diagram.Links)
			{
				relation = _CurrentModel.GetRelation(item.Text);
				if (relation != null)
					relation.TextFont = item.Font;
			}
		}

		private void Diagram_NodeModified(object sender, MindFusion.Diagramming.NodeEventArgs e)
		{
			// Moving, resizing or otherwise changing a node marks the form modified.
			_Modified = true;
		}

		private void Diagram_LinkModified(object sender, MindFusion.Diagramming.LinkEventArgs e)
		{
		}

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
			// A zoom factor of 100 is 100 percent, the unscaled view.
			DiagramView.ZoomFactor = 100;
		}

		private void tsbShowGrid_Click(object sender, EventArgs e)
		{
			// Switches the grid between shown and hidden on each click.
			Diagram.ShowGrid = !Diagram.ShowGrid;
		}

		private void tsbCheckConstraints_Click(object sender, EventArgs e)
		{
			// Refills the error list with each distinct message once, in first-seen order. For
			// example, errors A, B, A show as A, B. Earlier results are cleared first.
			List<string> errors = _CurrentModel.CheckConstraints();
			List<string> shownErrors = new List<string>();
			lvErrors.Items.Clear();
			foreach (string s in errors)
			{
				if (!shownErrors.Contains(s))
				{
					lvErrors.Items.Add(s);
					shownErrors.Add(s);
				}
			}
			
		}


		/// <summary>
		/// Its top panel holds the toolbar and diagram view, and its bottom panel the constraint
		/// errors. LoadDrawComponents hides the bottom panel when there is no metamodel.
		/// </summary>
		private System.Windows.Forms.SplitContainer splitContainer3;
		private System.Windows.Forms.ListView lvErrors;
		private System.Windows.Forms.ColumnHeader columnHeader1;
		private ToolStrip tsMainMenu;
		private ToolStripButton tsbZoomIn;
		private ToolStripButton tsbZoomOut;
		private ToolStripButton tsbNoZoom;
		private ToolStripButton tsbCheckConstraints;
		private ToolStripButton tsbShowGrid;

		/// <summary>
		/// The model being edited. It is set once by the constructor, and all lookups and changes
		/// in this form go through it.
		/// </summary>
		private Model _CurrentModel;
		/// <summary>
		/// Backing field for Modified. Drops, deletions, link creation, node changes and property
		/// edits set it, and the constructor clears it.
		/// </summary>
		private bool _Modified;
	}
}
