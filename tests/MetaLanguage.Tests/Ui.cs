using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace MetaLanguage.Tests
{
    /// <summary>
    /// Answers the program's modal dialogs from a test: each expected dialog is handled, in order,
    /// on Application.Idle once it is open, through its own controls and buttons.
    /// </summary>
    static class Ui
    {
        const BindingFlags All = BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public;
        static readonly Queue<KeyValuePair<Func<Form, bool>, Action<Form>>> Expected = new Queue<KeyValuePair<Func<Form, bool>, Action<Form>>>();
        static readonly HashSet<Form> Handled = new HashSet<Form>();
        /// <summary>Texts of the message boxes answered so far.</summary>
        public static readonly List<string> Messages = new List<string>();

        static Ui()
        {
            Application.Idle += (s, e) =>
            {
                var open = Application.OpenForms.Cast<Form>().Where(f => f.Visible && f.Modal && !Handled.Contains(f)).ToList();
                var form = Expected.Count == 0 ? null : open.FirstOrDefault(Expected.Peek().Key);
                if (form == null)
                {
                    // A dialog that no test expects is closed, so that a fault fails the test
                    // instead of hanging it; a message box's text is kept for the assertions.
                    foreach (var stray in open.Where(f => Expected.Count == 0 || !Expected.Peek().Key(f)))
                    {
                        Messages.Add("unexpected: " + (stray.GetType().Name == "MessageBoxForm" ? Get<string>(stray, "msgbox_text") : stray.Text));
                        Handled.Add(stray);
                        stray.DialogResult = DialogResult.Cancel;
                    }
                    return;
                }
                var next = Expected.Peek();
                Expected.Dequeue();
                Handled.Add(form);
                next.Value(form);
                // A dialog that has no result once answered has refused the answer: it is
                // closed as a stray at the next idle.
                if (form.DialogResult == DialogResult.None)
                    Handled.Remove(form);
            };
        }

        public static void Reset()
        {
            Expected.Clear();
            Messages.Clear();
        }

        public static int Pending => Expected.Count;

        /// <summary>Answers the next open form of type T.</summary>
        public static void On<T>(Action<T> answer) where T : Form
        {
            Expected.Enqueue(new KeyValuePair<Func<Form, bool>, Action<Form>>(f => f is T, f => answer((T)f)));
        }

        /// <summary>Answers the next message box with the given result and keeps its text.</summary>
        public static void Message(DialogResult result = DialogResult.OK)
        {
            Expected.Enqueue(new KeyValuePair<Func<Form, bool>, Action<Form>>(
                f => f.GetType().Name == "MessageBoxForm",
                f => { Messages.Add(Get<string>(f, "msgbox_text")); f.DialogResult = result; }));
        }

        /// <summary>Types a path into the next open or save file dialog and accepts it.</summary>
        public static void File(string path)
        {
            Expected.Enqueue(new KeyValuePair<Func<Form, bool>, Action<Form>>(
                f => f.GetType().Name == "DialogForm",
                f =>
                {
                    var dialog = Get<object>(f, "owner");
                    Get<ComboBox>(dialog, "fileNameComboBox").Text = path;
                    Get<Button>(dialog, "openSaveButton").PerformClick();
                }));
        }

        /// <summary>Names a new model or metamodel in frmCreateModel and presses its OK button.</summary>
        public static void Name(string name, string description = "")
        {
            On<frmCreateModel>(f =>
            {
                Set(f, "tbName", name);
                Set(f, "tbDescription", description);
                Click(f, "btnOK");
            });
        }

        public static T Get<T>(object o, string name)
        {
            for (var t = o.GetType(); t != null; t = t.BaseType)
            {
                var field = t.GetField(name, All | BindingFlags.DeclaredOnly);
                if (field != null) return (T)field.GetValue(o);
            }
            throw new MissingFieldException(o.GetType().Name, name);
        }

        public static object Call(object o, string method, params object[] args)
        {
            return o.GetType().GetMethod(method, All).Invoke(o, args);
        }

        /// <summary>Clicks a menu item or toolbar button of a form, found by its field name.</summary>
        public static void Click(object form, string item)
        {
            var field = Get<object>(form, item);
            if (field is ToolStripItem t) t.PerformClick();
            else ((Button)field).PerformClick();
        }

        /// <summary>Selects the combo box item with that text.</summary>
        public static void Pick(ComboBox box, string text)
        {
            box.SelectedIndex = box.Items.Cast<object>().Select(i => i.ToString()).ToList().IndexOf(text);
        }

        /// <summary>Sets the text of a form's control, found by its field name.</summary>
        public static void Set(object form, string control, string text)
        {
            Get<Control>(form, control).Text = text;
        }
    }
}
