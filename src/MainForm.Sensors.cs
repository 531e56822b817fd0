/*
 * Binds the sensor settings page of the form to the `cfg` configuration and the `db` store.
 * UpdateSensorControls reads each occupancy, daylight and timer part from `db` and turns it into
 * display text, a percentage or a checkbox state. It then fills the zone grid, the scene grid and
 * the combo and numeric controls, hiding or disabling any control whose part `cfg` does not report
 * as valid. The event handlers run the same path in reverse: they turn an edited control value
 * back into bytes and store it with db.UpdatePart, and a change of occupancy mode stores the new
 * mode and rebuilds the whole page. Level parts hold one byte scaled 0–255 and are shown as 0–100
 * percent, while the affected and daylight flags are bits of one shared integer part, so a grid
 * row index doubles as the bit number.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

namespace SUP {
    public partial class MainForm : Form {
        /// <summary>
        /// Clears and refills both grids on every call, so it can run again whenever a setting
        /// changes which controls apply, as the occupancy mode handler does. Each block follows one
        /// pattern: ask `cfg` whether the part is valid and hide or disable its control if not.
        /// Otherwise it sizes a buffer from the part and fills the control only when
        /// db.GetPartValue succeeds. A failed read leaves a new cell empty and leaves an existing
        /// control at whatever value it already had.
        /// </summary>
        public void UpdateSensorControls()
        {
            // Scratch buffer that is reallocated for each part with that part's own byte size,
            // because the parts differ in length.
            byte[] value;

            //get the zone count so that the Occupancy Levels combo can be populated
            int sceneCount = 16;
            int zoneCount;
            // A missing selection or any parse failure falls back to the same default zone count,
            // so the grid is never left without a row count.
            try
            {
                if (cboNumZones.SelectedItem != null)
                    zoneCount = int.Parse(cboNumZones.SelectedItem.ToString());
                else
                    zoneCount = 6; //default value based on 729 config
            }
            catch
            {
                zoneCount = 6; //default value based on 729 config
            }

            // The grid is cleared before visibility is decided, so a hidden grid never keeps rows
            // from an earlier call.
            dataOccLevels.Rows.Clear();
            // The zone grid and the two single action combos take turns. The grid is used only
            // when the OccupancyLevels item is valid and the mode text is exactly "Zone Mode", and
            // otherwise the action combos and their labels are shown.
            if (!cfg.CheckItemValidity("OccupancyLevels") || cboOccupancyMode.Text != "Zone Mode")
            {
                dataOccLevels.Enabled = false;
                dataOccLevels.Visible = false;
                occupiedActionLabel.Visible = true;
                unoccupiedActionLabel.Visible = true;
                cboOccupiedAction.Visible = true;
                cboUnoccupiedAction.Visible = true;
            }
            else
            {
                dataOccLevels.Enabled = true;
                dataOccLevels.Visible = true;
                occupiedActionLabel.Visible = false;
                unoccupiedActionLabel.Visible = false;
                cboOccupiedAction.Visible = false;
                cboUnoccupiedAction.Visible = false;

                dataOccLevels.Rows.Clear();
                // Row i stands for zone i+1. Row i also uses bit i in both affected masks, and row
                // i is the index passed to the per-zone level reads.
                for (int i = 0; i < zoneCount; i++)
                {
                    //add labels and populate data
                    DataGridViewTextBoxCell labelCell = new DataGridViewTextBoxCell();
                    // Every cell is created for every row, even when its column ends up hidden, so
                    // each row always holds five cells in column order.
                    DataGridViewComboBoxCell occlevelcell = new DataGridViewComboBoxCell();
                    DataGridViewCheckBoxCell occAffectedCell = new DataGridViewCheckBoxCell();
                    DataGridViewComboBoxCell unocclevelcell = new DataGridViewComboBoxCell();
                    DataGridViewCheckBoxCell unoccAffectedCell = new DataGridViewCheckBoxCell();

                    //Get the label info
                    if (!cfg.CheckItemPartValidity("ZoneInfo", "Label"))
                    {
                        // Column visibility is set again on every row even though the check does
                        // not depend on i, and every pass writes the same result.
                        dataOccLevels.Columns["ZoneLabel"].Visible = false;
                    }
                    else
                    {
                        dataOccLevels.Columns["ZoneLabel"].Visible = true;
                        Part part = cfg.GetPart("ZoneInfo", "Label");
                        // Part sizes are treated as bits and rounded up to whole bytes, for
                        // example 12 bits gives (12 + 7) / 8 = 2 bytes.
                        int partByteSize = (part.Size + 7) / 8;

                        // Room is kept for the "N: " prefix that stored labels carry. With a
                        // 20-byte label part, zone 9 allows 17 characters and zone 10 allows 16,
                        // and the digit count comes from the one-based zone number i+1.
                        if (i + 1 < 10)
                        {
                            labelCell.MaxInputLength = partByteSize - 3; //Remove "0: " from original value
                        }
                        else
                        {
                            labelCell.MaxInputLength = partByteSize - 4;  //Remove "00: " from original value
                        }
                        value = new byte[(part.Size + 7) / 8];
                        if (db.GetPartValue("ZoneInfo", "Label", i, ref value))
                        {
                            // Code page 1252 maps each byte to one character, and the text is cut
                            // at the first NUL so any unused padding bytes in the fixed-size part
                            // are dropped.
                            string label = Encoding.GetEncoding(1252).GetString(value);
                            int index = label.IndexOf('\0');
                            if (index != -1)
                            {
                                label = label.Substring(0, index);
                            }
                            // Strips the stored zone-number prefix, so for i = 2 the stored text
                            // "3: Kitchen" shows as "Kitchen". An empty remainder shows the
                            // default "Zone 3" instead.
                            if (label.StartsWith((i + 1).ToString() + ": "))
                            {
                                label = label.Substring(((i + 1).ToString() + ": ").Length);
                            }
                            if (label.Length == 0)
                            {
                                labelCell.Value = "Zone " + (i + 1);
                            }
                            else
                            {
                                labelCell.Value = label;
                            }
                        }
                    }

                    //Get the occupied level info
                    if (!cfg.CheckItemPartValidity("OccupancyLevels", "OccupiedLevel"))
                    {
                        dataOccLevels.Columns["OccLevel"].Visible = false;
                    }
                    else
                    {
                        dataOccLevels.Columns["OccLevel"].Visible = true;
                        // DisplayStyle Nothing draws the cell as plain text with no drop-down
                        // button until the user edits it.
                        occlevelcell.DisplayStyle = DataGridViewComboBoxDisplayStyle.Nothing;

                        Part part = cfg.GetPart("OccupancyLevels", "OccupiedLevel");
                        // All 101 strings from "0%" to "100%" are listed, so every converted level
                        // matches an item exactly. A combo cell whose Value is not among its Items
                        // raises the grid's DataError event.
                        for (int level = 0; level <= 100; level++)
                        {
                            occlevelcell.Items.Add(level.ToString() + "%");
                        }

                        value = new byte[(part.Size + 7) / 8];
                        if (db.GetPartValue("OccupancyLevels", "OccupiedLevel", i, ref value))
                        {
                            // The stored byte spans 0–255 and is rescaled to a whole percent, for
                            // example 128 → 50.2 → "50%" and 255 → "100%". Only the first byte of
                            // the buffer is read.
                            int level = (int)Math.Round(value[0] * 100.0 / 255.0);
                            string pretty = level.ToString() + "%";
                            occlevelcell.Value = pretty;
                        }
                    }

                    //Get the occupied affected info
                    if (!cfg.CheckItemPartValidity("OccupancyAffected", "OccupiedAffected"))
                    {
                        dataOccLevels.Columns["OccAffected"].Visible = false;
                    }
                    else
                    {
                        dataOccLevels.Columns["OccAffected"].Visible = true;

                        Part part = cfg.GetPart("OccupancyAffected", "OccupiedAffected");
                        value = new byte[(part.Size + 7) / 8];
                        // Index 0 is used rather than i because one mask holds every zone's flag.
                        // Each row reads the whole mask and tests only its own bit.
                        if (db.GetPartValue("OccupancyAffected", "OccupiedAffected", 0, ref value))
                        {
                            // With affected = 5 (binary 101), rows 0 and 2, that is zones 1 and 3,
                            // are checked and every other row is unchecked.
                            int affected = BitConverter.ToInt32(value, 0);
                            if ((affected & (1 << i)) != 0)
                            {
                                occAffectedCell.Value = true;
                            }
                            else
                            {
                                occAffectedCell.Value = false;
                            }
                        }
                    }

                    //Get the unoccupied level info
                    if (!cfg.CheckItemPartValidity("OccupancyLevels", "UnoccupiedLevel"))
                    {
                        dataOccLevels.Columns["UnoccLevel"].Visible = false;
                    }
                    else
                    {
                        dataOccLevels.Columns["UnoccLevel"].Visible = true;
                        // Same layout as the occupied level column, with its own 101 percentage
                        // items and the same byte-to-percent scaling.
                        unocclevelcell.DisplayStyle = DataGridViewComboBoxDisplayStyle.Nothing;

                        Part part = cfg.GetPart("OccupancyLevels", "UnoccupiedLevel");
                        for (int level = 0; level <= 100; level++)
                        {
                            unocclevelcell.Items.Add(level.ToString() + "%");
                        }

                        value = new byte[(part.Size + 7) / 8];
                        if (db.GetPartValue("OccupancyLevels", "UnoccupiedLevel", i, ref value))
                        {
                            int level = (int)Math.Round(value[0] * 100.0 / 255.0);
                            string pretty = level.ToString() + "%";
                            unocclevelcell.Value = pretty;
                        }
                    }

                    //Get the unoccupied affected info
                    if (!cfg.CheckItemPartValidity("OccupancyAffected", "UnoccupiedAffected"))
                    {
                        dataOccLevels.Columns["UnoccAffected"].Visible = false;
                    }
                    else
                    {
                        dataOccLevels.Columns["UnoccAffected"].Visible = true;

                        Part part = cfg.GetPart("OccupancyAffected", "UnoccupiedAffected");
                        value = new byte[(part.Size + 7) / 8];
                        // Same shared-mask layout as the occupied affected flags, but read from
                        // its own part, so the two sets of checkboxes are independent.
                        if (db.GetPartValue("OccupancyAffected", "UnoccupiedAffected", 0, ref value))
                        {
                            int affected = BitConverter.ToInt32(value, 0);
                            if ((affected & (1 << i)) != 0)
                            {
                                unoccAffectedCell.Value = true;
                            }
                            else
                            {
                                unoccAffectedCell.Value = false;
                            }
                        }
                    }


                    //Add the info for this preset
                    DataGridViewRow newRow = new DataGridViewRow();
                    // The header shows the one-based zone number, while the row index stays
                    // zero-based for the db index and the bit number.
                    newRow.HeaderCell.Value = (i + 1).ToString();
                    // Cells are positional, so this add order must match the grid's column order:
                    // label, occupied level, occupied affected, unoccupied level, unoccupied
                    // affected. The change handler later finds columns by name.
                    newRow.Cells.Add(labelCell);
                    newRow.Cells.Add(occlevelcell);
                    newRow.Cells.Add(occAffectedCell);
                    newRow.Cells.Add(unocclevelcell);
                    newRow.Cells.Add(unoccAffectedCell);
                    // The row has to be added before it is styled, because Rows[i] only exists
                    // after Add. It equals this row because the grid was cleared before the loop.
                    dataOccLevels.Rows.Add(newRow);

                    //Enable/disable controls based on settings
                    if (occAffectedCell.Value != null && (bool)(occAffectedCell.Value))
                    {
                        //Looks disabled
                        dataOccLevels.Rows[i].Cells["OccLevel"].Style.BackColor = Color.LightGray;
                        dataOccLevels.Rows[i].Cells["OccLevel"].ReadOnly = true;
                    }
                    if (unoccAffectedCell.Value != null && (bool)(unoccAffectedCell.Value))
                    {
                        //Looks disabled
                        dataOccLevels.Rows[i].Cells["UnoccLevel"].Style.BackColor = Color.LightGray;
                        dataOccLevels.Rows[i].Cells["UnoccLevel"].ReadOnly = true;
                    }
                }
            }
            // The daylight grid is rebuilt on every call regardless of occupancy mode.
            dataDaylightEnabled.Rows.Clear();
            for (int i = 0; i <= sceneCount; i++)
            {
                DataGridViewTextBoxCell labelCell = new DataGridViewTextBoxCell();
                DataGridViewCheckBoxCell scenesEnabledCell = new DataGridViewCheckBoxCell();

                //Scene Label
                if (!cfg.CheckItemPartValidity("SceneInfo", "Label"))
                {
                    dataDaylightEnabled.Columns["SceneLabel"].Visible = false;
                }
                else
                {
                    dataDaylightEnabled.Columns["SceneLabel"].Visible = true;
                    Part labelPart = cfg.GetPart("SceneInfo", "Label");
                    int labelPartByteSize = (labelPart.Size + 7) / 8;

                    // Unlike zones, scene rows start at scene 0, so the prefix uses i itself.
                    // Scene 10 is the first that needs the four-character "10: " prefix.
                    if (i < 10)
                    {
                        labelCell.MaxInputLength = labelPartByteSize - 3; //Remove "0: " from original value
                    }
                    else
                    {
                        labelCell.MaxInputLength = labelPartByteSize - 4;  //Remove "00: " from original value
                    }

                    Part part = cfg.GetPart("SceneInfo", "Label");
                    value = new byte[(part.Size + 7) / 8];
                    // Per-scene label read, indexed by the scene number i, with the same decode
                    // and prefix stripping as the zone labels.
                    if (db.GetPartValue("SceneInfo", "Label", i, ref value))
                    {
                        //Remove unavailable bytes
                        string label = Encoding.GetEncoding(1252).GetString(value);
                        int index = label.IndexOf('\0');
                        if (index != -1)
                        {
                            label = label.Substring(0, index);
                        }
                        // With i = 0, a stored "0: " leaves an empty remainder, so the cell shows
                        // "Scene Off". An empty label for scene 5 shows "Scene 5".
                        if (label.StartsWith(i.ToString() + ": "))
                        {
                            label = label.Substring((i.ToString() + ": ").Length);
                        }
                        if (label.Length == 0)
                        {
                            if (i == 0)
                            {
                                labelCell.Value = "Scene Off";
                            }
                            else
                            {
                                labelCell.Value = "Scene " + i;
                            }
                        }
                        else
                        {
                            labelCell.Value = label;
                        }
                    }
                }
                
                //Scene Enable status
                if (!cfg.CheckItemPartValidity("DaylightEnabled", "DaylightEnabled"))
                {
                    // This whole-grid visibility is set inside the loop, so it is written once per
                    // row. Every pass gives the same result because the check does not depend on
                    // i.
                    dataDaylightEnabled.Visible = false;
                    dataDaylightEnabled.Enabled = false;
                }
                else
                {
                    dataDaylightEnabled.Visible = true;
                    dataDaylightEnabled.Enabled = true;
                    
                    Part part = cfg.GetPart("DaylightEnabled", "DaylightEnabled");
                    value = new byte[(part.Size + 7) / 8];
                    // A single mask is read at index 0, and bit i enables daylight for scene i.
                    // Scenes 0–16 therefore span bits 0 to 16.
                    if (db.GetPartValue("DaylightEnabled", "DaylightEnabled", 0, ref value))
                    {
                        int enabled = BitConverter.ToInt32(value, 0);
                        if ((enabled & (1 << i)) != 0)
                        {
                            scenesEnabledCell.Value = true;
                        }
                        else
                        {
                            scenesEnabledCell.Value = false;
                        }
                    }
                }

                //Add the info for this scene
                DataGridViewRow newRow = new DataGridViewRow();
                // Scene headers are zero-based because scene 0 is a real row.
                newRow.HeaderCell.Value = i.ToString();
                newRow.Cells.Add(labelCell);
                newRow.Cells.Add(scenesEnabledCell);
                dataDaylightEnabled.Rows.Add(newRow);
            }

            // The occupied action combo is active only outside Zone Mode, which matches it being
            // the visible control there.
            if (!cfg.CheckItemPartValidity("OccupancyInfo", "OccupiedScene") || cboOccupancyMode.Text == "Zone Mode")
            {
                cboOccupiedAction.Enabled = false;
            }
            else
            {
                cboOccupiedAction.Enabled = true;
                // The selectable values are listed in the dictionary's enumeration order. The
                // position of an item in the combo, not its key, is what gets stored as the
                // selected byte.
                Dictionary<int, Value> sceneValues = cfg.GetPartValues("OccupancyInfo", "OccupiedScene", 0);
                string currSceneLabel = "";
                cboOccupiedAction.Items.Clear();
                foreach (int sceneNum in sceneValues.Keys)
                {
                    // Keys up to 16 are scene numbers and get their label from the scene label
                    // part, including any custom text. Larger keys are presets and use the value
                    // name from `cfg`.
                    if (sceneNum <= 16)
                    {
                        //This is a scene number
                        currSceneLabel = GetSceneLabelIncludingCustomText(sceneNum, cfg, db);
                    }
                    else
                    {
                        //This is a preset
                        currSceneLabel = sceneValues[sceneNum].Name;
                    }
                    cboOccupiedAction.Items.Add(currSceneLabel);
                }
                Part part = cfg.GetPart("OccupancyInfo", "OccupiedScene");
                value = new byte[(part.Size + 7) / 8];
                if (db.GetPartValue("OccupancyInfo", "OccupiedScene", 0, ref value))
                {
                    // The stored byte is used directly as a list position. A byte past the end of
                    // the list, for example 25 when there are 20 items, selects the first entry
                    // instead.
                    if (value[0] < cboOccupiedAction.Items.Count)
                    {
                        cboOccupiedAction.SelectedIndex = value[0];
                    }
                    else
                    {
                        cboOccupiedAction.SelectedIndex = 0;
                    }
                }
            }

            if (!cfg.CheckItemPartValidity("OccupancyInfo", "UnoccupiedScene") || cboOccupancyMode.Text == "Zone Mode")
            {
                cboUnoccupiedAction.Enabled = false;
            }
            else
            {
                cboUnoccupiedAction.Enabled = true;
                Dictionary<int, Value> sceneValues = cfg.GetPartValues("OccupancyInfo", "UnoccupiedScene", 0);
                string currSceneLabel = "";
                cboUnoccupiedAction.Items.Clear();
                // Same listing rule as the occupied combo: item position is the stored value,
                // scenes 0–16 get scene labels and larger keys get preset names.
                foreach (int sceneNum in sceneValues.Keys)
                {
                    if (sceneNum <= 16)
                    {
                        //This is a scene number
                        currSceneLabel = GetSceneLabelIncludingCustomText(sceneNum, cfg, db);
                    }
                    else
                    {
                        //This is a preset
                        currSceneLabel = sceneValues[sceneNum].Name;
                    }
                    cboUnoccupiedAction.Items.Add(currSceneLabel);
                }
                Part part = cfg.GetPart("OccupancyInfo", "UnoccupiedScene");
                value = new byte[(part.Size + 7) / 8];
                if (db.GetPartValue("OccupancyInfo", "UnoccupiedScene", 0, ref value))
                {
                    // Same position mapping as the occupied action, with the same fallback to the
                    // first entry when the stored byte is out of range.
                    if (value[0] < cboUnoccupiedAction.Items.Count)
                    {
                        cboUnoccupiedAction.SelectedIndex = value[0];
                    }
                    else
                    {
                        cboUnoccupiedAction.SelectedIndex = 0;
                    }
                }
            }

            // The three numeric settings share one pattern: range from the part, value from the
            // bytes via `cfg`, and a fallback when the value is out of range.
            if (!cfg.CheckItemPartValidity("OccupancyInfo", "GracePeriod"))
            {
                numGracePeriod.Enabled = false;
            }
            else
            {
                numGracePeriod.Enabled = true;
                Part part = cfg.GetPart("OccupancyInfo", "GracePeriod");
                // Minimum and Maximum are set before Value, because NumericUpDown rejects a Value
                // outside the range that is current when Value is assigned.
                numGracePeriod.Minimum = part.Minimum;
                numGracePeriod.Maximum = part.Maximum;
                value = new byte[(part.Size + 7) / 8];
                if (db.GetPartValue("OccupancyInfo", "GracePeriod", 0, ref value))
                {
                    try
                    {
                        // GetNameFromValue turns the stored bytes into the setting's text, which
                        // is then parsed as an integer. A result outside Minimum..Maximum makes
                        // NumericUpDown throw ArgumentOutOfRangeException.
                        numGracePeriod.Value = int.Parse(cfg.GetNameFromValue("OccupancyInfo", "GracePeriod", value));
                    }
                    catch (System.ArgumentOutOfRangeException)
                    {
                        // The fallback is the part's minimum. If numGracePeriod_ValueChanged is
                        // attached to this control, the change is also written back to `db`.
                        numGracePeriod.Value = part.Minimum;
                    }
                }
            }

            if (!cfg.CheckItemPartValidity("OccupancyInfo", "TurnoffTimer"))
            {
                numAutoTurnoff.Enabled = false;
            }
            else
            {
                numAutoTurnoff.Enabled = true;
                Part part = cfg.GetPart("OccupancyInfo", "TurnoffTimer");
                numAutoTurnoff.Minimum = part.Minimum;
                numAutoTurnoff.Maximum = part.Maximum;
                value = new byte[(part.Size + 7) / 8];
                if (db.GetPartValue("OccupancyInfo", "TurnoffTimer", 0, ref value))
                {
                    try
                    {
                        // Same decode path as the grace period, with its own part range and the
                        // same fallback to Minimum.
                        numAutoTurnoff.Value = int.Parse(cfg.GetNameFromValue("OccupancyInfo", "TurnoffTimer", value));
                    }
                    catch (System.ArgumentOutOfRangeException)
                    {
                        numAutoTurnoff.Value = part.Minimum;
                    }
                }
            }

            if (!cfg.CheckItemPartValidity("OccupancyInfo", "VacancyDelay"))
            {
                numVacancyDelay.Enabled = false;
            }
            else
            {
                numVacancyDelay.Enabled = true;
                Part part = cfg.GetPart("OccupancyInfo", "VacancyDelay");
                numVacancyDelay.Minimum = part.Minimum;
                numVacancyDelay.Maximum = part.Maximum;
                value = new byte[(part.Size + 7) / 8];
                if (db.GetPartValue("OccupancyInfo", "VacancyDelay", 0, ref value))
                {
                    try
                    {
                        // Same decode path as the grace period, with its own part range and the
                        // same fallback to Minimum.
                        numVacancyDelay.Value = int.Parse(cfg.GetNameFromValue("OccupancyInfo", "VacancyDelay", value));
                    }
                    catch (System.ArgumentOutOfRangeException)
                    {
                        numVacancyDelay.Value = part.Minimum;
                    }
                }
            }

            if (!cfg.CheckItemPartValidity("OccupancyInfo", "ZoneModeFade"))
            {
                cboZoneFade.Enabled = false;
            }
            else
            {
                cboZoneFade.Enabled = true;
                Part part = cfg.GetPart("OccupancyInfo", "ZoneModeFade");
                // The fade list comes from the part's own value table, so the names shown are
                // exactly the names that GetValueFromName accepts when the handler writes the
                // choice back.
                Dictionary<int, Value> fadeValues = part.Values;
                cboZoneFade.Items.Clear();
                foreach(int fadeValue in fadeValues.Keys)
                {
                    cboZoneFade.Items.Add(fadeValues[fadeValue].Name);
                }
                value = new byte[(part.Size + 7) / 8];
                if (db.GetPartValue("OccupancyInfo", "ZoneModeFade", 0, ref value))
                {
                    // The selection is matched by the name text that `cfg` returns for the stored
                    // bytes, which must equal one of the names just listed.
                    cboZoneFade.SelectedItem = cfg.GetNameFromValue("OccupancyInfo", "ZoneModeFade", value);
                }
            }
        }

        /// <summary>
        /// Stores the new mode first and then rebuilds the page. UpdateSensorControls reads the
        /// mode from cboOccupancyMode.Text and compares it with the literal "Zone Mode" to choose
        /// between the zone grid and the action combos. A selection must exist when this runs,
        /// because SelectedItem is used without a null check.
        /// </summary>
        private void cboOccupancyMode_SelectedIndexChanged(object sender, EventArgs e)
        {
            string selection = cboOccupancyMode.SelectedItem.ToString();
            byte[] newValue = cfg.GetValueFromName("OccupancyMode", "OccupancyMode", selection);
            db.UpdatePart("OccupancyMode", "OccupancyMode", 0, newValue);
            UpdateSensorControls();
        }

        /// <summary>
        /// Stores the combo's list position in the first byte of a zero-filled buffer sized to the
        /// part. This is the inverse of the read at UpdateSensorControls, which uses that byte as
        /// SelectedIndex.
        /// </summary>
        private void cboOccupiedAction_SelectedIndexChanged(object sender, EventArgs e)
        {
            int selection = cboOccupiedAction.SelectedIndex;
            Part part = cfg.GetPart("OccupancyInfo", "OccupiedScene");
            byte[] newValue = new byte[(part.Size + 7) / 8];
            newValue[0] = (byte)selection;
            db.UpdatePart("OccupancyInfo", "OccupiedScene", 0, newValue);
        }

        /// <summary>
        /// Same position encoding as the occupied action, written to the unoccupied scene part.
        /// </summary>
        private void cboUnoccupiedAction_SelectedIndexChanged(object sender, EventArgs e)
        {
            int selection = cboUnoccupiedAction.SelectedIndex;
            Part part = cfg.GetPart("OccupancyInfo", "UnoccupiedScene");
            byte[] newValue = new byte[(part.Size + 7) / 8];
            newValue[0] = (byte)selection;
            db.UpdatePart("OccupancyInfo", "UnoccupiedScene", 0, newValue);
        }

        /// <summary>
        /// Reverses the read path: the whole-number value, for example 30, becomes the text "30",
        /// and `cfg` converts that name to the stored bytes.
        /// </summary>
        private void numGracePeriod_ValueChanged(object sender, EventArgs e)
        {
            string value = numGracePeriod.Value.ToString();
            byte[] newValue = cfg.GetValueFromName("OccupancyInfo", "GracePeriod", value);
            db.UpdatePart("OccupancyInfo", "GracePeriod", 0, newValue);
        }

        /// <summary>
        /// Same text-to-bytes conversion as the grace period, for the turn-off timer part.
        /// </summary>
        private void numAutoTurnoff_ValueChanged(object sender, EventArgs e)
        {
            string value = numAutoTurnoff.Value.ToString();
            byte[] newValue = cfg.GetValueFromName("OccupancyInfo", "TurnoffTimer", value);
            db.UpdatePart("OccupancyInfo", "TurnoffTimer", 0, newValue);
        }

        /// <summary>
        /// Same text-to-bytes conversion as the grace period, for the vacancy delay part.
        /// </summary>
        private void numVacancyDelay_ValueChanged(object sender, EventArgs e)
        {
            string value = numVacancyDelay.Value.ToString();
            byte[] newValue = cfg.GetValueFromName("OccupancyInfo", "VacancyDelay", value);
            db.UpdatePart("OccupancyInfo", "VacancyDelay", 0, newValue);
        }

        private void cboZoneFade_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The item text is the value name taken from the part, so GetValueFromName maps it
            // straight back to bytes.
            string value = cboZoneFade.SelectedItem.ToString();
            byte[] newValue = cfg.GetValueFromName("OccupancyInfo", "ZoneModeFade", value);
            db.UpdatePart("OccupancyInfo", "ZoneModeFade", 0, newValue);
        }
        
        /// <summary>
        /// Only stores the new daylight mode. Unlike the occupancy mode handler, it does not
        /// rebuild the page.
        /// </summary>
        private void cboDaylightMode_SelectedIndexChanged(object sender, EventArgs e)
        {
            string selection = cboDaylightMode.SelectedItem.ToString();
            byte[] newValue = cfg.GetValueFromName("DaylightMode", "DaylightMode", selection);
            db.UpdatePart("DaylightMode", "DaylightMode", 0, newValue);
        }

        /// <summary>
        /// Committing as soon as a cell turns dirty makes a checkbox toggle or a combo pick raise
        /// CellValueChanged at once, instead of waiting for the cell to lose focus.
        /// </summary>
        private void dataOccLevels_CurrentCellDirtyStateChanged(object sender, EventArgs e)
        {
            //This prevents comboboxes changes from requiring users to press enter to see changes
            DataGridView dgv = (DataGridView)sender;
            if (dgv.IsCurrentCellDirty)
            {
                dgv.CommitEdit(DataGridViewDataErrorContexts.Commit);
            }
        }

        /// <summary>
        /// Picks the write by column name, and the row index serves as both the zone index and the
        /// bit number. The guard skips header cells, which report -1, and events for rows that are
        /// not in the grid.
        /// </summary>
        private void dataOccLevels_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            if (e.ColumnIndex < 0 || e.RowIndex < 0 || e.RowIndex >= dataOccLevels.RowCount)
            {
                return;
            }
            byte[] value;

            if (dataOccLevels.Columns[e.ColumnIndex].Name == "OccLevel")
            {
                Part part = cfg.GetPart("OccupancyLevels", "OccupiedLevel");
                int partByteSize = (part.Size + 7) / 8;
                // The cell text looks like "75%". It is read before the db check, so the cell must
                // hold a value whenever this column changes.
                string levelText = dataOccLevels.Rows[e.RowIndex].Cells[e.ColumnIndex].Value.ToString();
                value = new byte[partByteSize];
                // The read result is not used afterwards. It only decides whether the write
                // happens, so a part that cannot be read for this zone is left untouched.
                if (db.GetPartValue("OccupancyLevels", "OccupiedLevel", e.RowIndex, ref value))
                {
                    levelText = levelText.Replace("%", "");
                    int newLevel = int.Parse(levelText);
                    // Percent is scaled back to 0–255, for example 75% → 191.25 → 191. 50% gives
                    // 127.5, which Math.Round's default to-even rounding makes 128, so a stored
                    // 128 survives a round trip through "50%".
                    newLevel = (int)Math.Round(newLevel * 255.0 / 100.0);
                    value = BitConverter.GetBytes(newLevel);
                    // GetBytes returns four bytes in machine order, and Resize also truncates. On
                    // a little-endian machine a one-byte part keeps just the low byte holding the
                    // level.
                    Array.Resize<byte>(ref value, partByteSize); //Pads with zeros
                    db.UpdatePart("OccupancyLevels", "OccupiedLevel", e.RowIndex, value);
                }
            }
            else if (dataOccLevels.Columns[e.ColumnIndex].Name == "OccAffected")
            {
                Part part = cfg.GetPart("OccupancyAffected", "OccupiedAffected");
                int partByteSize = (part.Size + 7) / 8;
                bool checkValue = (bool)dataOccLevels.Rows[e.RowIndex].Cells[e.ColumnIndex].Value;
                value = new byte[partByteSize];
                if (db.GetPartValue("OccupancyAffected", "OccupiedAffected", 0, ref value))
                {
                    // This read-modify-write of the shared mask keeps the other zones' bits. For
                    // example, mask 5 with row 2 unchecked becomes 1, and mask 5 with row 1
                    // checked becomes 7.
                    int affected = BitConverter.ToInt32(value, 0);
                    if (checkValue)
                    {
                        affected |= 1 << e.RowIndex;
                    }
                    else
                    {
                        affected &= ~(1 << e.RowIndex);
                    }
                    value = BitConverter.GetBytes(affected);
                    Array.Resize<byte>(ref value, partByteSize); //Pads with zeros
                    db.UpdatePart("OccupancyAffected", "OccupiedAffected", 0, value);
                }

                //Enable/disable control
                if (checkValue)
                {
                    //Looks disabled
                    dataOccLevels.Rows[e.RowIndex].Cells["OccLevel"].Style.BackColor = Color.LightGray;
                    // The read-only flag goes with the grey colour, so a zone marked affected
                    // cannot have its level edited. Unchecking restores white and editability.
                    dataOccLevels.Rows[e.RowIndex].Cells["OccLevel"].ReadOnly = true;
                }
                else
                {
                    //Looks enabled
                    dataOccLevels.Rows[e.RowIndex].Cells["OccLevel"].Style.BackColor = Color.White;
                    dataOccLevels.Rows[e.RowIndex].Cells["OccLevel"].ReadOnly = false;
                }
            }
            else if (dataOccLevels.Columns[e.ColumnIndex].Name == "UnoccLevel")
            {
                Part part = cfg.GetPart("OccupancyLevels", "UnoccupiedLevel");
                int partByteSize = (part.Size + 7) / 8;
                string levelText = dataOccLevels.Rows[e.RowIndex].Cells[e.ColumnIndex].Value.ToString();
                value = new byte[partByteSize];
                if (db.GetPartValue("OccupancyLevels", "UnoccupiedLevel", e.RowIndex, ref value))
                {
                    levelText = levelText.Replace("%", "");
                    int newLevel = int.Parse(levelText);
                    // Same percent-to-byte scaling as the occupied level, written to the
                    // unoccupied level part for this zone.
                    newLevel = (int)Math.Round(newLevel * 255.0 / 100.0);
                    value = BitConverter.GetBytes(newLevel);
                    Array.Resize<byte>(ref value, partByteSize); //Pads with zeros
                    db.UpdatePart("OccupancyLevels", "UnoccupiedLevel", e.RowIndex, value);
                }
            }
            else if (dataOccLevels.Columns[e.ColumnIndex].Name == "UnoccAffected")
            {
                Part part = cfg.GetPart("OccupancyAffected", "UnoccupiedAffected");
                int partByteSize = (part.Size + 7) / 8;
                bool checkValue = (bool)dataOccLevels.Rows[e.RowIndex].Cells[e.ColumnIndex].Value;
                value = new byte[partByteSize];
                if (db.GetPartValue("OccupancyAffected", "UnoccupiedAffected", 0, ref value))
                {
                    // Same read-modify-write of a shared mask, on the unoccupied affected part.
                    int affected = BitConverter.ToInt32(value, 0);
                    if (checkValue)
                    {
                        affected |= 1 << e.RowIndex;
                    }
                    else
                    {
                        affected &= ~(1 << e.RowIndex);
                    }
                    value = BitConverter.GetBytes(affected);
                    Array.Resize<byte>(ref value, partByteSize); //Pads with zeros
                    db.UpdatePart("OccupancyAffected", "UnoccupiedAffected", 0, value);
                }

                //Enable/disable control
                if (checkValue)
                {
                    //Looks disabled
                    dataOccLevels.Rows[e.RowIndex].Cells["UnoccLevel"].Style.BackColor = Color.LightGray;
                    // Locks or unlocks the unoccupied level cell in step with its affected flag,
                    // like the occupied pair.
                    dataOccLevels.Rows[e.RowIndex].Cells["UnoccLevel"].ReadOnly = true;
                }
                else
                {
                    //Looks enabled
                    dataOccLevels.Rows[e.RowIndex].Cells["UnoccLevel"].Style.BackColor = Color.White;
                    dataOccLevels.Rows[e.RowIndex].Cells["UnoccLevel"].ReadOnly = false;
                }
            }
        }

        private void dataDaylightEnabled_CurrentCellDirtyStateChanged(object sender, EventArgs e)
        {
            //This prevents comboboxes changes from requiring users to press enter to see changes
            DataGridView dgv = (DataGridView)sender;
            if (dgv.IsCurrentCellDirty)
            {
                // Gives the scene checkboxes the same immediate commit as the zone grid.
                dgv.CommitEdit(DataGridViewDataErrorContexts.Commit);
            }
        }

        /// <summary>
        /// Only the "Enabled" column is written back. Edits to the scene label column change the
        /// grid but are not stored by this handler.
        /// </summary>
        private void dataDaylightEnabled_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            if (e.ColumnIndex < 0 || e.RowIndex < 0 || e.RowIndex >= dataDaylightEnabled.RowCount)
            {
                return;
            }
            if (dataDaylightEnabled.Columns[e.ColumnIndex].Name == "Enabled")
            {
                byte[] value;
                Part part = cfg.GetPart("DaylightEnabled", "DaylightEnabled");
                int partByteSize = (part.Size + 7) / 8;
                bool checkValue = (bool)dataDaylightEnabled.Rows[e.RowIndex].Cells[e.ColumnIndex].Value;
                value = new byte[partByteSize];
                if (db.GetPartValue("DaylightEnabled", "DaylightEnabled", 0, ref value))
                {
                    // The row index is the scene number, so checking scene 3 sets bit 3 (value 8)
                    // and leaves every other scene's bit as it was.
                    int enabled = BitConverter.ToInt32(value, 0);
                    if (checkValue)
                    {
                        enabled |= 1 << e.RowIndex;
                    }
                    else
                    {
                        enabled &= ~(1 << e.RowIndex);
                    }
                    value = BitConverter.GetBytes(enabled);
                    Array.Resize<byte>(ref value, partByteSize); //Pads with zeros
                    db.UpdatePart("DaylightEnabled", "DaylightEnabled", 0, value);
                }
            }
        }

        /// <summary>
        /// Static and shared by both action combos. Returns an empty string for a number above 16,
        /// when the label part is missing, or when the read fails. Otherwise it returns the default
        /// scene name, with the custom text appended when the custom text adds something.
        /// </summary>
        public static string GetSceneLabelIncludingCustomText(int sceneNumber, Config cfg, Database db)
        {
            byte[] value;
            string sceneNumText = "";
            string finalLabel = "";
            //Only do this for scene numbers, not presets
            if (sceneNumber <= 16)
            {
                Part labelPart = cfg.GetPart("SceneInfo", "Label");
                if (labelPart == null)
                {
                    finalLabel = "";
                }
                else
                {
                    value = new byte[(labelPart.Size + 7) / 8];
                    if (db.GetPartValue("SceneInfo", "Label", sceneNumber, ref value))
                    {
                        //Get the scene number text
                        if (sceneNumber == 0)
                        {
                            sceneNumText = "Scene Off";
                        }
                        else
                        {
                            sceneNumText = "Scene " + sceneNumber;
                        }

                        //get the custom text
                        string customText = Encoding.GetEncoding(1252).GetString(value);
                        int firstZeroIndex = customText.IndexOf('\0');
                        if (firstZeroIndex != -1)
                        {
                            customText = customText.Substring(0, firstZeroIndex);
                        }
                        // Removes the stored "N: " prefix. For scene 3, the stored text "3:
                        // Dinner" becomes "Dinner", and the final label is "Scene 3 - Dinner".
                        if (customText.StartsWith(sceneNumber.ToString() + ": "))
                        {
                            customText = customText.Substring((sceneNumber.ToString() + ": ").Length);
                        }
                        if (customText.Length == 0)
                        {
                            finalLabel = sceneNumText;
                        }
                        else
                        {
                            // This keeps a custom text equal to the default name from being shown
                            // twice, so a stored "3: Scene 3" yields just "Scene 3".
                            if (customText != sceneNumText)
                            {
                                finalLabel = sceneNumText + " - " + customText;
                            }
                            else
                            {
                                finalLabel = sceneNumText;
                            }
                        }
                    }
                }
            }
            return finalLabel;
        }

        private void InitializeSetup() {
        }
    }
}
