/*
 * Sets MainForm's timeclock location, time format, daylight-saving, after-hours, occupancy and
 * daylight controls directly. Through App.Name and App.Part it checks that each change lands in
 * the form's records at once, and again after App.SaveAndReopen rebuilds the form from the saved
 * file. Coordinates are stored as signed tenths of a degree, with the sign from N/S and E/W; grid
 * ticks are bitmasks with bit n for row n. The last test saves through File > Save with edits
 * still open, to check that pending ticks and picks are written.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using Xunit;

namespace SUP.Tests
{
    public class TimeclockSensorsTests
    {
        private static ComboBox Combo(MainForm form, string name)
        {
            return App.Get<ComboBox>(form, name);
        }

        private static void Check(MainForm form, string name)
        {
            App.Get<RadioButton>(form, name).Checked = true;
        }

        private static bool IsChecked(MainForm form, string name)
        {
            return App.Get<RadioButton>(form, name).Checked;
        }

        private static TextBox Box(MainForm form, string name)
        {
            return App.Get<TextBox>(form, name);
        }

        private static NumericUpDown Num(MainForm form, string name)
        {
            return App.Get<NumericUpDown>(form, name);
        }

        private static string Loc(MainForm form, string part)
        {
            return App.Name(form, "TimeClockLocation", part);
        }

        [Fact]
        public void TimeFormatAndCityLandAndSurviveReopen()
        {
            MainForm form = App.Start();
            // Checking the radio stores the format at once; no save is needed for App.Name to see
            // it.
            Check(form, "rdo24Hr");
            Assert.Equal("24 Hr", App.Name(form, "TimeClockSetting", "TimeFormat"));

            Combo(form, "cboState").SelectedItem = "Texas";
            // Choosing a state fills the city list, here with three cities.
            Assert.Equal(new object[] { "Austin", "Dallas", "Houston" }, new ArrayList(Combo(form, "cboCity").Items).ToArray());
            Combo(form, "cboCity").SelectedItem = "Houston";
            // Coordinates are tenths of a degree with west negative: 298 is 29.8 and -954 is 95.4
            // W.
            Assert.Equal(new[] { "USA", "Texas", "Houston", "298", "-954", "GMT-06:00" },
                new[] { Loc(form, "Country"), Loc(form, "State"), Loc(form, "City"), Loc(form, "Latitude"), Loc(form, "Longitude"), Loc(form, "TimeZone") });

            // Reopening restores the country/state/city mode and all three selections.
            form = App.SaveAndReopen(form);
            Assert.True(IsChecked(form, "rdo24Hr"));
            Assert.False(IsChecked(form, "rdo12Hr"));
            Assert.True(IsChecked(form, "rdoCountryStateCity"));
            Assert.Equal(new[] { "USA", "Texas", "Houston" },
                new[] { Combo(form, "cboCountry").Text, Combo(form, "cboState").Text, Combo(form, "cboCity").Text });
            Assert.Equal(new[] { "Texas", "Houston", "298", "GMT-06:00" },
                new[] { Loc(form, "State"), Loc(form, "City"), Loc(form, "Latitude"), Loc(form, "TimeZone") });

            // The city file's coordinates are read the same where the system writes decimals with a comma.
            App.InCommaCulture(() => Combo(form, "cboCity").SelectedItem = "Dallas");
            // Dallas is stored as 328 and -968 even under the comma culture, so the city file's
            // decimal points are not read with the current culture's separator.
            Assert.Equal(new[] { "328", "-968" }, new[] { Loc(form, "Latitude"), Loc(form, "Longitude") });

            // A country without states: its cities follow at once and the state list hides.
            Combo(form, "cboCountry").SelectedItem = "UK";
            // With no states, selecting UK fills the cities and picks London, stores USER DEFINED
            // as the State field and disables the state list.
            Assert.Equal("London", Combo(form, "cboCity").Text);
            Assert.False(Combo(form, "cboState").Enabled);
            // London's longitude -1 is 0.1 degree west.
            Assert.Equal(new[] { "UK", "USER DEFINED", "London", "515", "-1", "GMT+00:00" },
                new[] { Loc(form, "Country"), Loc(form, "State"), Loc(form, "City"), Loc(form, "Latitude"), Loc(form, "Longitude"), Loc(form, "TimeZone") });
            form = App.SaveAndReopen(form);
            Assert.Equal(new[] { "UK", "London" }, new[] { Combo(form, "cboCountry").Text, Combo(form, "cboCity").Text });
            Assert.Equal(new[] { "UK", "USER DEFINED", "London", "515" },
                new[] { Loc(form, "Country"), Loc(form, "State"), Loc(form, "City"), Loc(form, "Latitude") });
            form.Close();
        }

        [Fact]
        public void LatLongLandsClampedAndSurvivesReopen()
        {
            MainForm form = App.Start();
            using (Modals modals = new Modals())
            {
                // Switching to lat/long stores USER DEFINED as the country and disables the city
                // list; the boxes start at 42.7 N, 73.8 W, GMT-05:00.
                Check(form, "rdoLatLong");
                Assert.Equal("USER DEFINED", Loc(form, "Country"));
                Assert.False(Combo(form, "cboCity").Enabled);
                Assert.Equal(new[] { "42.7", "N", "73.8", "W", "GMT-05:00" },
                    new[] { Box(form, "txtLatitude").Text, Combo(form, "cboNS").Text, Box(form, "txtLongitude").Text, Combo(form, "cboEW").Text, Combo(form, "cboTimeZone").Text });

                Combo(form, "cboNS").SelectedItem = "S";
                Box(form, "txtLatitude").Text = "33.9";
                // Longitude is stored the moment its text changes, using the direction selected at
                // that time: 151.2 under W lands as -1512, and choosing E then flips it to 1512.
                Box(form, "txtLongitude").Text = "151.2";
                Assert.Equal("-1512", Loc(form, "Longitude"));
                Combo(form, "cboEW").SelectedItem = "E";
                Combo(form, "cboTimeZone").SelectedItem = "GMT+10:00";
                Assert.Equal(new[] { "-339", "1512", "GMT+10:00" }, new[] { Loc(form, "Latitude"), Loc(form, "Longitude"), Loc(form, "TimeZone") });
                // 33.8 typed under the comma culture still lands as -338, with S giving the sign.
                App.InCommaCulture(() => Box(form, "txtLatitude").Text = "33.8");
                Assert.Equal("-338", Loc(form, "Latitude"));
                Assert.Empty(modals.Messages);

                // Out-of-range text is clamped with one message per box: 95 becomes 90.0 and 200.5
                // becomes 180.0, stored as -900 (S) and 1800 (E).
                Box(form, "txtLatitude").Text = "95";
                Box(form, "txtLongitude").Text = "200.5";
                Assert.Equal(new[] { "The value must be between 0.0 and 90.0", "The value must be between 0.0 and 180.0" }, modals.Messages);
                Assert.Equal(new[] { "90.0", "180.0" }, new[] { Box(form, "txtLatitude").Text, Box(form, "txtLongitude").Text });
                Assert.Equal(new[] { "-900", "1800" }, new[] { Loc(form, "Latitude"), Loc(form, "Longitude") });

                form = App.SaveAndReopen(form);
                Assert.True(IsChecked(form, "rdoLatLong"));
                Assert.Equal(new[] { "90.0", "S", "180.0", "E", "GMT+10:00" },
                    new[] { Box(form, "txtLatitude").Text, Combo(form, "cboNS").Text, Box(form, "txtLongitude").Text, Combo(form, "cboEW").Text, Combo(form, "cboTimeZone").Text });
                Assert.Equal(new[] { "USER DEFINED", "-900", "1800", "GMT+10:00" }, new[] { Loc(form, "Country"), Loc(form, "Latitude"), Loc(form, "Longitude"), Loc(form, "TimeZone") });
                // Still two messages: loading the clamped values on reopen raises no new one.
                Assert.Equal(2, modals.Messages.Count);
            }
            form.Close();
        }

        /// <summary>
        /// DstCombos and DstParts are parallel: index i of each names the control and the record
        /// field for the same value, so both must keep the same order.
        /// </summary>
        private static readonly string[] DstCombos = { "cboDSTStartMonth", "cboDSTStartWeek", "cboDSTStartDay", "cboDSTEndMonth", "cboDSTEndWeek", "cboDSTEndDay", "cboDSTChangeTime" };
        private static readonly string[] DstParts = { "StartMonth", "StartWeek", "StartDay", "EndMonth", "EndWeek", "EndDay", "ChangeTime" };

        private static string[] DstDb(MainForm form)
        {
            return Array.ConvertAll(DstParts, p => App.Name(form, "TimeClockDayLightSaving", p));
        }

        [Fact]
        public void DaylightSavingDatesLandAndSurviveReopen()
        {
            // custom follows the order of DstCombos.
            string[] custom = { "April", "First", "Saturday", "October", "Last", "Friday", "3:00 AM" };
            MainForm form = App.Start();
            // Mode Other enables all seven date combos, and each is asserted enabled before it is
            // set.
            Combo(form, "cboDSTMode").SelectedItem = "Other";
            for (int i = 0; i < DstCombos.Length; i++)
            {
                Assert.True(Combo(form, DstCombos[i]).Enabled);
                Combo(form, DstCombos[i]).SelectedItem = custom[i];
            }
            Assert.Equal("Other", App.Name(form, "TimeClockDayLightSaving", "Mode"));
            Assert.Equal(custom, DstDb(form));

            form = App.SaveAndReopen(form);
            Assert.True(IsChecked(form, "rdoEnableDST"));
            Assert.Equal("Other", Combo(form, "cboDSTMode").Text);
            Assert.Equal(custom, Array.ConvertAll(DstCombos, c => Combo(form, c).Text));
            Assert.Equal(custom, DstDb(form));

            // Disabling stores Enabled as 0 and disables the mode combo; the reopened form keeps
            // the date combos disabled.
            Check(form, "rdoDisableDST");
            Assert.Equal("0", App.Name(form, "TimeClockDayLightSaving", "Enabled"));
            Assert.False(Combo(form, "cboDSTMode").Enabled);
            form = App.SaveAndReopen(form);
            Assert.True(IsChecked(form, "rdoDisableDST"));
            Assert.False(Combo(form, "cboDSTStartMonth").Enabled);

            // Turned on again, the mode can be chosen; USA 2007 puts back the fixed dates.
            Check(form, "rdoEnableDST");
            Assert.Equal("1", App.Name(form, "TimeClockDayLightSaving", "Enabled"));
            // Turning the feature back on keeps the mode that was chosen before it was disabled.
            Assert.Equal("Other", Combo(form, "cboDSTMode").Text);
            // USA 2007 disables the date combos and overwrites the custom values with its fixed
            // dates.
            Combo(form, "cboDSTMode").SelectedItem = "USA 2007";
            Assert.False(Combo(form, "cboDSTStartMonth").Enabled);
            Assert.Equal(new[] { "March", "Second", "Sunday", "November", "First", "Sunday", "2:00 AM" }, DstDb(form));
            form.Close();
        }

        [Fact]
        public void AfterHoursSettingsLandAndSurviveReopen()
        {
            MainForm form = App.Start();
            // Enabling after-hours enables its numeric boxes, and each value lands in the
            // AfterHours record at once.
            Check(form, "rdoAHEnable");
            Assert.True(Num(form, "numDelayToFlash").Enabled);
            Num(form, "numDelayToFlash").Value = 90;
            Num(form, "numDelayToOff").Value = 30;
            Num(form, "numFlashCount").Value = 3;
            Combo(form, "cboAhAction").SelectedItem = "Scene 5";
            Assert.Equal(new[] { "Enabled", "90", "30", "3", "Scene 5" },
                Array.ConvertAll(new[] { "Mode", "DelayToFlash", "DelayToOff", "FlashCount", "Scene" }, p => App.Name(form, "AfterHours", p)));

            form = App.SaveAndReopen(form);
            Assert.True(IsChecked(form, "rdoAHEnable"));
            Assert.Equal(new[] { 90m, 30m, 3m }, new[] { Num(form, "numDelayToFlash").Value, Num(form, "numDelayToOff").Value, Num(form, "numFlashCount").Value });
            Assert.Equal("Scene 5", Combo(form, "cboAhAction").Text);

            // Follow is stored as the mode and disables the action combo, yet the reopened record
            // keeps DelayToFlash at 90.
            Check(form, "rdoAHFollow");
            Assert.Equal("Follow", App.Name(form, "AfterHours", "Mode"));
            Assert.False(Combo(form, "cboAhAction").Enabled);
            form = App.SaveAndReopen(form);
            Assert.True(IsChecked(form, "rdoAHFollow"));
            Assert.Equal("90", App.Name(form, "AfterHours", "DelayToFlash"));
            form.Close();
        }

        [Fact]
        public void OccupancySettingsAndZoneLevelsLandAndSurviveReopen()
        {
            MainForm form = App.Start();
            App.Get<TabControl>(form, "tabSections").SelectedTab = App.Get<TabPage>(form, "tabSensors");
            Combo(form, "cboOccupancyMode").SelectedItem = "Scene Mode";
            // Action indexes 3 and 16 land as Scene 3 and Scene 16.
            Combo(form, "cboOccupiedAction").SelectedIndex = 3;
            Combo(form, "cboUnoccupiedAction").SelectedIndex = 16;
            Num(form, "numGracePeriod").Value = 30;
            Num(form, "numAutoTurnoff").Value = 45;
            Num(form, "numVacancyDelay").Value = 5;
            Combo(form, "cboZoneFade").SelectedItem = "10 sec";
            Assert.Equal("Scene Mode", App.Name(form, "OccupancyMode", "OccupancyMode"));
            Assert.Equal(new[] { "Scene 3", "Scene 16", "30", "45", "5", "10 sec" },
                Array.ConvertAll(new[] { "OccupiedScene", "UnoccupiedScene", "GracePeriod", "TurnoffTimer", "VacancyDelay", "ZoneModeFade" }, p => App.Name(form, "OccupancyInfo", p)));

            DataGridView grid = App.Get<DataGridView>(form, "dataOccLevels");
            // Scene mode hides the levels grid; zone mode shows its six rows and hides the
            // occupied action combo.
            Assert.False(grid.Visible);
            Combo(form, "cboOccupancyMode").SelectedItem = "Zone Mode";
            Assert.True(grid.Visible);
            Assert.False(Combo(form, "cboOccupiedAction").Visible);
            Assert.Equal(6, grid.Rows.Count);
            // A level of 50% lands as 128 and 20% as 51, matching the percentage of 255 rounded:
            // 0.5*255 = 127.5 gives 128.
            grid.Rows[1].Cells["OccLevel"].Value = "50%";
            grid.Rows[2].Cells["OccAffected"].Value = true;
            grid.Rows[0].Cells["UnoccLevel"].Value = "20%";
            grid.Rows[3].Cells["UnoccAffected"].Value = true;
            Assert.Equal(new byte[] { 128 }, App.Part(form, "OccupancyLevels", "OccupiedLevel", 1));
            Assert.Equal(new byte[] { 51 }, App.Part(form, "OccupancyLevels", "UnoccupiedLevel", 0));
            // Affected ticks form a 4-byte bitmask with bit n for row n: row 2 gives 4 and row 3
            // gives 8.
            Assert.Equal(new byte[] { 4, 0, 0, 0 }, App.Part(form, "OccupancyAffected", "OccupiedAffected"));
            Assert.Equal(new byte[] { 8, 0, 0, 0 }, App.Part(form, "OccupancyAffected", "UnoccupiedAffected"));
            // A row ticked as affected has its level cell made read-only.
            Assert.True(grid.Rows[2].Cells["OccLevel"].ReadOnly);

            form = App.SaveAndReopen(form);
            grid = App.Get<DataGridView>(form, "dataOccLevels");
            Assert.Equal("Zone Mode", Combo(form, "cboOccupancyMode").Text);
            // Untouched levels read back as 100%.
            Assert.Equal(new object[] { "100%", "50%", "100%" }, new[] { grid.Rows[0].Cells["OccLevel"].Value, grid.Rows[1].Cells["OccLevel"].Value, grid.Rows[2].Cells["OccLevel"].Value });
            Assert.Equal("20%", grid.Rows[0].Cells["UnoccLevel"].Value);
            Assert.Equal(new object[] { false, true, false, true }, new[] { grid.Rows[1].Cells["OccAffected"].Value, grid.Rows[2].Cells["OccAffected"].Value, grid.Rows[2].Cells["UnoccAffected"].Value, grid.Rows[3].Cells["UnoccAffected"].Value });
            Assert.True(grid.Rows[3].Cells["UnoccLevel"].ReadOnly);
            Assert.Equal(new[] { 30m, 45m, 5m }, new[] { Num(form, "numGracePeriod").Value, Num(form, "numAutoTurnoff").Value, Num(form, "numVacancyDelay").Value });
            Assert.Equal("10 sec", Combo(form, "cboZoneFade").Text);

            // Back in scene mode, the earlier action indexes are still selected.
            Combo(form, "cboOccupancyMode").SelectedItem = "Scene Mode";
            Assert.Equal(new[] { 3, 16 }, new[] { Combo(form, "cboOccupiedAction").SelectedIndex, Combo(form, "cboUnoccupiedAction").SelectedIndex });
            form.Close();
        }

        [Fact]
        public void DaylightModeAndScenesLandAndSurviveReopen()
        {
            MainForm form = App.Start();
            Combo(form, "cboDaylightMode").SelectedItem = "Enabled";
            DataGridView grid = App.Get<DataGridView>(form, "dataDaylightEnabled");
            // The daylight grid's 17 rows map to bits 0 to 16 of a 4-byte mask.
            Assert.Equal(17, grid.Rows.Count);
            grid.Rows[0].Cells["Enabled"].Value = true;
            grid.Rows[5].Cells["Enabled"].Value = true;
            grid.Rows[16].Cells["Enabled"].Value = true;
            grid.Rows[16].Cells["Enabled"].Value = false;
            Assert.Equal("Enabled", App.Name(form, "DaylightMode", "DaylightMode"));
            // Rows 0 and 5 give 1 + 32 = 0x21. Row 16, ticked and then unticked, leaves byte 2 at
            // 0, so the untick is stored too.
            Assert.Equal(new byte[] { 0x21, 0, 0, 0 }, App.Part(form, "DaylightEnabled", "DaylightEnabled"));

            form = App.SaveAndReopen(form);
            grid = App.Get<DataGridView>(form, "dataDaylightEnabled");
            Assert.Equal("Enabled", Combo(form, "cboDaylightMode").Text);
            Assert.Equal(new object[] { true, false, true, false }, new[] { grid.Rows[0].Cells["Enabled"].Value, grid.Rows[1].Cells["Enabled"].Value, grid.Rows[5].Cells["Enabled"].Value, grid.Rows[16].Cells["Enabled"].Value });
            form.Close();
        }

        /// <summary>Saves through File > Save and opens the file in a second window.</summary>
        private static MainForm SaveThroughTheMenuAndOpen(MainForm form)
        {
            string file = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "sup-tests-ticks.qsg");
            // Deleting any earlier copy means the second window can only load what this save
            // wrote.
            System.IO.File.Delete(file);
            // The Modals callback answers the save-file dialog with that path.
            using (new Modals(f => Modals.ChooseFile(f, file)))
            {
                App.Click(form, "saveToolStripMenuItem");
            }
            // The file opens in a separate form, so the first form and its open edits stay usable
            // for the next save.
            return App.Start(file);
        }

        [Fact]
        public void TheLastTickOrPickInEachGridIsSaved()
        {
            MainForm form = App.Start();
            TabControl tabs = App.Get<TabControl>(form, "tabSections");
            tabs.SelectedTab = App.Get<TabPage>(form, "tabSensors");
            Combo(form, "cboDaylightMode").SelectedItem = "Enabled";
            Combo(form, "cboOccupancyMode").SelectedItem = "Zone Mode";
            Application.DoEvents();
            DataGridView daylight = App.Get<DataGridView>(form, "dataDaylightEnabled");
            DataGridView occupancy = App.Get<DataGridView>(form, "dataOccLevels");
            // The ticks are made by clicking cells rather than by setting values, so the last one
            // may still be pending in the grid when saving.
            App.ClickCell(occupancy, occupancy.Columns["OccAffected"].Index, 2);
            App.ClickCell(daylight, daylight.Columns["Enabled"].Index, 3);
            App.ClickCell(daylight, daylight.Columns["Enabled"].Index, 7);
            // A level picked from a drop-down, with its cell still being edited.
            occupancy.CurrentCell = occupancy.Rows[1].Cells["OccLevel"];
            occupancy.BeginEdit(true);
            ((ComboBox)occupancy.EditingControl).SelectedItem = "95%";
            MainForm saved = SaveThroughTheMenuAndOpen(form);
            // The save runs with the level edit still open. 0x88 is daylight rows 3 and 7 (8 +
            // 128), 4 is occupancy row 2, and 95% lands as 0xF2, since 0.95*255 = 242.25.
            Assert.Equal(new byte[] { 0x88, 4, 0xF2 }, new[] { App.Part(saved, "DaylightEnabled", "DaylightEnabled")[0], App.Part(saved, "OccupancyAffected", "OccupiedAffected")[0], App.Part(saved, "OccupancyLevels", "OccupiedLevel", 1)[0] });
            saved.Close();

            // A zone's tick belongs to the scene shown when it was made, not to the next one chosen.
            tabs.SelectedTab = App.Get<TabPage>(form, "tabScenes");
            Application.DoEvents();
            DataGridView scenes = App.Get<DataGridView>(form, "dataSceneInfo");
            DataGridView levels = App.Get<DataGridView>(form, "dataZoneLevels");
            App.ClickCell(scenes, scenes.Columns["SceneLabel"].Index, 3);
            App.ClickCell(levels, levels.Columns["Unaffected"].Index, 4);
            App.ClickCell(scenes, scenes.Columns["SceneLabel"].Index, 5);
            saved = SaveThroughTheMenuAndOpen(form);
            // Ticking zone 4 while scene 3 is shown sets bit 4 (0x10) in scene 3's bitmap. Moving
            // straight to scene 5 must not carry the tick, so scene 5's byte stays 0.
            Assert.Equal(new byte[] { 0x10, 0 }, new[] { App.Part(saved, "SceneInfo", "UnaffectedBitmap", 3)[0], App.Part(saved, "SceneInfo", "UnaffectedBitmap", 5)[0] });
            saved.Close();
            form.Close();
        }
    }
}
