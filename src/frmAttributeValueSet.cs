/*
 * Builds a dialog with one label and text box per attribute in the given list, and writes typed
 * values back into those same Attribute objects on save. The constructor stacks the rows 35 pixels
 * apart, then moves the two buttons and sets the form height from the row count. btnSave_Click
 * checks and converts each box by the attribute's Type, and on the first bad row it shows an error
 * and returns. Assignment happens only after every row passes. The Labels and TextBoxes lists
 * share indexes with _Attributes, so row i of each belongs to attribute i.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace MetaLanguage
{
    public partial class frmAttributeValueSet : Form
    {
        /// <summary>
        /// The caller's list itself, not a copy, so values saved here change the caller's Attribute
        /// objects.
        /// </summary>
        private List<Attribute> _Attributes;

        /// <summary>
        /// Filled in the same order as _Attributes, so TextBoxes[i] is read back for _Attributes[i]
        /// on save.
        /// </summary>
        List<Label> Labels= new List<Label>();
        List<TextBox> TextBoxes=new List<TextBox>();


        /// <summary>
        /// An empty list leaves only the buttons, moved to y = 5, on a form 70 pixels high.
        /// </summary>
        public frmAttributeValueSet(List<Attribute> pAttributes)
        {
            //Создаем форму
            InitializeComponent();

            _Attributes = pAttributes;

            int row = 0;

            //Заполняем ее по настроенному заранее описанию атрибутов
            foreach (Attribute a in _Attributes)
            {

                Label label = new Label();
                label.AutoSize = true;
                // The label sits 3 pixels below its box's top; for example, row 2 puts the label
                // at y 83 and the box at y 80.
                label.Location = new Point(13, 13 + row * 35);
                // The trailing asterisk marks a mandatory attribute, which the save handler
                // refuses to leave blank.
                label.Text = a.Mandatory ? a.Name + "*" : a.Name;
               
                Controls.Add(label);
                Labels.Add(label);

                TextBox textBox=new TextBox();
                textBox.Location = new Point(110, 10 + row * 35);
                textBox.Size = new Size(177, 20);
                // An existing Value wins, and the default is offered only to mandatory attributes
                // without one, so optional rows start empty.
                if (a.Value!=null)
                    textBox.Text = a.Value.ToString();
                else if (a.Mandatory && a.DefaultValue != null) 
                    textBox.Text = a.DefaultValue.ToString();


                
                Controls.Add(textBox);
                TextBoxes.Add(textBox);

                row++;
            }


            // After the loop, row equals the attribute count, so 3 attributes put both buttons at
            // y 110 and make the form 175 pixels high.
            btnSave.Location = new Point(btnSave.Location.X, row * 35+5);
            btnCancel.Location = new Point(btnCancel.Location.X, row * 35+5);

            this.Height = row * 35 + 70;
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            // Converted values wait here until every row has passed; null keeps the old Value.
            object[] values = new object[_Attributes.Count];
            for (int i = 0; i < _Attributes.Count; i++)
            {
                // Blank or whitespace-only text in a mandatory row stops the save before any
                // conversion.
                if (_Attributes[i].Mandatory && TextBoxes[i].Text.Trim() == "")
                {
                    MessageBox.Show("Не введено значение для обязательного атрибута " + _Attributes[i].Name, "Ошибка при задании значения атрибута.", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    return;
                }
                else
                {
                    // Values are only collected as each row is checked, so an error on a later
                    // row leaves every attribute as it was.
                    switch (_Attributes[i].Type)
                    {
                        case AttributeType.integer:
                            try
                            {
                                
                                // Text such as "12.5" or an out-of-range number throws and falls
                                // to the catch below.
                                values[i] = Convert.ToInt32(TextBoxes[i].Text.Trim());
                                
                            }
                            catch
                            {
                                // An empty optional box lands here and is passed over silently, so
                                // values[i] stays null; any other failed conversion aborts the
                                // save.
                                if (_Attributes[i].Mandatory || TextBoxes[i].Text.Trim()!="")
                                {
                                    MessageBox.Show("Введено некоректное значение для атрибута " + _Attributes[i].Name, "Ошибка при задании значения атрибута.", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                                    return;
                                }
                            }
                            break;

                        case AttributeType.logic:
                            try
                            {
                                
                                // Only "true" or "false" in any letter case converts; text such as
                                // "1" or "yes" throws.
                                values[i] = Convert.ToBoolean(TextBoxes[i].Text.Trim());
                                
                            }
                            catch
                            {
                                if (_Attributes[i].Mandatory || TextBoxes[i].Text.Trim()!="") 
                                {
                                    MessageBox.Show("Введено некоректное значение для атрибута " + _Attributes[i].Name, "Ошибка при задании значения атрибута.", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                                    return;
                                }
                            }
                            break;

                        case AttributeType.real:
                            try
                            {
                                // The current culture decides the decimal separator, so "1.5" may
                                // fail where "1,5" passes.
                                values[i] = Convert.ToDouble(TextBoxes[i].Text.Trim());

                            }
                            catch
                            {
                                if (_Attributes[i].Mandatory || TextBoxes[i].Text.Trim() != "") 
                                {
                                    MessageBox.Show("Введено некоректное значение для атрибута " + _Attributes[i].Name, "Ошибка при задании значения атрибута.", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                                    return;
                                }
                            }
                            break;

                        case AttributeType.str:
                            try
                            {
                                // Even an empty optional box yields "" rather than null here, so
                                // it replaces the old Value.
                                values[i] = TextBoxes[i].Text.Trim(); 
                            }
                            catch
                            {
                                if (_Attributes[i].Mandatory || TextBoxes[i].Text.Trim() != "") 
                                {
                                    MessageBox.Show("Введено некоректное значение для атрибута " + _Attributes[i].Name, "Ошибка при задании значения атрибута.", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                                    return;
                                }
                            }
                            break;

                    }
                }
            }

            // Null entries come only from empty optional integer, logic or real rows.
            for (int i = 0; i < _Attributes.Count; i++)
                if (values[i] != null)
                    _Attributes[i].Value = values[i];

            // Tells a ShowDialog caller that the values were applied.
            DialogResult = DialogResult.OK;
            Close();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            // No Attribute is touched on this path.
            DialogResult = DialogResult.Cancel;
            Close();
        }

        /// <summary>
        /// The same list given to the constructor, holding the saved values after OK.
        /// </summary>
        public List<Attribute> Attributes
        {
            get { return _Attributes; }
        }
    }
}
