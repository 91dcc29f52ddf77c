/*
 * Implements a WinForms dialog that creates or edits either a metamodel-level entity or an
 * instance of one inside a model. The mode is chosen from the model: when _Model.MetaModel is null
 * or has an empty name, the entity belongs to the metamodel and the user defines attributes,
 * constraints, uniqueness and a pictogram; otherwise it is an instance whose attributes come from
 * its prototype and only their values are filled in. The constructors only set fields, the Load
 * handler copies those fields into the controls and switches the controls for the mode, and the
 * attribute and constraint buttons change the shared lists while the dialog is open.
 * btnCreate_Click validates the input, writes the final values back into the fields and closes
 * with DialogResult.OK, after which the caller reads the results through the read-only properties.
 * In edit mode the lists are the entity's own, so each button's change reaches the entity as soon
 * as it is made.
 */
using System;
using System.Drawing;
using System.IO;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

using MindFusion.Diagramming;
using NodeDragItem = MetaLanguage.frmEditor.NodeDragItem;

namespace MetaLanguage
{
    /// <summary>
    /// Класс формы создания сущности
    /// </summary>
    public class frmCreateEntity : System.Windows.Forms.Form
    {
        #region Элементы управления

        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnAddAttribute;
        private System.Windows.Forms.Label lName;
        private System.Windows.Forms.GroupBox gbAttributes;
        private System.Windows.Forms.RichTextBox reDescription;
        private System.Windows.Forms.TextBox tbName;
        private System.Windows.Forms.Label lCount;
        private System.Windows.Forms.Label lDescription;
        private System.Windows.Forms.Button btnModifyAttribute;
        private System.Windows.Forms.Button btnDeleteAttribute;
        private System.Windows.Forms.Button btnCreate;
        private System.Windows.Forms.ListView lvAttributes;
        /// <summary>
        /// The four attribute columns are read back by position everywhere in the handlers:
        /// SubItems[0] is the name (with a trailing '*' when mandatory), [1] the type label, [2]
        /// the value text and [3] the description.
        /// </summary>
        private System.Windows.Forms.ColumnHeader AttributeName;
        private System.Windows.Forms.ColumnHeader AttributeType;
        private System.Windows.Forms.ColumnHeader AttributeValue;
        private System.Windows.Forms.ColumnHeader AttributeDescription;
        /// <summary>
        /// Holds the number of instances; btnCreate_Click converts its decimal Value to int, and
        /// Load assigns _InstancesCount to it, so its range must include that field's starting
        /// value.
        /// </summary>
        private System.Windows.Forms.NumericUpDown nudCount;
        private System.Windows.Forms.Label lPicter;
        /// <summary>
        /// Never shown on the form; lbPicterList_DrawItem uses it as an off-screen canvas, putting
        /// one shape node on it per row and rendering it to an image for the row's icon.
        /// </summary>
        private Diagram SmallDiagram;
        /// <summary>
        /// Holds DrawNode objects rather than strings, is owner-drawn with a fixed 32-pixel row
        /// height and is Sorted, so an item's index here need not match its position in _DrawNodes.
        /// </summary>
        private System.Windows.Forms.ListBox lbPicterList;
        /// <summary>
        /// Disabled by the designer and enabled only in Load's metamodel branch, so constraint
        /// editing stays unavailable for instances.
        /// </summary>
        private System.Windows.Forms.GroupBox gbConstraints;
        private System.Windows.Forms.ListView lvConstraints;
        private System.Windows.Forms.ColumnHeader ConsAttributeName;
        private System.Windows.Forms.ColumnHeader ConsSign;
        private System.Windows.Forms.ColumnHeader ConsAttributeValue;
        private System.Windows.Forms.ColumnHeader ConsErrorMessage;
        private System.Windows.Forms.Button btnConstraintModify;
        private System.Windows.Forms.Button btnConstraintAdd;
        private System.Windows.Forms.Button btnConstraintDelete;
        private System.Windows.Forms.Button btnSetAttributes;
        /// <summary>
        /// Its three item texts are compared as literal strings in btnCreate_Click and in Load, so
        /// a change to any text must be made in those switch statements as well.
        /// </summary>
        private System.Windows.Forms.ComboBox cbUnique;
        private System.Windows.Forms.Label lUnique;
        private System.Windows.Forms.Label label1;
        /// <summary>
        /// Holds the path of an optional picture file; btnCreate_Click keeps the path only if the
        /// file exists at that moment.
        /// </summary>
        private System.Windows.Forms.TextBox tbFileName;
        private System.Windows.Forms.Button btnBrowse;

