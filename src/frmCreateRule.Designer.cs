namespace MetaLanguage
{
    partial class frmCreateRule
    {
        /// <summary>
        /// Требуется переменная конструктора.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Освободить все используемые ресурсы.
        /// </summary>
        /// <param name="disposing">истинно, если управляемый ресурс должен быть удален; иначе ложно.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Код, автоматически созданный конструктором форм Windows

        /// <summary>
        /// Обязательный метод для поддержки конструктора - не изменяйте
        /// содержимое данного метода при помощи редактора кода.
        /// </summary>
        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.tbName = new System.Windows.Forms.TextBox();
            this.btnCreate = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.lText = new System.Windows.Forms.Label();
            this.tbCode = new System.Windows.Forms.TextBox();
            this.lTextHint = new System.Windows.Forms.Label();
            this.gbConditions = new System.Windows.Forms.GroupBox();
            this.lLeftAttribute = new System.Windows.Forms.Label();
            this.cbLeftAttribute = new System.Windows.Forms.ComboBox();
            this.lSign = new System.Windows.Forms.Label();
            this.cbSign = new System.Windows.Forms.ComboBox();
            this.rbValue = new System.Windows.Forms.RadioButton();
            this.tbValue = new System.Windows.Forms.TextBox();
            this.rbAttribute = new System.Windows.Forms.RadioButton();
            this.cbRightAttribute = new System.Windows.Forms.ComboBox();
            this.lLogic = new System.Windows.Forms.Label();
            this.cbLogic = new System.Windows.Forms.ComboBox();
            this.btnAdd = new System.Windows.Forms.Button();
            this.btnEdit = new System.Windows.Forms.Button();
            this.btnDelete = new System.Windows.Forms.Button();
            this.lvConditions = new System.Windows.Forms.ListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader4 = new System.Windows.Forms.ColumnHeader();
            this.gbConditions.SuspendLayout();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 15);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(33, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Имя*";
            // 
            // tbName
            // 
            this.tbName.Location = new System.Drawing.Point(60, 12);
            this.tbName.Name = "tbName";
            this.tbName.Size = new System.Drawing.Size(300, 20);
            this.tbName.TabIndex = 1;
            // 
            // btnCreate
            // 
            this.btnCreate.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCreate.Location = new System.Drawing.Point(432, 10);
            this.btnCreate.Name = "btnCreate";
            this.btnCreate.Size = new System.Drawing.Size(75, 23);
            this.btnCreate.TabIndex = 5;
            this.btnCreate.Text = "Создать";
            this.btnCreate.UseVisualStyleBackColor = true;
            this.btnCreate.Click += new System.EventHandler(this.btnCreate_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.Location = new System.Drawing.Point(513, 10);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 6;
            this.btnCancel.Text = "Отменить";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // lText
            // 
            this.lText.AutoSize = true;
            this.lText.Location = new System.Drawing.Point(12, 44);
            this.lText.Name = "lText";
            this.lText.Size = new System.Drawing.Size(83, 13);
            this.lText.TabIndex = 7;
            this.lText.Text = "Шаблон текста";
            // 
            // tbCode
            // 
            this.tbCode.AcceptsReturn = true;
            this.tbCode.AcceptsTab = true;
            this.tbCode.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tbCode.Font = new System.Drawing.Font("Courier New", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.tbCode.Location = new System.Drawing.Point(12, 61);
            this.tbCode.Multiline = true;
            this.tbCode.Name = "tbCode";
            this.tbCode.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.tbCode.Size = new System.Drawing.Size(576, 150);
            this.tbCode.TabIndex = 2;
            this.tbCode.WordWrap = false;
            // 
            // lTextHint
            // 
            this.lTextHint.AutoSize = true;
            this.lTextHint.ForeColor = System.Drawing.SystemColors.GrayText;
            this.lTextHint.Location = new System.Drawing.Point(12, 214);
            this.lTextHint.Name = "lTextHint";
            this.lTextHint.Size = new System.Drawing.Size(500, 13);
            this.lTextHint.TabIndex = 8;
            this.lTextHint.Text = "<<E.Сущность.Атрибут>> - атрибут сущности, <<R.Отношение.Атрибут>> - атрибут отношения";
            // 
            // gbConditions
            // 
            this.gbConditions.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.gbConditions.Controls.Add(this.lLeftAttribute);
            this.gbConditions.Controls.Add(this.cbLeftAttribute);
            this.gbConditions.Controls.Add(this.lSign);
            this.gbConditions.Controls.Add(this.cbSign);
            this.gbConditions.Controls.Add(this.rbValue);
            this.gbConditions.Controls.Add(this.tbValue);
            this.gbConditions.Controls.Add(this.rbAttribute);
            this.gbConditions.Controls.Add(this.cbRightAttribute);
            this.gbConditions.Controls.Add(this.lLogic);
            this.gbConditions.Controls.Add(this.cbLogic);
            this.gbConditions.Controls.Add(this.btnAdd);
            this.gbConditions.Controls.Add(this.btnEdit);
            this.gbConditions.Controls.Add(this.btnDelete);
            this.gbConditions.Controls.Add(this.lvConditions);
            this.gbConditions.Location = new System.Drawing.Point(12, 234);
            this.gbConditions.Name = "gbConditions";
            this.gbConditions.Size = new System.Drawing.Size(576, 290);
            this.gbConditions.TabIndex = 3;
            this.gbConditions.TabStop = false;
            this.gbConditions.Text = "Условия";
            // 
            // lLeftAttribute
            // 
            this.lLeftAttribute.AutoSize = true;
            this.lLeftAttribute.Location = new System.Drawing.Point(6, 20);
            this.lLeftAttribute.Name = "lLeftAttribute";
            this.lLeftAttribute.Size = new System.Drawing.Size(49, 13);
            this.lLeftAttribute.TabIndex = 0;
            this.lLeftAttribute.Text = "Атрибут";
            // 
            // cbLeftAttribute
            // 
            this.cbLeftAttribute.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbLeftAttribute.FormattingEnabled = true;
            this.cbLeftAttribute.Location = new System.Drawing.Point(6, 38);
            this.cbLeftAttribute.Name = "cbLeftAttribute";
            this.cbLeftAttribute.Size = new System.Drawing.Size(180, 21);
            this.cbLeftAttribute.TabIndex = 1;
            this.cbLeftAttribute.SelectedIndexChanged += new System.EventHandler(this.cbLeftAttribute_SelectedIndexChanged);
            // 
            // lSign
            // 
            this.lSign.AutoSize = true;
            this.lSign.Location = new System.Drawing.Point(192, 20);
            this.lSign.Name = "lSign";
            this.lSign.Size = new System.Drawing.Size(32, 13);
            this.lSign.TabIndex = 2;
            this.lSign.Text = "Знак";
            // 
            // cbSign
            // 
            this.cbSign.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbSign.FormattingEnabled = true;
            this.cbSign.Items.AddRange(new object[] {
            "=",
            "!=",
            ">",
            ">=",
            "<",
            "<="});
            this.cbSign.Location = new System.Drawing.Point(192, 38);
            this.cbSign.Name = "cbSign";
            this.cbSign.Size = new System.Drawing.Size(50, 21);
            this.cbSign.TabIndex = 3;
            // 
            // rbValue
            // 
            this.rbValue.AutoSize = true;
            this.rbValue.Checked = true;
            this.rbValue.Location = new System.Drawing.Point(250, 18);
            this.rbValue.Name = "rbValue";
            this.rbValue.Size = new System.Drawing.Size(73, 17);
            this.rbValue.TabIndex = 4;
            this.rbValue.TabStop = true;
            this.rbValue.Text = "Значение";
            this.rbValue.UseVisualStyleBackColor = true;
            this.rbValue.CheckedChanged += new System.EventHandler(this.rbValue_CheckedChanged);
            // 
            // tbValue
            // 
            this.tbValue.Location = new System.Drawing.Point(250, 38);
            this.tbValue.Name = "tbValue";
            this.tbValue.Size = new System.Drawing.Size(130, 20);
            this.tbValue.TabIndex = 5;
            // 
            // rbAttribute
            // 
            this.rbAttribute.AutoSize = true;
            this.rbAttribute.Location = new System.Drawing.Point(388, 18);
            this.rbAttribute.Name = "rbAttribute";
            this.rbAttribute.Size = new System.Drawing.Size(67, 17);
            this.rbAttribute.TabIndex = 6;
            this.rbAttribute.Text = "Атрибут";
            this.rbAttribute.UseVisualStyleBackColor = true;
            // 
            // cbRightAttribute
            // 
            this.cbRightAttribute.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbRightAttribute.Enabled = false;
            this.cbRightAttribute.FormattingEnabled = true;
            this.cbRightAttribute.Location = new System.Drawing.Point(388, 38);
            this.cbRightAttribute.Name = "cbRightAttribute";
            this.cbRightAttribute.Size = new System.Drawing.Size(180, 21);
            this.cbRightAttribute.TabIndex = 7;
            // 
            // lLogic
            // 
            this.lLogic.AutoSize = true;
            this.lLogic.Location = new System.Drawing.Point(6, 72);
            this.lLogic.Name = "lLogic";
            this.lLogic.Size = new System.Drawing.Size(131, 13);
            this.lLogic.TabIndex = 8;
            this.lLogic.Text = "Связь со следующим";
            // 
            // cbLogic
            // 
            this.cbLogic.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbLogic.FormattingEnabled = true;
            this.cbLogic.Items.AddRange(new object[] {
            "И",
            "ИЛИ"});
            this.cbLogic.Location = new System.Drawing.Point(143, 69);
            this.cbLogic.Name = "cbLogic";
            this.cbLogic.Size = new System.Drawing.Size(60, 21);
            this.cbLogic.TabIndex = 9;
            // 
            // btnAdd
            // 
            this.btnAdd.Location = new System.Drawing.Point(331, 67);
            this.btnAdd.Name = "btnAdd";
            this.btnAdd.Size = new System.Drawing.Size(75, 23);
            this.btnAdd.TabIndex = 10;
            this.btnAdd.Text = "Добавить";
            this.btnAdd.UseVisualStyleBackColor = true;
            this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
            // 
            // btnEdit
            // 
            this.btnEdit.Location = new System.Drawing.Point(412, 67);
            this.btnEdit.Name = "btnEdit";
            this.btnEdit.Size = new System.Drawing.Size(75, 23);
            this.btnEdit.TabIndex = 11;
            this.btnEdit.Text = "Изменить";
            this.btnEdit.UseVisualStyleBackColor = true;
            this.btnEdit.Click += new System.EventHandler(this.btnEdit_Click);
            // 
            // btnDelete
            // 
            this.btnDelete.Location = new System.Drawing.Point(493, 67);
            this.btnDelete.Name = "btnDelete";
            this.btnDelete.Size = new System.Drawing.Size(75, 23);
            this.btnDelete.TabIndex = 12;
            this.btnDelete.Text = "Удалить";
            this.btnDelete.UseVisualStyleBackColor = true;
            this.btnDelete.Click += new System.EventHandler(this.btnDelete_Click);
            // 
            // lvConditions
            // 
            this.lvConditions.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lvConditions.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1,
            this.columnHeader2,
            this.columnHeader3,
            this.columnHeader4});
            this.lvConditions.FullRowSelect = true;
            this.lvConditions.GridLines = true;
            this.lvConditions.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.lvConditions.HideSelection = false;
            this.lvConditions.Location = new System.Drawing.Point(6, 98);
            this.lvConditions.MultiSelect = false;
            this.lvConditions.Name = "lvConditions";
            this.lvConditions.Size = new System.Drawing.Size(562, 184);
            this.lvConditions.TabIndex = 13;
            this.lvConditions.UseCompatibleStateImageBehavior = false;
            this.lvConditions.View = System.Windows.Forms.View.Details;
            this.lvConditions.SelectedIndexChanged += new System.EventHandler(this.lvConditions_SelectedIndexChanged);
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "Атрибут";
            this.columnHeader1.Width = 180;
            // 
            // columnHeader2
            // 
            this.columnHeader2.Text = "Знак";
            this.columnHeader2.Width = 50;
            // 
            // columnHeader3
            // 
            this.columnHeader3.Text = "Значение";
            this.columnHeader3.Width = 230;
            // 
            // columnHeader4
            // 
            this.columnHeader4.Text = "Связь";
            this.columnHeader4.Width = 80;
            // 
            // frmCreateRule
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(600, 536);
            this.Controls.Add(this.gbConditions);
            this.Controls.Add(this.lTextHint);
            this.Controls.Add(this.tbCode);
            this.Controls.Add(this.lText);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnCreate);
            this.Controls.Add(this.tbName);
            this.Controls.Add(this.label1);
            this.MinimumSize = new System.Drawing.Size(616, 500);
            this.Name = "frmCreateRule";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Создание правила трансформации";
            this.gbConditions.ResumeLayout(false);
            this.gbConditions.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox tbName;
        private System.Windows.Forms.Button btnCreate;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Label lText;
        private System.Windows.Forms.TextBox tbCode;
        private System.Windows.Forms.Label lTextHint;
        private System.Windows.Forms.GroupBox gbConditions;
        private System.Windows.Forms.Label lLeftAttribute;
        private System.Windows.Forms.ComboBox cbLeftAttribute;
        private System.Windows.Forms.Label lSign;
        private System.Windows.Forms.ComboBox cbSign;
        private System.Windows.Forms.RadioButton rbValue;
        private System.Windows.Forms.TextBox tbValue;
        private System.Windows.Forms.RadioButton rbAttribute;
        private System.Windows.Forms.ComboBox cbRightAttribute;
        private System.Windows.Forms.Label lLogic;
        private System.Windows.Forms.ComboBox cbLogic;
        private System.Windows.Forms.Button btnAdd;
        private System.Windows.Forms.Button btnEdit;
        private System.Windows.Forms.Button btnDelete;
        private System.Windows.Forms.ListView lvConditions;
        private System.Windows.Forms.ColumnHeader columnHeader1;
        private System.Windows.Forms.ColumnHeader columnHeader2;
        private System.Windows.Forms.ColumnHeader columnHeader3;
        private System.Windows.Forms.ColumnHeader columnHeader4;
    }
}
