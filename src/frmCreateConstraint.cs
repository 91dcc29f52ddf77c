using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace MetaLanguage
{
    /// <summary>
    /// Asks for a constraint on an attribute: the attribute, a sign and the value it is compared
    /// with, and the message shown when Model.CheckConstraints finds it broken. For an entity
    /// (no target attributes) the value is a literal of the attribute's type or a reference
    /// "!Entity.Attribute" to another entity of the checked model; for a relation it is the name
    /// of an attribute of the target entity.
    /// </summary>
    public partial class frmCreateConstraint : Form
    {
        private List<Attribute> _Attributes;
        private List<Attribute> _TargetAttributes;
        /// <summary>
        /// The target attributes currently listed in cbValue, in the same order.
        /// </summary>
        private List<Attribute> _ShownTargetAttributes = new List<Attribute>();

        private Attribute _Attribute;
        private string _Sign = "=";
        private object _Value;
        private string _ErrorMessage = "";

        /// <summary>
        /// New constraint. pTargetAttributes is null for an entity. pModel is the model being
        /// edited; a "!Entity.Attribute" reference names an entity of the models checked later,
        /// so it is not looked up here.
        /// </summary>
        public frmCreateConstraint(List<Attribute> pAttributes, List<Attribute> pTargetAttributes, Model pModel)
        {
            InitializeComponent();
            _Attributes = pAttributes ?? new List<Attribute>();
            _TargetAttributes = pTargetAttributes;

            cbAttribute.Items.Clear();
            foreach (Attribute attribute in _Attributes)
                cbAttribute.Items.Add(attribute.Name);

            // The relation form picks the value among the target entity's attributes, the entity
            // form takes it as text.
            bool forRelation = _TargetAttributes != null;
            cbValue.Visible = forRelation;
            tbValue.Visible = !forRelation;
            lValueHint.Visible = !forRelation;
            if (forRelation)
                lValue.Text = "Атрибут сущности-приемника*";

            cbSign.SelectedIndex = 0;
            if (cbAttribute.Items.Count > 0)
                cbAttribute.SelectedIndex = 0;
        }

        /// <summary>
        /// Existing constraint: the dialog opens with its attribute, sign, value and message.
        /// </summary>
        public frmCreateConstraint(List<Attribute> pAttributes, List<Attribute> pTargetAttributes, Model pModel,
                                   Attribute pAttribute, string pSign, object pValue, string pErrorMessage)
            : this(pAttributes, pTargetAttributes, pModel)
        {
            _Attribute = pAttribute;
            _Sign = pSign;
            _Value = pValue;
            _ErrorMessage = pErrorMessage ?? "";

            int index = _Attributes.IndexOf(pAttribute);
            if (index == -1 && pAttribute != null)
                index = FindAttribute(_Attributes, pAttribute.Name);
            if (index != -1)
                cbAttribute.SelectedIndex = index;

            index = cbSign.Items.IndexOf(pSign);
            if (index != -1)
                cbSign.SelectedIndex = index;

            string value = pValue != null ? pValue.ToString() : "";
            if (_TargetAttributes != null)
            {
                index = FindAttribute(_ShownTargetAttributes, value);
                if (index != -1)
                    cbValue.SelectedIndex = index;
            }
            else
                tbValue.Text = value;

            tbErrorMessage.Text = _ErrorMessage;

            this.Text = "Изменение ограничения";
            btnCreate.Text = "Изменить";
        }

        /// <summary>
        /// Index of the attribute with that name, ignoring case and surrounding spaces, or -1.
        /// </summary>
        private static int FindAttribute(List<Attribute> pAttributes, string pName)
        {
            for (int i = 0; i < pAttributes.Count; i++)
                if (pAttributes[i].Name.ToUpper().Trim() == pName.ToUpper().Trim())
                    return i;
            return -1;
        }

        /// <summary>
        /// For a relation, lists the target entity's attributes of the chosen attribute's type,
        /// since Model.CheckConstraints converts both sides to that type.
        /// </summary>
        private void cbAttribute_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (_TargetAttributes == null || cbAttribute.SelectedIndex == -1)
                return;

            string selected = cbValue.SelectedIndex != -1 ? _ShownTargetAttributes[cbValue.SelectedIndex].Name : "";
            Attribute attribute = _Attributes[cbAttribute.SelectedIndex];

            cbValue.Items.Clear();
            _ShownTargetAttributes.Clear();
            foreach (Attribute target in _TargetAttributes)
                if (target.Type == attribute.Type)
                {
                    _ShownTargetAttributes.Add(target);
                    cbValue.Items.Add(target.Name);
                }

            int index = selected != "" ? FindAttribute(_ShownTargetAttributes, selected) : -1;
            if (index == -1 && cbValue.Items.Count > 0)
                index = 0;
            cbValue.SelectedIndex = index;
        }

        private void btnCreate_Click(object sender, EventArgs e)
        {
            if (cbAttribute.SelectedIndex == -1)
            {
                MessageBox.Show("Не выбран атрибут. Выберите атрибут", "Ошибка при создании ограничения",
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            if (cbSign.SelectedIndex == -1)
            {
                MessageBox.Show("Не выбран знак. Выберите знак", "Ошибка при создании ограничения",
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            Attribute attribute = _Attributes[cbAttribute.SelectedIndex];
            object value;

            if (_TargetAttributes != null)
            {
                if (cbValue.SelectedIndex == -1)
                {
                    MessageBox.Show("Не выбран атрибут сущности-приемника. Выберите атрибут того же типа",
                        "Ошибка при создании ограничения", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
                value = _ShownTargetAttributes[cbValue.SelectedIndex].Name;
            }
            else
            {
                string tValue = tbValue.Text.Trim();
                if (tValue == "")
                {
                    MessageBox.Show("Не введено значение ограничения. Введите значение", "Ошибка при создании ограничения",
                        MessageBoxButtons.OK, MessageBoxIcon.Error);
                    tbValue.Focus();
                    return;
                }
                if (tValue[0] == '!' && tValue.Contains("."))
                {
                    // A reference to an attribute of another entity of the checked model, read
                    // by Model.CheckConstraints as "!Entity.Attribute" (the same test decides
                    // there between a reference and a literal).
                    string[] parts = tValue.Remove(0, 1).Split('.');
                    if (parts[0].Trim() == "" || parts[1].Trim() == "")
                    {
                        MessageBox.Show("Ссылка на атрибут должна иметь вид !Сущность.Атрибут",
                            "Ошибка при создании ограничения", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        tbValue.Focus();
                        return;
                    }
                    value = tValue;
                }
                else
                {
                    try
                    {
                        switch (attribute.Type)
                        {
                            case MetaLanguage.AttributeType.integer:
                                value = Convert.ToInt32(tValue);
                                break;
                            case MetaLanguage.AttributeType.real:
                                value = Convert.ToDouble(tValue);
                                break;
                            case MetaLanguage.AttributeType.logic:
                                value = Convert.ToBoolean(tValue);
                                break;
                            default:
                                value = tValue;
                                break;
                        }
                    }
                    catch
                    {
                        MessageBox.Show("Введено некоректное значение для атрибута " + attribute.Name,
                            "Ошибка при создании ограничения", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        tbValue.Focus();
                        return;
                    }
                }
            }

            _Attribute = attribute;
            _Sign = cbSign.Text;
            _Value = value;
            _ErrorMessage = tbErrorMessage.Text.Trim();

            DialogResult = DialogResult.OK;
            Close();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }

        public Attribute Attribute
        {
            get { return _Attribute; }
        }

        public string Sign
        {
            get { return _Sign; }
        }

        public object Value
        {
            get { return _Value; }
        }

        public string ErrorMessage
        {
            get { return _ErrorMessage; }
        }
    }
}