        /// <summary>
        /// InitializeComponent here never assigns this container, so it stays null unless other
        /// code sets it.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Освобождает используемые ресурсы
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            // The disposing flag is false when the method runs from a finalizer, and managed
            // objects must not be touched then; the null check keeps Dispose from throwing while
            // the container is unassigned.
            if (disposing && (components != null))
                components.Dispose();
            // The base Form disposes the child controls it owns, including the list views and the
            // combo box.
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the layout and wires every handler; the attribute and constraint list views use
        /// Details view with full-row, single selection, so SelectedItems[0] is the only selected
        /// row. The decimal arrays give nudCount its minimum and starting value, and layout is
        /// suspended while children are added so that it is computed once at the end.
        /// </summary>
        private void InitializeComponent()
        {
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnAddAttribute = new System.Windows.Forms.Button();
            this.lName = new System.Windows.Forms.Label();
            this.gbAttributes = new System.Windows.Forms.GroupBox();
            this.lvAttributes = new System.Windows.Forms.ListView();
            this.AttributeName = new System.Windows.Forms.ColumnHeader();
            this.AttributeType = new System.Windows.Forms.ColumnHeader();
            this.AttributeValue = new System.Windows.Forms.ColumnHeader();
            this.AttributeDescription = new System.Windows.Forms.ColumnHeader();
            this.btnDeleteAttribute = new System.Windows.Forms.Button();
            this.btnModifyAttribute = new System.Windows.Forms.Button();
            this.btnSetAttributes = new System.Windows.Forms.Button();
            this.reDescription = new System.Windows.Forms.RichTextBox();
            this.tbName = new System.Windows.Forms.TextBox();
            this.lCount = new System.Windows.Forms.Label();
            this.lDescription = new System.Windows.Forms.Label();
            this.btnCreate = new System.Windows.Forms.Button();
            this.nudCount = new System.Windows.Forms.NumericUpDown();
            this.lPicter = new System.Windows.Forms.Label();
            this.SmallDiagram = new Diagram();
            this.lbPicterList = new System.Windows.Forms.ListBox();
            this.gbConstraints = new System.Windows.Forms.GroupBox();
            this.lvConstraints = new System.Windows.Forms.ListView();
            this.ConsAttributeName = new System.Windows.Forms.ColumnHeader();
            this.ConsSign = new System.Windows.Forms.ColumnHeader();
            this.ConsAttributeValue = new System.Windows.Forms.ColumnHeader();
            this.ConsErrorMessage = new System.Windows.Forms.ColumnHeader();
            this.btnConstraintModify = new System.Windows.Forms.Button();
            this.btnConstraintAdd = new System.Windows.Forms.Button();
            this.btnConstraintDelete = new System.Windows.Forms.Button();
            this.cbUnique = new System.Windows.Forms.ComboBox();
            this.lUnique = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.tbFileName = new System.Windows.Forms.TextBox();
            this.btnBrowse = new System.Windows.Forms.Button();
            this.gbAttributes.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudCount)).BeginInit();
            this.gbConstraints.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(263, 726);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 12;
            this.btnCancel.Text = "Отменить";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnAddAttribute
            // 
            this.btnAddAttribute.Location = new System.Drawing.Point(4, 147);
            this.btnAddAttribute.Name = "btnAddAttribute";
            this.btnAddAttribute.Size = new System.Drawing.Size(75, 23);
            this.btnAddAttribute.TabIndex = 5;
            this.btnAddAttribute.Text = "Добавить";
            this.btnAddAttribute.UseVisualStyleBackColor = true;
            this.btnAddAttribute.Click += new System.EventHandler(this.btnAddAttribute_Click);
            // 
            // lName
            // 
            this.lName.AutoSize = true;
            this.lName.Location = new System.Drawing.Point(50, 9);
            this.lName.Name = "lName";
            this.lName.Size = new System.Drawing.Size(33, 13);
            this.lName.TabIndex = 1;
            this.lName.Text = "Имя*";
            // 
            // gbAttributes
            // 
            this.gbAttributes.Controls.Add(this.lvAttributes);
            this.gbAttributes.Controls.Add(this.btnDeleteAttribute);
            this.gbAttributes.Controls.Add(this.btnModifyAttribute);
            this.gbAttributes.Controls.Add(this.btnAddAttribute);
            this.gbAttributes.Controls.Add(this.btnSetAttributes);
            this.gbAttributes.Location = new System.Drawing.Point(3, 354);
            this.gbAttributes.Name = "gbAttributes";
            this.gbAttributes.Size = new System.Drawing.Size(335, 182);
            this.gbAttributes.TabIndex = 5;
            this.gbAttributes.TabStop = false;
            this.gbAttributes.Text = "Атрибуты";
            // 
            // lvAttributes
            // 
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
            // 
            // AttributeName
            // 
            this.AttributeName.Text = "Имя";
            this.AttributeName.Width = 78;
            // 
            // AttributeType
            // 
            this.AttributeType.Text = "Тип";
            this.AttributeType.Width = 69;
            // 
            // AttributeValue
            // 
            this.AttributeValue.Text = "Значение по умолчанию";
            this.AttributeValue.Width = 98;
            // 
            // AttributeDescription
            // 
            this.AttributeDescription.Text = "Описание";
            this.AttributeDescription.Width = 70;
            // 
            // btnDeleteAttribute
            // 
            this.btnDeleteAttribute.Location = new System.Drawing.Point(254, 147);
            this.btnDeleteAttribute.Name = "btnDeleteAttribute";
            this.btnDeleteAttribute.Size = new System.Drawing.Size(75, 23);
            this.btnDeleteAttribute.TabIndex = 7;
            this.btnDeleteAttribute.Text = "Удалить";
            this.btnDeleteAttribute.UseVisualStyleBackColor = true;
            this.btnDeleteAttribute.Click += new System.EventHandler(this.btnDeleteAttribute_Click);
            // 
            // btnModifyAttribute
            // 
            this.btnModifyAttribute.Location = new System.Drawing.Point(128, 147);
            this.btnModifyAttribute.Name = "btnModifyAttribute";
            this.btnModifyAttribute.Size = new System.Drawing.Size(75, 23);
            this.btnModifyAttribute.TabIndex = 6;
            this.btnModifyAttribute.Text = "Изменить";
            this.btnModifyAttribute.UseVisualStyleBackColor = true;
            this.btnModifyAttribute.Click += new System.EventHandler(this.btnModifyAttribute_Click);
            // 
            // btnSetAttributes
            // 
            this.btnSetAttributes.Location = new System.Drawing.Point(89, 147);
            this.btnSetAttributes.Name = "btnSetAttributes";
            this.btnSetAttributes.Size = new System.Drawing.Size(153, 23);
            this.btnSetAttributes.TabIndex = 6;
            this.btnSetAttributes.Text = "Задать значение атрибута";
            this.btnSetAttributes.UseVisualStyleBackColor = true;
            this.btnSetAttributes.Click += new System.EventHandler(this.btnSetAttributes_Click);
            // 
            // reDescription
            // 
            this.reDescription.Location = new System.Drawing.Point(91, 281);
            this.reDescription.Name = "reDescription";
            this.reDescription.Size = new System.Drawing.Size(247, 67);
            this.reDescription.TabIndex = 4;
            this.reDescription.Text = "";
            // 
            // tbName
            // 
            this.tbName.Location = new System.Drawing.Point(93, 6);
            this.tbName.Name = "tbName";
            this.tbName.Size = new System.Drawing.Size(246, 20);
            this.tbName.TabIndex = 0;
            // 
            // lCount
            // 
            this.lCount.AutoSize = true;
            this.lCount.Location = new System.Drawing.Point(6, 214);
            this.lCount.Name = "lCount";
            this.lCount.Size = new System.Drawing.Size(79, 26);
            this.lCount.TabIndex = 1;
            this.lCount.Text = "Количество \r\nэкземпляров*";
            // 
            // lDescription
            // 
            this.lDescription.AutoSize = true;
            this.lDescription.Location = new System.Drawing.Point(5, 305);
            this.lDescription.Name = "lDescription";
            this.lDescription.Size = new System.Drawing.Size(77, 13);
            this.lDescription.TabIndex = 1;
            this.lDescription.Text = "Комментарий";
            // 
            // btnCreate
            // 
            this.btnCreate.Location = new System.Drawing.Point(166, 726);
            this.btnCreate.Name = "btnCreate";
            this.btnCreate.Size = new System.Drawing.Size(75, 23);
            this.btnCreate.TabIndex = 11;
            this.btnCreate.Text = "Создать";
            this.btnCreate.UseVisualStyleBackColor = true;
            this.btnCreate.Click += new System.EventHandler(this.btnCreate_Click);
            // 
            // nudCount
            // 
            this.nudCount.Location = new System.Drawing.Point(92, 220);
            this.nudCount.Minimum = new decimal(new int[] {
                1,
                0,
                0,
                -2147483648});
            this.nudCount.Name = "nudCount";
            this.nudCount.Size = new System.Drawing.Size(53, 20);
            this.nudCount.TabIndex = 2;
            this.nudCount.Value = new decimal(new int[] {
                1,
                0,
                0,
                -2147483648});
            // 
            // lPicter
            // 
            this.lPicter.AutoSize = true;
            this.lPicter.Location = new System.Drawing.Point(-1, 94);
            this.lPicter.Name = "lPicter";
            this.lPicter.Size = new System.Drawing.Size(87, 13);
            this.lPicter.TabIndex = 1;
            this.lPicter.Text = "Пикторграмма*";
            // 
            // SmallDiagram
            // 
            this.SmallDiagram.MeasureUnit = System.Drawing.GraphicsUnit.Pixel;
            this.SmallDiagram.RoutingOptions.GridSize = 16F;
            this.SmallDiagram.RoutingOptions.NodeVicinitySize = 48F;
            // 
            // lbPicterList
            // 
            this.lbPicterList.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lbPicterList.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
            this.lbPicterList.Enabled = false;
            this.lbPicterList.ForeColor = System.Drawing.SystemColors.WindowText;
            this.lbPicterList.Location = new System.Drawing.Point(92, 34);
            this.lbPicterList.Name = "lbPicterList";
            this.lbPicterList.Size = new System.Drawing.Size(247, 127);
            this.lbPicterList.Sorted = true;
            this.lbPicterList.TabIndex = 1;
            this.lbPicterList.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.lbPicterList_DrawItem);
            this.lbPicterList.MeasureItem += new System.Windows.Forms.MeasureItemEventHandler(this.lbPicterList_MeasureItem);
            this.lbPicterList.MouseDown += new System.Windows.Forms.MouseEventHandler(this.lbPicterList_MouseDown);
            // 
            // gbConstraints
            // 
            this.gbConstraints.Controls.Add(this.lvConstraints);
            this.gbConstraints.Controls.Add(this.btnConstraintModify);
            this.gbConstraints.Controls.Add(this.btnConstraintAdd);
            this.gbConstraints.Controls.Add(this.btnConstraintDelete);
            this.gbConstraints.Enabled = false;
            this.gbConstraints.Location = new System.Drawing.Point(3, 542);
            this.gbConstraints.Name = "gbConstraints";
            this.gbConstraints.Size = new System.Drawing.Size(335, 178);
            this.gbConstraints.TabIndex = 8;
            this.gbConstraints.TabStop = false;
            this.gbConstraints.Text = "Ограничения";
            // 
            // lvConstraints
            // 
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
            // 
            // ConsAttributeName
            // 
            this.ConsAttributeName.Text = "Атрибут";
            this.ConsAttributeName.Width = 78;
            // 
            // ConsSign
            // 
            this.ConsSign.Text = "Знак";
            this.ConsSign.Width = 51;
            // 
            // ConsAttributeValue
            // 
            this.ConsAttributeValue.Text = "Значение";
            this.ConsAttributeValue.Width = 76;
            // 
            // ConsErrorMessage
            // 
            this.ConsErrorMessage.Text = "Сообщение об ошибке";
            this.ConsErrorMessage.Width = 87;
            // 
            // btnConstraintModify
            // 
            this.btnConstraintModify.Location = new System.Drawing.Point(128, 147);
            this.btnConstraintModify.Name = "btnConstraintModify";
            this.btnConstraintModify.Size = new System.Drawing.Size(75, 23);
            this.btnConstraintModify.TabIndex = 9;
            this.btnConstraintModify.Text = "Изменить";
            this.btnConstraintModify.UseVisualStyleBackColor = true;
            this.btnConstraintModify.Click += new System.EventHandler(this.btnConstraintModify_Click);
            // 
            // btnConstraintAdd
            // 
            this.btnConstraintAdd.Location = new System.Drawing.Point(4, 147);
            this.btnConstraintAdd.Name = "btnConstraintAdd";
            this.btnConstraintAdd.Size = new System.Drawing.Size(75, 23);
            this.btnConstraintAdd.TabIndex = 8;
            this.btnConstraintAdd.Text = "Добавить";
            this.btnConstraintAdd.UseVisualStyleBackColor = true;
            this.btnConstraintAdd.Click += new System.EventHandler(this.btnConstraintAdd_Click);
            // 
            // btnConstraintDelete
            // 
            this.btnConstraintDelete.Location = new System.Drawing.Point(254, 147);
            this.btnConstraintDelete.Name = "btnConstraintDelete";
            this.btnConstraintDelete.Size = new System.Drawing.Size(75, 23);
            this.btnConstraintDelete.TabIndex = 10;
            this.btnConstraintDelete.Text = "Удалить";
            this.btnConstraintDelete.UseVisualStyleBackColor = true;
            this.btnConstraintDelete.Click += new System.EventHandler(this.btnConstraintDelete_Click);
            // 
            // cbUnique
            // 
            this.cbUnique.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbUnique.FormattingEnabled = true;
            this.cbUnique.Items.AddRange(new object[] {
                "Уникальна в контексте модели",
                "Уникальна в контексте метамодели",
                "Не уканикальна"});
            this.cbUnique.Location = new System.Drawing.Point(92, 249);
            this.cbUnique.Name = "cbUnique";
            this.cbUnique.Size = new System.Drawing.Size(246, 21);
            this.cbUnique.TabIndex = 3;
            // 
            // lUnique
            // 
            this.lUnique.AutoSize = true;
            this.lUnique.Location = new System.Drawing.Point(0, 252);
            this.lUnique.Name = "lUnique";
            this.lUnique.Size = new System.Drawing.Size(84, 13);
            this.lUnique.TabIndex = 1;
            this.lUnique.Text = "Уникальность*";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(4, 171);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(81, 26);
            this.label1.TabIndex = 1;
            this.label1.Text = "Файл с \r\nпиктограммой";
            // 
            // tbFileName
            // 
            this.tbFileName.Location = new System.Drawing.Point(92, 177);
            this.tbFileName.Name = "tbFileName";
            this.tbFileName.Size = new System.Drawing.Size(182, 20);
            this.tbFileName.TabIndex = 1;
            // 
            // btnBrowse
            // 
            this.btnBrowse.Location = new System.Drawing.Point(280, 175);
            this.btnBrowse.Name = "btnBrowse";
            this.btnBrowse.Size = new System.Drawing.Size(58, 23);
            this.btnBrowse.TabIndex = 1;
            this.btnBrowse.Text = "Обзор...";
            this.btnBrowse.UseVisualStyleBackColor = true;
            this.btnBrowse.Click += new System.EventHandler(this.btnBrowse_Click);
            // 
            // frmCreateEntity
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(345, 756);
            this.Controls.Add(this.btnBrowse);
            this.Controls.Add(this.cbUnique);
            this.Controls.Add(this.lbPicterList);
            this.Controls.Add(this.nudCount);
            this.Controls.Add(this.tbFileName);
            this.Controls.Add(this.tbName);
            this.Controls.Add(this.reDescription);
            this.Controls.Add(this.gbConstraints);
            this.Controls.Add(this.gbAttributes);
            this.Controls.Add(this.lDescription);
            this.Controls.Add(this.lUnique);
            this.Controls.Add(this.lCount);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.lPicter);
            this.Controls.Add(this.lName);
            this.Controls.Add(this.btnCreate);
            this.Controls.Add(this.btnCancel);
            this.Name = "frmCreateEntity";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Создание сущности";
            this.Load += new System.EventHandler(this.frmCreateEntity_Load);
            this.gbAttributes.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.nudCount)).EndInit();
            this.gbConstraints.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        #region Конструкторы
        /// <summary>
        /// Создает новую форму создания сущности
        /// </summary>
        /// <param name="pModel">Родительская модель</param>
        /// <param name="pPrototypeEntity">Прототип</param>
        /// <param name="pPictureElementName">Текстура</param>
        public frmCreateEntity(Model pModel, Entity pPrototypeEntity, string pPictureElementName)
        {
            // The controls must exist before anything else runs, but they are not filled here:
            // Load copies the fields set below into them when the form is first shown.
            InitializeComponent();

            // Load and btnCreate_Click both look at this model's MetaModel to decide whether the
            // dialog works on a metamodel entity or on an instance.
            _Model = pModel;

            //Текстура
            _PictureElementName = pPictureElementName;

            // A new entity starts as unique per model; Load shows this choice in cbUnique, and
            // btnCreate_Click reads it back from the combo text.
            _EntityUnique = Unique.UniquePerModel;

            //Скопируем все атрибуты прототипа
            _EntityAttributes = new List<Attribute>();

            // With a prototype the dialog creates an instance: the constraint and operation lists
            // are the prototype's own List objects, assigned by reference, while the attributes
            // are rebuilt one by one into a separate list so that values set on the instance go
            // into new Attribute objects.
            if (pPrototypeEntity != null)
            {
                _PrototypeEntity = pPrototypeEntity;
                _EntityConstraints = _PrototypeEntity.Constraints;
                _EntityOperations = _PrototypeEntity.Operations;
                _PictureFileName = _PrototypeEntity.PictureFileName;

                foreach (Attribute att in _PrototypeEntity.Attributes)
                {
                    // Only name, type, mandatory flag, default value and description are passed
                    // on; Load later shows an attribute's Value when it is set and otherwise falls
                    // back to DefaultValue.
                    _EntityAttributes.Add(new Attribute(att.Name, att.Type, att.Mandatory, att.DefaultValue,
                                                        att.Description));
                }
            }
            else
            {
                // Without a prototype the entity is a new metamodel entity, and it gets empty
                // lists of its own for constraints and operations.
                _EntityConstraints = new List<Constraint>();
                _EntityOperations = new List<Operation>();
            }

       
        }

        /// <summary>
        /// Создает новый экземпляр формы для изменения существующей сущности
        /// </summary>
        /// <param name="pEntity">Изменяемая сущность</param>
        public frmCreateEntity(Entity pEntity)
        {
            // Edit mode: every list field below refers to the entity's own List, so attribute and
            // constraint changes made through the buttons act on the entity at once, and pressing
            // Cancel does not undo them.
            InitializeComponent();

            _Entity = pEntity;

            // The model comes from the entity, so the metamodel/instance decision in Load follows
            // the model that holds the edited entity.
            _Model = pEntity.Model;

            _EntityAttributes = pEntity.Attributes;

            _EntityConstraints = pEntity.Constraints;

            _EntityOperations = pEntity.Operations;

            _EntityName = pEntity.Name;

            // Stays null for an entity defined at the metamodel level; Load uses a null prototype
            // as the test for hiding inherited attribute and constraint rows.
            _PrototypeEntity = pEntity.PrototypeEntity;

            _PictureElementName = pEntity.PictureElementName;

            _PictureFileName = pEntity.PictureFileName;

            // Copied here so that Load shows the stored count instead of the new-entity value.
            _InstancesCount = pEntity.InstancesCount;

            _EntityDescription = pEntity.Description;

            // Load shows this flag in cbUnique for metamodel entities, and btnCreate_Click
            // overwrites it from the combo text.
            _EntityUnique = pEntity.UniqueFlag;

            // Only the caption changes; btnCreate_Click serves both modes and tells them apart by
            // whether _Entity is null.
            btnCreate.Text = "Изменить";
            // In instance mode Load replaces this caption with its own text, so this title is seen
            // only when a metamodel entity is edited.
            Text = "Изменение сущности";
        }

        #endregion

        #region Поля

        /// <summary>
        /// Owner of the entity; it supplies the MetaModel used for mode selection and the
        /// uniqueness check, and btnCreate_Click sets its Modified flag.
        /// </summary>
        private Model _Model;

        /// <summary>
        /// Empty for a new entity until btnCreate_Click stores the trimmed name from tbName.
        /// </summary>
        private string _EntityName = "";
        /// <summary>
        /// Null both for a new metamodel entity and for an edited one that has no prototype.
        /// </summary>
        private Entity _PrototypeEntity = null;
        /// <summary>
        /// Name of the DrawNode chosen as pictogram; Load selects the list row whose name matches,
        /// ignoring case.
        /// </summary>
        private string _PictureElementName = "";
        /// <summary>
        /// Empty unless a prototype or the edited entity supplies a path, or btnCreate_Click finds
        /// the typed file on disk.
        /// </summary>
        private string _PictureFileName = "";
        /// <summary>
        /// A new entity starts with -1; Load writes it into nudCount and btnCreate_Click replaces
        /// it with the control's value.
        /// </summary>
        private int _InstancesCount = -1;
        /// <summary>
        /// Filled from the rich text box, trimmed, when the user confirms.
        /// </summary>
        private string _EntityDescription = "";

        /// <summary>
        /// Список атрибутов
        /// </summary>
        List<Attribute> _EntityAttributes;

        /// <summary>
        /// Список операций
        /// </summary>
        List<Operation> _EntityOperations;

        /// <summary>
        /// Список множества ограничений
        /// </summary>
        private List<Constraint> _EntityConstraints;

        /// <summary>
        /// Список типов узлов
        /// </summary>
        List<DrawNode> _DrawNodes = null;

        /// <summary>
        /// Every anchor point built in Load is drawn in this color.
        /// </summary>
        private Color _AnchorColor = Color.Red;

        /// <summary>
        /// Written from cbUnique in btnCreate_Click for metamodel entities; for instances the
        /// prototype's flag is used instead.
        /// </summary>
        private Unique _EntityUnique;

        /// <summary>
        /// Set only by the edit constructor; the attribute and constraint handlers go through the
        /// entity's own Add/Remove methods when it is non-null and edit the local lists when it is
        /// null.
        /// </summary>
        private Entity _Entity = null;

        #endregion

        #region Свойства

        /// <summary>
        /// Имя сущности
        /// </summary>
        public string EntityName
        {
            // Holds the edited entity's name, or an empty string for a new entity until
            // btnCreate_Click stores the trimmed text.
            get { return _EntityName; }
        }

        /// <summary>
        /// Прототип
        /// </summary>
        public Entity PrototypeEntity
        {
            // Returns the constructor's prototype, or the edited entity's PrototypeEntity.
            get { return _PrototypeEntity; }
        }

        /// <summary>
        /// Текстура
        /// </summary>
        public string PictureElementName
        {
            // After a successful Create, the trimmed name of the DrawNode selected in
            // lbPicterList.
            get { return _PictureElementName; }
        }

        public string PictureFileName
        {
            // After Create, the typed path if the file existed at that moment, otherwise an empty
            // string.
            get { return _PictureFileName; }
        }
        /// <summary>
        /// Количество экземпляров
        /// </summary>
        public int InstancesCount
        {
            // -1 for a new entity until btnCreate_Click copies nudCount's value into it.
            get { return _InstancesCount; }
        }

        /// <summary>
        /// Уникальность
        /// </summary>
        public Unique EntityUnique
        {
            // For metamodel entities, the combo choice from the last Create; for instances this
            // field is not written by Create.
            get { return _EntityUnique; }
        }

        /// <summary>
        /// комментарий
        /// </summary>
        public string EntityDescription
        {
            // The trimmed text of the description box after Create.
            get { return _EntityDescription; }
        }

        /// <summary>
        /// Атрибуты
        /// </summary>
        public List<Attribute> EntityAttributes
        {
            // Returns the current list object, which btnSetAttributes_Click may have replaced with
            // the list returned by the value dialog.
            get { return _EntityAttributes; }
        }

        /// <summary>
        /// Операции
        /// </summary>
        public List<Operation> EntityOperations
        {
            // Never changed by this form; it is either the prototype's list, the edited entity's
            // list or a new empty list.
            get { return _EntityOperations; }
        }

        /// <summary>
        /// Ограничения
        /// </summary>
        public List<Constraint> EntityConstraints
        {
            // For an instance this is the prototype's own list object, as assigned in the
            // constructor.
            get { return _EntityConstraints; }
        }
        #endregion

        #region Обработчики событий

        /// <summary>
        /// Обработчик нажатия кнопки Добавить атрибут
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnAddAttribute_Click(object sender, System.EventArgs e)
        {
            // The attribute dialog receives the metamodel, which may be null for a metamodel-level
            // entity.
            frmCreateAttribute formCreateAttribute = new frmCreateAttribute(_Model.MetaModel);

            // Any result other than OK leaves the list and the rows unchanged.
            if (formCreateAttribute.ShowDialog() == DialogResult.OK)
            {
                //Проверка на уникальность имени атрибута.
                if (GetAttribute(formCreateAttribute.AttributeName) != null)
                {
                    // существует сущность с таким именем
                    MessageBox.Show(
                        "Атрибут с таким именем уже существует. " +
                        "Введите другое имя атрибута",
                        "Ошибка при создании атрибута",
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Error);
                }
                else
                {
                    // The new attribute is built only after the name check, so a rejected name
                    // creates nothing.
                    Attribute thisAttribut = new Attribute(formCreateAttribute.AttributeName,
                                                           formCreateAttribute.AttributeType,
                                                           formCreateAttribute.Mandatory,
                                                           formCreateAttribute.AttributeDefaultValue,
                                                           formCreateAttribute.AttributeDescription);
                    // If the dialog returned no name, nothing is added and no row appears.
                    if (thisAttribut.Name != null)
                    {
                        // A mandatory attribute is marked by appending '*' to the name cell; the
                        // modify, delete and create handlers strip that last character to recover
                        // the name, so "Size" with Mandatory set appears as "Size*".
                        ListViewItem item = thisAttribut.Mandatory ? lvAttributes.Items.Add(thisAttribut.Name + "*") : lvAttributes.Items.Add(thisAttribut.Name);

                        // The Russian type labels written here are parsed back by exact match in
                        // btnCreate_Click, so both places must use the same strings.
                        switch (thisAttribut.Type)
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
                        // An empty cell is added for a missing default so that every row keeps
                        // four cells and SubItems[2] and [3] always exist.
                        if (thisAttribut.DefaultValue != null)
                            item.SubItems.Add(thisAttribut.DefaultValue.ToString());
                        else
                            item.SubItems.Add("");
                        item.SubItems.Add(thisAttribut.Description);

           
                        // When editing, the entity's AddAttribute method adds the attribute; for a
                        // new entity it is appended to the local list that btnCreate_Click later
                        // rebuilds from the rows.
                        if (_Entity != null)
                            _Entity.AddAttribute(thisAttribut);
                        else
                            _EntityAttributes.Add(thisAttribut);
                    }
                }
            }
        }

        /// <summary>
        /// Обработчик нажатия кнопки Изменить атрибут
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnModifyAttribute_Click(object sender, System.EventArgs e)
        {
            // Without a selected row the handler only shows an error message.
            if (lvAttributes.SelectedItems.Count > 0)
            {
                // Recovers the attribute name from the row text by dropping a trailing '*':
                // "Size*" becomes "Size", and "Size" stays as it is.
                String tName = lvAttributes.SelectedItems[0].Text[lvAttributes.SelectedItems[0].Text.Length-1] 
                    == '*' ? lvAttributes.SelectedItems[0].Text.Remove(lvAttributes.SelectedItems[0].Text.Length-1) : lvAttributes.SelectedItems[0].Text;
                // The lookup ignores case and surrounding spaces, as implemented in GetAttribute.
                Attribute thisAttribute = GetAttribute(tName);
                // The old name is kept because attributes copied into instances are still found
                // under it after this object is renamed.
                string oldName = thisAttribute.Name;

                // The dialog opens with the current values so that the user edits rather than
                // re-enters them.
                frmCreateAttribute formCreateAttribute = 
                    new frmCreateAttribute(thisAttribute.Name, thisAttribute.Type, thisAttribute.Mandatory,
                                           thisAttribute.DefaultValue,thisAttribute.Description, _Model.MetaModel);

                if (formCreateAttribute.ShowDialog() == DialogResult.OK)
                {
                    //Проверка на уникальность новго имени атрибута.
                    Attribute checkAttribute = GetAttribute(formCreateAttribute.AttributeName);
                    // A match counts as a conflict only if it is a different object; renaming
                    // "size" to "Size" finds the same attribute through the case-insensitive
                    // lookup and is allowed.
                    if ((checkAttribute != null) && (checkAttribute != thisAttribute))
                    {
                        // существует сущность с таким именем
                        MessageBox.Show(
                            "Атрибут с таким именем уже существует. " +
                            "Введите другое имя атрибута",
                            "Ошибка при изменении атрибута",
                            MessageBoxButtons.OK,
                            MessageBoxIcon.Error);
                    }
                    else
                    {
                        // The attribute is changed in place, so in edit mode the entity's own
                        // object receives the new values immediately.
                        thisAttribute.Name = formCreateAttribute.AttributeName;
                        thisAttribute.Type = formCreateAttribute.AttributeType;
                        thisAttribute.Mandatory = formCreateAttribute.Mandatory;
                        thisAttribute.DefaultValue = formCreateAttribute.AttributeDefaultValue;
                        thisAttribute.Description = formCreateAttribute.AttributeDescription;

                        // Only the selected row is refreshed; the '*' suffix is rebuilt from the
                        // new Mandatory flag.
                        lvAttributes.SelectedItems[0].SubItems[0].Text = thisAttribute.Mandatory ? thisAttribute.Name + '*' : thisAttribute.Name;
                        switch (thisAttribute.Type)
                        {
                            case MetaLanguage.AttributeType.integer:
                                lvAttributes.SelectedItems[0].SubItems[1].Text = "Целый";
                                break;
                            case MetaLanguage.AttributeType.logic:
                                lvAttributes.SelectedItems[0].SubItems[1].Text = "Логический";
                                break;
                            case MetaLanguage.AttributeType.real:
                                lvAttributes.SelectedItems[0].SubItems[1].Text = "Вещественный";
                                break;
                            case MetaLanguage.AttributeType.str:
                                lvAttributes.SelectedItems[0].SubItems[1].Text = "Строковый";
                                break;
                        }
                        if (thisAttribute.DefaultValue != null)
                            lvAttributes.SelectedItems[0].SubItems[2].Text = thisAttribute.DefaultValue.ToString();
                        else
                            lvAttributes.SelectedItems[0].SubItems[2].Text = "";

                        lvAttributes.SelectedItems[0].SubItems[3].Text = thisAttribute.Description;

                        // When an existing entity is edited, the change is copied to the matching
                        // attribute of each entity in the instance models of the entity's model
                        // whose prototype is this entity.
                        if (_Entity != null)
                        {
                            foreach (Model model in _Entity.Model.InstanceModels)
                            {
                                foreach (Entity entity in model.Entities)
                                {
                                    if (entity.PrototypeEntity == _Entity)
                                    {
                                        // The instance attribute is found by the old name, because
                                        // the instance still has the name it had before the
                                        // rename.
                                        Attribute attr = entity.GetAttribute(oldName);
                                        attr.Name = thisAttribute.Name;
                                        attr.Type = thisAttribute.Type;
                                        attr.Mandatory = thisAttribute.Mandatory;
                                        attr.DefaultValue = thisAttribute.DefaultValue;
                                        attr.Description = thisAttribute.Description;
                                    }
                                }
                            }
                            // An inheritable attribute also reaches instances of each child entity
                            // of this entity, searched in the same instance models.
                            if (_Entity.Children.Count > 0 && thisAttribute.Inheritable)
                            {
                                foreach (Entity child in _Entity.Children)
                                {
                                    foreach (Model model in _Entity.Model.InstanceModels)
                                    {
                                        foreach (Entity entity in model.Entities)
                                        {
                                            if (entity.PrototypeEntity == child)
                                            {
                                                Attribute attr = entity.GetAttribute(oldName);
                                                // An instance of a child may not have an attribute
                                                // with that name, in which case it is left
                                                // unchanged.
                                                if (attr != null)
                                                {
                                                    attr.Name = thisAttribute.Name;
                                                    attr.Type = thisAttribute.Type;
                                                    attr.Mandatory = thisAttribute.Mandatory;
                                                    attr.DefaultValue = thisAttribute.DefaultValue;
                                                    attr.Description = thisAttribute.Description;
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            else
                MessageBox.Show("Выберите атрибут для изменения", "Ошибка при изменении атрибута", 
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        /// <summary>
        /// Обработчик нажатия кнопки Удалить атрибут
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnDeleteAttribute_Click(object sender, System.EventArgs e)
        {
            // Deletion needs a selected row; otherwise the user only sees an error.
            if (lvAttributes.SelectedItems.Count > 0)
            {
                // The '*' mark is stripped here the same way as in the modify handler, so the
                // lookup uses the real name.
                String tName = lvAttributes.SelectedItems[0].Text[lvAttributes.SelectedItems[0].Text.Length - 1]
                    == '*' ? lvAttributes.SelectedItems[0].Text.Remove(lvAttributes.SelectedItems[0].Text.Length - 1) : lvAttributes.SelectedItems[0].Text;
                Attribute thisAttribute = GetAttribute(tName);

                // In edit mode the entity removes the attribute by name; a new entity's attribute
                // is removed from the local list by reference.
                if (_Entity != null)
                    _Entity.RemoveAttribute(thisAttribute.Name);
                else
                    _EntityAttributes.Remove(thisAttribute);
                // The row is removed only after the data, so the selected row is still available
                // to read above.
                lvAttributes.Items.Remove(lvAttributes.SelectedItems[0]);
            }
            else
                MessageBox.Show("Выберите атрибут для удаления", "Ошибка при удалении атрибута", 
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        /// <summary>
        /// Обработчик нажатия кнопки Создать
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnCreate_Click(object sender, System.EventArgs e)
        {
            // A name that is empty or only spaces is rejected before any field is written.
            if (tbName.Text.Trim() != "")
            {
                _EntityName = tbName.Text.Trim();

                // The chosen pictogram is read from the selected DrawNode; the name, not the
                // index, is stored.
                _PictureElementName = (lbPicterList.SelectedItems[0] as DrawNode).Name.Trim();
                // The path is checked on disk at confirmation time, and a missing file clears any
                // earlier path.
                if (File.Exists(tbFileName.Text.Trim()))
                    _PictureFileName = tbFileName.Text.Trim();
                else
                    _PictureFileName="";

                // nudCount.Value is a decimal, and Convert.ToInt32 turns it into the int exposed
                // by InstancesCount.
                _InstancesCount = Convert.ToInt32(nudCount.Value);

                _EntityDescription = reDescription.Text.Trim();

                // Metamodel branch, used when the model has no metamodel or one with an empty
                // name, the same test as in Load.
                if ((_Model.MetaModel == null) || (_Model.MetaModel.Name == ""))
                {
                    //Сущность метамодели
                    // Only a new entity's list is rebuilt from the rows. When editing, the list is
                    // the entity's own: the attribute buttons have already changed it, and it also
                    // holds the inherited attributes whose rows the Load handler hides.
                    if (_Entity == null)
                        _EntityAttributes.Clear();

                    // Holds the converted default value; the declared type is object so that one
                    // variable can carry int, bool, double or string.
                    object value = "";
                    
                    // Set in every case of the switch below, including default, so it always has a
                    // value before it is used.
                    AttributeType type;

                    // The _Entity == null test in the loop condition limits the rebuild to new
                    // entities; in edit mode the loop body never runs.
                    for (int i = 0; _Entity == null && i < lvAttributes.Items.Count; i++ )
                    {
                        // Reset for each row so that a previous row's value is not carried over
                        // when a numeric cell is empty.
                        value = "";
                        // The value cell is trimmed; an empty cell leaves a numeric or logical
                        // default as the empty string set above.
                        string tValue = lvAttributes.Items[i].SubItems[2].Text.Trim();
                        switch (lvAttributes.Items[i].SubItems[1].Text.Trim())
                        {
                            case "Целый":
                                type = MetaLanguage.AttributeType.integer;
                                if (tValue != "")
                                    value = Convert.ToInt32(tValue);
                                break;
                            case "Логический":
                                type = MetaLanguage.AttributeType.logic;
                                if (tValue != "")
                                    value = Convert.ToBoolean(tValue);
                                break;
                            case "Вещественный":
                                type = MetaLanguage.AttributeType.real;
                                if (tValue != "")
                                    value = Convert.ToDouble(tValue);
                                break;
                            case "Строковый":
                                type = MetaLanguage.AttributeType.str;
                                // A string attribute keeps the trimmed cell text, even if that is
                                // empty.
                                value = tValue;
                                break;
                            // A label outside the four known ones becomes a string attribute with
                            // an empty default.
                            default:
                                type = MetaLanguage.AttributeType.str;
                                value = "";
                                break;
                        }
                        // The mandatory flag comes from the trailing '*' of the name cell;
                        // SubItems[0] is the item's own text, so both expressions read the same
                        // string, and "Size*" yields mandatory true and name "Size".
                        bool mandatory = lvAttributes.Items[i].SubItems[0].Text[lvAttributes.Items[i].Text.Length - 1] == '*';
                        string name = mandatory ? lvAttributes.Items[i].Text.Remove(lvAttributes.Items[i].Text.Length - 1) : lvAttributes.Items[i].Text;
                        // The new Attribute takes the trimmed description from the fourth column.
                        _EntityAttributes.Add(new Attribute(name, type, mandatory, value,
                                lvAttributes.Items[i].SubItems[3].Text.Trim()));
                    }
                    // A new entity's constraints were made on the attribute objects just replaced,
                    // so each is pointed at the rebuilt attribute of the same name.
                    for (int i = 0; _Entity == null && i < _EntityConstraints.Count; i++)
                        _EntityConstraints[i].Attribute = GetAttribute(_EntityConstraints[i].Attribute.Name) ?? _EntityConstraints[i].Attribute;
                    // Maps the combo text back to the enum; a text matching none of the cases
                    // leaves _EntityUnique unchanged.
                    switch (cbUnique.Text)
                    {
                        case "Уникальна в контексте модели":
                            _EntityUnique = Unique.UniquePerModel;
                            break;
                        case "Уникальна в контексте метамодели":
                            _EntityUnique = Unique.UniquePerMetaModel;
                            break;
                        case "Не уканикальна":
                            _EntityUnique = Unique.NonUnique;
                            break;
                    }
                    // The check always passes UniquePerModel, whatever the combo says, and passes
                    // _Entity, which is null for a new entity and the edited entity otherwise.
                    if (!_Model.CheckEntityUniqueness(_EntityName, Unique.UniquePerModel, _Entity))
                    {
                        // существует сущность с таким именем
                        MessageBox.Show(
                            "Сущность с таким именем уже существует. " +
                            "Введите другое имя сущности",
                            "Ошибка при создании сущности",
                            MessageBoxButtons.OK,
                            MessageBoxIcon.Error);

                        // Returning here keeps the dialog open without setting DialogResult,
                        // although the name, pictogram, file, count, description and rebuilt
                        // attributes have already been written to the fields.
                        return;
                    }
                }
                else
                {
                    //Экземпляр сущности
                    for (int i = 0; i < lvAttributes.Items.Count; i++ )
                    {
                        // Instance branch: each row is matched to the attribute copied from the
                        // prototype, after the '*' mark is stripped from the name cell.
                        Attribute att = GetAttribute(lvAttributes.Items[i].SubItems[0].Text[lvAttributes.Items[i].Text.Length - 1] == '*' ? lvAttributes.Items[i].Text.Remove(lvAttributes.Items[i].Text.Length - 1) : lvAttributes.Items[i].Text);

                        // A mandatory attribute with an empty value cell stops the loop with an
                        // error; values already assigned to earlier rows stay assigned.
                        if (att.Mandatory && lvAttributes.Items[i].SubItems[2].Text.Trim() == "")
                        {
                            MessageBox.Show("Не введено значение для обязательного атрибута " + att.Name, "Ошибка при задании значения атрибута.",
                                     MessageBoxButtons.OK, MessageBoxIcon.Error);
                            return;
                        }
                        // Trimmed text of the value cell, which btnSetAttributes_Click fills from
                        // the value dialog.
                        string tValue = lvAttributes.Items[i].SubItems[2].Text.Trim();
                        // The value is parsed by the row's type label; empty numeric or logical
                        // cells leave att.Value unchanged instead of setting it.
                        switch (lvAttributes.Items[i].SubItems[1].Text.Trim())
                        {
                            case "Целый":
                                if (tValue != "")
                                    att.Value = Convert.ToInt32(tValue);
                                break;
                            case "Логический":
                                if (tValue != "")
                                    att.Value = Convert.ToBoolean(tValue);
                                break;
                            case "Вещественный":
                                if (tValue != "")
                                    att.Value = Convert.ToDouble(tValue);
                                break;
                            case "Строковый":
                                // A string value is taken as is, so an empty cell sets the value
                                // to the empty string.
                                att.Value = tValue;
                                break;
                            default:
                                // An unknown type label sets the value to an empty string.
                                att.Value = "";
                                break;
                        }
                    }

                    // Instances follow the prototype's uniqueness flag, so an instance of a
                    // non-unique entity may share its name with others depending on how
                    // CheckEntityUniqueness treats that flag.
                    if (!_Model.CheckEntityUniqueness(_EntityName, _PrototypeEntity.UniqueFlag, _Entity))
                    {
                        MessageBox.Show(
                            "Экземпляр сущности с таким именем уже существует. " +
                            "Введите другое имя экземпляра сущности",
                            "Ошибка при создании экземпляра сущности",
                            MessageBoxButtons.OK,
                            MessageBoxIcon.Error);
                        return;
                    }
                }

                // DialogResult is set before Close so that ShowDialog returns OK and the caller
                // knows the properties hold confirmed values.
                this.DialogResult = DialogResult.OK;

                //Средства моделирования модифицированы
                _Model.Modified = true;

                // Close ends the modal loop; the form object, with its properties, remains
                // available to the caller.
                this.Close();
            }
            else
            {
                // An empty name keeps the dialog open and returns focus to the name box.
                MessageBox.Show("Не введено имя сущности", "Ошибка при создании сущности",
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                tbName.Focus();
            }
        }

        /// <summary>
        /// Обработчик нажатия кнопки Отменить
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnCancel_Click(object sender, System.EventArgs e)
        {
            // Only the result is set; the lists edited by the attribute and constraint buttons
            // keep the changes made so far.
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        /// <summary>
        /// Обработчик загрузки формы
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void frmCreateEntity_Load(object sender, System.EventArgs e)
        {
            //Список типов узлов
            _DrawNodes = new List<DrawNode>();

            //Decision
            _DrawNodes.Add(new DrawNode(AnchorPattern.Decision2In2Out, Shape.FromId("Decision"),
                                        "Decision", ""));

            //Delay
            _DrawNodes.Add(
                new DrawNode(
                    new AnchorPattern(new AnchorPoint[]
                                          {
                                              new AnchorPoint(0, 0, true, true, MarkStyle.Rectangle, _AnchorColor),
                                              new AnchorPoint(50, 0, true, true, MarkStyle.Rectangle, _AnchorColor),
                                              new AnchorPoint(100, 50, true, true, MarkStyle.Rectangle, _AnchorColor),
                                              new AnchorPoint(50, 100, true, true, MarkStyle.Rectangle, _AnchorColor),
                                              new AnchorPoint(0, 100, true, true, MarkStyle.Rectangle, _AnchorColor),
                                              new AnchorPoint(0, 50, true, true, MarkStyle.Rectangle, _AnchorColor)
                                          }),
                    Shape.FromId("Delay"), "Delay", ""));

            //Direct data
            _DrawNodes.Add(
                new DrawNode(
                    new AnchorPattern(new AnchorPoint[]
                                          {
                                              new AnchorPoint(15, 0, true, true, MarkStyle.Rectangle, _AnchorColor),
                                              new AnchorPoint(50, 0, true, true, MarkStyle.Rectangle, _AnchorColor),
                                              new AnchorPoint(85, 0, true, true, MarkStyle.Rectangle, _AnchorColor),
                                              new AnchorPoint(100, 50, true, true, MarkStyle.Rectangle, _AnchorColor),
                                              new AnchorPoint(85, 100, true, true, MarkStyle.Rectangle, _AnchorColor),
                                              new AnchorPoint(50, 100, true, true, MarkStyle.Rectangle, _AnchorColor),
                                              new AnchorPoint(15, 100, true, true, MarkStyle.Rectangle, _AnchorColor),
                                              new AnchorPoint(0, 50, true, true, MarkStyle.Rectangle, _AnchorColor)
                                          }),
                    Shapes.DirectAccessStorage, "Direct data", ""));

            //DiskStorage
            _DrawNodes.Add(new DrawNode(
                               new AnchorPattern(new AnchorPoint[]
                                                     {
                                                         new AnchorPoint(50, 0, true, true, MarkStyle.Rectangle, _AnchorColor),
                                                         new AnchorPoint(100, 20, true, true, MarkStyle.Rectangle, _AnchorColor),
                                                         new AnchorPoint(100, 50, true, true, MarkStyle.Rectangle, _AnchorColor),
                                                         new AnchorPoint(100, 80, true, true, MarkStyle.Rectangle, _AnchorColor),
                                                         new AnchorPoint(50, 100, true, true, MarkStyle.Rectangle, _AnchorColor),
                                                         new AnchorPoint(0, 80, true, true, MarkStyle.Rectangle, _AnchorColor),
                                                         new AnchorPoint(0, 50, true, true, MarkStyle.Rectangle, _AnchorColor),
                                                         new AnchorPoint(0, 20, true, true, MarkStyle.Rectangle, _AnchorColor)
                                                     }),
                               Shape.FromId("DiskStorage"), "DiskStorage", ""));

            //Display
            _DrawNodes.Add(
                new DrawNode(
                    new AnchorPattern(new AnchorPoint[]
                                          {
                                              new AnchorPoint(40, 0, true, true, MarkStyle.Rectangle, _AnchorColor),
                                              new AnchorPoint(85, 0, true, true, MarkStyle.Rectangle, _AnchorColor),
                                              new AnchorPoint(100, 50, true, true, MarkStyle.Rectangle, _AnchorColor),
                                              new AnchorPoint(85, 100, true, true, MarkStyle.Rectangle, _AnchorColor),
                                              new AnchorPoint(40, 100, true, true, MarkStyle.Rectangle, _AnchorColor),
                                              new AnchorPoint(0, 50, true, true, MarkStyle.Rectangle, _AnchorColor)
                                          }),
                    Shape.FromId("Display"), "Display", ""));

            //DividedEvent
            _DrawNodes.Add(
                new DrawNode(
                    new AnchorPattern(new AnchorPoint[]
                                          {
                                              new AnchorPoint(50, 0, true, true, MarkStyle.Rectangle, _AnchorColor),
                                              new AnchorPoint(100, 50, true, true, MarkStyle.Rectangle, _AnchorColor),
                                              new AnchorPoint(50, 100, true, true, MarkStyle.Rectangle, _AnchorColor),
                                              new AnchorPoint(0, 50, true, true, MarkStyle.Rectangle, _AnchorColor)
                                          }),
                    Shape.FromId("DividedEvent"), "Divided event", ""));

            //DividedProcess
            _DrawNodes.Add(
                new DrawNode(
                    new AnchorPattern(new AnchorPoint[]
                                          {
                                              new AnchorPoint(0, 0, true, true, MarkStyle.Rectangle, _AnchorColor),
                                              new AnchorPoint(50, 0, true, true, MarkStyle.Rectangle, _AnchorColor),
                                              new AnchorPoint(100, 0, true, true, MarkStyle.Rectangle, _AnchorColor),
                                              new AnchorPoint(100, 50, true, true, MarkStyle.Rectangle, _AnchorColor),
                                              new AnchorPoint(100, 100, true, true, MarkStyle.Rectangle, _AnchorColor),
                                              new AnchorPoint(50, 100, true, true, MarkStyle.Rectangle, _AnchorColor),
                                              new AnchorPoint(0, 100, true, true, MarkStyle.Rectangle, _AnchorColor),
                                              new AnchorPoint(0, 50, true, true, MarkStyle.Rectangle, _AnchorColor)
                                          }),
                    Shape.FromId("DividedProcess"), "Divided process", ""));

            //Document
            _DrawNodes.Add(
                new DrawNode(
                    new AnchorPattern(new AnchorPoint[]
                                          {
                                              new AnchorPoint(0, 0, true, true, MarkStyle.Rectangle, _AnchorColor),
                                              new AnchorPoint(50, 0, true, true, MarkStyle.Rectangle, _AnchorColor),
                                              new AnchorPoint(100, 0, true, true, MarkStyle.Rectangle, _AnchorColor),
                                              new AnchorPoint(100, 50, true, true, MarkStyle.Rectangle, _AnchorColor),
                                              new AnchorPoint(100, 90, true, true, MarkStyle.Rectangle, _AnchorColor),
                                              new AnchorPoint(50, 90, true, true, MarkStyle.Rectangle, _AnchorColor),
                                              new AnchorPoint(0, 90, true, true, MarkStyle.Rectangle, _AnchorColor),
                                              new AnchorPoint(0, 50, true, true, MarkStyle.Rectangle, _AnchorColor)
                                          }),
                    Shape.FromId("Document"), "Document", ""));

            //InternalStorage
            _DrawNodes.Add(
                new DrawNode(
                    new AnchorPattern(new AnchorPoint[]
                                          {
                                              new AnchorPoint(0, 0, true, true, MarkStyle.Rectangle, _AnchorColor),
                                              new AnchorPoint(50, 0, true, true, MarkStyle.Rectangle, _AnchorColor),
                                              new AnchorPoint(100, 0, true, true, MarkStyle.Rectangle, _AnchorColor),
                                              new AnchorPoint(100, 50, true, true, MarkStyle.Rectangle, _AnchorColor),
                                              new AnchorPoint(100, 100, true, true, MarkStyle.Rectangle, _AnchorColor),
                                              new AnchorPoint(50, 100, true, true, MarkStyle.Rectangle, _AnchorColor),
                                              new AnchorPoint(0, 100, true, true, MarkStyle.Rectangle, _AnchorColor),
                                              new AnchorPoint(0, 50, true, true, MarkStyle.Rectangle, _AnchorColor)
                                          }),
                    Shape.FromId("InternalStorage"), "Internal storage", ""));

            //Loop
            _DrawNodes.Add(
                new DrawNode(
                    new AnchorPattern(new AnchorPoint[]
                                          {
                                              new AnchorPoint(25, 0, true, true, MarkStyle.Rectangle, _AnchorColor),
                                              new AnchorPoint(50, 0, true, true, MarkStyle.Rectangle, _AnchorColor),
                                              new AnchorPoint(75, 0, true, true, MarkStyle.Rectangle, _AnchorColor),
                                              new AnchorPoint(100, 25, true, true, MarkStyle.Rectangle, _AnchorColor),
                                              new AnchorPoint(100, 50, true, true, MarkStyle.Rectangle, _AnchorColor),
                                              new AnchorPoint(100, 100, true, true, MarkStyle.Rectangle, _AnchorColor),
                                              new AnchorPoint(50, 100, true, true, MarkStyle.Rectangle, _AnchorColor),
                                              new AnchorPoint(0, 100, true, true, MarkStyle.Rectangle, _AnchorColor),
                                              new AnchorPoint(0, 50, true, true, MarkStyle.Rectangle, _AnchorColor),
                                              new AnchorPoint(0, 25, true, true, MarkStyle.Rectangle, _AnchorColor)
                                          }),
                    Shape.FromId("BeginLoop"), "Loop limit", ""));

            //Input
            _DrawNodes.Add(new DrawNode(
                               new AnchorPattern(new AnchorPoint[]
                                                     {
                                                         new AnchorPoint(50, 20, true, true, MarkStyle.Rectangle, _AnchorColor),
                                                         new AnchorPoint(100, 0, true, true, MarkStyle.Rectangle, _AnchorColor),
                                                         new AnchorPoint(100, 50, true, true, MarkStyle.Rectangle, _AnchorColor),
                                                         new AnchorPoint(100, 100, true, true, MarkStyle.Rectangle, _AnchorColor),
                                                         new AnchorPoint(50, 100, true, true, MarkStyle.Rectangle, _AnchorColor),
                                                         new AnchorPoint(0, 100, true, true, MarkStyle.Rectangle, _AnchorColor),
                                                         new AnchorPoint(0, 50, true, true, MarkStyle.Rectangle, _AnchorColor),
                                                         new AnchorPoint(0, 40, true, true, MarkStyle.Rectangle, _AnchorColor)
                                                     }),
                               Shape.FromId("Input"), "Manual input", ""));

            //ManualOperation
            _DrawNodes.Add(
                new DrawNode(
                    new AnchorPattern(new AnchorPoint[]
                                          {
                                              new AnchorPoint(0, 0, true, true, MarkStyle.Rectangle, _AnchorColor),
                                              new AnchorPoint(50, 0, true, true, MarkStyle.Rectangle, _AnchorColor),
                                              new AnchorPoint(100, 0, true, true, MarkStyle.Rectangle, _AnchorColor),
                                              new AnchorPoint(80, 100, true, true, MarkStyle.Rectangle, _AnchorColor),
                                              new AnchorPoint(50, 100, true, true, MarkStyle.Rectangle, _AnchorColor),
                                              new AnchorPoint(20, 100, true, true, MarkStyle.Rectangle, _AnchorColor)
                                          }),
                    Shape.FromId("ManualOperation"), "Manual operation", ""));

            //MessageFromUser
            _DrawNodes.Add(
                new DrawNode(
                    new AnchorPattern(new AnchorPoint[]
                                          {
                                              new AnchorPoint(0, 0, true, true, MarkStyle.Rectangle, _AnchorColor),
                                              new AnchorPoint(50, 0, true, true, MarkStyle.Rectangle, _AnchorColor),
                                              new AnchorPoint(100, 0, true, true, MarkStyle.Rectangle, _AnchorColor),
                                              new AnchorPoint(80, 50, true, true, MarkStyle.Rectangle, _AnchorColor),
                                              new AnchorPoint(100, 100, true, true, MarkStyle.Rectangle, _AnchorColor),
                                              new AnchorPoint(50, 100, true, true, MarkStyle.Rectangle, _AnchorColor),
                                              new AnchorPoint(0, 100, true, true, MarkStyle.Rectangle, _AnchorColor),
                                              new AnchorPoint(0, 50, true, true, MarkStyle.Rectangle, _AnchorColor)
                                          }),
                    Shape.FromId("MessageFromUser"), "Message from User", ""));

            //MessageToUser
            _DrawNodes.Add(
                new DrawNode(
                    new AnchorPattern(new AnchorPoint[]
                                          {
                                              new AnchorPoint(20, 0, true, true, MarkStyle.Rectangle, _AnchorColor),
                                              new AnchorPoint(50, 0, true, true, MarkStyle.Rectangle, _AnchorColor),
                                              new AnchorPoint(100, 0, true, true, MarkStyle.Rectangle, _AnchorColor),
                                              new AnchorPoint(100, 50, true, true, MarkStyle.Rectangle, _AnchorColor),
                                              new AnchorPoint(100, 100, true, true, MarkStyle.Rectangle, _AnchorColor),
                                              new AnchorPoint(50, 100, true, true, MarkStyle.Rectangle, _AnchorColor),
                                              new AnchorPoint(20, 100, true, true, MarkStyle.Rectangle, _AnchorColor),
                                              new AnchorPoint(0, 50, true, true, MarkStyle.Rectangle, _AnchorColor)
                                          }),
                    Shape.FromId("MessageToUser"), "Message to User", ""));

            //Microform
            _DrawNodes.Add(
                new DrawNode(
                    new AnchorPattern(new AnchorPoint[]
                                          {
                                              new AnchorPoint(0, 10, true, true, MarkStyle.Rectangle, _AnchorColor),
                                              new AnchorPoint(50, 10, true, true, MarkStyle.Rectangle, _AnchorColor),
                                              new AnchorPoint(100, 10, true, true, MarkStyle.Rectangle, _AnchorColor),
                                              new AnchorPoint(100, 50, true, true, MarkStyle.Rectangle, _AnchorColor),
                                              new AnchorPoint(100, 90, true, true, MarkStyle.Rectangle, _AnchorColor),
                                              new AnchorPoint(50, 90, true, true, MarkStyle.Rectangle, _AnchorColor),
                                              new AnchorPoint(0, 90, true, true, MarkStyle.Rectangle, _AnchorColor),
                                              new AnchorPoint(0, 50, true, true, MarkStyle.Rectangle, _AnchorColor)
                                          }),
                    Shape.FromId("Microform"), "Paper tape", ""));

            //PrimitiveFromCall
            _DrawNodes.Add(
                new DrawNode(
                    new AnchorPattern(new AnchorPoint[]
                                          {
                                              new AnchorPoint(0, 0, true, true, MarkStyle.Rectangle, _AnchorColor),
                                              new AnchorPoint(50, 0, true, true, MarkStyle.Rectangle, _AnchorColor),
                                              new AnchorPoint(100, 0, true, true, MarkStyle.Rectangle, _AnchorColor),
                                              new AnchorPoint(80, 50, true, true, MarkStyle.Rectangle, _AnchorColor),
                                              new AnchorPoint(100, 100, true, true, MarkStyle.Rectangle, _AnchorColor),
                                              new AnchorPoint(50, 100, true, true, MarkStyle.Rectangle, _AnchorColor),
                                              new AnchorPoint(0, 100, true, true, MarkStyle.Rectangle, _AnchorColor),
                                              new AnchorPoint(0, 50, true, true, MarkStyle.Rectangle, _AnchorColor)
                                          }),
                    Shape.FromId("PrimitiveFromCall"), "Primitive from Call", ""));

            //PrimitiveToCall
            _DrawNodes.Add(
                new DrawNode(
                    new AnchorPattern(new AnchorPoint[]
                                          {
                                              new AnchorPoint(20, 0, true, true, MarkStyle.Rectangle, _AnchorColor),
                                              new AnchorPoint(50, 0, true, true, MarkStyle.Rectangle, _AnchorColor),
                                              new AnchorPoint(100, 0, true, true, MarkStyle.Rectangle, _AnchorColor),
                                              new AnchorPoint(100, 50, true, true, MarkStyle.Rectangle, _AnchorColor),
                                              new AnchorPoint(100, 100, true, true, MarkStyle.Rectangle, _AnchorColor),
                                              new AnchorPoint(50, 100, true, true, MarkStyle.Rectangle, _AnchorColor),
                                              new AnchorPoint(20, 100, true, true, MarkStyle.Rectangle, _AnchorColor),
                                              new AnchorPoint(0, 50, true, true, MarkStyle.Rectangle, _AnchorColor)
                                          }),
                    Shape.FromId("PrimitiveToCall"), "Primitive to Call", ""));

            //Procedure
            _DrawNodes.Add(
                new DrawNode(
                    new AnchorPattern(new AnchorPoint[]
                                          {
                                              new AnchorPoint(0, 0, true, true, MarkStyle.Rectangle, _AnchorColor),
                                              new AnchorPoint(50, 0, true, true, MarkStyle.Rectangle, _AnchorColor),
                                              new AnchorPoint(100, 0, true, true, MarkStyle.Rectangle, _AnchorColor),
                                              new AnchorPoint(100, 50, true, true, MarkStyle.Rectangle, _AnchorColor),
                                              new AnchorPoint(100, 100, true, true, MarkStyle.Rectangle, _AnchorColor),
                                              new AnchorPoint(50, 100, true, true, MarkStyle.Rectangle, _AnchorColor),
                                              new AnchorPoint(0, 100, true, true, MarkStyle.Rectangle, _AnchorColor),
                                              new AnchorPoint(0, 50, true, true, MarkStyle.Rectangle, _AnchorColor)
                                          }),
                    Shape.FromId("Procedure"), "Procedure", ""));

            //Start
            _DrawNodes.Add(
                new DrawNode(
                    new AnchorPattern(new AnchorPoint[]
                                          {
                                              new AnchorPoint(15, 0, true, true, MarkStyle.Rectangle, _AnchorColor),
                                              new AnchorPoint(50, 0, true, true, MarkStyle.Rectangle, _AnchorColor),
                                              new AnchorPoint(85, 0, true, true, MarkStyle.Rectangle, _AnchorColor),
                                              new AnchorPoint(100, 30, true, true, MarkStyle.Rectangle, _AnchorColor),
                                              new AnchorPoint(100, 50, true, true, MarkStyle.Rectangle, _AnchorColor),
                                              new AnchorPoint(100, 70, true, true, MarkStyle.Rectangle, _AnchorColor),
                                              new AnchorPoint(15, 100, true, true, MarkStyle.Rectangle, _AnchorColor),
                                              new AnchorPoint(50, 100, true, true, MarkStyle.Rectangle, _AnchorColor),
                                              new AnchorPoint(85, 100, true, true, MarkStyle.Rectangle, _AnchorColor),
                                              new AnchorPoint(0, 30, true, true, MarkStyle.Rectangle, _AnchorColor),
                                              new AnchorPoint(0, 50, true, true, MarkStyle.Rectangle, _AnchorColor),
                                              new AnchorPoint(0, 70, true, true, MarkStyle.Rectangle, _AnchorColor)
                                          }),
                    Shape.FromId("Start"), "Start", ""));

            //Cloud
            _DrawNodes.Add(
                new DrawNode(
                    new AnchorPattern(new AnchorPoint[]
                                          {
                                              new AnchorPoint(50, 0, true, true, MarkStyle.Rectangle, _AnchorColor),
                                              new AnchorPoint(100, 20, true, true, MarkStyle.Rectangle, _AnchorColor),
                                              new AnchorPoint(100, 50, true, true, MarkStyle.Rectangle, _AnchorColor),
                                              new AnchorPoint(100, 80, true, true, MarkStyle.Rectangle, _AnchorColor),
                                              new AnchorPoint(50, 100, true, true, MarkStyle.Rectangle, _AnchorColor),
                                              new AnchorPoint(0, 80, true, true, MarkStyle.Rectangle, _AnchorColor),
                                              new AnchorPoint(0, 50, true, true, MarkStyle.Rectangle, _AnchorColor),
                                              new AnchorPoint(0, 20, true, true, MarkStyle.Rectangle, _AnchorColor)
                                          }),
                    Shape.FromId("Cloud"), "Cloud", ""));

            //Database
            _DrawNodes.Add(
                new DrawNode(
                    new AnchorPattern(new AnchorPoint[]
                                          {
                                              new AnchorPoint(50, 0, true, true, MarkStyle.Rectangle, _AnchorColor),
                                              new AnchorPoint(100, 20, true, true, MarkStyle.Rectangle, _AnchorColor),
                                              new AnchorPoint(100, 50, true, true, MarkStyle.Rectangle, _AnchorColor),
                                              new AnchorPoint(100, 80, true, true, MarkStyle.Rectangle, _AnchorColor),
                                              new AnchorPoint(50, 100, true, true, MarkStyle.Rectangle, _AnchorColor),
                                              new AnchorPoint(0, 80, true, true, MarkStyle.Rectangle, _AnchorColor),
                                              new AnchorPoint(0, 50, true, true, MarkStyle.Rectangle, _AnchorColor),
                                              new AnchorPoint(0, 20, true, true, MarkStyle.Rectangle, _AnchorColor)
                                          }),
                    Shape.FromId("Database"), "Database", ""));

            //BmpnStartMessage
            _DrawNodes.Add(
                new DrawNode(
                    new AnchorPattern(new AnchorPoint[]
                                          {
                                              new AnchorPoint(50, 0, true, true, MarkStyle.Rectangle, _AnchorColor),
                                              new AnchorPoint(0, 50, true, true, MarkStyle.Rectangle, _AnchorColor),
                                              new AnchorPoint(50, 100, true, true, MarkStyle.Rectangle, _AnchorColor),
                                              new AnchorPoint(100, 50, true, true, MarkStyle.Rectangle, _AnchorColor)
                                          }),
                    Shape.FromId("BmpnStartMessage"), "BmpnStartMessage", ""));

            //BmpnStartTimer
            _DrawNodes.Add(
                new DrawNode(
                    new AnchorPattern(new AnchorPoint[]
                                          {
                                              new AnchorPoint(50, 0, true, true, MarkStyle.Rectangle, _AnchorColor),
                                              new AnchorPoint(0, 50, true, true, MarkStyle.Rectangle, _AnchorColor),
                                              new AnchorPoint(50, 100, true, true, MarkStyle.Rectangle, _AnchorColor),
                                              new AnchorPoint(100, 50, true, true, MarkStyle.Rectangle, _AnchorColor)
                                          }),
                    Shape.FromId("BmpnStartTimer"), "BmpnStartTimer", ""));

            //MultiDocument
            _DrawNodes.Add(
                new DrawNode(
                    new AnchorPattern(new AnchorPoint[]
                                          {
                                              new AnchorPoint(50, 0, true, true, MarkStyle.Rectangle, _AnchorColor),
                                              new AnchorPoint(100, 0, true, true, MarkStyle.Rectangle, _AnchorColor),
                                              new AnchorPoint(100, 50, true, true, MarkStyle.Rectangle, _AnchorColor),
                                              new AnchorPoint(45, 90, true, true, MarkStyle.Rectangle, _AnchorColor),
                                              new AnchorPoint(0, 90, true, true, MarkStyle.Rectangle, _AnchorColor),
                                              new AnchorPoint(0, 50, true, true, MarkStyle.Rectangle, _AnchorColor)
                                          }),
                    Shape.FromId("MultiDocument"), "Multi-document", ""));

            //Actor
            _DrawNodes.Add(
                new DrawNode(
                    new AnchorPattern(new AnchorPoint[]
                                          {
                                              new AnchorPoint(0, 10, true, true, MarkStyle.Rectangle, _AnchorColor),
                                              new AnchorPoint(50, 10, true, true, MarkStyle.Rectangle, _AnchorColor),
                                              new AnchorPoint(100, 10, true, true, MarkStyle.Rectangle, _AnchorColor),
                                              new AnchorPoint(100, 50, true, true, MarkStyle.Rectangle, _AnchorColor),
                                              new AnchorPoint(100, 90, true, true, MarkStyle.Rectangle, _AnchorColor),
                                              new AnchorPoint(50, 90, true, true, MarkStyle.Rectangle, _AnchorColor),
                                              new AnchorPoint(0, 90, true, true, MarkStyle.Rectangle, _AnchorColor),
                                              new AnchorPoint(0, 50, true, true, MarkStyle.Rectangle, _AnchorColor)
                                          }),
                    Shape.FromId("Actor"), "Actor", ""));

            //Alternative
            _DrawNodes.Add(
                new DrawNode(
                    new AnchorPattern(new AnchorPoint[]
                                          {
                                              new AnchorPoint(50, 0, true, true, MarkStyle.Rectangle, _AnchorColor),
                                              new AnchorPoint(0, 100, true, true, MarkStyle.Rectangle, _AnchorColor),
                                              new AnchorPoint(50, 100, true, true, MarkStyle.Rectangle, _AnchorColor),
                                              new AnchorPoint(100, 100, true, true, MarkStyle.Rectangle, _AnchorColor)
                                          }),
                    Shape.FromId("Alternative"), "Alternative", ""));

            //Circle
            _DrawNodes.Add(
                new DrawNode(
                    new AnchorPattern(new AnchorPoint[]
                                          {
                                              new AnchorPoint(50, 0, true, true, MarkStyle.Rectangle, _AnchorColor),
                                              new AnchorPoint(0, 50, true, true, MarkStyle.Rectangle, _AnchorColor),
                                              new AnchorPoint(50, 100, true, true, MarkStyle.Rectangle, _AnchorColor),
                                              new AnchorPoint(100, 50, true, true, MarkStyle.Rectangle, _AnchorColor)
                                          }),
                    Shape.FromId("Circle"), "Circle", ""));

            //RoundRect
            _DrawNodes.Add(
                new DrawNode(
                    new AnchorPattern(new AnchorPoint[]
                                          {
                                              new AnchorPoint(0, 0, true, true, MarkStyle.Rectangle, _AnchorColor),
                                              new AnchorPoint(100, 0, true, true, MarkStyle.Rectangle, _AnchorColor),
                                              new AnchorPoint(100, 100, true, true, MarkStyle.Rectangle, _AnchorColor),
                                              new AnchorPoint(0, 100, true, true, MarkStyle.Rectangle, _AnchorColor)
                                          }),
                    Shape.FromId("RoundRect"), "RoundRect", ""));

            // The pictogram catalog in _DrawNodes was just built with anchor coordinates from 0 to
            // 100 on each axis; a metamodel entity gets every shape to choose from, while an
            // instance only shows its prototype's shape.
            if ((_Model.MetaModel == null) || (_Model.MetaModel.Name == ""))
            {
                // The list box is Sorted, so items are not kept in the order added and are found
                // again by name.
                foreach (DrawNode drawNode in _DrawNodes)
                    lbPicterList.Items.Add(drawNode);

                // An existing pictogram name is selected through GetPicterIndex, which returns -1
                // when no item matches and so leaves nothing selected.
                if (_PictureElementName != "")
                    lbPicterList.SelectedIndex = GetPicterIndex(_PictureElementName);
                else
                    lbPicterList.SelectedIndex = 0;

                // The metamodel branch enables uniqueness, constraints, pictogram choice, count
                // and file selection, none of which an instance can change.
                cbUnique.Enabled = true;
                gbConstraints.Enabled = true;
                btnAddAttribute.Visible = true;
                btnModifyAttribute.Visible = true;
                btnDeleteAttribute.Visible = true;
                lbPicterList.Enabled = true;
                // Setting values belongs to instances, so this button is hidden for metamodel
                // entities.
                btnSetAttributes.Visible = false;
                nudCount.Enabled = true;
                tbFileName.Enabled = true;
                btnBrowse.Enabled = true;
                // Column 2 holds the default value here and the instance value in the other
                // branch.
                lvAttributes.Columns[2].Text = "Значение по умолчанию";

                // Shows the current uniqueness by assigning one of the combo's exact item texts,
                // which selects that item.
                switch (_EntityUnique)
                {
                    case Unique.UniquePerModel:
                        cbUnique.Text = "Уникальна в контексте модели";
                        break;
                    case Unique.UniquePerMetaModel:
                        cbUnique.Text = "Уникальна в контексте метамодели";
                        break;
                    case Unique.NonUnique:
                        cbUnique.Text = "Не уканикальна";
                        break;

                }

            }
            else
            {
                // This caption replaces the edit constructor's title as well, so edited instances
                // show the creation caption.
                this.Text = "Создание экземляра сущности";
                // The instance keeps its prototype's uniqueness, shown but not changeable.
                cbUnique.Enabled = false;
                btnAddAttribute.Visible = false;
                btnModifyAttribute.Visible = false;
                btnDeleteAttribute.Visible = false;
                btnConstraintAdd.Visible = false;
                btnConstraintModify.Visible = false;
                btnConstraintDelete.Visible = false;
                // The picture file and instance count are fixed for an instance and only shown
                // here.
                tbFileName.Enabled = false;
                btnBrowse.Enabled = false;
                nudCount.Enabled = false;
                // For an instance, column 2 shows the attribute's actual value instead of its
                // default.
                lvAttributes.Columns[2].Text = "Значение";

                // With no attributes there is nothing to fill in, so the value button is hidden.
                if (_EntityAttributes.Count == 0)
                    btnSetAttributes.Visible = false;

                // Only the shape whose name equals the prototype's pictogram is listed, and the
                // list stays disabled as set by the designer, so the pictogram cannot be changed.
                foreach (DrawNode drawNode in _DrawNodes)
                    if (_PictureElementName != "")
                        if (drawNode.Name == _PictureElementName)
                            lbPicterList.Items.Add(drawNode);

                // The single listed shape is selected so that btnCreate_Click can read
                // SelectedItems[0].
                if (_PictureElementName != "")
                    lbPicterList.SelectedIndex = GetPicterIndex(_PictureElementName);

                // The combo shows the prototype's flag, the same flag btnCreate_Click uses for the
                // instance's uniqueness check.
                switch (_PrototypeEntity.UniqueFlag)
                {
                    case Unique.UniquePerModel:
                        cbUnique.Text = "Уникальна в контексте модели";
                        break;
                    case Unique.UniquePerMetaModel:
                        cbUnique.Text = "Уникальна в контексте метамодели";
                        break;
                    case Unique.NonUnique:
                        cbUnique.Text = "Не уканикальна";
                        break;

                }
            }

            // The control values are written after the mode setup; for a new entity they are the
            // field defaults.
            tbName.Text = _EntityName;
            // Assigning a value outside nudCount's Minimum to Maximum range makes NumericUpDown
            // throw ArgumentOutOfRangeException, so the -1 default relies on the range set in the
            // designer.
            nudCount.Value = _InstancesCount;
            reDescription.Text = _EntityDescription;
            tbFileName.Text = _PictureFileName;

            // Builds one row per attribute, in the same four-column layout the add handler uses.
            foreach (Attribute attr in _EntityAttributes)
            {
                // For an entity without a prototype, an inheritable attribute that the parent also
                // has is not shown, so attributes that come from the parent get no row; any
                // attribute that fails one of these tests does get a row.
                if (!(_PrototypeEntity == null && attr.Inheritable &&
                    _Entity.Parent != null && _Entity.Parent.GetAttribute(attr.Name) != null))
                {
                    // The '*' suffix marks mandatory attributes, as in the add handler.
                    ListViewItem item = attr.Mandatory ? lvAttributes.Items.Add(attr.Name + "*") : lvAttributes.Items.Add(attr.Name);

                    switch (attr.Type)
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
                    // An attribute's own Value wins over its DefaultValue, and an empty cell is
                    // used only when both are null, so instances show what was already set.
                    if (attr.Value != null)
                        item.SubItems.Add(attr.Value.ToString());
                    else if (attr.DefaultValue != null)
                        item.SubItems.Add(attr.DefaultValue.ToString());
                    else
                        item.SubItems.Add("");

                    // The description is always added as the fourth cell, keeping the column
                    // positions used by the other handlers.
                    item.SubItems.Add(attr.Description);
                }
            }

            // Constraint rows are built from the current list; for entities without a prototype,
            // inheritable constraints are left out.
            foreach (Constraint cons in _EntityConstraints)
            {
                if (!(_PrototypeEntity == null && cons.Inheritable))
                {
                    ListViewItem item = lvConstraints.Items.Add(cons.Attribute.Name);
                    item.SubItems.Add(cons.Sign);
                    // The value is written with ToString, the same text form GetConstraint
                    // compares against when a row is modified or deleted.
                    item.SubItems.Add(cons.Value.ToString());
                    item.SubItems.Add(cons.ErrorMessage);
                }
            }

            // The name box gets focus because it is the one required field.
            tbName.Focus();
        }

        /// <summary>
        /// Возвращает атрибут по его имени
        /// </summary>
        /// <param name="pAttributeName"></param>
        /// <returns></returns>
        private Attribute GetAttribute(string pAttributeName)
        {
            // Returns the first attribute whose name matches ignoring case and surrounding spaces,
            // or null when none does; " size " finds "Size", and btnCreate_Click and the modify
            // handler depend on this loose match.
            foreach (Attribute attribute in _EntityAttributes)
            {
                if (attribute.Name.ToUpper().Trim() == pAttributeName.ToUpper().Trim())
                    return attribute;
            }

            return null;
        }

        /// <summary>
        /// Identifies a constraint from a list row: the attribute name must match exactly,
        /// including case, the sign must be equal, and the values are compared as strings, so a
        /// stored 5 matches the row text "5".
        /// </summary>
        private Constraint GetConstraint(Attribute pAttribute, string pSign, object pValue)
        {
            foreach (Constraint constraint in _EntityConstraints)
            {
                // Only the attribute's name is compared, not the object, so the search still works
                // after the attribute objects are replaced.
                if (constraint.Attribute.Name == pAttribute.Name &&
                    constraint.Sign == pSign && Convert.ToString(constraint.Value) == Convert.ToString(pValue))
                {
                    return constraint;
                }
            }

            // Returns null when no constraint matches all three fields.
            return null;
        }

        /// <summary>
        /// Finds a pictogram by name, ignoring case and spaces, in the sorted list box, since its
        /// positions differ from _DrawNodes.
        /// </summary>
        private int GetPicterIndex(string pName)
        {
            foreach (Object obj in lbPicterList.Items)
            {
                DrawNode dNode = obj as DrawNode;
                // Every item in this list is a DrawNode, as only DrawNode objects are added in
                // Load.
                if (dNode.Name.ToUpper().Trim() == pName.ToUpper().Trim())
                    return lbPicterList.Items.IndexOf(obj);
            }

            // -1 means no match; assigning it to SelectedIndex clears the selection.
            return -1;
        }

        /// <summary>
        /// Paints the row background and its caption; the left 32 pixels are left free for the icon
        /// drawn afterwards by lbPicterList_DrawItem.
        /// </summary>
        private void ListBox_DrawItem(ListBox lb, System.Windows.Forms.DrawItemEventArgs e)
        {
            // Bounding Rectangle of ListBox item.
            Rectangle rView = new Rectangle(e.Bounds.X, e.Bounds.Y,
                                            e.Bounds.Width, e.Bounds.Height);
            // The frame is shrunk by one pixel on each side so the selection border fits inside
            // the row.
            rView.Inflate(-1, -1);

            // The caption area starts 32 pixels to the right of the icon column: for a row 245
            // pixels wide the text gets the remaining 213.
            RectangleF bounds = new RectangleF(
                e.Bounds.Left + 32, e.Bounds.Top, e.Bounds.Width - 32, e.Bounds.Height);

            // The brushes and pen are GDI objects created for each row and released at the end of
            // the method.
            SolidBrush textBrush = new SolidBrush(Color.Black);
            Pen borderPen = new Pen(Color.Goldenrod);
            SolidBrush backBrush = new SolidBrush(Color.LightYellow);

            StringFormat frmt = StringFormat.GenericDefault;
            // Centers the caption vertically within the 32-pixel row.
            frmt.LineAlignment = StringAlignment.Center;

            // A selected row gets a light-yellow fill with a goldenrod frame, and any other row is
            // filled white across its whole bounds.
            if ((e.State & DrawItemState.Selected) > 0)
            {
                e.Graphics.FillRectangle(backBrush, rView);
                e.Graphics.DrawRectangle(borderPen, rView);
            }
            else
            {
                // This brush is created and disposed only in the unselected case.
                SolidBrush brush = new SolidBrush(Color.White);
                e.Graphics.FillRectangle(brush, e.Bounds);
                brush.Dispose();
            }

            // The caption is the DrawNode's Text, which can differ from the Name used for lookups.
            DrawNode icon = lb.Items[e.Index] as DrawNode;
            e.Graphics.DrawString(icon.Text, lbPicterList.Font, textBrush, bounds, frmt);

            // All three GDI objects are disposed once drawing is done.
            textBrush.Dispose();
            borderPen.Dispose();
            backBrush.Dispose();
        }

        /// <summary>
        /// Draws the caption first, then renders the row's shape into the free left column.
        /// </summary>
        private void lbPicterList_DrawItem(object sender, System.Windows.Forms.DrawItemEventArgs e)
        {
            // Windows Forms raises DrawItem with Index -1 for an empty list, and reading Items[-1]
            // would throw.
            if (e.Index < 0)
                return;

            // The shared routine paints the background and caption, so the icon is drawn over an
            // already filled row.
            ListBox_DrawItem(lbPicterList, e);

            // The diagram background takes the row's fill color so that the rendered image blends
            // into a selected or unselected row.
            if ((e.State & DrawItemState.Selected) > 0)
                SmallDiagram.BackBrush = new MindFusion.Drawing.SolidBrush(Color.LightYellow);
            else
                SmallDiagram.BackBrush = new MindFusion.Drawing.SolidBrush(Color.White);

            // Clearing the diagram removes the previous row's node, so each rendered image
            // contains one shape.
            SmallDiagram.ClearAll();

            // The node is placed at 1,1 and is 24 by 24 in pixels, because SmallDiagram's
            // MeasureUnit is Pixel.
            ShapeNode node = SmallDiagram.Factory.CreateShapeNode(1, 1, 24, 24);
            DrawNode dNode = lbPicterList.Items[e.Index] as DrawNode;
            // The node takes the shape template of this row's DrawNode.
            node.Shape = dNode.Template;

            // The image is a new object on each call and is disposed below.
            Image img = SmallDiagram.CreateImage();

            // The icon goes 3 pixels from the left and 4 from the top: 4 + 24 = 28 within the
            // 32-pixel row set by MeasureItem.
            Rectangle bounds = new Rectangle(e.Bounds.Left + 3, e.Bounds.Top + 4, 24, 24);

            // A 26-by-26 source area starting at 1,1 is scaled into the 24-by-24 target, so the
            // node and its edge fit the icon box.
            e.Graphics.DrawImage(img, bounds, 1, 1, 26, 26, GraphicsUnit.Pixel);

            // The image is freed after each row so that repeated repainting does not accumulate
            // bitmaps.
            img.Dispose();
        }

        private void lbPicterList_MeasureItem(object sender, System.Windows.Forms.MeasureItemEventArgs e)
        {
            // Every row is 32 pixels high whatever its index, which the icon and text placement
            // above rely on.
            e.ItemHeight = 32;
        }

        private void lbPicterList_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            // Pressing the mouse starts a copy drag carrying the selected index, which refers to a
            // position in this sorted list, not in _DrawNodes.
            this.DoDragDrop(new NodeDragItem(this.lbPicterList.SelectedIndex), DragDropEffects.Copy);
        }

        private void btnConstraintAdd_Click(object sender, System.EventArgs e)
        {
            // A constraint needs an attribute to refer to, so the dialog opens only when the
            // entity has at least one attribute.
            if (_EntityAttributes.Count > 0)
            {
                // The constraint dialog chooses among the current attribute objects; for a new
                // entity btnCreate_Click later points constraints at the rebuilt objects with the
                // same names.
                frmCreateConstraint formCreateConstraint = new frmCreateConstraint(_EntityAttributes, null, _Model);

                if (formCreateConstraint.ShowDialog() == DialogResult.OK)
                {
                    Constraint thisConstraint = new Constraint(formCreateConstraint.Attribute,
                                                               formCreateConstraint.Sign,
                                                               formCreateConstraint.Value,
                                                               formCreateConstraint.ErrorMessage);

                    // A dialog that returns no attribute adds nothing.
                    if (thisConstraint.Attribute != null)
                    {
                        // The constraint goes straight into the list in both modes; in edit mode
                        // that list is the entity's own.
                        _EntityConstraints.Add(thisConstraint);
                        ListViewItem item = lvConstraints.Items.Add(thisConstraint.Attribute.Name);
                        item.SubItems.Add(thisConstraint.Sign);
                        // The value cell is written with ToString so that GetConstraint can match
                        // it later by string comparison.
                        item.SubItems.Add(thisConstraint.Value.ToString());
                        item.SubItems.Add(thisConstraint.ErrorMessage);
                    }
                }
            }
            else
                MessageBox.Show("Сущность не имеет атрибутов. Сначала создайте атрибут", 
                    "Ошибка при создании ограничения", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        /// <summary>
        /// Finds the constraint behind the selected row and edits it in place.
        /// </summary>
        private void btnConstraintModify_Click(object sender, System.EventArgs e)
        {
            if (lvConstraints.SelectedItems.Count > 0)
            {
                // The row's attribute name is resolved with GetAttribute and the constraint is
                // looked up from the name, sign and value texts of the row.
                Constraint thisConstraint = GetConstraint(GetAttribute(lvConstraints.SelectedItems[0].Text.Trim()),
                                                          lvConstraints.SelectedItems[0].SubItems[1].Text.Trim(),
                                                          lvConstraints.SelectedItems[0].SubItems[2].Text.Trim());
                // The dialog is opened with the constraint's current attribute, sign, value and
                // message.
                frmCreateConstraint formCreateConstraint =
                    new frmCreateConstraint(_EntityAttributes, null, _Model,
                                            thisConstraint.Attribute, thisConstraint.Sign, thisConstraint.Value,
                                            thisConstraint.ErrorMessage);

                if (formCreateConstraint.ShowDialog() == DialogResult.OK)
                {
                    // The existing object is updated rather than replaced, so any list holding it
                    // sees the new values.
                    thisConstraint.Attribute = formCreateConstraint.Attribute;
                    thisConstraint.Sign = formCreateConstraint.Sign;
                    thisConstraint.Value = formCreateConstraint.Value;
                    thisConstraint.ErrorMessage = formCreateConstraint.ErrorMessage;

                    // The row is refreshed in the same column order that Load and the add handler
                    // use.
                    lvConstraints.SelectedItems[0].SubItems[0].Text = thisConstraint.Attribute.Name;
                    lvConstraints.SelectedItems[0].SubItems[1].Text = thisConstraint.Sign;
                    lvConstraints.SelectedItems[0].SubItems[2].Text = thisConstraint.Value.ToString();
                    lvConstraints.SelectedItems[0].SubItems[3].Text = thisConstraint.ErrorMessage;
                }
            }
            else
                MessageBox.Show("Выберите ограничение для изменения", "Ошибка при изменении атрибута",
                                MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        /// <summary>
        /// Deletes the constraint behind the selected row, found the same way as in the modify
        /// handler.
        /// </summary>
        private void btnConstraintDelete_Click(object sender, System.EventArgs e)
        {
            if (lvConstraints.SelectedItems.Count > 0)
            {
                Constraint thisConstraint = GetConstraint(GetAttribute(lvConstraints.SelectedItems[0].Text.Trim()),
                                                          lvConstraints.SelectedItems[0].SubItems[1].Text.Trim(),
                                                          lvConstraints.SelectedItems[0].SubItems[2].Text.Trim());

                // In edit mode the entity removes the constraint itself; otherwise it is removed
                // from the local list by reference.
                if (_Entity != null)
                    _Entity.RemoveConstraint(thisConstraint);
                else
                    _EntityConstraints.Remove(thisConstraint);
                // The row is removed after the data so that the selected row is still available to
                // read above.
                lvConstraints.Items.Remove(lvConstraints.SelectedItems[0]);
            }
            else
                MessageBox.Show("Выберите ограничение для удаления", "Ошибка при удалении ограничения",
                                MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        private void btnSetAttributes_Click(object sender, System.EventArgs e)
        {
            // The value dialog receives the current attribute list, with its values, to edit.
            frmAttributeValueSet formSetAttributeValue = new frmAttributeValueSet(_EntityAttributes);

            if (formSetAttributeValue.ShowDialog() == DialogResult.OK)
            {
                // The field now refers to the list the dialog returns; EntityAttributes and
                // btnCreate_Click use that list from here on.
                _EntityAttributes = formSetAttributeValue.Attributes;

                // All rows are rebuilt from the returned list so that the value column shows the
                // newly set values.
                lvAttributes.Items.Clear();

                foreach (Attribute attribute in _EntityAttributes)
                {
                    // Rows are built in the same format as Load, with '*' marking mandatory
                    // attributes.
                    ListViewItem item = attribute.Mandatory ? lvAttributes.Items.Add(attribute.Name + "*") : lvAttributes.Items.Add(attribute.Name);
                    switch (attribute.Type)
                    {
                        case MetaLanguage.AttributeType.integer:
                            item.SubItems.Add("Целый");
                            break;
                        case MetaLanguage.AttributeType.real:
                            item.SubItems.Add("Вещественный");
                            break;
                        case MetaLanguage.AttributeType.logic:
                            item.SubItems.Add("Логический");
                            break;
                        case MetaLanguage.AttributeType.str:
                            item.SubItems.Add("Строковый");
                            break;
                    }
                    // As in Load, a set Value is shown before DefaultValue, and an empty cell is
                    // used only when both are null.
                    if (attribute.Value != null)
                        item.SubItems.Add(attribute.Value.ToString());
                    else if (attribute.DefaultValue != null)
                        item.SubItems.Add(attribute.DefaultValue.ToString());
                    else
                        item.SubItems.Add("");
                    
                    // The description fills the fourth cell, completing the four-column layout.
                    item.SubItems.Add(attribute.Description);
                }
            }
        }

        private void btnBrowse_Click(object sender, EventArgs e)
        {
            // Lets the user pick a picture file; only the chosen path is stored in the text box,
            // and it is checked on disk later in btnCreate_Click.
            OpenFileDialog dialog = new OpenFileDialog();
            // The filter limits the dialog to BMP, JPEG and GIF files.
            dialog.Filter = "Файлы изображений (*.bmp;*.jpg;*.jpeg;*.gif)|*.bmp;*.jpg;*.jpeg;*.gif";
            // The dialog starts in the process's current working directory.
            dialog.InitialDirectory = System.Environment.CurrentDirectory;
            
            // Cancelling the dialog leaves the path box unchanged.
            if (dialog.ShowDialog() == DialogResult.OK)
                tbFileName.Text=dialog.FileName;
        }

        #endregion
    }
}
