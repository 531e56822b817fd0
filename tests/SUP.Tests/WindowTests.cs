/*
 * Drives the SUP main window through xUnit tests. Each test sets controls, clicks menu items and
 * grid cells, and then checks both what the window shows and what is stored in its database and
 * config, often after a save and reopen. App gives access to form fields by name, clicks and
 * stored values. Modals, as used here, collects the message texts shown inside its using block and
 * hands each dialog to an optional callback. SavedWithFourZones and RunProgram supply a saved
 * four-zone file and a full run of Program.Main.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace SUP.Tests
{
    public class WindowTests
    {
        /// <summary>
        /// Builds the file that the open tests load: it picks 4 zones in a fresh window, saves the
        /// database with its config to a fixed temp path and closes the window. Repeated calls
        /// overwrite the same file.
        /// </summary>
        private static string SavedWithFourZones()
        {
            MainForm form = App.Start();
            App.Get<ComboBox>(form, "cboNumZones").SelectedItem = "4";
            string file = Path.Combine(Path.GetTempPath(), "sup-tests-four.qsg");
            // Wrapping SaveFile in Assert.True makes a failed save stop the test here, rather than
            // show up later as a wrong zone count after reopening.
            Assert.True(App.Get<Database>(form, "db").SaveFile(file, App.Get<Config>(form, "cfg")));
            form.Close();
            return file;
        }

        /// <summary>Runs Program.Main and reads the main window once it shows, then closes it.</summary>
        private static string[] RunProgram(params string[] args)
        {
            // Stays null until a visible MainForm is seen during a tick. The seen == null check
            // keeps later ticks from replacing that first reading while the posted close is still
            // pending.
            string[] seen = null;
            using (Modals modals = new Modals())
            {
                // Main is invoked synchronously below, so the window can only be read from this
                // callback while Main is running.
                modals.OnTick = () =>
                {
                    foreach (Form f in Application.OpenForms)
                    {
                        if (f is MainForm && f.Visible && seen == null)
                        {
                            // Records firmware, zone count, zone grid row count and city in that
                            // order. The Fact below compares against this order.
                            seen = new[] {
                                App.Get<ComboBox>(f, "cboFirmware").Text,
                                App.Get<ComboBox>(f, "cboNumZones").Text,
                                App.Get<DataGridView>(f, "dataZoneInfo").Rows.Count.ToString(),
                                App.Get<ComboBox>(f, "cboCity").Text,
                            };
                            // Close is posted with BeginInvoke rather than called here, so the
                            // form is not closed while Application.OpenForms is being enumerated,
                            // since closing would change that collection.
                            f.BeginInvoke(new Action(f.Close));
                        }
                    }
                };
                // Program and Main are not public, so reflection reaches them. args is wrapped in
                // an object array so Invoke passes it as Main's single string[] parameter instead
                // of spreading it into separate arguments.
                typeof(MainForm).Assembly.GetType("SUP.Program")
                    .GetMethod("Main", BindingFlags.Static | BindingFlags.NonPublic)
                    .Invoke(null, new object[] { args });
            }
            // A null result means the main window never became visible, and the caller's
            // Assert.Equal then fails.
            return seen;
        }

        /// <summary>
        /// Without arguments the window shows the defaults: six zones with six grid rows. With a
        /// path it shows that file's four zones. The log check reads Log.txt from the user app data
        /// folder after the first run.
        /// </summary>
        [Fact]
        public void StartOpensDefaultsOrTheFileNamedAndWritesTheLog()
        {
            string file = SavedWithFourZones();

            Assert.Equal(new[] { "v6.02", "6", "6", "Albany" }, RunProgram());
            Assert.Contains("started", File.ReadAllText(Application.UserAppDataPath + "\\Log.txt"));

            Assert.Equal(new[] { "v6.02", "4", "4", "Albany" }, RunProgram(file));
        }

        /// <summary>
        /// Each Open click takes the next path from files through the Modals callback. The three
        /// clicks therefore open the saved file, then plain text, then an XML root naming an
        /// unknown version. Only the two bad files should raise messages, one each.
        /// </summary>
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
                // Reads the stored NumberOfZones value as bytes, so the database is checked and
                // not only the combo box.
                Assert.Equal(new byte[] { 4 }, App.Part(form, "NumberOfZones", "NumberOfZones"));
                Assert.Empty(modals.Messages);

                App.Click(form, "openToolStripMenuItem");
                App.Click(form, "openToolStripMenuItem");
                Assert.Equal(2, modals.Messages.Count);
                Assert.Contains("Could not open", modals.Messages[0]);
                Assert.Contains("not supported", modals.Messages[1]);
            }
            // Checked after both failed opens: neither one may replace the four-zone data loaded
            // by the first click.
            Assert.Equal("4", App.Get<ComboBox>(form, "cboNumZones").Text);
            Assert.Equal(new byte[] { 4 }, App.Part(form, "NumberOfZones", "NumberOfZones"));
            form.Close();
        }

        /// <summary>
        /// OpenFile runs before Show on a path under App.Data that does not exist. The one expected
        /// message quotes the full path, and the config and zone count stay at their defaults.
        /// btnPassword is clicked inside the Modals block so any dialog it opens is handled there.
        /// </summary>
        [Fact]
        public void AFileThatCannotOpenAtStartLeavesTheDefaults()
        {
            string missing = App.Data("sup-tests-missing.qsg");
            MainForm form = new MainForm();
            using (Modals modals = new Modals())
            {
                form.OpenFile(missing);
                form.Show();
                Application.DoEvents();
                Assert.Equal(new[] { "Could not open the file '" + missing + "'." }, modals.Messages);
                Assert.Equal("v6.02:SUP-6Z", App.Get<Config>(form, "cfg").GetConfiguration());
                Assert.Equal("6", App.Get<ComboBox>(form, "cboNumZones").Text);
                App.Click(form, "btnPassword");
            }
            form.Close();
        }

        [Fact]
        public void SaveWritesAFileThatOpensAgainAndShowsItInTheTitle()
        {
            // The file is deleted first, so the reopen cannot pass on a copy left by an earlier
            // run.
            string file = Path.Combine(Path.GetTempPath(), "sup-tests-save.qsg");
            File.Delete(file);
            MainForm form = App.Start();
            // Disabled is set as a value to read back after reopening, through both the combo box
            // and the stored SaveMode name.
            App.Get<ComboBox>(form, "cboSaveMode").SelectedItem = "Disabled";
            using (new Modals(f => Modals.ChooseFile(f, file)))
            {
                App.Click(form, "saveToolStripMenuItem");
            }
            // After saving, the title is expected to end with " - " followed by the saved path.
            Assert.EndsWith(" - " + file, form.Text);
            form.Close();

            form = App.Start(file);
            Assert.Equal("Disabled", App.Get<ComboBox>(form, "cboSaveMode").Text);
            Assert.Equal("Disabled", App.Name(form, "SaveMode", "SaveMode"));
            form.Close();
        }

        /// <summary>
        /// Setup changes must reach the database at once and survive a save and reopen. The CCI
        /// pair is covered because the mode list depends on the input type.
        /// </summary>
        [Fact]
        public void SetupChangesLandInTheDatabaseAndTheGridsFollow()
        {
            MainForm form = App.Start();
            App.Get<ComboBox>(form, "cboNumZones").SelectedItem = "3";
            App.Get<ComboBox>(form, "cboNumShades").SelectedItem = "2";
            App.Get<CheckBox>(form, "chkIR").Checked = false;
            App.Get<CheckBox>(form, "chkBacklight").Checked = false;
            App.Get<ComboBox>(form, "cboWirelessMode").SelectedItem = "Enabled";
            ComboBox cciType = App.Get<ComboBox>(form, "cboCciType");
            ComboBox cciMode = App.Get<ComboBox>(form, "cboCciMode");

            // "Emergency" is offered only with maintained inputs.
            cciMode.SelectedItem = "Emergency";
            Assert.Equal("Emergency", App.Name(form, "CCIMode", "CCIMode"));
            // Switching to Momentary drops Emergency from the list, and the shown mode is expected
            // to fall back to Scene Select.
            cciType.SelectedItem = "Momentary";
            Assert.DoesNotContain("Emergency", cciMode.Items.Cast<string>());
            Assert.Equal("Scene Select", cciMode.Text);
            // Partition is chosen before switching back, so the mode checked after reopening is
            // Partition rather than Emergency.
            cciMode.SelectedItem = "Partition";
            cciType.SelectedItem = "Maintained";
            // Back on Maintained, Emergency returns as the sixth entry, at index 5.
            Assert.Equal("Emergency", cciMode.Items[5]);

            Assert.Equal(3, App.Get<DataGridView>(form, "dataZoneInfo").Rows.Count);
            Assert.Equal(2, App.Get<DataGridView>(form, "dataShadeInfo").Rows.Count);

            form = App.SaveAndReopen(form);
            Assert.Equal(new[] { "3", "2", "Enabled", "Maintained", "Partition" }, new[] {
                App.Get<ComboBox>(form, "cboNumZones").Text, App.Get<ComboBox>(form, "cboNumShades").Text,
                App.Get<ComboBox>(form, "cboWirelessMode").Text, App.Get<ComboBox>(form, "cboCciType").Text,
                App.Get<ComboBox>(form, "cboCciMode").Text });
            Assert.False(App.Get<CheckBox>(form, "chkIR").Checked);
            // BackLight was unchecked, so its stored byte is expected to be 0.
            Assert.Equal(new byte[] { 0 }, App.Part(form, "BackLight", "BackLight"));
            Assert.Equal(3, App.Get<DataGridView>(form, "dataZoneInfo").Rows.Count);
            form.Close();
        }

        /// <summary>
        /// Stored labels carry their one-based number, so a label typed on row 1 reads back as "2:
        /// Kitchen". Load type, trims, both checkboxes and a single shade label are also read back
        /// from the reopened database.
        /// </summary>
        [Fact]
        public void ZoneLabelsLoadTypesTrimsAndShadeLabelsLand()
        {
            MainForm form = App.Start();
            DataGridView zones = App.Get<DataGridView>(form, "dataZoneInfo");
            zones.Rows[1].Cells["ZoneLabel"].Value = "Kitchen";

            // Advanced shows the trims, which follow the load type's entry in LoadInfo.xml.
            App.Call(form, "lnkAdvanced_LinkClicked", null, new LinkLabelLinkClickedEventArgs(null));
            Assert.True(zones.Columns["ZoneLowEnd"].Visible);
            zones.Rows[2].Cells["ZoneLoadType"].Value = "Fluorescent";
            // Picking Fluorescent fills the low-end trim, expected as 20% and later stored as byte
            // 20. The 80% high end is stored as 80.
            Assert.Equal("20%", zones.Rows[2].Cells["ZoneLowEnd"].Value);
            zones.Rows[2].Cells["ZoneHighEnd"].Value = "80%";
            App.Get<CheckBox>(form, "chkMinLevel").Checked = true;
            App.Get<CheckBox>(form, "chkDmxAffected").Checked = true;

            App.Get<ComboBox>(form, "cboNumShades").SelectedItem = "1";
            App.Get<DataGridView>(form, "dataShadeInfo").Rows[0].Cells["ShadeLabel"].Value = "Blinds";

            form = App.SaveAndReopen(form);
            Assert.Equal("2: Kitchen", App.Name(form, "ZoneInfo", "Label", 1));
            Assert.Equal("Kitchen", App.Get<DataGridView>(form, "dataZoneInfo").Rows[1].Cells["ZoneLabel"].Value);
            Assert.Equal("Fluorescent", App.Name(form, "ZoneInfo", "LoadType", 2));
            Assert.Equal(new byte[] { 20 }, App.Part(form, "Switchleg", "LowEndTrims", 2));
            Assert.Equal(new byte[] { 80 }, App.Part(form, "Switchleg", "HighEndTrims", 2));
            Assert.Equal(new byte[] { 1 }, App.Part(form, "MinimumLevel", "MinimumLevel"));
            Assert.Equal(new byte[] { 1 }, App.Part(form, "DMXMasterRLEffect", "DMXMasterRLEffect"));
            Assert.Equal("1: Blinds", App.Get<Config>(form, "cfg").GetNameFromValue("ShadeLabels", "ShadeLabels", App.Part(form, "ShadeLabels", "ShadeLabels")));
            form.Close();
        }

        /// <summary>
        /// Labels are entered with App.TypeInCell rather than by setting Value, and the assertions
        /// show that this triggers the character check. Each of the three cells raises one message,
        /// and the first message ends with its rejected characters, each followed by a space. Both
        /// the cell and the stored label keep only the accepted characters.
        /// </summary>
        [Fact]
        public void LabelsTypedWithUnsupportedCharactersAreCleanedInTheCellAndTheFile()
        {
            MainForm form = App.Start();
            App.Get<ComboBox>(form, "cboNumShades").SelectedItem = "1";
            DataGridView zones = App.Get<DataGridView>(form, "dataZoneInfo");
            DataGridView scenes = App.Get<DataGridView>(form, "dataSceneInfo");
            DataGridView shades = App.Get<DataGridView>(form, "dataShadeInfo");
            using (Modals modals = new Modals())
            {
                App.TypeInCell(zones, 2, "ZoneLabel", "CafBar\u00e9\u00a7");
                App.TypeInCell(scenes, 4, "SceneLabel", "Party\u00e9Time");
                App.TypeInCell(shades, 0, "ShadeLabel", "Bl\u00e9inds");
                Assert.Equal(3, modals.Messages.Count);
                Assert.EndsWith("\u00e9 \u00a7 ", modals.Messages[0]);
            }
            Assert.Equal(new object[] { "CafBar", "PartyTime", "Blinds" },
                new[] { zones.Rows[2].Cells["ZoneLabel"].Value, scenes.Rows[4].Cells["SceneLabel"].Value, shades.Rows[0].Cells["ShadeLabel"].Value });
            Assert.Equal(new[] { "3: CafBar", "4: PartyTime", "1: Blinds" },
                new[] { App.Name(form, "ZoneInfo", "Label", 2), App.Name(form, "SceneInfo", "Label", 4), App.Name(form, "ShadeLabels", "ShadeLabels") });
            form.Close();
        }

        /// <summary>
        /// After Momentary is picked, After Hours must stay the same in the combo box and in
        /// CCIMode through a password dialog and a save and reopen.
        /// </summary>
        [Fact]
        public void CciModeAfterMomentaryInputsIsStoredAsShown()
        {
            MainForm form = App.Start();
            App.Get<ComboBox>(form, "cboCciType").SelectedItem = "Momentary";
            App.Get<ComboBox>(form, "cboCciMode").SelectedItem = "After Hours";
            // The dialog opened by btnPassword is answered by posting a click on its OK button, so
            // the modal loop started by the click can return.
            using (new Modals(f => f.BeginInvoke(new Action(() => App.Click(f, "btnOK")))))
            {
                App.Click(form, "btnPassword");
            }
            Assert.Equal(new[] { "After Hours", "After Hours" }, new[] { App.Get<ComboBox>(form, "cboCciMode").Text, App.Name(form, "CCIMode", "CCIMode") });

            form = App.SaveAndReopen(form);
            Assert.Equal(new[] { "After Hours", "After Hours" }, new[] { App.Get<ComboBox>(form, "cboCciMode").Text, App.Name(form, "CCIMode", "CCIMode") });
            form.Close();
        }

        /// <summary>Shows the trim columns as a click on Advanced does.</summary>
        private static void Advanced(MainForm form)
        {
            LinkLabel link = App.Get<LinkLabel>(form, "lnkAdvanced");
            typeof(LinkLabel).GetMethod("OnLinkClicked", BindingFlags.Instance | BindingFlags.NonPublic)
                .Invoke(link, new object[] { new LinkLabelLinkClickedEventArgs(link.Links[0]) });
        }

        /// <summary>
        /// Non-Dim is chosen through the cell's editing ComboBox between BeginEdit and EndEdit, as
        /// a user would, instead of by setting Value. The low-end list then starts with 0% and the
        /// cell holds 0%. Advanced is called again after reopening because that window is a new
        /// form.
        /// </summary>
        [Fact]
        public void NonDimZoneShowsTheLowEndTrimItListsBeforeAndAfterReopen()
        {
            MainForm form = App.Start();
            Advanced(form);
            DataGridView zones = App.Get<DataGridView>(form, "dataZoneInfo");
            zones.CurrentCell = zones.Rows[2].Cells["ZoneLoadType"];
            zones.BeginEdit(true);
            ((ComboBox)zones.EditingControl).SelectedItem = "Non-Dim";
            zones.EndEdit();
            DataGridViewComboBoxCell low = (DataGridViewComboBoxCell)zones.Rows[2].Cells["ZoneLowEnd"];
            Assert.Equal(new object[] { "0%", "0%" }, new[] { low.Items[0], low.Value });

            form = App.SaveAndReopen(form);
            Advanced(form);
            Assert.Equal("0%", App.Get<DataGridView>(form, "dataZoneInfo").Rows[2].Cells["ZoneLowEnd"].Value);
            Assert.Equal(new byte[] { 0 }, App.Part(form, "Switchleg", "LowEndTrims", 2));
            form.Close();
        }

        /// <summary>
        /// Scene 3's label and fade are set, then its levels are edited through the level grids.
        /// Its zone and shade levels are read back from the stored bytes and names after reopening.
        /// </summary>
        [Fact]
        public void SceneLabelsFadesLevelsUnaffectedAndShadesLand()
        {
            MainForm form = App.Start();
            App.Get<ComboBox>(form, "cboNumShades").SelectedItem = "1";
            DataGridView scenes = App.Get<DataGridView>(form, "dataSceneInfo");
            scenes.Rows[3].Cells["SceneLabel"].Value = "Dinner";
            scenes.Rows[3].Cells["SceneFade"].Value = "10 sec";

            // The level grids show the current scene.
            scenes.CurrentCell = scenes.Rows[3].Cells["SceneLabel"];
            DataGridView levels = App.Get<DataGridView>(form, "dataZoneLevels");
            levels.Rows[1].Cells["ZoneLevel"].Value = "50%";
            levels.Rows[4].Cells["Unaffected"].Value = true;
            App.Get<DataGridView>(form, "dataShadeLevels").Rows[0].Cells["ShadeLevel"].Value = "Close";

            form = App.SaveAndReopen(form);
            Assert.Equal("3: Dinner", App.Name(form, "SceneInfo", "Label", 3));
            Assert.Equal("10 sec", App.Name(form, "SceneInfo", "FadeTime", 3));
            // 50% on zone row 1 is expected to be stored as 128.
            Assert.Equal(128, App.Part(form, "SceneInfo", "Levels", 3)[1]);
            // Marking zone row 4 unaffected sets bit 4 of the first byte: 1 << 4 = 0x10.
            Assert.Equal(new byte[] { 0x10, 0, 0, 0 }, App.Part(form, "SceneInfo", "UnaffectedBitmap", 3));
            Assert.Equal("Close", App.Name(form, "SceneInfo", "Shade1", 3));
            // Scene 2's shade level was never set, so it is expected to read Unaffected.
            Assert.Equal("Unaffected", App.Name(form, "SceneInfo", "Shade1", 2));

            scenes = App.Get<DataGridView>(form, "dataSceneInfo");
            scenes.CurrentCell = scenes.Rows[3].Cells["SceneLabel"];
            Assert.Equal("Dinner", scenes.Rows[3].Cells["SceneLabel"].Value);
            Assert.Equal("50%", App.Get<DataGridView>(form, "dataZoneLevels").Rows[1].Cells["ZoneLevel"].Value);
            // The level cell of an unaffected zone is expected to be read-only.
            Assert.True(App.Get<DataGridView>(form, "dataZoneLevels").Rows[4].Cells["ZoneLevel"].ReadOnly);
            form.Close();
        }

        /// <summary>
        /// The Scenes tab is shown and DoEvents is pumped so that the cell clicks land on laid-out
        /// grids. Clicking Unaffected on row 1 while scene 3 is current gives scene 3 the byte 0x02
        /// (1 &lt;&lt; 1). The row-header click, column -1, must make row 5 the current scene and
        /// reload the levels, so row 1 is not unaffected there. The row-4 click then lands in scene
        /// 5 as 0x10.
        /// </summary>
        [Fact]
        public void ASceneChosenByItsRowHeaderShowsAndTakesItsLevels()
        {
            MainForm form = App.Start();
            App.Get<TabControl>(form, "tabSections").SelectedTab = App.Get<TabPage>(form, "tabScenes");
            Application.DoEvents();
            DataGridView scenes = App.Get<DataGridView>(form, "dataSceneInfo");
            DataGridView levels = App.Get<DataGridView>(form, "dataZoneLevels");
            App.ClickCell(scenes, scenes.Columns["SceneLabel"].Index, 3);
            App.ClickCell(levels, levels.Columns["Unaffected"].Index, 1);
            App.ClickCell(scenes, -1, 5);
            Assert.Equal(5, scenes.CurrentCell.RowIndex);
            Assert.False((bool)levels.Rows[1].Cells["Unaffected"].Value);
            App.ClickCell(levels, levels.Columns["Unaffected"].Index, 4);

            form = App.SaveAndReopen(form);
            Assert.Equal(new byte[] { 0x02, 0x10 }, new[] { App.Part(form, "SceneInfo", "UnaffectedBitmap", 3)[0], App.Part(form, "SceneInfo", "UnaffectedBitmap", 5)[0] });
            form.Close();
        }
    }
}
