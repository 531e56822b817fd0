using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

// The forms share one display and the program keeps static state: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace SUP.Tests
{
    /// <summary>
    /// Starts the program's parts the way Program.cs joins them. The program reads its data files
    /// from Application.StartupPath, which under the test host is the host's folder: they are
    /// copied there for the run and removed afterwards.
    /// </summary>
    public static class App
    {
        public static readonly string OutputDir =
            Path.GetDirectoryName(new Uri(typeof(App).Assembly.CodeBase).LocalPath);

        private static readonly List<string> copied = new List<string>();

        static App()
        {
            foreach (string name in new[] { "Config.cfg", "Config.xsd", "defaults.dat", "country.xml", "country_new.xml", "LoadInfo.xml" })
            {
                string target = Path.Combine(Application.StartupPath, name);
                if (!File.Exists(target))
                {
                    File.Copy(Path.Combine(OutputDir, name), target);
                    copied.Add(target);
                }
            }
            AppDomain.CurrentDomain.ProcessExit += (s, e) => copied.ForEach(File.Delete);
            AppDomain.CurrentDomain.DomainUnload += (s, e) => copied.ForEach(File.Delete);
            Log.ClearLogFile();
        }

        public static string Data(string name)
        {
            return Path.Combine(Application.StartupPath, name);
        }

        /// <summary>A new, empty memory for the device stand-in.</summary>
        public static void FreshDevice(string codeVersion = null)
        {
            string file = Path.Combine(Path.GetTempPath(), "sup-tests-eeprom.bin");
            File.Delete(file);
            Environment.SetEnvironmentVariable("QSG_EEPROM", file);
            Environment.SetEnvironmentVariable("QSG_NO_DEVICE", null);
            Environment.SetEnvironmentVariable("QSG_CODE_VERSION", codeVersion);
        }

        public static Config LoadConfig(string version = "v6.02")
        {
            Config cfg = new Config();
            Assert.True(cfg.LoadXML(Data("Config.cfg")));
            Assert.True(cfg.SetConfiguration(version, "SUP-6Z"));
            return cfg;
        }

        /// <summary>Runs a step under a culture that writes decimals with a comma.</summary>
        public static void InCommaCulture(Action step)
        {
            CultureInfo before = System.Threading.Thread.CurrentThread.CurrentCulture;
            System.Threading.Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
            try
            {
                step();
            }
            finally
            {
                System.Threading.Thread.CurrentThread.CurrentCulture = before;
            }
        }

        /// <summary>The main window as Program.cs makes it, on the file given or defaults.dat.</summary>
        public static MainForm Start(string file = null)
        {
            MainForm form = new MainForm();
            form.OpenFile(file ?? Data("defaults.dat"));
            form.Show();
            Application.DoEvents();
            return form;
        }

        public static T Get<T>(object o, string name)
        {
            FieldInfo f = o.GetType().GetField(name, BindingFlags.Instance | BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public);
            return (T)f.GetValue(o);
        }

        public static object Call(object o, string name, params object[] args)
        {
            try
            {
                return o.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).Invoke(o, args);
            }
            catch (TargetInvocationException e)
            {
                throw e.InnerException;
            }
        }

        /// <summary>Clicks a menu item or button of a form by its field name.</summary>
        public static void Click(object o, string name)
        {
            Call(o, name + "_Click", Get<object>(o, name), EventArgs.Empty);
            Application.DoEvents();
        }

        /// <summary>Clicks the middle of a grid's cell through the control's own mouse methods.</summary>
        public static void ClickCell(DataGridView grid, int column, int row, MouseButtons button = MouseButtons.Left)
        {
            Rectangle r = grid.GetCellDisplayRectangle(column, row, false);
            MouseEventArgs m = new MouseEventArgs(button, 1, r.X + r.Width / 2, r.Y + r.Height / 2, 0);
            foreach (string on in new[] { "OnMouseDown", "OnMouseUp", "OnMouseClick" })
            {
                typeof(Control).GetMethod(on, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(grid, new object[] { m });
            }
            Application.DoEvents();
        }

        /// <summary>Types text into a grid's cell as the user edits it.</summary>
        public static void TypeInCell(DataGridView grid, int row, string column, string text)
        {
            grid.CurrentCell = grid.Rows[row].Cells[column];
            grid.BeginEdit(true);
            grid.EditingControl.Text = text;
            grid.EndEdit();
        }

        /// <summary>The bytes of one part in the main window's database.</summary>
        public static byte[] Part(MainForm form, string item, string part, int occurance = 0)
        {
            Config cfg = Get<Config>(form, "cfg");
            byte[] data = new byte[(cfg.GetPart(item, part).Size + 7) / 8];
            Assert.True(Get<Database>(form, "db").GetPartValue(item, part, occurance, ref data));
            return data;
        }

        /// <summary>The name of one part's value in the main window's database.</summary>
        public static string Name(MainForm form, string item, string part, int occurance = 0)
        {
            return Get<Config>(form, "cfg").GetNameFromValue(item, part, Part(form, item, part, occurance));
        }

        /// <summary>Saves the window's database the way File > Save does and opens it again.</summary>
        public static MainForm SaveAndReopen(MainForm form)
        {
            string file = Path.Combine(Path.GetTempPath(), "sup-tests-reopen.qsg");
            Assert.True(Get<Database>(form, "db").SaveFile(file, Get<Config>(form, "cfg")));
            form.Close();
            return Start(file);
        }
    }

    /// <summary>
    /// Answers the modal windows opened while it lives: message boxes are recorded and answered
    /// with Answer; any other modal form is handed to OnForm once.
    /// </summary>
    public sealed class Modals : IDisposable
    {
        public readonly List<string> Messages = new List<string>();
        public DialogResult Answer = DialogResult.OK;
        public Action<Form> OnForm;
        public Action OnTick;

        private readonly List<Form> seen = new List<Form>();
        private readonly Timer timer = new Timer();

        public Modals(Action<Form> onForm = null)
        {
            OnForm = onForm;
            timer.Interval = 50;
            timer.Tick += Tick;
            timer.Start();
        }

        private void Tick(object sender, EventArgs e)
        {
            if (OnTick != null)
            {
                OnTick();
            }
            foreach (Form f in new ArrayList(Application.OpenForms))
            {
                if (f.GetType().FullName == "System.Windows.Forms.MessageBox+MessageBoxForm")
                {
                    Messages.Add((string)f.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(f));
                    f.DialogResult = Answer;
                }
                else if (f.Modal && !seen.Contains(f))
                {
                    seen.Add(f);
                    if (OnForm != null)
                    {
                        OnForm(f);
                    }
                    else
                    {
                        f.DialogResult = DialogResult.Cancel;
                    }
                }
            }
        }

        /// <summary>Picks a file in an open or save dialog and accepts it.</summary>
        public static void ChooseFile(Form dialog, string file)
        {
            foreach (Control c in All(dialog))
            {
                if (c.GetType() == typeof(ComboBox) && ((ComboBox)c).DropDownStyle == ComboBoxStyle.DropDown)
                {
                    c.Text = file;
                }
            }
            foreach (Control c in All(dialog))
            {
                if (c is Button && (c.Text == "Open" || c.Text == "Save"))
                {
                    ((Button)c).PerformClick();
                }
            }
        }

        private static IEnumerable<Control> All(Control parent)
        {
            foreach (Control c in parent.Controls)
            {
                yield return c;
                foreach (Control child in All(c))
                {
                    yield return child;
                }
            }
        }

        public void Dispose()
        {
            timer.Stop();
            timer.Dispose();
        }
    }
}
