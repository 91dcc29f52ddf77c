/*
 * Runs a dialog that lists the given metamodel names and lets the user pick one. OK requires a
 * selection, stores the selected item's text and closes with DialogResult.OK. Cancel closes with
 * DialogResult.Cancel. Read MetaModelName after ShowDialog returns; it stays "" unless OK
 * succeeded.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace MetaLanguage
{
    public partial class frmModels : Form
    {
        string _MetaModelName;

        public frmModels(List<string> pMetaModels)
        {
            InitializeComponent();
            _MetaModelName = "";
            lvMetaModels.Items.Clear();
            foreach(string metamodelname in pMetaModels)
                lvMetaModels.Items.Add(metamodelname);
        }
        private void btnOK_Click(object sender, EventArgs e)
        {
            // With nothing selected, an error is shown and the dialog stays open, so DialogResult
            // is not set.
            if (lvMetaModels.SelectedItems.Count == 0)
            {
                MessageBox.Show("Не выбрана ни одна метамодель. Выберите метамодель!",
                   "Ошибка при создании трансформации", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            else
            {
                // MultiSelect is left at its default here, so several rows may be selected; only
                // the first one's text is kept.
                _MetaModelName = lvMetaModels.SelectedItems[0].Text;
                DialogResult = DialogResult.OK;
                Close();
            }
        }
        private void btnCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }

        public string MetaModelName
        {
            get { return _MetaModelName; }
        }
    }
}
