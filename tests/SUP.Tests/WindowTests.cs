using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace SUP.Tests
{
    public class WindowTests
    {
        private static string SavedWithFourZones()
        {
            MainForm form = App.Start();
            App.Get<ComboBox>(form, "cboNumZones").SelectedItem = "4";
            string file = Path.Combine(Path.GetTempPath(), "sup-tests-four.qsg");
            Assert.True(App.Get<Database>(form, "db").SaveFile(file, App.Get<Config>(form, "cfg")));
            form.Close();
            return file;
        }

        /// <summary>Runs Program.Main and reads the main window once it shows, then closes it.</summary>
        private static string[] RunProgram(params string[] args)
        {
            string[] seen = null;
            using (Modals modals = new Modals())
            {
                modals.OnTick = () =>
                {
                    foreach (Form f in Application.OpenForms)
                    {
                        if (f is MainForm && f.Visible && seen == null)
                        {
                            seen = new[] {
                                App.Get<ComboBox>(f, "cboFirmware").Text,
                                App.Get<ComboBox>(f, "cboNumZones").Text,
                                App.Get<DataGridView>(f, "dataZoneInfo").Rows.Count.ToString(),
                                App.Get<ComboBox>(f, "cboCity").Text,
                            };
                            f.BeginInvoke(new Action(f.Close));
                        }
                    }
                };
                typeof(MainForm).Assembly.GetType("SUP.Program")
                    .GetMethod("Main", BindingFlags.Static | BindingFlags.NonPublic)
                    .Invoke(null, new object[] { args });
            }
            return seen;
        }

        [Fact]
        public void StartOpensDefaultsOrTheFileNamedAndWritesTheLog()
        {
            string file = SavedWithFourZones();

            Assert.Equal(new[] { "v6.02", "6", "6", "Albany" }, RunProgram());
            Assert.Contains("started", File.ReadAllText(Application.UserAppDataPath + "\\Log.txt"));

            Assert.Equal(new[] { "v6.02", "4", "4", "Albany" }, RunProgram(file));
        }

        [Fact]
        public void OpenBringsBackASavedFileAndRefusesOthers()
        {
            string good = SavedWithFourZones();
            string notADatabase = Path.Combine(Path.GetTempPath(), "sup-tests-not.qsg");
            File.WriteAllText(notADatabase, "not a database");
            string unknown = Path.Combine(Path.GetTempPath(), "sup-tests-unknown.qsg");
            File.WriteAllText(unknown, "<Database version=\"v9.99\" devType=\"SUP-6Z\" />");

            MainForm form = App.Start();
            string[] files = { good, notADatabase, unknown };
            int next = 0;
            using (Modals modals = new Modals(f => Modals.ChooseFile(f, files[next++])))
            {
                App.Click(form, "openToolStripMenuItem");
                Assert.Equal("4", App.Get<ComboBox>(form, "cboNumZones").Text);
                Assert.Equal(new byte[] { 4 }, App.Part(form, "NumberOfZones", "NumberOfZones"));
                Assert.Empty(modals.Messages);

                App.Click(form, "openToolStripMenuItem");
                App.Click(form, "openToolStripMenuItem");
                Assert.Equal(2, modals.Messages.Count);
                Assert.Contains("Could not open", modals.Messages[0]);
                Assert.Contains("not supported", modals.Messages[1]);
            }
            Assert.Equal("4", App.Get<ComboBox>(form, "cboNumZones").Text);
            Assert.Equal(new byte[] { 4 }, App.Part(form, "NumberOfZones", "NumberOfZones"));
            form.Close();
        }
    }
}
