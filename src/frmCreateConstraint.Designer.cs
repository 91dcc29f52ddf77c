namespace MetaLanguage
{
    partial class frmCreateConstraint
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
            this.lAttribute = new System.Windows.Forms.Label();
            this.cbAttribute = new System.Windows.Forms.ComboBox();
            this.lSign = new System.Windows.Forms.Label();
            this.cbSign = new System.Windows.Forms.ComboBox();
            this.lValue = new System.Windows.Forms.Label();
            this.tbValue = new System.Windows.Forms.TextBox();
            this.cbValue = new System.Windows.Forms.ComboBox();
            this.lValueHint = new System.Windows.Forms.Label();
            this.lErrorMessage = new System.Windows.Forms.Label();
            this.tbErrorMessage = new System.Windows.Forms.TextBox();
            this.btnCreate = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lAttribute
            // 
            this.lAttribute.AutoSize = true;
            this.lAttribute.Location = new System.Drawing.Point(12, 15);
            this.lAttribute.Name = "lAttribute";
            this.lAttribute.Size = new System.Drawing.Size(55, 13);
            this.lAttribute.TabIndex = 0;
            this.lAttribute.Text = "Атрибут*";
            // 
            // cbAttribute
            // 
            this.cbAttribute.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbAttribute.FormattingEnabled = true;
            this.cbAttribute.Location = new System.Drawing.Point(175, 12);
            this.cbAttribute.Name = "cbAttribute";
            this.cbAttribute.Size = new System.Drawing.Size(215, 21);
            this.cbAttribute.TabIndex = 1;
            this.cbAttribute.SelectedIndexChanged += new System.EventHandler(this.cbAttribute_SelectedIndexChanged);
            // 
            // lSign
            // 
            this.lSign.AutoSize = true;
            this.lSign.Location = new System.Drawing.Point(12, 44);
            this.lSign.Name = "lSign";
            this.lSign.Size = new System.Drawing.Size(37, 13);
            this.lSign.TabIndex = 2;
            this.lSign.Text = "Знак*";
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
            this.cbSign.Location = new System.Drawing.Point(175, 41);
            this.cbSign.Name = "cbSign";
            this.cbSign.Size = new System.Drawing.Size(60, 21);
            this.cbSign.TabIndex = 3;
            // 
            // lValue
            // 
            this.lValue.AutoSize = true;
            this.lValue.Location = new System.Drawing.Point(12, 73);
            this.lValue.Name = "lValue";
            this.lValue.Size = new System.Drawing.Size(61, 13);
            this.lValue.TabIndex = 4;
            this.lValue.Text = "Значение*";
            // 
            // tbValue
            // 
            this.tbValue.Location = new System.Drawing.Point(175, 70);
            this.tbValue.Name = "tbValue";
            this.tbValue.Size = new System.Drawing.Size(215, 20);
            this.tbValue.TabIndex = 5;
            // 
            // cbValue
            // 
            this.cbValue.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbValue.FormattingEnabled = true;
            this.cbValue.Location = new System.Drawing.Point(175, 70);
            this.cbValue.Name = "cbValue";
            this.cbValue.Size = new System.Drawing.Size(215, 21);
            this.cbValue.TabIndex = 6;
            // 
            // lValueHint
            // 
            this.lValueHint.AutoSize = true;
            this.lValueHint.ForeColor = System.Drawing.SystemColors.GrayText;
            this.lValueHint.Location = new System.Drawing.Point(172, 93);
            this.lValueHint.Name = "lValueHint";
            this.lValueHint.Size = new System.Drawing.Size(200, 13);
            this.lValueHint.TabIndex = 7;
            this.lValueHint.Text = "значение или !Сущность.Атрибут";
            // 
            // lErrorMessage
            // 
            this.lErrorMessage.AutoSize = true;
            this.lErrorMessage.Location = new System.Drawing.Point(12, 116);
            this.lErrorMessage.Name = "lErrorMessage";
            this.lErrorMessage.Size = new System.Drawing.Size(113, 13);
            this.lErrorMessage.TabIndex = 8;
            this.lErrorMessage.Text = "Сообщение об ошибке";
            // 
            // tbErrorMessage
            // 
            this.tbErrorMessage.Location = new System.Drawing.Point(175, 113);
            this.tbErrorMessage.Name = "tbErrorMessage";
            this.tbErrorMessage.Size = new System.Drawing.Size(215, 20);
            this.tbErrorMessage.TabIndex = 9;
            // 
            // btnCreate
            // 
            this.btnCreate.Location = new System.Drawing.Point(234, 146);
            this.btnCreate.Name = "btnCreate";
            this.btnCreate.Size = new System.Drawing.Size(75, 23);
            this.btnCreate.TabIndex = 10;
            this.btnCreate.Text = "Создать";
            this.btnCreate.UseVisualStyleBackColor = true;
            this.btnCreate.Click += new System.EventHandler(this.btnCreate_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(315, 146);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 11;
            this.btnCancel.Text = "Отменить";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // frmCreateConstraint
            // 
            this.AcceptButton = this.btnCreate;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(402, 181);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnCreate);
            this.Controls.Add(this.tbErrorMessage);
            this.Controls.Add(this.lErrorMessage);
            this.Controls.Add(this.lValueHint);
            this.Controls.Add(this.cbValue);
            this.Controls.Add(this.tbValue);
            this.Controls.Add(this.lValue);
            this.Controls.Add(this.cbSign);
            this.Controls.Add(this.lSign);
            this.Controls.Add(this.cbAttribute);
            this.Controls.Add(this.lAttribute);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmCreateConstraint";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Создание ограничения";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label lAttribute;
        private System.Windows.Forms.ComboBox cbAttribute;
        private System.Windows.Forms.Label lSign;
        private System.Windows.Forms.ComboBox cbSign;
        private System.Windows.Forms.Label lValue;
        private System.Windows.Forms.TextBox tbValue;
        private System.Windows.Forms.ComboBox cbValue;
        private System.Windows.Forms.Label lValueHint;
        private System.Windows.Forms.Label lErrorMessage;
        private System.Windows.Forms.TextBox tbErrorMessage;
        private System.Windows.Forms.Button btnCreate;
        private System.Windows.Forms.Button btnCancel;
    }
}
