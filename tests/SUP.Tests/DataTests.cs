/*
 * Checks Config and Database directly, without the main window: loading Config.cfg against its
 * schema, choosing a version and model, turning a part's names into bytes and back under each
 * version's byte order, range checks, a database round trip through a saved file, and the bounds
 * Database keeps on items, parts and occurrences. The event test builds its Event list by hand.
 * Tests that need a configuration get it from App.LoadConfig, which asserts that loading and
 * selection succeed, so a broken Config.cfg fails there before the test's own asserts.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Xunit;

namespace SUP.Tests
{
    public class DataTests
    {
        [Fact]
        public void ConfigLoadsListsAndSetsItsConfigurations()
        {
            Config cfg = new Config();
            Assert.True(cfg.LoadXML(App.Data("Config.cfg")));
            // Configurations are listed as version:model, in the order Config.cfg holds them.
            Assert.Equal(new List<string> { "v6.02:SUP-6Z", "v5.40:SUP-6Z" }, cfg.GetAvailableConfigurations());

            Assert.True(cfg.SetConfiguration("v6.02", "SUP-6Z"));
            Assert.Equal("v6.02:SUP-6Z", cfg.GetConfiguration());
            Assert.Equal(6, cfg.GetItem("ZoneInfo").Occurances);
            // An unknown version is answered with false rather than an exception.
            Assert.False(cfg.SetConfiguration("v9.99", "SUP-6Z"));
        }

        [Fact]
        public void ConfigRefusesADocumentThatBreaksTheSchema()
        {
            string file = Path.Combine(Path.GetTempPath(), "sup-tests-broken.cfg");
            // Replace renames every Part element, so the document no longer fits Config.xsd, and
            // LoadXML has to report that with false.
            File.WriteAllText(file, File.ReadAllText(App.Data("Config.cfg")).Replace("<Part ", "<Bit "));
            Assert.False(new Config().LoadXML(file));
        }

        [Fact]
        public void ConfigNamesAndValuesFollowTheVersionsByteOrder()
        {
            // From 5.5 on the location's numbers are big-endian.
            Config cfg = App.LoadConfig("v6.02");
            // 0x01AB is 1 × 256 + 171 = 427, high byte first; the v5.40 check below expects the
            // same two bytes swapped.
            Assert.Equal(new byte[] { 0x01, 0xAB }, cfg.GetValueFromName("TimeClockLocation", "Latitude", "427"));
            Assert.Equal("427", cfg.GetNameFromValue("TimeClockLocation", "Latitude", new byte[] { 0x01, 0xAB }));
            // A negative value has to survive the trip from name to bytes and back.
            Assert.Equal("-738", cfg.GetNameFromValue("TimeClockLocation", "Longitude", cfg.GetValueFromName("TimeClockLocation", "Longitude", "-738")));

            cfg = App.LoadConfig("v5.40");
            Assert.Equal(new byte[] { 0xAB, 0x01 }, cfg.GetValueFromName("TimeClockLocation", "Latitude", "427"));

            // Values outside a part's names or range are refused.
            Assert.True(cfg.CheckValue("Switchleg", "LowEndTrims", 0, new byte[] { 45 }));
            // These checks run against v5.40, because cfg was reloaded above. LowEndTrims allows
            // 45 but not 46, and 0x05A0 is 5 × 256 + 160 = 1440 minutes, a whole day, which
            // MinutesFromMidnight refuses.
            Assert.False(cfg.CheckValue("Switchleg", "LowEndTrims", 0, new byte[] { 46 }));
            Assert.False(cfg.CheckValue("TimeClockEvents", "MinutesFromMidnight", 0, new byte[] { 0x05, 0xA0 }));
            Assert.False(cfg.CheckValue("AfterHours", "Mode", 0, new byte[] { 0x7F }));
        }

        [Fact]
        public void DatabaseDefaultsSavedAndLoadedGiveTheSameBytes()
        {
            Config cfg = App.LoadConfig();
            Database db = new Database();
            db.InitializeDatabase(cfg);
            byte[] label = cfg.GetValueFromName("SceneInfo", "Label", "Evening");
            // Occurrence 3 is moved off its default, so the comparison below also covers a value
            // that can only have come from the saved file.
            Assert.True(db.UpdatePart("SceneInfo", "Label", 3, label));

            string file = Path.Combine(Path.GetTempPath(), "sup-tests-db.qsg");
            Assert.True(db.SaveFile(file, cfg));

            Database loaded = new Database();
            // GetSavedConfig reads the version and model from the file before any data is loaded.
            KeyValuePair<string, string> saved = loaded.GetSavedConfig(file);
            Assert.Equal(new KeyValuePair<string, string>("v6.02", "SUP-6Z"), saved);
            // The second database is sized from the configuration before LoadFile fills it.
            loaded.InitializeDatabase(cfg);
            Assert.True(loaded.LoadFile(file));

            foreach (string item in cfg.GetAllItems().Keys)
            {
                byte[,] a = null, b = null;
                Assert.True(db.GetDataFromEntry(item, ref a));
                Assert.True(loaded.GetDataFromEntry(item, ref b));
                // Each item's whole occurrence-by-byte array has to match, not only the changed
                // label.
                Assert.Equal(a, b);
            }
            byte[] read = new byte[label.Length];
            Assert.True(loaded.GetPartValue("SceneInfo", "Label", 3, ref read));
            Assert.Equal("Evening", cfg.GetNameFromValue("SceneInfo", "Label", read));
        }

        [Fact]
        public void EntryWritesAPartAtItsOffsetAndRefusesUnknownPlaces()
        {
            Config cfg = App.LoadConfig();
            Database db = new Database();
            db.InitializeDatabase(cfg);
            Item item = cfg.GetItem("OccupancyLevels");
            Part occupied = item.Parts["OccupiedLevel"];
            Part unoccupied = item.Parts["UnoccupiedLevel"];

            byte[,] before = null;
            db.GetDataFromEntry("OccupancyLevels", ref before);
            Assert.True(db.UpdatePart("OccupancyLevels", "OccupiedLevel", 2, new byte[] { 0x5A }));

            byte[,] after = null;
            db.GetDataFromEntry("OccupancyLevels", ref after);
            // The part lands at row 2, column Offset. Putting the old byte back must give the
            // earlier array, which shows that no other byte moved.
            Assert.Equal(0x5A, after[2, occupied.Offset]);
            after[2, occupied.Offset] = before[2, occupied.Offset];
            Assert.Equal(before, after);

            byte[] read = new byte[1];
            Assert.True(db.GetPartValue("OccupancyLevels", "UnoccupiedLevel", 2, ref read));
            Assert.Equal(before[2, unoccupied.Offset], read[0]);

            Assert.False(db.UpdatePart("OccupancyLevels", "NoSuchPart", 0, new byte[] { 1 }));
            // Occurrences run from 0 to Occurances - 1, so Occurances itself and -1 are both out
            // of range; an array one row larger than the item is refused as a whole.
            Assert.False(db.UpdatePart("OccupancyLevels", "OccupiedLevel", item.Occurances, new byte[] { 1 }));
            Assert.False(db.GetPartValue("OccupancyLevels", "OccupiedLevel", -1, ref read));
            Assert.False(db.UpdateEntry("OccupancyLevels", new byte[item.Occurances + 1, item.Size]));
        }

        [Fact]
        public void EventsOfOneTypeAtOneTimeSortWithoutError()
        {
            List<Event> day = new List<Event>();
            DateTime noon = new DateTime(2026, 1, 1, 12, 0, 0);
            for (int i = 0; i < 25; i++)
            {
                // i % 17 repeats eight of the numbers, so the sort has to compare events that are
                // equal.
                day.Add(new Event(true, "Time of Day", noon, i % 17, true));
            }
            day.Add(new Event(true, "Before Sunset", noon.AddHours(-11), 1, true));
            day.Add(new Event(true, "Before Sunset", noon.AddHours(-10), 1, true));
            day.Add(new Event(false, "Time of Day", noon, 0, true));
            day.Add(new Event(true, "Time of Day", noon.AddHours(-1), 0, true));

            // Expected order: enabled Time of Day events by time, then the Before Sunset events,
            // then the disabled event last, even though its time is noon.
            day.Sort();

            Assert.Equal(11, day[0].Time.Hour);
            Assert.All(day.GetRange(1, 25), e => Assert.Equal(12, e.Time.Hour));
            // Before events count down from the later offset.
            Assert.Equal(new[] { 2, 1 }, new[] { day[26].Time.Hour, day[27].Time.Hour });
            Assert.False(day[28].Enabled);
        }
    }
}
