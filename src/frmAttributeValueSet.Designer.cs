using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace MetaLanguage
{
    //Форма для задания значения атрибута
    partial class frmAttributeValueSet : Form
    {
        #region ПОЛЯ ДАННЫХ...
        private Button btnSave;
        private Button btnCancel;

        private System.ComponentModel.IContainer components = null;
        #endregion
        #region ДЕСТРУКТОРЫ...
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        #region МЕТОДЫ КЛАССА...
        #region Windows Form Designer generated code
        private void InitializeComponent()
        {
            this.btnSave = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();

            //
            // btnSave
            //
            this.btnSave.Location = new System.Drawing.Point(158, 376);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(75, 23);
            this.btnSave.TabIndex = 0;
            this.btnSave.Text = "Задать";
            this.btnSave.UseVisualStyleBackColor = true;
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            //
            // btnCancel
            //
            this.btnCancel.Location = new System.Drawing.Point(241, 376);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 1;
            this.btnCancel.Text = "Отменить";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);

            //
            // frmAttributeValueSet
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(328, 411);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnSave);
            this.Name = "frmAttributeValueSet";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Задание значения атрибута";
            this.ResumeLayout(false);
        }
        #endregion
        #endregion

    }
}
