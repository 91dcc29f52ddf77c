using System;
using System.Windows.Forms;

namespace MetaLanguage
{
    /// <summary>
    /// Shows the text produced by the model-to-text transformation. The text can be selected
    /// and copied but not changed.
    /// </summary>
    public partial class frmText : Form
    {
        public frmText(string pText)
        {
            InitializeComponent();
            tbText.Text = pText ?? "";
            tbText.Select(0, 0);
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
