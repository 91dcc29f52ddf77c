using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace MetaLanguage.Tests
{
    public class MainWindowTests
    {
        static frmMain Open()
        {
            Ui.Reset();
            var main = new frmMain();
            main.Show();
            return main;
        }

        static string[] Items(frmMain main, string list)
        {
            return Ui.Get<ListView>(main, list).Items.Cast<ListViewItem>().Select(i => i.Text).ToArray();
        }

        [Fact]
        public void CreateMetamodel_ListsItOnOk_AndNothingOnCancel()
        {
            var main = Open();
            Ui.Name("Classes");
            Ui.Click(main, "mmCreate");
            Ui.On<frmCreateModel>(f => Ui.Click(f, "btnCancel"));
            Ui.Click(main, "tbCreate");

            Assert.Equal(new[] { "Classes" }, Items(main, "lvMetaModels"));
            Assert.Equal(0, Ui.Pending);
        }
    }
}
