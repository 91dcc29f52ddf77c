/*
 * Shows a modal dialog that creates or edits a relation between a source and a target entity, in
 * one of two modes. If the model has no metamodel, or its metamodel name is empty, the dialog
 * defines a prototype: icon, uniqueness, multiplicities, roles, direction, attributes and
 * constraints are all editable. Otherwise it builds an instance, where only the name, description
 * and attribute values can be changed and the other controls are locked. A constructor fills
 * private working fields. frmCreateRelation_Load copies them into the controls, the button
 * handlers edit the attribute and constraint lists, and btnCreate_Click reads the controls back so
 * the caller can read the read-only properties after DialogResult.OK.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using MindFusion.Diagramming;
using MindFusion.Common;

namespace MetaLanguage
{
    /// <summary>
    /// Класс формы для создания и редактирования отношений
    /// </summary>
    public class frmCreateRelation : System.Windows.Forms.Form
    {
        #region Элементы формы
        private System.Windows.Forms.Button btnCreate;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Label lName;
        private System.Windows.Forms.TextBox tbName;
        private System.Windows.Forms.NumericUpDown nudSourceMax;
        private System.Windows.Forms.Label lSourceMin;
        private System.Windows.Forms.Label lSourceMax;
        private System.Windows.Forms.NumericUpDown nudSourceMin;
        /// <summary>
        /// Despite its name, this group holds the target-side controls (nudTargetMin, nudTargetMax,
        /// tbTargetEntityRole) and is captioned as the receiving entity. It starts disabled, and
        /// only frmCreateRelation_Load enables it, in prototype mode.
        /// </summary>
        private System.Windows.Forms.GroupBox gbSource;
        private System.Windows.Forms.NumericUpDown nudTargetMax;
        private System.Windows.Forms.Label lTargetMultiplicity;
        private System.Windows.Forms.Label lTargetMin;
        private System.Windows.Forms.Label lSourceMultiplicity;
        private System.Windows.Forms.Label lTargetMax;
        private System.Windows.Forms.NumericUpDown nudTargetMin;
        private System.Windows.Forms.Label lDescrption;
        private System.Windows.Forms.RichTextBox reDescrption;
        /// <summary>
        /// Owner-drawn list of DrawConnector items with Sorted set, so an item's index follows the
        /// sorted text and not the order items were added. That is why the selection is found by
        /// name through GetPicterIndex.
        /// </summary>
        private System.Windows.Forms.ListBox lbPicterList;
        /// <summary>
        /// Never added to the form's Controls; it serves only as an off-screen canvas that
        /// lbPicterList_DrawItem clears and redraws for every list item to produce its connector
        /// picture.
        /// </summary>
        private MindFusion.Diagramming.Diagram SmallDiagram;
        private System.Windows.Forms.Label lPicterList;
        /// <summary>
        /// Despite its name, this group holds the source-side controls (nudSourceMin, nudSourceMax,
        /// tbSourceEntityRole). Unlike gbSource it starts enabled, and Load disables it in instance
        /// mode.
        /// </summary>
        private System.Windows.Forms.GroupBox gbTarget;
        private System.Windows.Forms.Label lSourceEntityRole;
        private System.Windows.Forms.TextBox tbTargetEntityRole;
        private System.Windows.Forms.Label lTargetEntityRole;
        private System.Windows.Forms.TextBox tbSourceEntityRole;
        /// <summary>
        /// The item order here (per model, per metamodel, non-unique) is what both Load's
        /// SelectedIndex 0, 1, 2 mapping and btnCreate_Click's exact text match rely on.
        /// </summary>
        private System.Windows.Forms.ComboBox cbUnique;
        private System.Windows.Forms.Label lUnique;
        private System.Windows.Forms.CheckBox cbBidirectional;
        private System.Windows.Forms.GroupBox gbAttributes;
        /// <summary>
        /// Each row holds the name with a trailing "*" when the attribute is mandatory, a type
        /// label, a value or default, and a description. btnCreate_Click and the modify and delete
        /// handlers parse these cells back, so the column order, the labels and the suffix must
        /// stay as written.
        /// </summary>
        private System.Windows.Forms.ListView lvAttributes;
        private System.Windows.Forms.ColumnHeader AttributeName;
        private System.Windows.Forms.ColumnHeader AttributeType;
        private System.Windows.Forms.ColumnHeader AttributeValue;
        private System.Windows.Forms.ColumnHeader AttributeDescription;
        private System.Windows.Forms.Button btnDeleteAttribute;
        private System.Windows.Forms.Button btnModifyAttribute;
        private System.Windows.Forms.Button btnAddAttribute;
        private System.Windows.Forms.Button btnSetAttributes;
        private System.Windows.Forms.GroupBox gbConstraints;
        /// <summary>
        /// Every row keeps its Constraint object in Tag, so the modify and delete handlers work on
        /// that object without searching for it.
        /// </summary>
        private System.Windows.Forms.ListView lvConstraints;
        private System.Windows.Forms.ColumnHeader ConsAttributeName;
        private System.Windows.Forms.ColumnHeader ConsSign;
        private System.Windows.Forms.ColumnHeader ConsAttributeValue;
        private System.Windows.Forms.ColumnHeader ConsErrorMessage;
        private System.Windows.Forms.Button btnConstraintModify;
        private System.Windows.Forms.Button btnConstraintAdd;
        private System.Windows.Forms.Button btnConstraintDelete;
        #endregion

        #region Внутренние переменные
        /// <summary>
        /// Контейнер формы
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Коллекция пиктограмм для отношений
        /// </summary>
        private static List<DrawConnector> _RelationPicterElements = null;
        /// <summary>
        /// Экземпляр редактируемого отношения
        /// </summary>
        private Relation _Relation = null;
        /// <summary>
        /// Прототип отношения
        /// </summary>
        private Relation _PrototypeRelation = null;
        /// <summary>
        /// Экземпляр сущности источника отношения
        /// </summary>
        private Entity _SourceEntity = null;
        /// <summary>
        /// Экземпляр сущности приемника отношения
        /// </summary>
        private Entity _TargetEntity = null;
        /// <summary>
        /// Модель, в которой создается отношение
        /// </summary>
        private Model _Model;
        /// <summary>
        /// Working values of the relation. The constructors fill them, the multiplicity handlers
        /// and btnCreate_Click update them, and the public read-only properties hand them to the
        /// caller after the dialog closes.
        /// </summary>
        private string _RelationName;
        private string _RelationDescription;
        private Unique _RelationUnique;
        /// <summary>
        /// A new relation starts with bounds 0..-1 on each side. A maximum of -1 passes through the
        /// max handlers without a check and makes the min handlers skip their upper-bound test.
        /// </summary>
        private int _SourceMultiplicityMin;
        private int _SourceMultiplicityMax;
        private int _TargetMultiplicityMin;
        private int _TargetMultiplicityMax;
        private string _SourceRole;
        private string _TargetRole;
        private bool _Bidirectional;
        private string _RelationPicterElementName;
        /// <summary>
        /// Attributes shown in lvAttributes. GetAttribute searches only this list, so duplicate
        /// names are detected against it alone.
        /// </summary>
        private List<Attribute> _RelationAttributes;
        /// <summary>
        /// Constraints listed in lvConstraints. With a prototype it is whatever the prototype's
        /// Constraints property returns.
        /// </summary>
        private List<Constraint> _RelationConstraints;
        #endregion

        /// <summary>
        /// Конструктор класса формы. Используется для создания модели модели.
        /// </summary>
        public frmCreateRelation(Model pModel, Relation pPrototypeRelation, string pRelationPicterElementName, Entity pSourceEntity, Entity pTargetEntity)
        {
            // Controls are created here but left empty; frmCreateRelation_Load later copies the
            // fields set below into them.
            InitializeComponent();

            _Model = pModel;
            _SourceEntity = pSourceEntity;
            _TargetEntity = pTargetEntity;

            _RelationPicterElementName = pRelationPicterElementName;
            _RelationName = "";
            _RelationDescription = "";
            // Defaults for a new relation: unique per model, both sides 0..-1, no roles, one
            // direction. Load pushes them into the controls.
            _RelationUnique = Unique.UniquePerModel;
            _SourceMultiplicityMin = 0;
            _SourceMultiplicityMax = -1;
            _TargetMultiplicityMin = 0;
            _TargetMultiplicityMax = -1;
            _SourceRole = "";
            _TargetRole = "";
            _Bidirectional = false;
            _RelationAttributes = new List<Attribute>();

            // With a prototype, each attribute is rebuilt as a new Attribute from its name, type,
            // mandatory flag, default and description. Values typed in this dialog therefore land
            // on the copies and not on the prototype's attributes, and no Value is carried over.
            // Without a prototype, the dialog starts with an empty constraint list.
            if (pPrototypeRelation != null)
            {
                _PrototypeRelation = pPrototypeRelation;
                _RelationConstraints = _PrototypeRelation.Constraints;
                foreach (Attribute a in pPrototypeRelation.Attributes)
                    _RelationAttributes.Add(new Attribute(a.Name,a.Type,a.Mandatory,a.DefaultValue,a.Description));
            }
            else
                _RelationConstraints = new List<Constraint>();
        }

        /// <summary>
        /// Конструктор класса формы. Используется для создания и редактирования прототипа и самой модели.
        /// </summary>
        public frmCreateRelation(Relation pRelation)
        {
            // Editing constructor: every working field, including the model, both entities and the
            // prototype, is read from the existing relation, so Load shows its current state.
            InitializeComponent();

            _Relation = pRelation;
            _RelationName = pRelation.Name;
            _RelationUnique = pRelation.UniqueFlag;
            _SourceMultiplicityMin = pRelation.SourceMultiplicityMin;
            _SourceMultiplicityMax = pRelation.SourceMultiplicityMax;
            _TargetMultiplicityMin = pRelation.TargetMultiplicityMin;
            _TargetMultiplicityMax = pRelation.TargetMultiplicityMax;
            _SourceRole = pRelation.SourceRole;
            _TargetRole = pRelation.TargetRole;
            _Bidirectional = pRelation.Bidirectional;
            _Model = pRelation.Model;
            _SourceEntity = pRelation.SourceEntity;
            _TargetEntity = pRelation.TargetEntity;
            // Load and btnCreate_Click read UniqueFlag from this prototype in instance mode.
            _PrototypeRelation = pRelation.RelationPrototype;
            _RelationDescription = pRelation.Description;
            _RelationPicterElementName = pRelation.PicterElementName;
            _RelationAttributes = pRelation.Attributes;
            _RelationConstraints = pRelation.Constraints;
            // The button and window are relabelled here; this works because InitializeComponent
            // has already created the controls.
            btnCreate.Text = "Изменить";
            this.Text = "Изменение отношения";
        }

        /// <summary>
        /// Освобождение ресурсов формы
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Designer components are released only on an explicit Dispose; the finalizer path
            // (disposing false) skips managed objects.
            if (disposing && (components != null))
                components.Dispose();
            base.Dispose(disposing);
        }

        #region Код, созданный конструктором форм
        /// <summary>
        /// Designer layout. The ValueChanged, DrawItem, MeasureItem and Load handlers hooked here
        /// also fire when code sets control values, so Load's assignments run through the
        /// multiplicity rules. No Maximum is set on the NumericUpDown controls, so their default
        /// applies. Only the two max controls get a Minimum and an initial Value here.
        /// </summary>
        private void InitializeComponent()
        {
            this.btnCreate = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.lName = new System.Windows.Forms.Label();
            this.tbName = new System.Windows.Forms.TextBox();
            this.nudSourceMax = new System.Windows.Forms.NumericUpDown();
            this.lSourceMin = new System.Windows.Forms.Label();
            this.lSourceMax = new System.Windows.Forms.Label();
            this.nudSourceMin = new System.Windows.Forms.NumericUpDown();
            this.gbSource = new System.Windows.Forms.GroupBox();
            this.tbTargetEntityRole = new System.Windows.Forms.TextBox();
            this.lTargetEntityRole = new System.Windows.Forms.Label();
            this.nudTargetMax = new System.Windows.Forms.NumericUpDown();
            this.nudTargetMin = new System.Windows.Forms.NumericUpDown();
            this.lTargetMultiplicity = new System.Windows.Forms.Label();
            this.lTargetMin = new System.Windows.Forms.Label();
            this.lTargetMax = new System.Windows.Forms.Label();
            this.lSourceMultiplicity = new System.Windows.Forms.Label();
            this.lDescrption = new System.Windows.Forms.Label();
            this.reDescrption = new System.Windows.Forms.RichTextBox();
            this.lbPicterList = new System.Windows.Forms.ListBox();
            this.SmallDiagram = new MindFusion.Diagramming.Diagram();
            this.lPicterList = new System.Windows.Forms.Label();
            this.gbTarget = new System.Windows.Forms.GroupBox();
            this.tbSourceEntityRole = new System.Windows.Forms.TextBox();
            this.lSourceEntityRole = new System.Windows.Forms.Label();
            this.cbUnique = new System.Windows.Forms.ComboBox();
            this.lUnique = new System.Windows.Forms.Label();
            this.cbBidirectional = new System.Windows.Forms.CheckBox();
            this.gbAttributes = new System.Windows.Forms.GroupBox();
            this.lvAttributes = new System.Windows.Forms.ListView();
            this.AttributeName = new System.Windows.Forms.ColumnHeader();
            this.AttributeType = new System.Windows.Forms.ColumnHeader();
            this.AttributeValue = new System.Windows.Forms.ColumnHeader();
            this.AttributeDescription = new System.Windows.Forms.ColumnHeader();
            this.btnDeleteAttribute = new System.Windows.Forms.Button();
            this.btnModifyAttribute = new System.Windows.Forms.Button();
            this.btnAddAttribute = new System.Windows.Forms.Button();
            this.btnSetAttributes = new System.Windows.Forms.Button();
            this.gbConstraints = new System.Windows.Forms.GroupBox();
            this.lvConstraints = new System.Windows.Forms.ListView();
            this.ConsAttributeName = new System.Windows.Forms.ColumnHeader();
            this.ConsSign = new System.Windows.Forms.ColumnHeader();
            this.ConsAttributeValue = new System.Windows.Forms.ColumnHeader();
            this.ConsErrorMessage = new System.Windows.Forms.ColumnHeader();
            this.btnConstraintModify = new System.Windows.Forms.Button();
            this.btnConstraintAdd = new System.Windows.Forms.Button();
            this.btnConstraintDelete = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.nudSourceMax)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudSourceMin)).BeginInit();
            this.gbSource.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudTargetMax)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudTargetMin)).BeginInit();
            this.gbTarget.SuspendLayout();
            this.gbAttributes.SuspendLayout();
            this.gbConstraints.SuspendLayout();
            this.SuspendLayout();

            this.btnCreate.Location = new System.Drawing.Point(516, 484);
            this.btnCreate.Name = "btnCreate";
            this.btnCreate.Size = new System.Drawing.Size(75, 23);
            this.btnCreate.TabIndex = 11;
            this.btnCreate.Text = "Создать";
            this.btnCreate.UseVisualStyleBackColor = true;
            this.btnCreate.Click += new System.EventHandler(this.btnCreate_Click);

            this.btnCancel.Location = new System.Drawing.Point(608, 484);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 12;
            this.btnCancel.Text = "Отменить";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);

            this.lName.AutoSize = true;
            this.lName.Location = new System.Drawing.Point(10, 10);
            this.lName.Name = "lName";
            this.lName.Size = new System.Drawing.Size(33, 13);
            this.lName.TabIndex = 1;
            this.lName.Text = "Имя*";

            this.tbName.Location = new System.Drawing.Point(103, 7);
            this.tbName.Name = "tbName";
            this.tbName.Size = new System.Drawing.Size(244, 20);
            this.tbName.TabIndex = 0;

            this.nudSourceMax.Location = new System.Drawing.Point(249, 27);
            this.nudSourceMax.Minimum = new decimal(new int[] { 1, 0, 0, -2147483648 });
            this.nudSourceMax.Name = "nudSourceMax";
            this.nudSourceMax.Size = new System.Drawing.Size(44, 20);
            this.nudSourceMax.TabIndex = 6;
            this.nudSourceMax.Value = new decimal(new int[] { 1, 0, 0, -2147483648 });
            this.nudSourceMax.ValueChanged += new System.EventHandler(this.nudStartMax_ValueChanged);

            this.lSourceMin.AutoSize = true;
            this.lSourceMin.Location = new System.Drawing.Point(106, 31);
            this.lSourceMin.Name = "lSourceMin";
            this.lSourceMin.Size = new System.Drawing.Size(30, 13);
            this.lSourceMin.TabIndex = 1;
            this.lSourceMin.Text = "мин.";

            this.lSourceMax.AutoSize = true;
            this.lSourceMax.Location = new System.Drawing.Point(210, 29);
            this.lSourceMax.Name = "lSourceMax";
            this.lSourceMax.Size = new System.Drawing.Size(36, 13);
            this.lSourceMax.TabIndex = 1;
            this.lSourceMax.Text = "макс.";

            this.nudSourceMin.Location = new System.Drawing.Point(139, 29);
            this.nudSourceMin.Name = "nudSourceMin";
            this.nudSourceMin.Size = new System.Drawing.Size(45, 20);
            this.nudSourceMin.TabIndex = 5;
            this.nudSourceMin.ValueChanged += new System.EventHandler(this.nudStartMin_ValueChanged);

            this.gbSource.Controls.Add(this.tbTargetEntityRole);
            this.gbSource.Controls.Add(this.lTargetEntityRole);
            this.gbSource.Controls.Add(this.nudTargetMax);
            this.gbSource.Controls.Add(this.nudTargetMin);
            this.gbSource.Controls.Add(this.lTargetMultiplicity);
            this.gbSource.Controls.Add(this.lTargetMin);
            this.gbSource.Controls.Add(this.lTargetMax);
            this.gbSource.Enabled = false;
            this.gbSource.Location = new System.Drawing.Point(348, 202);
            this.gbSource.Name = "gbSource";
            this.gbSource.Size = new System.Drawing.Size(334, 88);
            this.gbSource.TabIndex = 8;
            this.gbSource.TabStop = false;
            this.gbSource.Text = "Сущность-приемник";

            this.tbTargetEntityRole.Location = new System.Drawing.Point(83, 58);
            this.tbTargetEntityRole.Name = "tbTargetEntityRole";
            this.tbTargetEntityRole.Size = new System.Drawing.Size(246, 20);
            this.tbTargetEntityRole.TabIndex = 10;

            this.lTargetEntityRole.AutoSize = true;
            this.lTargetEntityRole.Location = new System.Drawing.Point(6, 61);
            this.lTargetEntityRole.Name = "lTargetEntityRole";
            this.lTargetEntityRole.Size = new System.Drawing.Size(32, 13);
            this.lTargetEntityRole.TabIndex = 1;
            this.lTargetEntityRole.Text = "Роль";

            this.nudTargetMax.Location = new System.Drawing.Point(243, 29);
            this.nudTargetMax.Minimum = new decimal(new int[] { 1, 0, 0, -2147483648 });
            this.nudTargetMax.Name = "nudTargetMax";
            this.nudTargetMax.Size = new System.Drawing.Size(44, 20);
            this.nudTargetMax.TabIndex = 9;
            this.nudTargetMax.Value = new decimal(new int[] { 1, 0, 0, -2147483648 });
            this.nudTargetMax.ValueChanged += new System.EventHandler(this.nudEndMax_ValueChanged);

            this.nudTargetMin.Location = new System.Drawing.Point(131, 29);
            this.nudTargetMin.Name = "nudTargetMin";
            this.nudTargetMin.Size = new System.Drawing.Size(45, 20);
            this.nudTargetMin.TabIndex = 8;
            this.nudTargetMin.ValueChanged += new System.EventHandler(this.nudEndMin_ValueChanged);

            this.lTargetMultiplicity.AutoSize = true;
            this.lTargetMultiplicity.Location = new System.Drawing.Point(6, 31);
            this.lTargetMultiplicity.Name = "lTargetMultiplicity";
            this.lTargetMultiplicity.Size = new System.Drawing.Size(64, 13);
            this.lTargetMultiplicity.TabIndex = 1;
            this.lTargetMultiplicity.Text = "Кратность*";

            this.lTargetMin.AutoSize = true;
            this.lTargetMin.Location = new System.Drawing.Point(98, 31);
            this.lTargetMin.Name = "lTargetMin";
            this.lTargetMin.Size = new System.Drawing.Size(30, 13);
            this.lTargetMin.TabIndex = 1;
            this.lTargetMin.Text = "мин.";

            this.lTargetMax.AutoSize = true;
            this.lTargetMax.Location = new System.Drawing.Point(204, 33);
            this.lTargetMax.Name = "lTargetMax";
            this.lTargetMax.Size = new System.Drawing.Size(36, 13);
            this.lTargetMax.TabIndex = 1;
            this.lTargetMax.Text = "макс.";

            this.lSourceMultiplicity.AutoSize = true;
            this.lSourceMultiplicity.Location = new System.Drawing.Point(4, 31);
            this.lSourceMultiplicity.Name = "lSourceMultiplicity";
            this.lSourceMultiplicity.Size = new System.Drawing.Size(64, 13);
            this.lSourceMultiplicity.TabIndex = 1;
            this.lSourceMultiplicity.Text = "Кратность*";

            this.lDescrption.AutoSize = true;
            this.lDescrption.Location = new System.Drawing.Point(354, 46);
            this.lDescrption.Name = "lDescrption";
            this.lDescrption.Size = new System.Drawing.Size(77, 13);
            this.lDescrption.TabIndex = 1;
            this.lDescrption.Text = "Комментарий";

            this.reDescrption.Location = new System.Drawing.Point(444, 7);
            this.reDescrption.Name = "reDescrption";
            this.reDescrption.Size = new System.Drawing.Size(244, 96);
            this.reDescrption.TabIndex = 4;
            this.reDescrption.Text = "";

            this.lbPicterList.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lbPicterList.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
            this.lbPicterList.Enabled = false;
            this.lbPicterList.ForeColor = System.Drawing.SystemColors.WindowText;
            this.lbPicterList.Location = new System.Drawing.Point(103, 35);
            this.lbPicterList.Name = "lbPicterList";
            this.lbPicterList.Size = new System.Drawing.Size(244, 127);
            this.lbPicterList.Sorted = true;
            this.lbPicterList.TabIndex = 1;
            this.lbPicterList.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.lbPicterList_DrawItem);
            this.lbPicterList.MeasureItem += new System.Windows.Forms.MeasureItemEventHandler(this.lbPicterList_MeasureItem);

            this.SmallDiagram.BackBrush = new MindFusion.Drawing.SolidBrush("#FFFFFFFF");
            this.SmallDiagram.MeasureUnit = System.Drawing.GraphicsUnit.Pixel;
            this.SmallDiagram.RoutingOptions.GridSize = 16F;
            this.SmallDiagram.RoutingOptions.NodeVicinitySize = 48F;
            this.SmallDiagram.SelectAfterCreate = false;

            this.lPicterList.AutoSize = true;
            this.lPicterList.Location = new System.Drawing.Point(10, 97);
            this.lPicterList.Name = "lPicterList";
            this.lPicterList.Size = new System.Drawing.Size(87, 13);
            this.lPicterList.TabIndex = 9;
            this.lPicterList.Text = "Пикторграмма*";

            this.gbTarget.Controls.Add(this.tbSourceEntityRole);
            this.gbTarget.Controls.Add(this.lSourceEntityRole);
            this.gbTarget.Controls.Add(this.lSourceMultiplicity);
            this.gbTarget.Controls.Add(this.nudSourceMax);
            this.gbTarget.Controls.Add(this.lSourceMax);
            this.gbTarget.Controls.Add(this.lSourceMin);
            this.gbTarget.Controls.Add(this.nudSourceMin);
            this.gbTarget.Location = new System.Drawing.Point(7, 202);
            this.gbTarget.Name = "gbTarget";
            this.gbTarget.Size = new System.Drawing.Size(335, 88);
            this.gbTarget.TabIndex = 5;
            this.gbTarget.TabStop = false;
            this.gbTarget.Text = "Сущность-источник";

            this.tbSourceEntityRole.Location = new System.Drawing.Point(82, 58);
            this.tbSourceEntityRole.Name = "tbSourceEntityRole";
            this.tbSourceEntityRole.Size = new System.Drawing.Size(247, 20);
            this.tbSourceEntityRole.TabIndex = 7;

            this.lSourceEntityRole.AutoSize = true;
            this.lSourceEntityRole.Location = new System.Drawing.Point(4, 61);
            this.lSourceEntityRole.Name = "lSourceEntityRole";
            this.lSourceEntityRole.Size = new System.Drawing.Size(32, 13);
            this.lSourceEntityRole.TabIndex = 1;
            this.lSourceEntityRole.Text = "Роль";

            this.cbUnique.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbUnique.FormattingEnabled = true;
            this.cbUnique.Items.AddRange(new object[] {
                "Уникальна в контексте модели",
                "Уникальна в контексте метамодели",
                "Не уканикальна"});
            this.cbUnique.Location = new System.Drawing.Point(103, 169);
            this.cbUnique.Name = "cbUnique";
            this.cbUnique.Size = new System.Drawing.Size(244, 21);
            this.cbUnique.TabIndex = 3;

            this.lUnique.AutoSize = true;
            this.lUnique.Location = new System.Drawing.Point(13, 172);
            this.lUnique.Name = "lUnique";
            this.lUnique.Size = new System.Drawing.Size(84, 13);
            this.lUnique.TabIndex = 14;
            this.lUnique.Text = "Уникальность*";

            this.cbBidirectional.AutoSize = true;
            this.cbBidirectional.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.cbBidirectional.Location = new System.Drawing.Point(363, 118);
            this.cbBidirectional.Name = "cbBidirectional";
            this.cbBidirectional.Size = new System.Drawing.Size(103, 30);
            this.cbBidirectional.TabIndex = 15;
            this.cbBidirectional.Text = "Отношение \r\nдвунаправлено";
            this.cbBidirectional.UseVisualStyleBackColor = true;

            this.gbAttributes.Controls.Add(this.lvAttributes);
            this.gbAttributes.Controls.Add(this.btnDeleteAttribute);
            this.gbAttributes.Controls.Add(this.btnModifyAttribute);
            this.gbAttributes.Controls.Add(this.btnAddAttribute);
            this.gbAttributes.Controls.Add(this.btnSetAttributes);
            this.gbAttributes.Location = new System.Drawing.Point(7, 296);
            this.gbAttributes.Name = "gbAttributes";
            this.gbAttributes.Size = new System.Drawing.Size(335, 182);
            this.gbAttributes.TabIndex = 16;
            this.gbAttributes.TabStop = false;
            this.gbAttributes.Text = "Атрибуты";

            this.lvAttributes.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
                this.AttributeName,
                this.AttributeType,
                this.AttributeValue,
                this.AttributeDescription});
            this.lvAttributes.FullRowSelect = true;
            this.lvAttributes.GridLines = true;
            this.lvAttributes.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.lvAttributes.Location = new System.Drawing.Point(5, 19);
            this.lvAttributes.MultiSelect = false;
            this.lvAttributes.Name = "lvAttributes";
            this.lvAttributes.Size = new System.Drawing.Size(324, 122);
            this.lvAttributes.TabIndex = 1;
            this.lvAttributes.UseCompatibleStateImageBehavior = false;
            this.lvAttributes.View = System.Windows.Forms.View.Details;

            this.AttributeName.Text = "Имя";
            this.AttributeName.Width = 78;
            this.AttributeType.Text = "Тип";
            this.AttributeType.Width = 69;
            this.AttributeValue.Text = "Значение по умолчанию";
            this.AttributeValue.Width = 98;
            this.AttributeDescription.Text = "Описание";
            this.AttributeDescription.Width = 70;

            this.btnDeleteAttribute.Location = new System.Drawing.Point(254, 147);
            this.btnDeleteAttribute.Name = "btnDeleteAttribute";
            this.btnDeleteAttribute.Size = new System.Drawing.Size(75, 23);
            this.btnDeleteAttribute.TabIndex = 7;
            this.btnDeleteAttribute.Text = "Удалить";
            this.btnDeleteAttribute.UseVisualStyleBackColor = true;
            this.btnDeleteAttribute.Click += new System.EventHandler(this.btnDeleteAttribute_Click);

            this.btnModifyAttribute.Location = new System.Drawing.Point(128, 147);
            this.btnModifyAttribute.Name = "btnModifyAttribute";
            this.btnModifyAttribute.Size = new System.Drawing.Size(75, 23);
            this.btnModifyAttribute.TabIndex = 6;
            this.btnModifyAttribute.Text = "Изменить";
            this.btnModifyAttribute.UseVisualStyleBackColor = true;
            this.btnModifyAttribute.Click += new System.EventHandler(this.btnModifyAttribute_Click);

            this.btnAddAttribute.Location = new System.Drawing.Point(4, 147);
            this.btnAddAttribute.Name = "btnAddAttribute";
            this.btnAddAttribute.Size = new System.Drawing.Size(75, 23);
            this.btnAddAttribute.TabIndex = 5;
            this.btnAddAttribute.Text = "Добавить";
            this.btnAddAttribute.UseVisualStyleBackColor = true;
            this.btnAddAttribute.Click += new System.EventHandler(this.btnAddAttribute_Click);

            this.btnSetAttributes.Location = new System.Drawing.Point(91, 147);
            this.btnSetAttributes.Name = "btnSetAttributes";
            this.btnSetAttributes.Size = new System.Drawing.Size(152, 23);
            this.btnSetAttributes.TabIndex = 6;
            this.btnSetAttributes.Text = "Задать значение атрибута";
            this.btnSetAttributes.UseVisualStyleBackColor = true;
            this.btnSetAttributes.Click += new System.EventHandler(this.btnSetAttributes_Click);

            this.gbConstraints.Controls.Add(this.lvConstraints);
            this.gbConstraints.Controls.Add(this.btnConstraintModify);
            this.gbConstraints.Controls.Add(this.btnConstraintAdd);
            this.gbConstraints.Controls.Add(this.btnConstraintDelete);
            this.gbConstraints.Enabled = false;
            this.gbConstraints.Location = new System.Drawing.Point(348, 296);
            this.gbConstraints.Name = "gbConstraints";
            this.gbConstraints.Size = new System.Drawing.Size(335, 182);
            this.gbConstraints.TabIndex = 17;
            this.gbConstraints.TabStop = false;
            this.gbConstraints.Text = "Ограничения";

            this.lvConstraints.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
                this.ConsAttributeName,
                this.ConsSign,
                this.ConsAttributeValue,
                this.ConsErrorMessage});
            this.lvConstraints.FullRowSelect = true;
            this.lvConstraints.GridLines = true;
            this.lvConstraints.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.lvConstraints.Location = new System.Drawing.Point(5, 19);
            this.lvConstraints.MultiSelect = false;
            this.lvConstraints.Name = "lvConstraints";
            this.lvConstraints.Size = new System.Drawing.Size(324, 122);
            this.lvConstraints.TabIndex = 1;
            this.lvConstraints.UseCompatibleStateImageBehavior = false;
            this.lvConstraints.View = System.Windows.Forms.View.Details;

            this.ConsAttributeName.Text = "Атрибут";
            this.ConsAttributeName.Width = 89;
            this.ConsSign.Text = "Знак";
            this.ConsSign.Width = 51;
            this.ConsAttributeValue.Text = "Значение";
            this.ConsAttributeValue.Width = 76;
            this.ConsErrorMessage.Text = "Сообщение об ошибке";
            this.ConsErrorMessage.Width = 104;

            this.btnConstraintModify.Location = new System.Drawing.Point(128, 147);
            this.btnConstraintModify.Name = "btnConstraintModify";
            this.btnConstraintModify.Size = new System.Drawing.Size(75, 23);
            this.btnConstraintModify.TabIndex = 9;
            this.btnConstraintModify.Text = "Изменить";
            this.btnConstraintModify.UseVisualStyleBackColor = true;
            this.btnConstraintModify.Click += new System.EventHandler(this.btnConstraintModify_Click);

            this.btnConstraintAdd.Location = new System.Drawing.Point(4, 147);
            this.btnConstraintAdd.Name = "btnConstraintAdd";
            this.btnConstraintAdd.Size = new System.Drawing.Size(75, 23);
            this.btnConstraintAdd.TabIndex = 8;
            this.btnConstraintAdd.Text = "Добавить";
            this.btnConstraintAdd.UseVisualStyleBackColor = true;
            this.btnConstraintAdd.Click += new System.EventHandler(this.btnConstraintAdd_Click);

            this.btnConstraintDelete.Location = new System.Drawing.Point(254, 147);
            this.btnConstraintDelete.Name = "btnConstraintDelete";
            this.btnConstraintDelete.Size = new System.Drawing.Size(75, 23);
            this.btnConstraintDelete.TabIndex = 10;
            this.btnConstraintDelete.Text = "Удалить";
            this.btnConstraintDelete.UseVisualStyleBackColor = true;
            this.btnConstraintDelete.Click += new System.EventHandler(this.btnConstraintDelete_Click);

            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(694, 517);
            this.Controls.Add(this.gbConstraints);
            this.Controls.Add(this.gbAttributes);
            this.Controls.Add(this.cbBidirectional);
            this.Controls.Add(this.lbPicterList);
            this.Controls.Add(this.cbUnique);
            this.Controls.Add(this.lUnique);
            this.Controls.Add(this.gbTarget);
            this.Controls.Add(this.lPicterList);
            this.Controls.Add(this.reDescrption);
            this.Controls.Add(this.gbSource);
            this.Controls.Add(this.tbName);
            this.Controls.Add(this.lDescrption);
            this.Controls.Add(this.lName);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnCreate);
            this.Name = "frmCreateRelation";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Создание отношения";
            this.Load += new System.EventHandler(this.frmCreateRelation_Load);
            ((System.ComponentModel.ISupportInitialize)(this.nudSourceMax)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudSourceMin)).EndInit();
            this.gbSource.ResumeLayout(false);
            this.gbSource.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudTargetMax)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudTargetMin)).EndInit();
            this.gbTarget.ResumeLayout(false);
            this.gbTarget.PerformLayout();
            this.gbAttributes.ResumeLayout(false);
            this.gbConstraints.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion

        #region Свойства
        /// <summary>
        /// Название создаваемого отношения
        /// </summary>
        public string RelationName
        {
            // These properties are read after ShowDialog returns OK. In instance mode only the
            // name, description and attribute values come from the controls; the other values keep
            // what the constructor set.
            get { return _RelationName; }
        }
        /// <summary>
        /// Описание создаваемого отношения
        /// </summary>
        public string RelationDescription
        {
            get { return _RelationDescription; }
        }
        /// <summary>
        /// Исходная роль отношения
        /// </summary>
        public string RelationSourceRole
        {
            get { return _SourceRole; }
        }
        /// <summary>
        /// Целевая роль отношения
        /// </summary>
        public string RelationTargetRole
        {
            get { return _TargetRole; }
        }
        /// <summary>
        /// Признак двунаправленного отношения
        /// </summary>
        public bool Bidirectional
        {
            get { return _Bidirectional; }
        }
        /// <summary>
        /// Уникальность отношения
        /// </summary>
        public Unique RelationUnique
        {
            get { return _RelationUnique; }
        }
        /// <summary>
        /// Название пиктограммы отношения
        /// </summary>
        public string RelationPicterElementName
        {
            get { return _RelationPicterElementName; }
        }
        /// <summary>
        /// Атрибуты отношения
        /// </summary>
        public List<Attribute> RelationAttributes
        {
            // Returns the form's list object itself, so later changes made through the form are
            // visible to the caller.
            get { return _RelationAttributes; }
        }
        /// <summary>
        /// Ограничения атрибутов отношения
        /// </summary>
        public List<Constraint> RelationConstraints
        {
            // Returns the form's list object itself; constraints added or removed in the dialog
            // change what the caller sees.
            get { return _RelationConstraints; }
        }
        /// <summary>
        /// Минимальная кратность и источника
        /// </summary>
        public int SourceMultiplicityMin
        {
            get { return _SourceMultiplicityMin; }
        }
        /// <summary>
        /// Максимальная кратность и источника
        /// </summary>
        public int SourceMultiplicityMax
        {
            // May be -1; the max handlers store that value without comparing it to the minimum.
            get { return _SourceMultiplicityMax; }
        }
        /// <summary>
        /// Минимальная кратность и приемника отношения
        /// </summary>
        public int TargetMultiplicityMin
        {
            get { return _TargetMultiplicityMin; }
        }
        /// <summary>
        /// Максимальная кратность и приемника отношения
        /// </summary>
        public int TargetMultiplicityMax
        {
            get { return _TargetMultiplicityMax; }
        }
        #endregion

        #region События
        /// <summary>
        /// Окончательное изменение значение максимальной кратности в источнике
        /// </summary>
        private void nudStartMax_ValueChanged(object sender, EventArgs e)
        {
            // -1 is stored as is. A maximum below the current minimum first pulls the minimum down
            // to it. Example: with min 3 and max 5, setting max to 2 makes min 2 and then stores
            // max 2. Any other value is stored directly.
            if (nudSourceMax.Value == -1)
                _SourceMultiplicityMax = Convert.ToInt32(nudSourceMax.Value);
            else
                if (nudSourceMax.Value < _SourceMultiplicityMin)
                {
                    // Setting the min control raises nudStartMin_ValueChanged while
                    // _SourceMultiplicityMax still holds the old maximum. The new minimum (2 in
                    // the example) is not above the old maximum (5), so it is accepted before the
                    // new maximum is stored.
                    nudSourceMin.Value = Convert.ToInt32(nudSourceMax.Value);
                    _SourceMultiplicityMax = Convert.ToInt32(nudSourceMax.Value);
                }
                else
                    _SourceMultiplicityMax = Convert.ToInt32(nudSourceMax.Value);
        }
        /// <summary>
        /// Окончательное изменение значения максимальной кратности в приемнике
        /// </summary>
        private void nudEndMax_ValueChanged(object sender, EventArgs e)
        {
            // Same rule as nudStartMax_ValueChanged, applied to the target side: -1 is kept, and a
            // value below the target minimum drags the minimum down to it first.
            if (nudTargetMax.Value == -1)
                _TargetMultiplicityMax = Convert.ToInt32(nudTargetMax.Value);
            else
                if (nudTargetMax.Value < _TargetMultiplicityMin)
                {
                    nudTargetMin.Value = Convert.ToInt32(nudTargetMax.Value);
                    _TargetMultiplicityMax = Convert.ToInt32(nudTargetMax.Value);
                }
                else
                    _TargetMultiplicityMax = Convert.ToInt32(nudTargetMax.Value);
        }
        /// <summary>
        /// Окончзтельное изменение значення минимальной кратности в источнике
        /// </summary>
        private void nudStartMin_ValueChanged(object sender, EventArgs e)
        {
            // With an unlimited (-1) maximum any minimum is taken. Otherwise a minimum above the
            // maximum puts the control back to the last stored minimum, which raises this handler
            // again with an accepted value. Example: max 3, min 2, user enters 4, and the control
            // returns to 2.
            if (_SourceMultiplicityMax == -1)
                _SourceMultiplicityMin = Convert.ToInt32(nudSourceMin.Value);
            else
                if (nudSourceMin.Value > _SourceMultiplicityMax)
                    nudSourceMin.Value = _SourceMultiplicityMin;
                else
                    _SourceMultiplicityMin = Convert.ToInt32(nudSourceMin.Value);
        }
        /// <summary>
        /// Окончательное изменение минимальной кратности в приемнике
        /// </summary>
        private void nudEndMin_ValueChanged(object sender, EventArgs e)
        {
            // Same rule as nudStartMin_ValueChanged for the target side, checked against
            // _TargetMultiplicityMax.
            if (_TargetMultiplicityMax == -1)
                _TargetMultiplicityMin = Convert.ToInt32(nudTargetMin.Value);
            else
                if (nudTargetMin.Value > _TargetMultiplicityMax)
                    nudTargetMin.Value = _TargetMultiplicityMin;
                else
                    _TargetMultiplicityMin = Convert.ToInt32(nudTargetMin.Value);
        }
        #endregion

        #region События от элементов
        /// <summary>
        /// Нажатие клавиши создать
        /// </summary>
        private void btnCreate_Click(object sender, EventArgs e)
        {
            // Name and description are captured in both modes before any validation, so they are
            // already updated even if a later check returns with the dialog still open.
            _RelationName = tbName.Text.Trim();
            _RelationDescription = reDescrption.Text.Trim();
            
            // Same mode test as Load uses for its control setup: prototype mode when there is no
            // metamodel or it has an empty name.
            if (_Model.MetaModel == null || _Model.MetaModel.Name == "")
            {
                /// Если создаем прототип отношения
                _RelationAttributes.Clear();
                // The attribute list is cleared and refilled with new Attribute objects built from
                // the rows, so row order becomes attribute order.
                for (int i = 0; i < lvAttributes.Items.Count; i++)
                {
                    AttributeType type;
                    object value = null, defval = null;
                    // The type is chosen by the label text in column 1. An unknown label falls to
                    // the string type with an empty default.
                    switch (lvAttributes.Items[i].SubItems[1].Text.Trim())
                    {
                        case "Целый":
                            type = MetaLanguage.AttributeType.integer;
                            // A non-empty value column must parse for the labelled type, or
                            // Convert throws. For example "5" works for "Целый" and "true" works
                            // for "Логический". An empty column leaves the attribute without a
                            // default, as in the entity dialog.
                            if (lvAttributes.Items[i].SubItems[2].Text.Trim() != "")
                                value = defval = Convert.ToInt32(lvAttributes.Items[i].SubItems[2].Text.Trim());
                            break;
                        case "Логический":
                            type = MetaLanguage.AttributeType.logic;
                            if (lvAttributes.Items[i].SubItems[2].Text.Trim() != "")
                                value = defval = Convert.ToBoolean(lvAttributes.Items[i].SubItems[2].Text.Trim());
                            break;
                        case "Вещественный":
                            type = MetaLanguage.AttributeType.real;
                            if (lvAttributes.Items[i].SubItems[2].Text.Trim() != "")
                                value = defval = Convert.ToDouble(lvAttributes.Items[i].SubItems[2].Text.Trim());
                            break;
                        case "Строковый":
                            type = MetaLanguage.AttributeType.str;
                            // A string attribute keeps the cell text even when it is empty, so its
                            // default becomes "" rather than null.
                            value = lvAttributes.Items[i].SubItems[2].Text.Trim();
                            defval = lvAttributes.Items[i].SubItems[2].Text.Trim();
                            break;
                        default :
                            type = MetaLanguage.AttributeType.str;
                            value = "";
                            defval = "";
                            break;
                    }

                    // A trailing "*" on the name cell marks a mandatory attribute, as written by
                    // Load and btnAddAttribute_Click, and it is stripped from the name. Example:
                    // "Size*" gives mandatory true and name "Size".
                    bool mandatory = lvAttributes.Items[i].SubItems[0].Text[lvAttributes.Items[i].Text.Length - 1] == '*';
                    string name = mandatory ? lvAttributes.Items[i].Text.Remove(lvAttributes.Items[i].Text.Length - 1) : lvAttributes.Items[i].Text;

                    // Column 3 supplies the description. The parsed value is passed only as the
                    // default.
                    _RelationAttributes.Add(new Attribute(
                       name,
                        type, 
                        mandatory,
                        defval,
                        lvAttributes.Items[i].SubItems[3].Text.Trim()
                        ));
                }

                // cbUnique's text must match its item strings exactly; if nothing matches,
                // _RelationUnique keeps its previous value.
                switch (cbUnique.Text)
                {
                    case "Уникальна в контексте модели": _RelationUnique = Unique.UniquePerModel; break;
                    case "Уникальна в контексте метамодели": _RelationUnique = Unique.UniquePerMetaModel; break;
                    case "Не уканикальна": _RelationUnique = Unique.NonUnique; break;
                }
                
                // Multiplicities are re-read from the controls; the ValueChanged handlers have
                // already kept min not above max, except when max is -1.
                _SourceMultiplicityMin = Convert.ToInt32(nudSourceMin.Value);
                _SourceMultiplicityMax = Convert.ToInt32(nudSourceMax.Value);
                _TargetMultiplicityMin = Convert.ToInt32(nudTargetMin.Value);
                _TargetMultiplicityMax = Convert.ToInt32(nudTargetMax.Value);
                _SourceRole = tbSourceEntityRole.Text.Trim();
                _TargetRole = tbTargetEntityRole.Text.Trim();
                _Bidirectional = cbBidirectional.Checked;
                // Requires a selected icon; with nothing selected, indexing SelectedItems throws.
                _RelationPicterElementName = (lbPicterList.SelectedItems[0] as DrawConnector).Name;
            }
            else
            {
                /// Если создаем экземпляр отношения
                for (int i = 0; i < lvAttributes.Items.Count; i++)
                {
                    // Same name parsing as in prototype mode; the row names come from
                    // _RelationAttributes when Load filled the list.
                    bool mandatory = lvAttributes.Items[i].SubItems[0].Text[lvAttributes.Items[i].Text.Length - 1] == '*';
                    string name = mandatory ? lvAttributes.Items[i].Text.Remove(lvAttributes.Items[i].Text.Length - 1) : lvAttributes.Items[i].Text;

                    // Looks up the attribute in _RelationAttributes by name, ignoring case and
                    // surrounding spaces.
                    Attribute attrib = GetAttribute(name);
                    
                    // A mandatory attribute with an empty value cell stops the save and leaves the
                    // dialog open. Rows before it have already had their values written onto their
                    // attributes.
                    if(attrib.Mandatory && lvAttributes.Items[i].SubItems[2].Text.Trim() == "")
                    {
                        MessageBox.Show("Не введено значение для обязательного атрибута " + attrib.Name, "Ошибка при задании значения атрибута.", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return;
                    }

                    // Parsing follows the type label; a value that does not parse for its type
                    // makes Convert throw.
                    switch (lvAttributes.Items[i].SubItems[1].Text.Trim())
                    {
                        case "Целый":
                            // The value is written onto the attribute object in
                            // _RelationAttributes. That list is the relation's own list when
                            // editing, or the copy made from the prototype when creating. An empty
                            // optional value is left unset.
                            if (lvAttributes.Items[i].SubItems[2].Text.Trim() != "")
                                attrib.Value = Convert.ToInt32(lvAttributes.Items[i].SubItems[2].Text.Trim());
                            break;
                        case "Логический":
                            if (lvAttributes.Items[i].SubItems[2].Text.Trim() != "")
                                attrib.Value = Convert.ToBoolean(lvAttributes.Items[i].SubItems[2].Text.Trim());
                            break;
                        case "Вещественный":
                            if (lvAttributes.Items[i].SubItems[2].Text.Trim() != "")
                                attrib.Value = Convert.ToDouble(lvAttributes.Items[i].SubItems[2].Text.Trim());
                            break;
                        // A string value keeps the cell text even when empty.
                        case "Строковый":
                            attrib.Value = lvAttributes.Items[i].SubItems[2].Text.Trim();
                            break;
                        // An unknown type label sets the value to an empty string.
                        default:
                            attrib.Value = "";
                            break;
                    }
                }

                // The check uses the prototype's uniqueness flag rather than the form's, and
                // passes _Relation, which is null when creating. A failed check returns with the
                // dialog still open.
                if (!this._Model.CheckRelationUniqueness(_RelationName, _PrototypeRelation.UniqueFlag, _Relation))
                {
                    MessageBox.Show("Экземпляр отношения с таким именем уже существует. Введите другое имя экземпляра отношения", "Ошибка при создании экземпляра отношения", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
            }
            // On success the result is OK and the model is flagged as modified before the caller
            // has applied the returned values.
            DialogResult = System.Windows.Forms.DialogResult.OK;
            _Model.Modified = true;
            this.Close();
        }
        /// <summary>
        /// Нажатие клавиши отмена
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            // Cancel leaves the working fields and the model's Modified flag untouched.
            DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.Close();
        }
        /// <summary>
        /// Загрузка формы
        /// </summary>
        private void frmCreateRelation_Load(object sender, EventArgs e)
        {
            #region Заполнение массива пиктограмм
            // The static list is rebuilt on every Load, so each opened form replaces the list
            // shared by all instances. It holds 17 connectors, each pairing a MindFusion arrowhead
            // with a display name.
            _RelationPicterElements = new List<DrawConnector>();
            _RelationPicterElements.Add(new DrawConnector(MindFusion.Diagramming.ArrowHeads.Arrow, "Arrow", ""));
            _RelationPicterElements.Add(new DrawConnector(MindFusion.Diagramming.ArrowHeads.BackSlash, "Back slash", ""));
            _RelationPicterElements.Add(new DrawConnector(MindFusion.Diagramming.ArrowHeads.BowArrow, "Bow arrow", ""));
            _RelationPicterElements.Add(new DrawConnector(MindFusion.Diagramming.ArrowHeads.Circle, "Circle", ""));
            _RelationPicterElements.Add(new DrawConnector(MindFusion.Diagramming.ArrowHeads.DoubleArrow, "Double arrow", ""));
            _RelationPicterElements.Add(new DrawConnector(MindFusion.Diagramming.ArrowHeads.None, "None", ""));
            _RelationPicterElements.Add(new DrawConnector(MindFusion.Diagramming.ArrowHeads.Pentagon, "Pentagon", ""));
            _RelationPicterElements.Add(new DrawConnector(MindFusion.Diagramming.ArrowHeads.PointerArrow, "Pointer", ""));
            _RelationPicterElements.Add(new DrawConnector(MindFusion.Diagramming.ArrowHeads.Quill, "Quill", ""));
            _RelationPicterElements.Add(new DrawConnector(MindFusion.Diagramming.ArrowHeads.Reversed, "Reversed", ""));
            _RelationPicterElements.Add(new DrawConnector(MindFusion.Diagramming.ArrowHeads.RevTriangle, "Reversed triangle", ""));
            _RelationPicterElements.Add(new DrawConnector(MindFusion.Diagramming.ArrowHeads.RevWithCirc, "Reversed with Circle", ""));
            _RelationPicterElements.Add(new DrawConnector(MindFusion.Diagramming.ArrowHeads.RevWithLine, "Reversed with Line", ""));
            _RelationPicterElements.Add(new DrawConnector(MindFusion.Diagramming.ArrowHeads.Rhombus, "Rhombus", ""));
            _RelationPicterElements.Add(new DrawConnector(MindFusion.Diagramming.ArrowHeads.Slash, "Slash", ""));
            _RelationPicterElements.Add(new DrawConnector(MindFusion.Diagramming.ArrowHeads.Tetragon, "Tetragon", ""));
            _RelationPicterElements.Add(new DrawConnector(MindFusion.Diagramming.ArrowHeads.Triangle, "Triangle", ""));
            #endregion

            // Only a missing metamodel lists every icon. Otherwise just the icon whose name equals
            // the stored name is listed, so an empty name lists none.
            if (_Model.MetaModel == null)
            {
                /// Создание прототипа
                foreach(DrawConnector dc in _RelationPicterElements)
                    lbPicterList.Items.Add(dc);
            }
            else
            {
                /// Создание самого отношения
                foreach(DrawConnector dc in _RelationPicterElements)
                {
                    // The name is compared exactly here, while GetPicterIndex ignores case and
                    // spaces.
                    if(_RelationPicterElementName != "")
                        if(dc.Name == _RelationPicterElementName)
                            lbPicterList.Items.Add(dc);
                }
            }
            
            #region Инициализация элементов формы анными значениями
            // The max value is set before the min on each side, so each min handler compares
            // against the freshly loaded maximum. Example with defaults: target max -1 is stored,
            // then min 0 is stored because max is -1.
            tbName.Text = _RelationName;
            nudTargetMax.Value = _TargetMultiplicityMax;
            nudTargetMin.Value = _TargetMultiplicityMin;
            nudSourceMax.Value = _SourceMultiplicityMax;
            nudSourceMin.Value = _SourceMultiplicityMin;
            reDescrption.Text = _RelationDescription;
            tbSourceEntityRole.Text = _SourceRole;
            tbTargetEntityRole.Text = _TargetRole;
            cbBidirectional.Checked = _Bidirectional;
            // GetPicterIndex returns -1 when the name is empty or not listed, which leaves no icon
            // selected.
            lbPicterList.SelectedIndex = GetPicterIndex(_RelationPicterElementName);
            #endregion

            // Prototype mode unlocks icon, multiplicities, roles and constraints, shows the
            // attribute add/modify/delete buttons, and labels the value column as the default
            // value.
            if (_Model.MetaModel == null || _Model.MetaModel.Name == "")
            {
                this.Text = "Создание экземляра отношения";
                lbPicterList.Enabled = true;
                gbSource.Enabled = true;
                gbTarget.Enabled = true;
                gbConstraints.Enabled = true;
                btnAddAttribute.Visible = true;
                btnModifyAttribute.Visible = true;
                btnDeleteAttribute.Visible = true;
                btnSetAttributes.Visible = false;
                lvAttributes.Columns[2].Text = "Значение по умолчанию";
                // Rhombus and Triangle fix the source multiplicity at 1..1 and disable both roles
                // and the direction box. The minimum is set first: from 0..-1, min 1 is kept
                // because max is -1, then max 1 is kept because it is not below 1. The target side
                // stays editable, and the switch uses the name loaded at construction, not a later
                // list selection.
                switch (_RelationPicterElementName)
                {
                    /// Запрещает установку кратности, если выбраны пиктограммы равноправного отношения, и нельзя задавать направление
                    /// отношения обобщения и агрегации, и отношение агрегации может быть только двунаправленным 
                    case "Rhombus":
                    case "Triangle":
                        nudSourceMin.Value = 1;
                        nudSourceMax.Value = 1;
                        nudSourceMin.Enabled = false;
                        nudSourceMax.Enabled = false;
                        tbSourceEntityRole.Enabled = false;
                        tbTargetEntityRole.Enabled = false;
                        cbBidirectional.Enabled = false;
                        break;
                }
                // Selects the combo item whose index matches the order of cbUnique's items.
                switch (_RelationUnique)
                {
                    case Unique.UniquePerModel: cbUnique.SelectedIndex = 0; break;
                    case Unique.UniquePerMetaModel: cbUnique.SelectedIndex = 1; break;
                    case Unique.NonUnique: cbUnique.SelectedIndex = 2; break;
                }
            }
            else
            {
                // Instance mode locks structure: only the name, the description and, through
                // btnSetAttributes, attribute values stay editable. gbConstraints keeps its
                // designer Enabled=false.
                cbUnique.Enabled = false;
                lbPicterList.Enabled = false;
                gbSource.Enabled = false;
                gbTarget.Enabled = false;
                cbBidirectional.Enabled = false;
                btnAddAttribute.Visible = false;
                btnModifyAttribute.Visible = false;
                btnDeleteAttribute.Visible = false;
                btnConstraintAdd.Visible = false;
                btnConstraintModify.Visible = false;
                btnConstraintDelete.Visible = false;
                lvAttributes.Columns[2].Text = "Значение";
                // btnSetAttributes appears only when there is at least one attribute to set.
                if (_RelationAttributes.Count > 0)
                    btnSetAttributes.Visible = true;

                // Shows the prototype's uniqueness flag; _RelationUnique is not used for display
                // in this mode.
                switch (_PrototypeRelation.UniqueFlag)
                {
                    case Unique.UniquePerModel: cbUnique.SelectedIndex = 0; break;
                    case Unique.UniquePerMetaModel : cbUnique.SelectedIndex = 1; break;
                    case Unique.NonUnique:cbUnique.SelectedIndex = 2; break;
                }
            }

            #region Добавление атрибутов и ограничений из прототипа - доступны только значения
            // The value cell prefers Value, then DefaultValue, then empty, so a prototype
            // attribute with a Value shows it even under the default-value header.
            foreach (Attribute attrib in _RelationAttributes)
            {
                ListViewItem item;
                item = lvAttributes.Items.Add(attrib.Mandatory ? attrib.Name + "*" : attrib.Name);
                // These labels must match the strings parsed in btnCreate_Click.
                switch (attrib.Type)
                {
                    case MetaLanguage.AttributeType.integer:
                        item.SubItems.Add("Целый");
                        break;
                    case MetaLanguage.AttributeType.logic:
                        item.SubItems.Add("Логический");
                        break;
                    case MetaLanguage.AttributeType.real:
                        item.SubItems.Add("Вещественный");
                        break;
                    case MetaLanguage.AttributeType.str:
                        item.SubItems.Add("Строковый");
                        break;
                }
                if (attrib.Value != null)
                    item.SubItems.Add(attrib.Value.ToString());
                else if (attrib.DefaultValue != null)
                    item.SubItems.Add(attrib.DefaultValue.ToString());
                else
                    item.SubItems.Add("");
                item.SubItems.Add(attrib.Description);
            }

            foreach (Constraint consr in _RelationConstraints)
            {
                // With a prototype every constraint is shown. Without one, only constraints that
                // are not inheritable are listed, so list rows can be fewer than
                // _RelationConstraints entries; each row keeps its constraint in Tag.
                if (_PrototypeRelation != null || !consr.Inheritable) 
                {
                    ListViewItem item;
                    item = lvConstraints.Items.Add(consr.Attribute.Name);
                    item.Tag = consr;
                    item.SubItems.Add(consr.Sign);
                    item.SubItems.Add(consr.Value.ToString());
                    item.SubItems.Add(consr.ErrorMessage);
                }
            }
            #endregion
            // Puts the cursor in the name box once all controls are filled.
            tbName.Focus();
        }
        #endregion

        #region Private methods
        /// <summary>
        /// Находит слева подходящий  индекс пиктограммы для отношения
        /// </summary>
        private int GetPicterIndex(string pName)
        {
            // Returns the index of the first item whose name matches, ignoring case and
            // surrounding spaces, in the sorted list. Example: "rhombus" matches "Rhombus".
            // Returns -1 when nothing matches.
            foreach (object o in lbPicterList.Items)
            {
                DrawConnector dc = o as DrawConnector;
                if (dc.Name.ToUpper().Trim() == pName.ToUpper().Trim())
                {
                    /// Нашли
                    return lbPicterList.Items.IndexOf(o);
                }
            }
            return -1;
        }
        /// <summary>
        /// Метод рисует элементы в listbox
        /// </summary>
        private void ListBox_DrawItem(ListBox lb, DrawItemEventArgs e)
        {
            // Получаем прямоугольник, ограничивающий элемент
            System.Drawing.Rectangle rcItem = e.Bounds;
            // The item rectangle shrinks by 1 px on every side for the selection frame. Text
            // starts 32 px in, leaving room for the 24 px picture drawn at +3.
            rcItem.Inflate(-1, -1);
            System.Drawing.RectangleF rcText = new System.Drawing.RectangleF(e.Bounds.Left + 32, e.Bounds.Top, e.Bounds.Width - 32, e.Bounds.Height);

            // Отрисовка текста
            System.Drawing.SolidBrush foreBrush = new System.Drawing.SolidBrush(System.Drawing.Color.Black);
            // Goldenrod frame and light-yellow fill mark the selected row; lbPicterList_DrawItem
            // uses the same yellow for the picture background.
            System.Drawing.Pen foregroundPen = new System.Drawing.Pen(System.Drawing.Color.Goldenrod);
            System.Drawing.SolidBrush BackBrush = new System.Drawing.SolidBrush(System.Drawing.Color.LightYellow);
            System.Drawing.StringFormat sf = System.Drawing.StringFormat.GenericDefault;
            // Text is centred vertically in the 32 px row.
            sf.LineAlignment = System.Drawing.StringAlignment.Center;

            // Отрисовка элемента в зависимости от его состояния
            // Если элемент выделен
            if ((e.State & DrawItemState.Selected) > 0)
            {
                // отрисовка фона
                e.Graphics.FillRectangle(BackBrush, rcItem);
                e.Graphics.DrawRectangle(foregroundPen, rcItem);
            }
            else
            {
                // фона по умолчанию
                System.Drawing.SolidBrush brush = new System.Drawing.SolidBrush(System.Drawing.Color.White);
                // An unselected row is filled white over its full bounds, not the shrunk
                // rectangle.
                e.Graphics.FillRectangle(brush, e.Bounds);
                brush.Dispose();
            }
            // The caption comes from the DrawConnector's Text.
            DrawConnector item = lb.Items[e.Index] as DrawConnector;
            e.Graphics.DrawString(item.Text, lbPicterList.Font, foreBrush, rcText, sf);

            // The pen and brushes are created on every draw and disposed here.
            foreBrush.Dispose();
            foregroundPen.Dispose();
            BackBrush.Dispose();
        }
        /// <summary>
        /// Рисует список пиктограмм
        /// </summary>
        private void lbPicterList_DrawItem(object sender, DrawItemEventArgs e)
        {
            // Index is negative when there is no item to draw, for example on an empty list.
            if (e.Index < 0)
                return;

            // Background and caption are drawn first; the picture is painted over the left part
            // afterwards.
            ListBox_DrawItem(lbPicterList, e);

            // Отрисовка пиктограмм
            if ((e.State & DrawItemState.Selected) > 0)
                SmallDiagram.BackBrush = new MindFusion.Drawing.SolidBrush(System.Drawing.Color.LightYellow);
            else
                SmallDiagram.BackBrush = new MindFusion.Drawing.SolidBrush(System.Drawing.Color.White);

            // Clearing removes the previous item's nodes and link, so each picture shows exactly
            // one link.
            SmallDiagram.ClearAll();

            // Two hidden 5x24 nodes at x -4 and x 18 anchor a link, so only the link and its head
            // shape end up visible. The background brush set above matches the row colour.
            ShapeNode sn1 = SmallDiagram.Factory.CreateShapeNode(-4, 1, 5, 24);
            ShapeNode sn2 = SmallDiagram.Factory.CreateShapeNode(18, 1, 5, 24);
            DiagramLink dlink = SmallDiagram.Factory.CreateDiagramLink(sn1, sn2);
            sn1.Visible = false;
            sn2.Visible = false;
            DrawConnector dc = lbPicterList.Items[e.Index] as DrawConnector;
            dlink.HeadShape = dc.Head;

            // The diagram is rendered to a bitmap, and its 26x26 region at (1,1) is scaled into a
            // 24x24 square placed 3 px right and 4 px down inside the row.
            System.Drawing.Bitmap bmp = SmallDiagram.CreateImage();
            System.Drawing.Rectangle destRect = new System.Drawing.Rectangle(e.Bounds.Left + 3, e.Bounds.Top + 4, 24, 24);
            e.Graphics.DrawImage(bmp, destRect, 1, 1, 26, 26, System.Drawing.GraphicsUnit.Pixel);

            // The rendered bitmap is disposed after each draw.
            bmp.Dispose();
        }

        /// <summary>
        /// Измеряет размер элемента списка пиктограмм
        /// </summary>
        private void lbPicterList_MeasureItem(object sender, MeasureItemEventArgs e)
        {
            // Every row is 32 px high, enough for the 24 px picture offset 4 px from the top.
            e.ItemHeight = 32;
        }
        #endregion
        #region Атрибуты
        /// <summary>
        /// Нажатие кнопки добавление атрибута
        /// </summary>
        private void btnAddAttribute_Click(object sender, EventArgs e)
        {
            // The attribute dialog receives the model's metamodel.
            frmCreateAttribute frm = new frmCreateAttribute(_Model.MetaModel);
            
            // Names are checked against _RelationAttributes ignoring case; on a clash a message
            // appears and nothing is added.
            if (frm.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                /// Проверка уникальности имени атрибута путем поиска атрибута с данным именем во временном списке Attributes в экземпляр отношения
                if ( this.GetAttribute(frm.AttributeName) != null )
                {
                    MessageBox.Show("Атрибут с таким именем уже существует. Введите другое имя атрибута", "Ошибка при создании атрибута", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
                Attribute attrib = new Attribute(frm.AttributeName, frm.AttributeType,frm.Mandatory ,frm.AttributeDefaultValue, frm.AttributeDescription);
                // An attribute with a null name is skipped without adding a row.
                if (attrib.Name != null)
                {
                    ListViewItem Item;
                    // Row columns are built in the same order and with the same labels as in Load.
                    Item = attrib.Mandatory ? lvAttributes.Items.Add(attrib.Name + "*") : lvAttributes.Items.Add(attrib.Name);

                    switch (attrib.Type)
                    {
                        case MetaLanguage.AttributeType.integer : 
                            Item.SubItems.Add("Целый");
                            break;
                        case MetaLanguage.AttributeType.logic :
                            Item.SubItems.Add("Логический");
                            break;
                        case MetaLanguage.AttributeType.real:
                            Item.SubItems.Add("Вещественный");
                            break;
                        case MetaLanguage.AttributeType.str:
                            Item.SubItems.Add("Строковый");
                            break;
                    }

                    // A new attribute shows its default in the value column, or an empty cell.
                    if (attrib.DefaultValue != null)
                        Item.SubItems.Add(attrib.DefaultValue.ToString());
                    else
                        Item.SubItems.Add("");
                    // After this last column the attribute is stored: through
                    // _Relation.AddAttribute when editing an existing relation, or into
                    // _RelationAttributes for a new one.
                    Item.SubItems.Add(attrib.Description);

                    /// Если не экземпляр отношения, то выйдет 0 равно null
                    if (_Relation != null)
                        _Relation.AddAttribute(attrib);
                    else
                        _RelationAttributes.Add(attrib);
                }
            }
        }
        /// <summary>
        /// Кнопка изменения атрибута
        /// </summary>
        private void btnModifyAttribute_Click(object sender, EventArgs e)
        {
            // Works on the first selected row only; with no selection a message is shown.
            if (lvAttributes.SelectedItems.Count > 0)
            {
                /// Нашли
                Attribute attrib = GetAttribute(lvAttributes.SelectedItems[0].Text[lvAttributes.SelectedItems[0].Text.Length-1] == '*' ? lvAttributes.SelectedItems[0].Text.Remove(lvAttributes.SelectedItems[0].Text.Length-1):lvAttributes.SelectedItems[0].Text);
                // The old name is kept because the instance update below finds each instance's
                // attribute by that name after this attribute has been renamed.
                string OldName = attrib.Name;
                // The dialog opens pre-filled with the attribute's current settings.
                frmCreateAttribute frm = new frmCreateAttribute(attrib.Name,
                    attrib.Type, 
                    attrib.Mandatory,
                    attrib.DefaultValue,
                    attrib.Description, _Model.MetaModel);

                if (frm.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    // A name found on the same attribute is allowed, so keeping a name or changing
                    // only its case passes. Example: "Size" to "SIZE" finds the attribute itself.
                    // A name used by another attribute is rejected with nothing changed.
                    Attribute tmp_att = GetAttribute(frm.AttributeName);
                    if (tmp_att != null && tmp_att != attrib)
                    {
                        MessageBox.Show("Атрибут с таким именем уже существует. Введите другое имя атрибута", "Ошибка при создании атрибута", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return;
                    }
                    // Fields are overwritten on the existing object, so every list holding it sees
                    // the change.
                    attrib.Name = frm.AttributeName;
                    attrib.Type = frm.AttributeType;
                    attrib.Mandatory = frm.Mandatory;
                    attrib.DefaultValue = frm.AttributeDefaultValue;
                    attrib.Description = frm.AttributeDescription;
                    /// Отобразили изменения в списке атрибутов формы
                    lvAttributes.SelectedItems[0].SubItems[0].Text = attrib.Mandatory ? attrib.Name + "*" : attrib.Name;
                    switch (attrib.Type)
                    {
                        case MetaLanguage.AttributeType.integer :
                            lvAttributes.SelectedItems[0].SubItems[1].Text = "Целый";
                            break;
                        case MetaLanguage.AttributeType.logic :
                            lvAttributes.SelectedItems[0].SubItems[1].Text = "Логический";
                            break;
                        case MetaLanguage.AttributeType.real :
                            lvAttributes.SelectedItems[0].SubItems[1].Text = "Вещественный";
                            break;
                        case MetaLanguage.AttributeType.str :
                            lvAttributes.SelectedItems[0].SubItems[1].Text = "Строковый";
                            break;
                    }
                    // Изменияем все экземпляры отношения
                    if (_Relation != null)
                    {
                        // When editing a relation, the new definition is copied onto the
                        // same-named attribute of every relation, in every instance model, whose
                        // prototype is this relation. Instance values are not touched.
                        foreach (Model m in _Relation.Model.InstanceModels) // модели
                        {
                            foreach(Relation instance_r in m.Relations) // отношения
                            {
                                if (instance_r.RelationPrototype == _Relation)
                                {         
                                    // Правка аттрибута
                                    Attribute tmp = instance_r.GetAttribute(OldName); // Взять старый аттрибут
                                    tmp.Name = attrib.Name;
                                    tmp.Type = attrib.Type;
                                    tmp.Mandatory = attrib.Mandatory;
                                    tmp.DefaultValue = attrib.DefaultValue;
                                    tmp.Description = attrib.Description;
                                } 
                            }
                        }
                    }
                    
                    // The value column shows the new default, or stays empty.
                    if (attrib.DefaultValue != null)
                        lvAttributes.SelectedItems[0].SubItems[2].Text = attrib.DefaultValue.ToString();
                    else
                        lvAttributes.SelectedItems[0].SubItems[2].Text = "";
                    lvAttributes.SelectedItems[0].SubItems[3].Text = attrib.Description;
                }
            }
            else
                MessageBox.Show("Выберите атрибут для изменения", "Ошибка при изменении атрибута", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
        /// <summary>
        /// Кнопка удаления атрибута
        /// </summary>
        private void btnDeleteAttribute_Click(object sender, EventArgs e)
        {
            // Deletes the first selected row's attribute; with no selection a message is shown.
            if (lvAttributes.SelectedItems.Count > 0)
            {
                /// Нашли
                Attribute attrib = GetAttribute(lvAttributes.SelectedItems[0].Text[lvAttributes.SelectedItems[0].Text.Length-1] == '*' ? lvAttributes.SelectedItems[0].Text.Remove(lvAttributes.SelectedItems[0].Text.Length-1):lvAttributes.SelectedItems[0].Text);

                // An existing relation removes the attribute through RemoveAttribute by name; a
                // new one removes it from the working list.
                if(_Relation!=null)
                    _Relation.RemoveAttribute(attrib.Name);
                else
                    _RelationAttributes.Remove(attrib);
                
                // The row is removed after the attribute itself.
                lvAttributes.Items.Remove(lvAttributes.SelectedItems[0]);
            }
            else
                MessageBox.Show("Выберите атрибут для удаления", "Ошибка при удалении атрибута", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        /// <summary>
        /// Opens the value dialog on the current attributes and, on OK, replaces the working list
        /// with the dialog's Attributes and rebuilds every row from it.
        /// </summary>
        private void btnSetAttributes_Click(object sender, EventArgs e)
        {
            frmAttributeValueSet attrfrm = new frmAttributeValueSet(_RelationAttributes);
            if (attrfrm.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                // From here on, GetAttribute and btnCreate_Click work on the list returned by the
                // value dialog.
                _RelationAttributes = attrfrm.Attributes;
                lvAttributes.Items.Clear();
                /// Добавление в список
                foreach (Attribute attrib in _RelationAttributes)
                {
                    ListViewItem Item;
                    Item = attrib.Mandatory ? lvAttributes.Items.Add(attrib.Name + "*") : lvAttributes.Items.Add(attrib.Name);

                    switch (attrib.Type)
                    {
                        case MetaLanguage.AttributeType.integer:
                            Item.SubItems.Add("Целый");
                            break;
                        case MetaLanguage.AttributeType.real:
                            Item.SubItems.Add("Вещественный");
                            break;
                        case MetaLanguage.AttributeType.logic:
                            Item.SubItems.Add("Логический");
                            break;
                        case MetaLanguage.AttributeType.str:
                            Item.SubItems.Add("Строковый");
                            break;
                    }
                    // The value cell prefers Value, then DefaultValue, then an empty string,
                    // matching Load.
                    if (attrib.Value != null)
                        Item.SubItems.Add(attrib.Value.ToString());
                    else if (attrib.DefaultValue != null)
                        Item.SubItems.Add(attrib.DefaultValue.ToString());
                    else
                        Item.SubItems.Add("");
                    Item.SubItems.Add(attrib.Description);

                }
            }
        }

        /// <summary>
        /// Метод отыскивает в коллекциях класса аттрибут
        /// </summary>
        private Attribute GetAttribute(string pAttributeName)
        {
            // Returns the first attribute whose name matches, ignoring case and surrounding
            // spaces, or null when there is none.
            foreach (Attribute attrib in _RelationAttributes)
            {
                if (attrib.Name.ToUpper().Trim() == pAttributeName.ToUpper().Trim())
                {
                    /// Нашли
                    return attrib;
                }
            }
            return null;
        }
        #endregion
        #region Ограничения 
        /// <summary>
        /// Метод отыскивает в коллекциях класса ограничение
        /// </summary>
        private Constraint GetConstraint(Attribute pAttribute, string pSign, object pValue)
        {
            // Attribute and Value are compared with == as object references, Sign by string
            // content. Returns the first match or null.
            foreach (Constraint cons in _RelationConstraints)
            {
                if (cons.Attribute == pAttribute && cons.Sign == pSign && cons.Value == pValue)
                {
                    /// Нашли
                    return cons;
                }
            }
            return null;
        }
        /// <summary>
        /// Кнопка добавление ограничения
        /// </summary>
        private void btnConstraintAdd_Click(object sender, EventArgs e)
        {
            // The constraint dialog offers the attributes of both the source and the target
            // entity, so both entities must be set.
            frmCreateConstraint frm = new frmCreateConstraint(_SourceEntity.Attributes, _TargetEntity.Attributes, _Model);
            if (frm.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                Constraint cons = new Constraint(frm.Attribute, frm.Sign, frm.Value, frm.ErrorMessage);
                // A constraint without an attribute is dropped without adding a row.
                if (cons.Attribute != null)
                {
                    // Appended to _RelationConstraints and shown in a new row that keeps the
                    // object in Tag.
                    _RelationConstraints.Add(cons);

                    ListViewItem Item;
                    Item = lvConstraints.Items.Add(cons.Attribute.Name);
                    Item.Tag = cons;
                    Item.SubItems.Add(cons.Sign);
                    Item.SubItems.Add(cons.Value.ToString());
                    Item.SubItems.Add(cons.ErrorMessage);
                }
            }
        }
        /// <summary>
        /// Кнопка изменения ограничения
        /// </summary>
        private void btnConstraintModify_Click(object sender, EventArgs e)
        {
            if (lvConstraints.SelectedItems.Count > 0)
            {
                /// Нашли
                Constraint cons = (Constraint)lvConstraints.SelectedItems[0].Tag;
                // The dialog opens pre-filled with the constraint's current attribute, sign, value
                // and message.
                frmCreateConstraint frm = new frmCreateConstraint(_SourceEntity.Attributes, _TargetEntity.Attributes, _Model, cons.Attribute, cons.Sign, cons.Value, cons.ErrorMessage);
                if (frm.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    // The constraint is changed in place, so every list holding it sees the
                    // update.
                    cons.Attribute = frm.Attribute;
                    cons.Sign = frm.Sign;
                    cons.Value = frm.Value;
                    cons.ErrorMessage = frm.ErrorMessage;
                    /// Отобразили изменения в списке ограничений формы
                    lvConstraints.SelectedItems[0].SubItems[0].Text = cons.Attribute.Name;
                    lvConstraints.SelectedItems[0].SubItems[1].Text = cons.Sign;
                    lvConstraints.SelectedItems[0].SubItems[2].Text = cons.Value.ToString();
                    lvConstraints.SelectedItems[0].SubItems[3].Text = cons.ErrorMessage;
                }
            }
            else
                MessageBox.Show("Выберите ограничение для изменения", "Ошибка при изменении атрибута", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        /// <summary>
        /// Кнопка удаления ограничения
        /// </summary>
        private void btnConstraintDelete_Click(object sender, EventArgs e)
        {
            // Deletes the constraint stored in the first selected row's Tag; with no selection a
            // message is shown.
            if (lvConstraints.SelectedItems.Count > 0)
            {
                /// Нашли
                Constraint cons = (Constraint)lvConstraints.SelectedItems[0].Tag;

                // When editing, the constraint is removed from the relation's Constraints; for a
                // new relation, from the working list.
                if (_Relation != null)
                    _Relation.Constraints.Remove(cons);
                else
                    _RelationConstraints.Remove(cons);
                
                // The row is removed after the constraint itself.
                lvConstraints.Items.Remove(lvConstraints.SelectedItems[0]);
            }
            else
                MessageBox.Show("Выберите ограничение для удаления", "Ошибка при удалении ограничения", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
        #endregion
    }
}
