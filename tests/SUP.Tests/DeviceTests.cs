/*
 * Drives the main window against the memory held in the file named by QSG_EEPROM. QSG_NO_DEVICE
 * makes the device absent, and QSG_CODE_VERSION picks the firmware it reports. The tests connect
 * through the Device menu, run Transfer... reads and writes with chosen sections, and switch
 * firmware versions in the window. They then check the status bar, the menus, the controls, the
 * database and the raw memory bytes. A Modals instance answers modal forms and message boxes and
 * records their texts, which the helpers return for comparison. State and Memory turn the window
 * and the memory into values that one assert can compare.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Xunit;

namespace SUP.Tests
{
    public class DeviceTests
    {
        /// <summary>
        /// The disconnected state: no device, Connect offered, Transfer... off, and the firmware,
        /// device type and zone count combos open to change.
        /// </summary>
        private const string Offline = "Device: <Not connected>|Connect|False|True|True|True";

        /// <summary>Status text, Connect's text, whether Transfer... is on and whether the device settings can be changed.</summary>
        private static string State(MainForm form)
        {
            // The six values are joined with |, so a single string compare checks them all and a
            // failure shows them side by side.
            return string.Join("|", App.Get<ToolStripStatusLabel>(form, "deviceToolStripStatusLabel").Text,
                App.Get<ToolStripMenuItem>(form, "connectToolStripMenuItem").Text, App.Get<ToolStripMenuItem>(form, "transferToolStripMenuItem").Enabled,
                App.Get<ComboBox>(form, "cboFirmware").Enabled, App.Get<ComboBox>(form, "cboDevType").Enabled, App.Get<ComboBox>(form, "cboNumZones").Enabled);
        }

        private static byte[] Memory()
        {
            // The memory file may be shorter than 64 KiB; the buffer stays zero past its end, so
            // addresses never written read as 0. If the file is missing, ReadAllBytes throws.
            byte[] mem = new byte[65536];
            byte[] file = File.ReadAllBytes(Environment.GetEnvironmentVariable("QSG_EEPROM"));
            Array.Copy(file, mem, file.Length);
            return mem;
        }

        /// <summary>
        /// Device > Transfer...: unticks the sections given and clicks the button; every box is answered
        /// Yes, except that once the transfer runs Cancel Transfer is clicked when cancel is not None and
        /// its question answered with cancel.
        /// </summary>
        private static List<string> Transfer(MainForm form, string button, DialogResult cancel, params string[] untick)
        {
            // The dialog's work is posted with BeginInvoke, so the unticking, the button click and
            // the close run after Tick returns rather than inside it.
            using (Modals modals = new Modals(f => f.BeginInvoke(new Action(() =>
            {
                foreach (string c in untick)
                {
                    App.Get<CheckBox>(f, c).Checked = false;
                }
                App.Click(f, button);
                // Closing the dialog once the button's work is done lets the menu item's click
                // return.
                f.Close();
            }))))
            {
                modals.Answer = DialogResult.Yes;
                modals.OnTick = () =>
                {
                    foreach (Form f in Application.OpenForms.Cast<Form>().ToList())
                    {
                        // Cancel Transfer is clicked only after its button becomes enabled, which
                        // the test takes to mean the transfer is running.
                        if (cancel != DialogResult.None && f is Transfer && App.Get<Button>(f, "btnCancelTransfer").Enabled)
                        {
                            modals.Answer = cancel;
                            // Clearing cancel keeps the button from being clicked twice. Answer
                            // stays set, so the cancel question and every box after it get that
                            // answer.
                            cancel = DialogResult.None;
                            App.Click(f, "btnCancelTransfer");
                        }
                    }
                };
                App.Click(form, "transferToolStripMenuItem");
                // Holds each message box text raised during the transfer, in order.
                return modals.Messages;
            }
        }

        private static List<string> Connect(MainForm form)
        {
            // With no OnForm given, Modals cancels any other modal form.
            using (Modals modals = new Modals())
            {
                App.Click(form, "connectToolStripMenuItem");
                return modals.Messages;
            }
        }

        private static MainForm Connected(string codeVersion = null)
        {
            App.FreshDevice(codeVersion);
            MainForm form = App.Start();
            // A successful connect raises no message box.
            Assert.Empty(Connect(form));
            return form;
        }

        [Fact]
        public void ConnectAndDisconnect()
        {
            MainForm form = Connected();
            Assert.Equal("Device: 12345678 (v6.02)|Disconnect|True|False|False|False", State(form));
            // Connect toggles: clicking it while connected disconnects, with no message.
            Assert.Empty(Connect(form));
            Assert.Equal(Offline, State(form));

            Environment.SetEnvironmentVariable("QSG_NO_DEVICE", "1");
            Assert.Equal(new[] { Device.GetErrorString(DeviceResult.CouldNotConnect) }, Connect(form));
            Assert.Equal(Offline, State(form));

            App.FreshDevice("v7.01");
            // A device reporting v7.01 is refused, and the window keeps its v6.02 configuration
            // instead of following the device.
            Assert.Equal(new[] { "The device's firmware v7.01 (D07U01) is not supported." }, Connect(form));
            Assert.Equal(Offline, State(form));
            Assert.Equal("v6.02", App.Get<Config>(form, "cfg").GetVersion());
            form.Close();
        }

        [Fact]
        public void LostConnectionGoesOffline()
        {
            MainForm form = Connected();
            Environment.SetEnvironmentVariable("QSG_NO_DEVICE", "1");
            using (Modals modals = new Modals())
            {
                // The connection timer's handler is called directly instead of waiting for it.
                // With the device gone, it reports the loss, goes offline and stops the timer.
                App.Call(form, "tmrConnection_Tick", null, EventArgs.Empty);
                Assert.Equal(new[] { "The connection to the device was lost: No device attached to USB" }, modals.Messages);
            }
            Assert.Equal(Offline, State(form));
            Assert.False(App.Get<Timer>(form, "tmrConnection").Enabled);
            form.Close();
        }

        [Fact]
        public void WriteSendsTheChosenSectionsOnly()
        {
            MainForm form = Connected();
            App.Get<DataGridView>(form, "dataZoneInfo").Rows[0].Cells["ZoneLabel"].Value = "Hall";
            // Only the Setup, Scenes and Timeclock sections are unticked, and exactly one message
            // box is expected.
            Assert.Single(Transfer(form, "btnWrite", DialogResult.None, "chkSetup", "chkScenes", "chkTimeclock"));

            // The items the still-ticked sections are expected to write. Every other uploadable
            // item must stay zero in the freshly emptied memory.
            string[] chosen = { "ZoneInfo", "Switchleg", "MinimumLevel", "ShadeLabels", "DMXMasterRLEffect", "OccupancyMode",
                "OccupancyInfo", "OccupancyAffected", "OccupancyLevels", "DaylightMode", "DaylightEnabled" };
            byte[] mem = Memory();
            int sent = 0, kept = 0;
            foreach (KeyValuePair<string, Item> item in App.Get<Config>(form, "cfg").GetAllItems().Where(i => i.Value.Uploadable))
            {
                byte[,] data = new byte[0, 0];
                Assert.True(App.Get<Database>(form, "db").GetDataFromEntry(item.Key, ref data));
                for (int occ = 0; occ < item.Value.Occurances; occ++)
                {
                    for (int b = 0; b < item.Value.Size; b++)
                    {
                        // Each occurrence starts Separation bytes after the one before it,
                        // counting from Address. For example, occurrence 2 of an item at Address
                        // 100 with Separation 16 starts at 132.
                        byte there = mem[item.Value.Address + occ * item.Value.Separation + b];
                        Assert.Equal(chosen.Contains(item.Key) ? data[occ, b] : 0, there);
                        sent += there;
                        kept += chosen.Contains(item.Key) ? 0 : data[occ, b];
                    }
                }
            }
            // Both sums being above zero shows that the written items held data and the skipped
            // items had data that could have been sent. Without this, the zero checks would prove
            // nothing.
            Assert.True(sent > 0 && kept > 0);
            // The first zone's label is stored with its "1: " prefix, seven characters, and filled
            // to 8 bytes with a zero.
            Assert.Equal("1: Hall\0", Encoding.ASCII.GetString(mem, 64, 8));
            form.Close();
        }

        [Fact]
        public void CancelAsksThenStopsTheWrite()
        {
            MainForm form = Connected();
            // Cancel Transfer is clicked but its question is answered No, so the write runs on and
            // the byte at 4144 ends up 255.
            List<string> messages = Transfer(form, "btnWrite", DialogResult.No, "chkTimeclock");
            Assert.Equal(2, messages.Count);
            Assert.Equal(255, Memory()[4144]);

            App.FreshDevice();
            // Answering Yes stops the write part way: the byte at 16 was written, while the one at
            // 4144 is still zero in the fresh memory.
            messages = Transfer(form, "btnWrite", DialogResult.Yes, "chkTimeclock");
            Assert.Equal(2, messages.Count);
            Assert.Contains("Are you sure you want to cancel the transfer?", messages[1]);
            Assert.Equal(1, Memory()[16]);
            Assert.Equal(0, Memory()[4144]);
            form.Close();
        }

        [Fact]
        public void ReadBringsTheUnitsValuesIntoTheWindow()
        {
            // The first window writes its changed values to the memory and closes. The second
            // window connects to that same memory, with no FreshDevice in between.
            MainForm writer = Connected();
            App.Get<DataGridView>(writer, "dataZoneInfo").Rows[0].Cells["ZoneLabel"].Value = "Hall";
            App.Get<ComboBox>(writer, "cboSaveMode").SelectedItem = "Disabled";
            Transfer(writer, "btnWrite", DialogResult.None, "chkTimeclock");
            writer.Close();

            MainForm form = App.Start();
            Assert.Empty(Connect(form));
            // Before the read, the window still shows what it loaded from defaults.dat.
            Assert.Equal("Enabled", App.Get<ComboBox>(form, "cboSaveMode").Text);
            Assert.Single(Transfer(form, "btnRead", DialogResult.None, "chkTimeclock"));
            Assert.Equal("Disabled", App.Name(form, "SaveMode", "SaveMode"));
            Assert.Equal("Disabled", App.Get<ComboBox>(form, "cboSaveMode").Text);
            // The database keeps the "1: " prefix, which the grid leaves out.
            Assert.Equal("1: Hall", App.Name(form, "ZoneInfo", "Label"));
            Assert.Equal("Hall", App.Get<DataGridView>(form, "dataZoneInfo").Rows[0].Cells["ZoneLabel"].Value);
            form.Close();
        }

        [Fact]
        public void TransferWithTheUnitGoneReportsAndChangesNothing()
        {
            MainForm form = Connected();
            App.Get<ComboBox>(form, "cboSaveMode").SelectedItem = "Disabled";
            Environment.SetEnvironmentVariable("QSG_NO_DEVICE", "1");
            Assert.Contains("Error Writing to device. Could not write SaveMode(0)", Transfer(form, "btnWrite", DialogResult.None));
            Assert.Contains("Error reading from device. Could not read SaveMode(0)", Transfer(form, "btnRead", DialogResult.None));
            Assert.Equal("Disabled", App.Name(form, "SaveMode", "SaveMode"));
            // No memory file exists afterwards, so the failed write put nothing into memory.
            Assert.False(File.Exists(Environment.GetEnvironmentVariable("QSG_EEPROM")));
            form.Close();
        }

        [Fact]
        public void FirmwareSwitchKeepsSettingsAndLocation()
        {
            MainForm form = App.Start();
            DataGridView zones = App.Get<DataGridView>(form, "dataZoneInfo");
            zones.Rows[0].Cells["ZoneLabel"].Value = "Hall";
            zones.Rows[1].Cells["ZoneLoadType"].Value = "LED";
            App.Get<DataGridView>(form, "dataZoneLevels").Rows[2].Cells["ZoneLevel"].Value = "50%";
            App.Get<ComboBox>(form, "cboSaveMode").SelectedItem = "Disabled";
            App.Get<ComboBox>(form, "cboCountry").SelectedItem = "UK";
            App.Get<ComboBox>(form, "cboCity").SelectedItem = "Manchester";
            using (Modals modals = new Modals())
            {
                // Each step gives a version and the names the location takes under it: capitals
                // under v5.40, mixed case under v6.02, with the same coordinates under both.
                foreach (string[] v in new[] { new[] { "v5.40", "ENGLAND", "MANCHESTER" }, new[] { "v6.02", "UK", "Manchester" } })
                {
                    // The versions compare the same where the system writes decimals with a comma.
                    App.InCommaCulture(() => App.Get<ComboBox>(form, "cboFirmware").SelectedItem = v[0]);
                    Assert.Equal(v[0], App.Get<Config>(form, "cfg").GetVersion());
                    Assert.Equal(v[0], App.Name(form, "Firmware", "Firmware"));
                    Assert.Equal(new[] { v[1], "USER DEFINED", v[2], "535", "-22" },
                        new[] { "Country", "State", "City", "Latitude", "Longitude" }.Select(p => App.Name(form, "TimeClockLocation", p)));
                    Assert.Equal(v[1], App.Get<ComboBox>(form, "cboCountry").Text);
                    Assert.Equal(v[2], App.Get<ComboBox>(form, "cboCity").Text);
                    Assert.Equal("1: Hall", App.Name(form, "ZoneInfo", "Label"));
                    Assert.Equal("Hall", zones.Rows[0].Cells["ZoneLabel"].Value);
                    Assert.Equal("LED", App.Name(form, "ZoneInfo", "LoadType", 1));
                    Assert.Equal("LED", zones.Rows[1].Cells["ZoneLoadType"].Value);
                    // The 50% level set in the grid is stored as 128 in byte 2 of SceneInfo's
                    // Levels.
                    Assert.Equal(128, App.Part(form, "SceneInfo", "Levels")[2]);
                    Assert.Equal("Disabled", App.Get<ComboBox>(form, "cboSaveMode").Text);
                }
                // Neither switch raises a message box.
                Assert.Empty(modals.Messages);
            }
            form.Close();
        }

        [Fact]
        public void FirmwareSwitchKeepsAUserDefinedLocation()
        {
            MainForm form = App.Start();
            App.Get<RadioButton>(form, "rdoLatLong").Checked = true;
            // Typed in degrees with one decimal and stored in tenths: 12.3 becomes 123, and 45.6
            // with E becomes 456.
            App.Get<TextBox>(form, "txtLatitude").Text = "12.3";
            App.Get<TextBox>(form, "txtLongitude").Text = "45.6";
            App.Get<ComboBox>(form, "cboEW").SelectedItem = "E";
            using (Modals modals = new Modals())
            {
                foreach (string v in new[] { "v5.40", "v6.02" })
                {
                    App.Get<ComboBox>(form, "cboFirmware").SelectedItem = v;
                    Assert.Equal(new[] { "USER DEFINED", "USER DEFINED", "USER DEFINED", "123", "456" },
                        new[] { "Country", "State", "City", "Latitude", "Longitude" }.Select(p => App.Name(form, "TimeClockLocation", p)));
                    Assert.Equal("12.3", App.Get<TextBox>(form, "txtLatitude").Text);
                    Assert.Equal("E", App.Get<ComboBox>(form, "cboEW").Text);
                }
                Assert.Empty(modals.Messages);
            }
            form.Close();
        }

        [Fact]
        public void OlderVersionFileOpensAndSavesUnderIt()
        {
            string file = Path.Combine(Path.GetTempPath(), "sup-tests-v540.qsg");
            // Every modal form in this test is treated as a file dialog and given the same file,
            // which is how File > Open below picks it.
            using (Modals modals = new Modals(f => Modals.ChooseFile(f, file)))
            {
                MainForm form = App.Start();
                App.Get<ComboBox>(form, "cboFirmware").SelectedItem = "v5.40";
                App.Get<ComboBox>(form, "cboCity").SelectedItem = "ROCHESTER";
                App.Get<DataGridView>(form, "dataZoneInfo").Rows[0].Cells["ZoneLabel"].Value = "Hall";
                Assert.True(App.Get<Database>(form, "db").SaveFile(file, App.Get<Config>(form, "cfg")));
                form.Close();

                form = App.Start();
                App.Click(form, "openToolStripMenuItem");
                // The first pass checks the opened file. The second checks the file after a save
                // and reopen, which must still be written as v5.40.
                for (int i = 0; i < 2; i++)
                {
                    Assert.Equal("v5.40", App.Get<ComboBox>(form, "cboFirmware").Text);
                    Assert.Equal("v5.40", App.Get<Config>(form, "cfg").GetVersion());
                    Assert.Equal("NEW YORK", App.Get<ComboBox>(form, "cboState").Text);
                    Assert.Equal("ROCHESTER", App.Get<ComboBox>(form, "cboCity").Text);
                    Assert.Equal("432", App.Name(form, "TimeClockLocation", "Latitude"));
                    Assert.Equal("Hall", App.Get<DataGridView>(form, "dataZoneInfo").Rows[0].Cells["ZoneLabel"].Value);
                    form = App.SaveAndReopen(form);
                    Assert.StartsWith("<Database version=\"v5.40\"", File.ReadAllText(Path.Combine(Path.GetTempPath(), "sup-tests-reopen.qsg")));
                }

                // Switching to v6.02 after loading keeps the place and its latitude and gives the
                // names in mixed case.
                App.Get<ComboBox>(form, "cboFirmware").SelectedItem = "v6.02";
                Assert.Equal(new[] { "New York", "Rochester", "432" }, new[] { "State", "City", "Latitude" }.Select(p => App.Name(form, "TimeClockLocation", p)));
                Assert.Empty(modals.Messages);
                form.Close();
            }
        }

        [Fact]
        public void OlderUnitSelectsTheOlderConfiguration()
        {
            MainForm form = Connected("v5.40");
            // A device reporting v5.40 moves the window to the v5.40 configuration when it
            // connects.
            Assert.StartsWith("Device: 12345678 (v5.40)|Disconnect|True|False", State(form));
            Assert.Equal("v5.40", App.Get<ComboBox>(form, "cboFirmware").Text);
            Assert.Equal("v5.40", App.Get<Config>(form, "cfg").GetVersion());
            Assert.Equal("NEW YORK", App.Name(form, "TimeClockLocation", "State"));
            Assert.Equal("ALBANY", App.Get<ComboBox>(form, "cboCity").Text);
            form.Close();
        }
    }
}
