using System;
using System.Windows.Forms;

namespace MetaLanguage
{
    /// <summary>
    /// Asks for an attribute of an entity or a relation: name, type, mandatory flag, default
    /// value and description. The caller builds or updates the Attribute from the properties
    /// after OK.
    /// </summary>
    public partial class frmCreateAttribute : Form
    {
        private string _AttributeName;
        private AttributeType _AttributeType = MetaLanguage.AttributeType.str;
        private bool _Mandatory = false;
        private object _AttributeDefaultValue;
        private string _AttributeDescription = "";

        /// <summary>
        /// New attribute. pMetaModel is the metamodel of the model being edited (null for a
        /// metamodel); the dialog looks the same in both cases.
        /// </summary>
        public frmCreateAttribute(Model pMetaModel)
        {
            InitializeComponent();
            cbType.SelectedIndex = 0;
        }

        /// <summary>
        /// Existing attribute: the dialog opens filled with its values.
        /// </summary>
        public frmCreateAttribute(string pName, AttributeType pType, bool pMandatory, object pDefaultValue,
                                  string pDescription, Model pMetaModel)
            : this(pMetaModel)
        {
            _AttributeName = pName;
            _AttributeType = pType;
            _Mandatory = pMandatory;
            _AttributeDefaultValue = pDefaultValue;
            _AttributeDescription = pDescription ?? "";

            tbName.Text = pName;
            cbType.SelectedIndex = cbType.Items.IndexOf(TypeText(pType));
            chbMandatory.Checked = pMandatory;
            tbDefaultValue.Text = pDefaultValue != null ? pDefaultValue.ToString() : "";
            tbDescription.Text = _AttributeDescription;

            this.Text = "Изменение атрибута";
            btnCreate.Text = "Изменить";
        }

        /// <summary>
        /// The type names the entity and relation dialogs show in their attribute lists.
        /// </summary>
        private static string TypeText(AttributeType pType)
        {
            switch (pType)
            {
                case MetaLanguage.AttributeType.integer:
                    return "Целый";
                case MetaLanguage.AttributeType.real:
                    return "Вещественный";
                case MetaLanguage.AttributeType.logic:
                    return "Логический";
                default:
                    return "Строковый";
            }
        }

        private void btnCreate_Click(object sender, EventArgs e)
        {
            if (tbName.Text.Trim() == "")
            {
                MessageBox.Show("Не введено имя атрибута", "Ошибка при создании атрибута",
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                tbName.Focus();
                return;
            }

            AttributeType type;
            switch (cbType.Text)
            {
                case "Целый":
                    type = MetaLanguage.AttributeType.integer;
                    break;
                case "Вещественный":
                    type = MetaLanguage.AttributeType.real;
                    break;
                case "Логический":
                    type = MetaLanguage.AttributeType.logic;
                    break;
                default:
                    type = MetaLanguage.AttributeType.str;
                    break;
            }

            // The default value is returned converted to the chosen type, the way the entity and
            // relation dialogs convert it back from their lists (current culture). An empty field
            // means no default.
            object defaultValue = null;
            string tValue = tbDefaultValue.Text.Trim();
            if (tValue != "")
            {
                try
                {
                    switch (type)
                    {
                        case MetaLanguage.AttributeType.integer:
                            defaultValue = Convert.ToInt32(tValue);
                            break;
                        case MetaLanguage.AttributeType.real:
                            defaultValue = Convert.ToDouble(tValue);
                            break;
                        case MetaLanguage.AttributeType.logic:
                            defaultValue = Convert.ToBoolean(tValue);
                            break;
                        default:
                            defaultValue = tValue;
                            break;
                    }
                }
                catch
                {
                    MessageBox.Show("Введено некоректное значение по умолчанию для атрибута типа " + cbType.Text,
                        "Ошибка при создании атрибута", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    tbDefaultValue.Focus();
                    return;
                }
            }

            _AttributeName = tbName.Text.Trim();
            _AttributeType = type;
            _Mandatory = chbMandatory.Checked;
            _AttributeDefaultValue = defaultValue;
            _AttributeDescription = tbDescription.Text.Trim();

            DialogResult = DialogResult.OK;
            Close();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }

        public string AttributeName
        {
            get { return _AttributeName; }
        }

        public AttributeType AttributeType
        {
            get { return _AttributeType; }
        }

        public bool Mandatory
        {
            get { return _Mandatory; }
        }

        public object AttributeDefaultValue
        {
            get { return _AttributeDefaultValue; }
        }

        public string AttributeDescription
        {
            get { return _AttributeDescription; }
        }
    }
}
