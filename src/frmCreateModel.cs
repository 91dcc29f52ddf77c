using System;
using System.Windows.Forms;

namespace MetaLanguage
{
    /// <summary>
    /// Name and description of a metamodel or model, asked by Model.ModifyModel both when a model
    /// is created (empty name) and when its properties are changed.
    /// </summary>
    public partial class frmCreateModel : Form
    {
        private string _ModelName;
        private string _ModelDescription;

        public frmCreateModel(string pName, string pDescription)
        {
            InitializeComponent();
            // Both stay as given until OK is pressed with a valid name, so after Cancel the caller
            // reads the old values.
            _ModelName = pName ?? "";
            _ModelDescription = pDescription ?? "";
            tbName.Text = _ModelName;
            tbDescription.Text = _ModelDescription;

            if (_ModelName.Trim() != "")
            {
                this.Text = "Свойства модели";
                btnOK.Text = "Изменить";
            }
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            if (tbName.Text.Trim() == "")
            {
                MessageBox.Show("Не введено имя модели. Введите имя", "Ошибка при создании модели",
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                tbName.Focus();
                return;
            }
            _ModelName = tbName.Text.Trim();
            _ModelDescription = tbDescription.Text.Trim();
            DialogResult = DialogResult.OK;
            Close();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }

        public string ModelName
        {
            get { return _ModelName; }
        }

        public string ModelDescription
        {
            get { return _ModelDescription; }
        }
    }
}
