using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Newtonsoft.Json.Linq;
using Xunit;

// The working folder is process-wide, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Scoreman.Tests
{
    /// <summary>
    /// Runs each test in a fresh temporary working folder holding a copy of the shipped data.
    /// </summary>
    public abstract class ProgramTest : IDisposable
    {
        private readonly string oldDirectory = Environment.CurrentDirectory;
        protected readonly string Folder = Path.Combine(Path.GetTempPath(), "scoreman-" + Guid.NewGuid().ToString("N"));
        protected Form1 Form;

        protected ProgramTest()
        {
            string shipped = AppDomain.CurrentDomain.BaseDirectory;
            Directory.CreateDirectory(Folder);
            File.Copy(Path.Combine(shipped, "settings.json"), Path.Combine(Folder, "settings.json"));
            foreach (string file in Directory.GetFiles(Path.Combine(shipped, "input"), "*", SearchOption.AllDirectories)
                .Concat(Directory.GetFiles(Path.Combine(shipped, "games"), "*", SearchOption.AllDirectories)))
            {
                string copy = Folder + file.Substring(shipped.TrimEnd('/').Length);
                Directory.CreateDirectory(Path.GetDirectoryName(copy));
                File.Copy(file, copy);
            }
            Environment.CurrentDirectory = Folder;
            foreach (string folder in new[] { "output", "input/replays", "Match1", "recordings" })
                Directory.CreateDirectory(folder);
            // No update server runs here: a refused local address stands for no network.
            EditSettings(s => s["UpdateUrl"] = "http://127.0.0.1:9/version");
        }

        public void Dispose()
        {
            if (Form != null && !Form.IsDisposed)
                Form.Close();
            Environment.CurrentDirectory = oldDirectory;
            try { Directory.Delete(Folder, true); } catch (IOException) { }
        }

        protected static void EditSettings(Action<JObject> edit)
        {
            JObject settings = JObject.Parse(File.ReadAllText("settings.json"));
            edit(settings);
            File.WriteAllText("settings.json", settings.ToString());
        }

        protected Form1 Start()
        {
            Form = new Form1();
            Form.Show();
            Application.DoEvents();
            return Form;
        }

        protected T Find<T>(string name) where T : Control
        {
            return (T)Form.Controls.Find(name, true).FirstOrDefault();
        }

        protected static string Output(string path)
        {
            return File.ReadAllText(path);
        }

        /// <summary>
        /// Pumps the message loop until the condition holds, failing after ten seconds.
        /// </summary>
        protected static void WaitFor(Func<bool> condition)
        {
            DateTime end = DateTime.Now.AddSeconds(10);
            while (!condition())
            {
                Assert.True(DateTime.Now < end, "timed out");
                Application.DoEvents();
                System.Threading.Thread.Sleep(20);
            }
        }

        /// <summary>
        /// Raises a control's own click event, as a mouse press on it would.
        /// </summary>
        protected static void Click(Control control, MouseButtons button = MouseButtons.Left)
        {
            Raise(control, "OnMouseClick", new MouseEventArgs(button, 1, 1, 1, 0));
        }

        protected static void Raise(Control control, string method, EventArgs e)
        {
            typeof(Control).GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(control, new object[] { e });
        }

        /// <summary>
        /// Runs the action on the dialog of type T once the next modal call opens it.
        /// </summary>
        protected static void OnDialog<T>(Action<T> action) where T : Form
        {
            // An exception in the dialog's code then leaves its modal loop and fails the test.
            Application.SetUnhandledExceptionMode(UnhandledExceptionMode.ThrowException);
            var timer = new Timer { Interval = 50 };
            timer.Tick += (sender, e) =>
            {
                T dialog = Application.OpenForms.OfType<T>().FirstOrDefault();
                if (dialog == null || !dialog.Visible)
                    return;
                timer.Dispose();
                action(dialog);
            };
            timer.Start();
        }

        protected static T Only<T>(Control parent) where T : Control
        {
            return All(parent).OfType<T>().Single();
        }

        private static IEnumerable<Control> All(Control parent)
        {
            return parent.Controls.Cast<Control>().SelectMany(x => new[] { x }.Concat(All(x)));
        }

        /// <summary>
        /// Types into a pick dialog's search box and accepts the first match; the list returned
        /// holds what the dialog listed for that search.
        /// </summary>
        protected static List<string> Pick<T>(string search) where T : Form
        {
            var listed = new List<string>();
            OnDialog<T>(dialog =>
            {
                // Each pick dialog holds one search box and one list.
                Only<TextBox>(dialog).Text = search;
                listed.AddRange(Only<ListBox>(dialog).Items.Cast<string>());
                ((Button)dialog.AcceptButton).PerformClick();
            });
            return listed;
        }
    }
}
