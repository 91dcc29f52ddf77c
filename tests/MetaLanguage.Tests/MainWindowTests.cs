/*
 * Drives the main window frmMain by clicking its menu and toolbar items as a user would, and
 * checks its three ListViews and the Model objects held in its private Models field. Every modal
 * dialog that a click opens is answered by the Ui helper. Each answer has to be queued before the
 * click that opens its dialog, in the order the dialogs appear. Open clears that queue and the
 * recorded messages, and then makes a fresh window. Items, Select and Get find controls and fields
 * by name; WithModel builds the metamodel-and-model fixture that most tests start from.
 */
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace MetaLanguage.Tests
{
    public class MainWindowTests
    {
        /// <summary>
        /// Clears queued answers and recorded messages before making the window. A second Open in
        /// the same test therefore drops whatever the earlier window still had queued, and later
        /// Messages assertions count only what followed.
        /// </summary>
        internal static frmMain Open()
        {
            Ui.Reset();
            var main = new frmMain();
            // Shown modelessly. Dialogs opened by later clicks run their own modal loops, and Ui's
            // Application.Idle handler answers them there.
            main.Show();
            return main;
        }

        /// <summary>
        /// Returns the item texts in display order, or an empty array when the list is empty.
        /// </summary>
        internal static string[] Items(frmMain main, string list)
        {
            return Ui.Get<ListView>(main, list).Items.Cast<ListViewItem>().Select(i => i.Text).ToArray();
        }

        /// <summary>
        /// Selects only the items whose text equals text and deselects all others. Passing a text
        /// that no item has, as the tests do with "", clears the selection.
        /// </summary>
        internal static void Select(frmMain main, string list, string text)
        {
            foreach (ListViewItem item in Ui.Get<ListView>(main, list).Items)
                item.Selected = item.Text == text;
            // A user's click also raises Click, which the lists of metamodels and models handle.
            if (list != "lvEntities")
                Ui.Call(main, list + "_Click", null, null);
        }

        /// <summary>
        /// Models holds metamodels and models alike, so this finds "Classes" as readily as "M1".
        /// First throws when no entry has the name; with duplicate names it returns the earliest.
        /// </summary>
        internal static Model Get(frmMain main, string name)
        {
            return Ui.Get<List<Model>>(main, "Models").First(m => m.Name == name);
        }

        /// <summary>A metamodel "Classes" with entity "Node" and a model "M1" holding an instance "n1".</summary>
        internal static frmMain WithModel()
        {
            var main = Open();
            // Queued before the click, so the frmCreateModel that mmCreate opens is answered with
            // this name.
            Ui.Name("Classes");
            Ui.Click(main, "mmCreate");
            // Selecting the metamodel is what makes the next create-model command build M1 under
            // Classes.
            Select(main, "lvMetaModels", "Classes");
            Ui.Name("M1");
            Ui.Click(main, "cmMetaModelCreateModel");
            var meta = Get(main, "Classes");
            // Types and instances are made directly rather than through dialogs. The tests rely on
            // the Entity constructor adding the entity to the model it is given.
            var node = NewEntity("Node", meta, null, new Attribute("Size", AttributeType.integer, false, 1, ""));
            // With node as prototype, n1 receives its own copy of the Size attribute.
            NewEntity("n1", Get(main, "M1"), node);
            return main;
        }

        /// <summary>
        /// Puts the entity's own attributes first, then a new Attribute for each attribute of the
        /// prototype. Only the prototype's DefaultValue is carried over, not any Value set on it.
        /// Operations and constraints start as fresh empty lists.
        /// </summary>
        internal static Entity NewEntity(string name, Model model, Entity prototype, params Attribute[] own)
        {
            var attributes = new List<Attribute>(own);
            if (prototype != null)
                foreach (var a in prototype.Attributes)
                    attributes.Add(new Attribute(a.Name, a.Type, a.Mandatory, a.DefaultValue, a.Description));
            return new Entity(name, -1, attributes, new List<Operation>(), new List<Constraint>(), Unique.UniquePerModel, "", model, prototype,
                "RoundRect", "", new RectangleF(10, 10, 20, 20), SystemFonts.DefaultFont, Color.White);
        }

        [Fact]
        public void CreateMetamodel_ListsItOnOk_AndNothingOnCancel()
        {
            var main = Open();
            Ui.Name("Classes");
            Ui.Click(main, "mmCreate");
            // Cancelling this dialog leaves tbCreate adding nothing, so only the two accepted
            // names are listed.
            Ui.On<frmCreateModel>(f => Ui.Click(f, "btnCancel"));
            Ui.Click(main, "tbCreate");
            Ui.Name("Other");
            Ui.Click(main, "cmMetaModelCreateMetaModel");

            Assert.Equal(new[] { "Classes", "Other" }, Items(main, "lvMetaModels"));
            // Zero pending shows that every queued answer met its dialog.
            Assert.Equal(0, Ui.Pending);
        }

        [Fact]
        public void CreateModel_NeedsASelectedMetamodel()
        {
            var main = Open();
            // Answers the error box that the click raises when no metamodel is selected. Single
            // checks that exactly one box appeared.
            Ui.Message();
            Ui.Click(main, "cmModelCreateModel");
            Assert.StartsWith("Не удалось создать модель", Ui.Messages.Single());

            // WithModel opens a new window and clears the messages; the first window is simply
            // left open.
            main = WithModel();
            Assert.Equal(new[] { "M1" }, Items(main, "lvModels"));
            Assert.Same(Get(main, "Classes"), Get(main, "M1").MetaModel);
        }

        [Fact]
        public void Browse_ListsModelsAndEntitiesOfTheSelection()
        {
            var main = WithModel();
            Select(main, "lvMetaModels", "Classes");
            Assert.Equal(new[] { "M1" }, Items(main, "lvModels"));
            Assert.Equal(new[] { "Node" }, Items(main, "lvEntities"));

            // Selecting a model narrows the entity list to that model's instances. Clearing the
            // model selection empties the list instead of falling back to the metamodel's types.
            Select(main, "lvModels", "M1");
            Assert.Equal(new[] { "n1" }, Items(main, "lvEntities"));
            Select(main, "lvModels", "");
            Assert.Empty(Items(main, "lvEntities"));

            // A metamodel without models still lists its own entity types.
            Ui.Name("Alone");
            Ui.Click(main, "mmCreate");
            NewEntity("Lonely", Get(main, "Alone"), null);
            Select(main, "lvMetaModels", "Alone");
            Assert.Empty(Items(main, "lvModels"));
            Assert.Equal(new[] { "Lonely" }, Items(main, "lvEntities"));

            // With no metamodel selected no entity is left to act on.
            Select(main, "lvMetaModels", "");
            Assert.Empty(Items(main, "lvModels"));
            Assert.Empty(Items(main, "lvEntities"));
            Ui.Message();
            // With nothing selected, the properties command shows a message rather than opening
            // the entity dialog.
            Ui.Click(main, "cmEntityProperties");
            Assert.StartsWith("Сущность не выбрана", Ui.Messages.Single());
        }

        [Fact]
        public void Properties_RenameAModel_ButNotToASiblingsName()
        {
            var main = WithModel();
            Select(main, "lvMetaModels", "Classes");
            Ui.Name("M2");
            Ui.Click(main, "cmMetaModelCreateModel");

            Select(main, "lvModels", "M2");
            // The properties dialog is answered with the sibling's name, so the rename is refused
            // and the list stays as it was.
            Ui.Name("M1");
            Ui.Message();
            Ui.Click(main, "cmModelProperties");
            Assert.StartsWith("Модель с таким именем уже существует", Ui.Messages.Single());
            Assert.Equal(new[] { "M1", "M2" }, Items(main, "lvModels"));

            // A second attempt with a free name goes through and also stores the description.
            Ui.Name("Renamed", "about it");
            Ui.Click(main, "cmModelProperties");
            Assert.Equal(new[] { "M1", "Renamed" }, Items(main, "lvModels"));
            Assert.Equal("about it", Get(main, "Renamed").Description);
        }

        [Fact]
        public void Delete_EntityModelAndMetamodel()
        {
            var main = WithModel();
            var meta = Get(main, "Classes");
            Select(main, "lvMetaModels", "Classes");
            Select(main, "lvEntities", "Node");
            // Deleting the type Node also removes its instance n1 from M1.
            Ui.Click(main, "cmEntityDelete");
            Assert.Empty(meta.Entities);
            Assert.Empty(Get(main, "M1").Entities);

            Select(main, "lvModels", "M1");
            Ui.Click(main, "cmModelDelete");
            Assert.Empty(meta.InstanceModels);
            Assert.Empty(Items(main, "lvModels"));

            // Classes is still selected, so M2 is created under it before the whole metamodel is
            // deleted.
            Ui.Name("M2");
            Ui.Click(main, "cmMetaModelCreateModel");
            Ui.Click(main, "cmMetaModelDelete");
            Assert.Empty(Items(main, "lvMetaModels"));
            // No named model is left in Models, so both Classes and M2 have left it, not only the
            // list.
            Assert.DoesNotContain(Ui.Get<List<Model>>(main, "Models"), m => m.Name != "");
        }

        [Fact]
        public void EntityProperties_RenameTheTypeAndAnAttribute_ReachTheInstances()
        {
            var main = WithModel();
            var n1 = Get(main, "M1").Entities.Single();
            // Set before the type is edited, to check that the instance keeps its value through
            // the rename.
            n1.Attributes[0].Value = 7;
            Select(main, "lvMetaModels", "Classes");
            Select(main, "lvEntities", "Node");
            // The inner frmCreateAttribute answer is queued while the entity dialog is being
            // answered. It therefore sits first in the queue when btnModifyAttribute opens the
            // attribute dialog.
            Ui.On<frmCreateEntity>(f =>
            {
                Assert.Equal("Node", Ui.Get<TextBox>(f, "tbName").Text);
                // The selected row is the attribute that btnModifyAttribute edits.
                Ui.Get<ListView>(f, "lvAttributes").Items[0].Selected = true;
                Ui.On<frmCreateAttribute>(a => { Ui.Set(a, "tbName", "Width"); Ui.Click(a, "btnCreate"); });
                Ui.Click(f, "btnModifyAttribute");
                Ui.Set(f, "tbName", "Vertex");
                Ui.Click(f, "btnCreate");
            });
            Ui.Click(main, "cmEntityProperties");

            Assert.Equal(new[] { "Vertex" }, Items(main, "lvEntities"));
            Assert.Equal("Width", n1.Attributes.Single().Name);
            Assert.Equal(7, n1.Attributes[0].Value);
            Assert.Equal(0, Ui.Pending);
        }

        /// <summary>WithModel, with "Classes" saved through the toolbar to a new file at path.</summary>
        static frmMain SavedTo(string path)
        {
            // File.Delete does not throw when the file is absent. Starting with no file makes the
            // File.Exists check meaningful.
            File.Delete(path);
            var main = WithModel();
            Select(main, "lvMetaModels", "Classes");
            // The first save of a metamodel asks for a path, so the file dialog is answered with
            // it.
            Ui.File(path);
            Ui.Click(main, "tbSave");
            return main;
        }

        [Fact]
        public void SaveAndOpen_ListsTheMetamodelAndItsModels_Once()
        {
            var path = Path.Combine(Path.GetTempPath(), "classes-test.mlg");
            var main = SavedTo(path);
            Assert.True(File.Exists(path));
            Assert.False(Get(main, "Classes").Modified);
            var node = Get(main, "Classes").Entities.Single();
            // Drawing properties changed after the first save, then saved again, to check that
            // they survive the reopen in a second window.
            node.TextFont = new Font(FontFamily.GenericSerif, 14f, FontStyle.Bold);
            node.FillColor = Color.FromArgb(200, 10, 20, 30);
            node.PictureFileName = "node.png";
            Ui.Click(main, "tbSave");

            // The first window stays open with Classes loaded; the new one starts empty.
            var second = Open();
            Ui.File(path);
            Ui.Click(second, "mmOpen");
            Assert.Equal(new[] { "Classes" }, Items(second, "lvMetaModels"));
            Select(second, "lvMetaModels", "Classes");
            Assert.Equal(new[] { "M1" }, Items(second, "lvModels"));
            Assert.Equal("n1", Get(second, "M1").Entities.Single().Name);
            var opened = Get(second, "Classes").Entities.Single();
            Assert.Equal(FontStyle.Bold, opened.TextFont.Style);
            Assert.Equal(Color.FromArgb(200, 10, 20, 30), opened.FillColor);
            Assert.Equal("node.png", opened.PictureFileName);

            Ui.File(path);
            Ui.Message();
            // Opening the same file again in the window that already holds it only shows a message
            // and adds nothing.
            Ui.Click(second, "tbOpen");
            Assert.Equal("Данная модель уже открыта", Ui.Messages.Single());
            Assert.Single(Items(second, "lvMetaModels"));

            // A file that holds a type the program does not save is not opened.
            node.Attributes.Add(new Attribute("Since", AttributeType.str, false, new System.Version(1, 2), ""));
            Ui.Click(main, "tbSave");
            var third = Open();
            Ui.File(path);
            Ui.Message();
            Ui.Click(third, "mmOpen");
            Assert.StartsWith("Файл не является файлом модели", Ui.Messages.Single());
            Assert.Empty(Items(third, "lvMetaModels"));
        }

        [Fact]
        public void CloseAndExit_AskToSaveModifiedMetamodels()
        {
            var main = WithModel();
            Ui.Name("Other");
            Ui.Click(main, "mmCreate");
            Select(main, "lvMetaModels", "Classes");
            // Answering No closes Classes without saving it.
            Ui.Message(DialogResult.No);
            Ui.Click(main, "cmMetaModelClose");
            Assert.StartsWith("Метамодель была изменена", Ui.Messages.Single());
            Assert.Equal(new[] { "Other" }, Items(main, "lvMetaModels"));

            Ui.Message(DialogResult.No);
            // Other was created and never saved, so exit asks about it too. Last skips the earlier
            // close prompt.
            Ui.Click(main, "mmExit");
            Assert.Equal("Метамодель Other была изменена. Сохранить изменения?", Ui.Messages.Last());
            Assert.False(main.Visible);
        }

        [Fact]
        public void Close_AsksForAModelAddedAfterTheSave_AndYesWritesIt()
        {
            var path = Path.Combine(Path.GetTempPath(), "classes-close-test.mlg");
            var main = SavedTo(path);
            Ui.Name("M2");
            Ui.Click(main, "cmMetaModelCreateModel");
            // Yes writes the metamodel, with M2, back to the path it was saved to.
            Ui.Message(DialogResult.Yes);
            Ui.Click(main, "cmMetaModelClose");
            Assert.Equal("Метамодель была изменена. Сохранить изменения?", Ui.Messages.Single());

            Ui.File(path);
            Ui.Click(main, "mmOpen");
            Select(main, "lvMetaModels", "Classes");
            Assert.Equal(new[] { "M1", "M2" }, Items(main, "lvModels"));
            // Nothing is queued, so any prompt would be closed as unexpected and recorded. One
            // message means the reopened, unmodified metamodel asks nothing on exit.
            Ui.Click(main, "mmExit");
            Assert.Single(Ui.Messages);
        }

        [Fact]
        public void UseModelAsMetamodel_ListsItAndTakesModels()
        {
            var main = WithModel();
            Select(main, "lvModels", "M1");
            // Once M1 is used as a metamodel, it is listed beside Classes and can own models of
            // its own.
            Ui.Click(main, "cmUsedAsMetaModel");
            Assert.Equal(new[] { "Classes", "M1" }, Items(main, "lvMetaModels"));

            Select(main, "lvMetaModels", "M1");
            Ui.Name("Level2");
            Ui.Click(main, "cmMetaModelCreateModel");
            Assert.Same(Get(main, "M1"), Get(main, "Level2").MetaModel);
        }
    }
}
