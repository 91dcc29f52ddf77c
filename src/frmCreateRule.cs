/*
 * Collects a model-to-text rule's name, its template text and its list of conditions on the
 * attributes of the left-side entities and relations the caller passes in. FillControls loads
 * every left-side attribute into the left combo and every existing condition into the list view.
 * BuildCondition turns the fields into a new Condition, and the Add, Edit and Delete buttons
 * change only the list view rows, whose Tags carry the Condition objects. On OK the name is
 * checked against the other rules of _Model, and the Tags are copied into _Conditions in row
 * order. The caller then reads RuleName, CodeText and Conditions.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace MetaLanguage
{
    /// <summary>
    /// Creates or edits a model-to-text rule: its name, the template text and the conditions on
    /// the attributes of its left side. The left side (entities and relations of the metamodel)
    /// is chosen on the diagram by the caller.
    /// </summary>
    public partial class frmCreateRule : Form
    {
        /// <summary>
        /// One attribute of a left-side entity or relation, shown as "E.Name.Attribute" or
        /// "R.Name.Attribute" like in frmCreateRuleMM.
        /// </summary>
        private class ElementAttribute
        {
            /// <summary>
            /// FillControls sets exactly one of Entity and Relation and leaves the other null;
            /// Describe checks Entity first.
            /// </summary>
            public Entity Entity;
            public Relation Relation;
            public Attribute Attribute;

            public ElementAttribute(Entity pEntity, Relation pRelation, Attribute pAttribute)
            {
                Entity = pEntity;
                Relation = pRelation;
                Attribute = pAttribute;
            }

            public override string ToString()
            {
                return Describe(Entity, Relation, Attribute);
            }
        }

        private List<Entity> _LeftsideEntities;
        private List<Relation> _LeftsideRelations;
        /// <summary>
        /// Read only when OK is pressed, to look for rule name clashes, so it must not be null by
        /// then.
        /// </summary>
        private Model _Model;
        /// <summary>
        /// In the editing form this is the rule's own list; it is rebuilt from the list view only
        /// when the dialog closes with OK, so Cancel leaves the rule's conditions as they were.
        /// </summary>
        private List<Condition> _Conditions;
        private string _Name = "";
        private string _Text = "";

        /// <summary>
        /// A new rule gets a fresh condition list, which no rule of the model owns, so the name
        /// check on OK compares against every rule.
        /// </summary>
        public frmCreateRule(List<Entity> pLeftsideEntities, List<Relation> pLeftsideRelations, Model pModel)
        {
            InitializeComponent();
            _LeftsideEntities = pLeftsideEntities ?? new List<Entity>();
            _LeftsideRelations = pLeftsideRelations ?? new List<Relation>();
            _Model = pModel;
            _Conditions = new List<Condition>();
            FillControls();
        }

        /// <summary>
        /// pConditions should be the edited rule's own list: btnCreate_Click tells the rule apart
        /// from the others by that reference, so a null here gives a new list and the rule's own
        /// name would then count as a clash.
        /// </summary>
        public frmCreateRule(string pName, List<Entity> pLeftsideEntities, List<Relation> pLeftsideRelations,
                             Model pModel, List<Condition> pConditions, string pText)
        {
            InitializeComponent();
            _Name = pName ?? "";
            _LeftsideEntities = pLeftsideEntities ?? new List<Entity>();
            _LeftsideRelations = pLeftsideRelations ?? new List<Relation>();
            _Model = pModel;
            _Conditions = pConditions ?? new List<Condition>();
            _Text = pText ?? "";
            FillControls();

            this.Text = "Изменение правила трансформации";
            btnCreate.Text = "Изменить";
        }

        /// <summary>
        /// No left attribute is selected yet when UpdateRightside runs here, so the right-attribute
        /// list stays empty until one is chosen. The rows share their Condition objects with
        /// _Conditions.
        /// </summary>
        private void FillControls()
        {
            tbName.Text = _Name;
            tbCode.Text = _Text;

            cbLeftAttribute.Items.Clear();
            foreach (Entity ent in _LeftsideEntities)
                foreach (Attribute att in ent.Attributes)
                    cbLeftAttribute.Items.Add(new ElementAttribute(ent, null, att));
            foreach (Relation rel in _LeftsideRelations)
                foreach (Attribute att in rel.Attributes)
                    cbLeftAttribute.Items.Add(new ElementAttribute(null, rel, att));

            cbSign.SelectedIndex = 0;
            cbLogic.SelectedIndex = 0;
            rbValue.Checked = true;
            UpdateRightside();

            lvConditions.Items.Clear();
            foreach (Condition condition in _Conditions)
                lvConditions.Items.Add(CreateItem(condition));
        }

        /// <summary>
        /// The result is both shown to the user and used as the key for finding combo items by
        /// text, e.g. entity Order with attribute Total gives "E.Order.Total". A null attribute
        /// gives "".
        /// </summary>
        private static string Describe(Entity pEntity, Relation pRelation, Attribute pAttribute)
        {
            if (pAttribute == null)
                return "";
            if (pEntity != null)
                return "E." + pEntity.Name + "." + pAttribute.Name;
            if (pRelation != null)
                return "R." + pRelation.Name + "." + pAttribute.Name;
            return pAttribute.Name;
        }

        /// <summary>
        /// A row of the condition list: left attribute, sign, value or right attribute, and the
        /// link to the next condition. The Condition itself is kept in the Tag.
        /// </summary>
        private ListViewItem CreateItem(Condition pCondition)
        {
            // Four empty subitems are created so that FillItem can set columns 0 to 3 by index.
            ListViewItem item = new ListViewItem(new string[] { "", "", "", "" });
            FillItem(item, pCondition);
            return item;
        }

        private void FillItem(ListViewItem pItem, Condition pCondition)
        {
            pItem.SubItems[0].Text = Describe(pCondition.LeftsideEntity, pCondition.LeftsideRelation,
                                              pCondition.LeftsideAttribute);
            pItem.SubItems[1].Text = pCondition.Sign;
            if (pCondition.RightsideAttribute != null)
                pItem.SubItems[2].Text = Describe(pCondition.RightsideEntity, pCondition.RightsideRelation,
                                                  pCondition.RightsideAttribute);
            else
                pItem.SubItems[2].Text = pCondition.Value != null ? pCondition.Value.ToString() : "";
            // Model reads Logic "OR" as OR and anything else as AND.
            pItem.SubItems[3].Text = pCondition.Logic == "OR" ? "ИЛИ" : "И";
            pItem.Tag = pCondition;
        }

        /// <summary>
        /// Index of the combo item with that text, or -1.
        /// </summary>
        private static int FindItem(ComboBox pComboBox, string pText)
        {
            // Exact, case-sensitive comparison of ToString() texts; the first match wins.
            for (int i = 0; i < pComboBox.Items.Count; i++)
                if (pComboBox.Items[i].ToString() == pText)
                    return i;
            return -1;
        }

        /// <summary>
        /// The right attribute is chosen among the other left-side attributes of the same type as
        /// the left one, since Model converts both sides to the left attribute's type.
        /// </summary>
        private void UpdateRightside()
        {
            // The current right choice is remembered by text before the list is cleared, and is
            // selected again only if it is still offered; otherwise FindItem returns -1 and the
            // selection is cleared.
            string selected = cbRightAttribute.SelectedItem != null ? cbRightAttribute.SelectedItem.ToString() : "";
            cbRightAttribute.Items.Clear();

            ElementAttribute left = cbLeftAttribute.SelectedItem as ElementAttribute;
            if (left != null)
            {
                foreach (object obj in cbLeftAttribute.Items)
                {
                    ElementAttribute item = obj as ElementAttribute;
                    // The left attribute itself is excluded by reference. For example, with left
                    // E.A.x integer and items E.A.x integer, E.B.y integer and E.B.z string, only
                    // E.B.y is listed.
                    if (item != left && item.Attribute.Type == left.Attribute.Type)
                        cbRightAttribute.Items.Add(item);
                }
            }
            cbRightAttribute.SelectedIndex = FindItem(cbRightAttribute, selected);

            tbValue.Enabled = rbValue.Checked;
            cbRightAttribute.Enabled = rbAttribute.Checked;
        }

        private void cbLeftAttribute_SelectedIndexChanged(object sender, EventArgs e)
        {
            UpdateRightside();
        }

        private void rbValue_CheckedChanged(object sender, EventArgs e)
        {
            tbValue.Enabled = rbValue.Checked;
            cbRightAttribute.Enabled = rbAttribute.Checked;
        }

        /// <summary>
        /// Selecting a condition puts it into the fields above the list, where it can be changed
        /// and stored back with Изменить.
        /// </summary>
        private void lvConditions_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (lvConditions.SelectedItems.Count == 0)
                return;
            Condition condition = lvConditions.SelectedItems[0].Tag as Condition;
            if (condition == null)
                return;

            // Changing the left selection raises cbLeftAttribute_SelectedIndexChanged, which
            // rebuilds the right list, so the right attribute can only be looked up after this
            // line.
            cbLeftAttribute.SelectedIndex = FindItem(cbLeftAttribute,
                Describe(condition.LeftsideEntity, condition.LeftsideRelation, condition.LeftsideAttribute));
            cbSign.SelectedIndex = cbSign.Items.IndexOf(condition.Sign);
            if (condition.RightsideAttribute != null)
            {
                rbAttribute.Checked = true;
                tbValue.Text = "";
                cbRightAttribute.SelectedIndex = FindItem(cbRightAttribute,
                    Describe(condition.RightsideEntity, condition.RightsideRelation, condition.RightsideAttribute));
            }
            else
            {
                rbValue.Checked = true;
                tbValue.Text = condition.Value != null ? condition.Value.ToString() : "";
                cbRightAttribute.SelectedIndex = -1;
            }
            // Index 1 of cbLogic is OR and index 0 is AND, the same mapping BuildCondition uses.
            cbLogic.SelectedIndex = condition.Logic == "OR" ? 1 : 0;
        }

        /// <summary>
        /// Builds a condition from the fields, or shows why it cannot and returns null. A literal
        /// value is converted to the type of the left attribute.
        /// </summary>
        private Condition BuildCondition(string pCaption)
        {
            ElementAttribute left = cbLeftAttribute.SelectedItem as ElementAttribute;
            if (left == null || cbSign.SelectedIndex == -1)
            {
                MessageBox.Show("Введены не все значения", pCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return null;
            }
            string sign = cbSign.Text;
            string logic = cbLogic.SelectedIndex == 1 ? "OR" : "AND";

            if (rbAttribute.Checked)
            {
                ElementAttribute right = cbRightAttribute.SelectedItem as ElementAttribute;
                if (right == null)
                {
                    MessageBox.Show("Введены не все значения", pCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return null;
                }
                return new Condition(left.Entity, left.Relation, left.Attribute,
                                     right.Entity, right.Relation, right.Attribute, sign, logic);
            }

            // An empty field passes for a string attribute as an empty value but fails conversion
            // for the other types. Convert.ToBoolean accepts only "true" or "false" in any case,
            // so "1" is rejected and "12" becomes 12 for an integer attribute.
            string tValue = tbValue.Text.Trim();
            object value;
            try
            {
                switch (left.Attribute.Type)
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
                MessageBox.Show("Введено некоректное значение для атрибута " + left.Attribute.Name, pCaption,
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                tbValue.Focus();
                return null;
            }
            return new Condition(left.Entity, left.Relation, left.Attribute, value, sign, logic);
        }

        private void btnAdd_Click(object sender, EventArgs e)
        {
            // Only a list row is added; _Conditions is untouched until OK.
            Condition condition = BuildCondition("Ошибка при задании условия");
            if (condition != null)
                lvConditions.Items.Add(CreateItem(condition));
        }

        private void btnEdit_Click(object sender, EventArgs e)
        {
            if (lvConditions.SelectedItems.Count == 0)
            {
                MessageBox.Show("Выберите условие для изменения", "Ошибка при изменении условия",
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            // The row gets a new Condition object in its Tag instead of changing the old one, so a
            // condition still held in _Conditions stays as it was if the dialog is cancelled.
            Condition condition = BuildCondition("Ошибка при изменении условия");
            if (condition != null)
                FillItem(lvConditions.SelectedItems[0], condition);
        }

        private void btnDelete_Click(object sender, EventArgs e)
        {
            // Only the row is removed; the rule's list loses the condition only when OK rebuilds
            // it.
            if (lvConditions.SelectedItems.Count != 0)
                lvConditions.Items.Remove(lvConditions.SelectedItems[0]);
            else
                MessageBox.Show("Выберите условие для удаления", "Ошибка при удалении условия",
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        private void btnCreate_Click(object sender, EventArgs e)
        {
            if (tbName.Text.Trim() == "")
            {
                MessageBox.Show("Не введено имя правила. Введите имя", "Ошибка при создании/изменении правила",
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                tbName.Focus();
                return;
            }
            // The rule being edited is the one that owns _Conditions; any other rule of the model
            // with this name is a clash.
            foreach (Rule rule in _Model.Rules)
            {
                // Names are compared trimmed and upper-cased, so " main" clashes with "MAIN".
                if (rule.Conditions != _Conditions &&
                    rule.Name.Trim().ToUpper() == tbName.Text.Trim().ToUpper())
                {
                    MessageBox.Show("Правило с таким именем уже существует. Введите другое имя правила",
                        "Ошибка при создании/изменении правила", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    tbName.Focus();
                    return;
                }
            }
            // This runs only after the name has passed, so a rejected name leaves the list as it
            // was. In the editing form it changes the rule's own list in place, and the conditions
            // take the order of the rows.
            _Conditions.Clear();
            foreach (ListViewItem item in lvConditions.Items)
                _Conditions.Add((Condition)item.Tag);

            _Name = tbName.Text.Trim();
            // The template text is kept exactly as typed, unlike the name, which is trimmed.
            _Text = tbCode.Text;
            DialogResult = DialogResult.OK;
            Close();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }

        public string RuleName
        {
            get { return _Name; }
        }

        public string CodeText
        {
            get { return _Text; }
        }

        public List<Condition> Conditions
        {
            get { return _Conditions; }
        }
    }
}
