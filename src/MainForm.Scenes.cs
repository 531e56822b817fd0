/*
 * Builds the scene and sensor grids of the main form and keeps them in step with a configuration
 * description (cfg) and a value store (db). InitializeScenes and InitializeSensors create the grid
 * columns. UpdateSceneControls then fills one row per scene from db and calls UpdateSceneInfo,
 * which fills the zone-level and shade-level grids for whichever scene row is current. Edits flow
 * the other way: dirty-state handlers commit each change at once, validation strips unsupported
 * label characters, and the CellValueChanged handlers encode the new value and write it to db for
 * the selected scene. Labels are stored with a "N: " number prefix that is stripped for display
 * and added back on save. UpdateSensors fills the daylight and occupancy mode combo boxes and then
 * hands off to UpdateSensorControls.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Xml.Serialization;
using System.Collections.Generic;
using System.Text;

namespace SUP
{
    public partial class MainForm : Form
    {
        /// <summary>
        /// Clears and rebuilds the columns of the scene, zone-level and shade-level grids. It has
        /// to run before UpdateSceneControls or UpdateSceneInfo, because those look columns up by
        /// the names set here and add exactly one cell per column in this order.
        /// </summary>
        private void InitializeScenes()
        {
            // Scene Settings panel
            dataSceneInfo.Columns.Clear();
            dataSceneInfo.RowHeadersWidth = 70;
            dataSceneInfo.TopLeftHeaderCell.Value = "Scene #";

            // New data grid view for scene info
            DataGridViewTextBoxColumn sLabel = new DataGridViewTextBoxColumn();
            sLabel.Name = "SceneLabel";
            sLabel.HeaderText = "Scene Label";
            sLabel.SortMode = DataGridViewColumnSortMode.NotSortable;
            sLabel.Width = 150;
            dataSceneInfo.Columns.Add(sLabel);

            // Fade Rate choices are filled per cell in UpdateSceneControls, so the column itself
            // is created with no items.
            DataGridViewComboBoxColumn sFade = new DataGridViewComboBoxColumn();
            sFade.Name = "SceneFade";
            sFade.HeaderText = "Fade Rate";
            sFade.SortMode = DataGridViewColumnSortMode.NotSortable;
            dataSceneInfo.Columns.Add(sFade);

            // Zone Levels data grid
            dataZoneLevels.Columns.Clear();
            dataZoneLevels.RowHeadersWidth = 50;
            dataZoneLevels.TopLeftHeaderCell.Value = "Zone #";

            DataGridViewTextBoxColumn zLabel = new DataGridViewTextBoxColumn();
            zLabel.Name = "ZoneLabel";
            // Zone labels are read-only in this grid; the zone value-changed handler here writes
            // back only levels and the unaffected bitmap.
            zLabel.ReadOnly = true;
            zLabel.HeaderText = "Zone Label";
            zLabel.SortMode = DataGridViewColumnSortMode.NotSortable;
            zLabel.Width = 150;
            dataZoneLevels.Columns.Add(zLabel);

            // Each cell gets its own item list in UpdateSceneInfo: 0% to 100%, or only 0% and 100%
            // for non-dimming loads.
            DataGridViewComboBoxColumn zLevel = new DataGridViewComboBoxColumn();
            zLevel.Name = "ZoneLevel";
            zLevel.HeaderText = "Level";
            zLevel.SortMode = DataGridViewColumnSortMode.NotSortable;
            dataZoneLevels.Columns.Add(zLevel);

            // Checked means the zone's bit is set in the scene's UnaffectedBitmap, and its level
            // cell is then greyed out and locked.
            DataGridViewCheckBoxColumn zLevelUnaffected = new DataGridViewCheckBoxColumn();
            zLevelUnaffected.Name = "Unaffected";
            zLevelUnaffected.HeaderText = "Unaffected";
            zLevelUnaffected.SortMode = DataGridViewColumnSortMode.NotSortable;
            dataZoneLevels.Columns.Add(zLevelUnaffected);

            // Shade Levels data grid
            dataShadeLevels.Columns.Clear();
            dataShadeLevels.RowHeadersWidth = 50;
            dataShadeLevels.TopLeftHeaderCell.Value = "Shade #";

            DataGridViewTextBoxColumn shadeLabel = new DataGridViewTextBoxColumn();
            shadeLabel.Name = "ShadeLabel";
            shadeLabel.ReadOnly = true;
            shadeLabel.HeaderText = "Shade Label";
            shadeLabel.SortMode = DataGridViewColumnSortMode.NotSortable;
            shadeLabel.Width = 150;
            dataShadeLevels.Columns.Add(shadeLabel);

            // Items come per row from the SceneInfo part named Shade1, Shade2 and so on, matching
            // the row's shade group.
            DataGridViewComboBoxColumn shadeLevel = new DataGridViewComboBoxColumn();
            shadeLevel.Name = "ShadeLevel";
            shadeLevel.HeaderText = "Level";
            shadeLevel.SortMode = DataGridViewColumnSortMode.NotSortable;
            dataShadeLevels.Columns.Add(shadeLevel);
        }

        /// <summary>
        /// Rebuilds every row of the scene grid from db and then refreshes the zone and shade grids
        /// for the current scene. Empty stored labels are replaced by default names, and those
        /// defaults are also written back to db.
        /// </summary>
        private void UpdateSceneControls()
        {
            byte[] data;

            // The loop runs from 0 through this value inclusive, so the grid gets 17 rows, with
            // row 0 as the off scene. Each row index equals its scene number.
            int numberOfScenes = 16;

            // If the configuration has no SceneInfo item, the whole settings panel is hidden and
            // no rows are built.
            if (!cfg.CheckItemValidity("SceneInfo"))
            {
                dataSceneInfo.Visible = false;
                grpSceneSettings.Visible = false;
            }
            else
            {
                dataSceneInfo.Visible = true;
                grpSceneSettings.Visible = true;
                // Clearing first lets this method be called repeatedly without appending duplicate
                // rows.
                dataSceneInfo.Rows.Clear();

                for (int i = 0; i <= numberOfScenes; i++)
                {
                    DataGridViewTextBoxCell label = new DataGridViewTextBoxCell();
                    DataGridViewComboBoxCell fade = new DataGridViewComboBoxCell();

                    // Scene Label column
                    if (!cfg.CheckItemPartValidity("SceneInfo", "Label"))
                    {
                        // Column visibility is set again on every pass of the loop; the result is
                        // the same for each scene.
                        dataSceneInfo.Columns["SceneLabel"].Visible = false;
                    }
                    else
                    {
                        dataSceneInfo.Columns["SceneLabel"].Visible = true;
                        Part lpart = cfg.GetPart("SceneInfo", "Label");
                        // Converts the part size from bits to whole bytes, rounding up. For
                        // example, 160 bits gives (160+7)/8 = 20 bytes, and 161 bits gives 21.
                        int sizeLabel = (lpart.Size + 7) / 8;

                        // Scene 10 and above have two digits so they need less total characters after the number
                        // (otherwise they always seem to have a string length one too long).
                        if (i < 10)
                        {
                            // Leaves room for the "N: " prefix added on save. With a 20-byte
                            // field, scene 5 is stored as "5: " plus at most 17 characters, and
                            // scene 12 as "12: " plus at most 16.
                            label.MaxInputLength = sizeLabel - 3;
                        }
                        else
                        {
                            label.MaxInputLength = sizeLabel - 4;
                        }

                        Part part = cfg.GetPart("SceneInfo", "Label");
                        // The read buffer must be the full field size, because db fills it in
                        // place through the ref argument.
                        data = new byte[(part.Size + 7) / 8];

                        // Scene name
                        if (db.GetPartValue("SceneInfo", "Label", i, ref data))
                        {
                            // Fix data not being cut off and terminating before whole field is used
                            string lname = Encoding.GetEncoding(1252).GetString(data);
                            // Stored text is padded with NUL bytes up to the field size, so it is
                            // cut at the first NUL.
                            int nullIndex = lname.IndexOf('\0');
                            if (nullIndex != -1)
                                lname = lname.Substring(0, nullIndex);

                            // Strips this row's own number prefix. For example, "3: Lobby" on row
                            // 3 becomes "Lobby"; a different number is left in place.
                            if (lname.StartsWith("" + i + ": "))
                                lname = lname.Substring(("" + i + ": ").Length);

                            // Put default scene name if there wasn't anything here:
                            if (lname.Length == 0)
                            {
                                // Scene 0 defaults to "Scene Off" and the others to "Scene N".
                                // These default names are exactly the ones the value-changed
                                // handler saves without a prefix.
                                if (i == 0)
                                {
                                    lname = "Scene Off";
                                }
                                else
                                {
                                    lname = "Scene " + i;
                                }

                                // Update the database:
                                data = cfg.GetValueFromName("SceneInfo", "Label", lname);
                                db.UpdatePart("SceneInfo", "Label", i, data);
                            }


                            // Only set when the read succeeded; otherwise the label cell stays
                            // empty.
                            label.Value = lname;
                        }

                    }

                    // Fade time
                    if (!cfg.CheckItemPartValidity("SceneInfo", "FadeTime"))
                    {
                        dataSceneInfo.Columns["SceneFade"].Visible = false;
                    }
                    else
                    {
                        dataSceneInfo.Columns["SceneFade"].Visible = true;

                        // Nothing hides the drop-down button until the cell is being edited.
                        fade.DisplayStyle = DataGridViewComboBoxDisplayStyle.Nothing;

                        // Items are added in the dictionary's key enumeration order, and each
                        // Value's Name becomes the visible text.
                        Dictionary<int, Value> list = cfg.GetPartValues("SceneInfo", "FadeTime", i);
                        fade.Items.Clear();

                        foreach (int key in list.Keys)
                        {
                            fade.Items.Add(list[key].Name);
                        }

                        Part part = cfg.GetPart("SceneInfo", "FadeTime");
                        data = new byte[(part.Size + 7) / 8];

                        if (db.GetPartValue("SceneInfo", "FadeTime", i, ref data))
                        {
                            // Shows the name that matches the stored bytes, which should be one of
                            // the items just added.
                            fade.Value = cfg.GetNameFromValue("SceneInfo", "FadeTime", data);
                        }
                    }

                    // Add new row to our data grid view
                    DataGridViewRow row = new DataGridViewRow();

                    // Row 0 is labelled as the off scene; the other headers show the scene number.
                    if (i == 0)
                        row.HeaderCell.Value = "0 (Off)";
                    else
                        row.HeaderCell.Value = i.ToString();

                    // Cells are added in column order (label, then fade). If a part is invalid,
                    // its cell is still added but left empty, with its column hidden.
                    row.Cells.Add(label);
                    row.Cells.Add(fade);

                    dataSceneInfo.Rows.Add(row);
                }
                // Fills the zone and shade grids for the scene row that is current after the
                // rebuild.
                UpdateSceneInfo();
            }
        }

        /// <summary>
        /// Rebuilds the zone-level and shade-level grids for the scene selected in the scene grid.
        /// It reads each zone's label, load type, level byte and unaffected bit, and each shade
        /// group's label and setting. Non-dimming levels are snapped to 0 or 100 and written back
        /// to db as they are displayed.
        /// </summary>
        private void UpdateSceneInfo()
        {
            byte[] data;
            int scene;
            int numberOfScenes = 16;
            int numberOfZones;
            int numberOfShades;

            // The zone count comes from the zone-count combo box, and is 6 when nothing is
            // selected.
            if (cboNumZones.SelectedItem != null)
                numberOfZones = Int32.Parse(cboNumZones.SelectedItem.ToString());
            else
                numberOfZones = 6;

            // With no shade count selected this is 0, which hides the shade grid below.
            if (cboNumShades.SelectedItem != null)
                numberOfShades = Int32.Parse(cboNumShades.SelectedItem.ToString());
            else
                numberOfShades = 0;

            // The current row index is the scene number, because UpdateSceneControls adds rows 0
            // through 16 in order. With no current cell, scene 0 is used.
            if (dataSceneInfo.CurrentCell != null)
                scene = dataSceneInfo.CurrentCell.RowIndex;
            else
                scene = 0;

            // An index outside 0 to 16 is logged and reported, and the method returns with the
            // grids left unchanged.
            if (scene > numberOfScenes || scene < 0)
            {
                Log.WriteToLog(this.GetType().ToString(), "Error: Selected Scene out of range");
                MessageBox.Show("Error: Selected Scene out of range");
                return;
            }

            // Zone rows are rebuilt from scratch, so row i is always zone index i, which the
            // styling after Rows.Add depends on.
            dataZoneLevels.Rows.Clear();

            // Zone indexes are 0-based in db and shown 1-based, so i = 0 is "Zone 1".
            for (int i = 0; i < numberOfZones; i++)
            {
                DataGridViewTextBoxCell label = new DataGridViewTextBoxCell();
                DataGridViewComboBoxCell level = new DataGridViewComboBoxCell();
                DataGridViewCheckBoxCell unaffected = new DataGridViewCheckBoxCell();
                // Remembered so the level cell can be styled after the row is added, since the row
                // has to be in the grid before Rows[i] is reached.
                bool isUnaffected = false;

                // Zone Label column
                if (!cfg.CheckItemPartValidity("ZoneInfo", "Label"))
                {
                    dataZoneLevels.Columns["ZoneLabel"].Visible = false;
                }
                else
                {
                    dataZoneLevels.Columns["ZoneLabel"].Visible = true;
                    Part lpart = cfg.GetPart("ZoneInfo", "Label");
                    int sizeLabel = (lpart.Size + 7) / 8;

                    // Zone numbers 10 and above need four non-label characters in the string rather than three
                    // otherwise the strings get TOO long. Seems to work OK now.
                    if (i + 1 < 10)
                    {
                        // Same prefix allowance as for scenes, but based on the displayed number i
                        // + 1, so zone 10 (i = 9) already gets the four-character allowance.
                        label.MaxInputLength = sizeLabel - 3;
                    }
                    else
                    {
                        label.MaxInputLength = sizeLabel - 4;
                    }

                    Part part = cfg.GetPart("ZoneInfo", "Label");
                    data = new byte[(part.Size + 7) / 8];

                    // Zone labels are stored per zone, not per scene.
                    if (db.GetPartValue("ZoneInfo", "Label", i, ref data))
                    {
                        // Fix data not being cut off and terminating before whole field is used
                        string lname = Encoding.GetEncoding(1252).GetString(data);
                        int nullIndex = lname.IndexOf('\0');
                        if (nullIndex != -1)
                            lname = lname.Substring(0, nullIndex);

                        if (lname.StartsWith("" + (i + 1) + ": "))
                            lname = lname.Substring(("" + (i + 1) + ": ").Length);

                        if (lname.Length == 0)
                        {
                            // The default "Zone N" is only displayed. Unlike the scene defaults,
                            // it is not written back to db.
                            label.Value = "Zone " + (i + 1);
                        }
                        else
                        {
                            label.Value = lname;
                        }
                    }
                }

                // Zone Level column
                if (!cfg.CheckItemPartValidity("SceneInfo", "Levels"))
                {
                    dataZoneLevels.Columns["ZoneLevel"].Visible = false;
                }
                else
                {
                    dataZoneLevels.Columns["ZoneLevel"].Visible = true;
                    level.DisplayStyle = DataGridViewComboBoxDisplayStyle.Nothing;

                    Part loadtypePart = cfg.GetPart("ZoneInfo", "LoadType");
                    data = new byte[(loadtypePart.Size + 7) / 8];
                    // The success of this read is not checked. The buffer starts zeroed, so a
                    // failed read decodes whatever name maps to all-zero bytes.
                    db.GetPartValue("ZoneInfo", "LoadType", i, ref data);
                    string LoadType = cfg.GetNameFromValue("ZoneInfo", "LoadType", data);

                    // When we have a non-dimming load, only allow setting the load to 0 or 100.
                    if (LoadType.Contains("Non-Dim"))
                    {
                        // Any load type whose name contains "Non-Dim" gets only the two choices 0%
                        // and 100%.
                        level.Items.Add("0%");
                        level.Items.Add("100%");
                    }
                    else
                    {

                        // Dimmable loads get 101 choices, "0%" through "100%", whose text matches
                        // the value built below.
                        for (int j = 0; j <= 100; j++)
                        {
                            level.Items.Add(j + "%");
                        }
                    }

                    Part part = cfg.GetPart("SceneInfo", "Levels");
                    data = new byte[(part.Size + 7) / 8];

                    // The scene's Levels part holds one byte per zone, so data[i] is this zone's
                    // level in that scene.
                    if (db.GetPartValue("SceneInfo", "Levels", scene, ref data))
                    {
                        // Scales 0 to 255 into percent. For example, byte 128 gives
                        // Math.Round(50.196) = 50%, and 255 gives 100%.
                        int value = (int)Math.Round(data[i] * 100.0 / 255.0);
                        if (LoadType.Contains("Non-Dim"))
                        {
                            // Any non-zero level on a non-dimming load counts as full on. For
                            // example, a byte of 10 becomes 100% and is rewritten as 255, so db is
                            // changed just by viewing the scene.
                            if (value > 0)
                                value = 100;
                            else
                                value = 0;

                            data[i] = (byte)(value * 255 / 100);
                            db.UpdatePart("SceneInfo", "Levels", scene, data);
                        }
                        // The text "N%" matches one of the items added above.
                        level.Value = value + "%";
                    }
                }

                // Zone Unaffected column
                if (!cfg.CheckItemPartValidity("SceneInfo", "UnaffectedBitmap"))
                {
                    dataZoneLevels.Columns["Unaffected"].Visible = false;
                }
                else
                {
                    dataZoneLevels.Columns["Unaffected"].Visible = true;
                    Part part = cfg.GetPart("SceneInfo", "UnaffectedBitmap");
                    data = new byte[(part.Size + 7) / 8];

                    if (db.GetPartValue("SceneInfo", "UnaffectedBitmap", scene, ref data))
                    {
                        // Reads the first four bytes as an int, so the part must be at least four
                        // bytes long. Bit i stands for zone i + 1; for example, value 5 marks
                        // zones 1 and 3 as unaffected.
                        int value = BitConverter.ToInt32(data, 0);
                        if ((value & (1 << i)) != 0)
                        {
                            unaffected.Value = true;
                            isUnaffected = true;
                        }
                        else
                        {
                            unaffected.Value = false;
                            isUnaffected = false;
                        }
                    }
                }

                // Cells go in column order: label, level, unaffected.
                DataGridViewRow row = new DataGridViewRow();
                row.HeaderCell.Value = (i + 1).ToString();
                row.Cells.Add(label);
                row.Cells.Add(level);
                row.Cells.Add(unaffected);

                dataZoneLevels.Rows.Add(row);

                // An unaffected zone has its level greyed and locked; otherwise the cell is reset
                // to white and editable. The CellValueChanged handler applies the same styling
                // when the checkbox changes.
                if (isUnaffected)
                {
                    dataZoneLevels.Rows[i].Cells["ZoneLevel"].Style.BackColor = Color.LightGray;
                    dataZoneLevels.Rows[i].Cells["ZoneLevel"].ReadOnly = true;
                }
                else
                {
                    dataZoneLevels.Rows[i].Cells["ZoneLevel"].Style.BackColor = Color.White;
                    dataZoneLevels.Rows[i].Cells["ZoneLevel"].ReadOnly = false;
                }
            }

            // The shade grid is shown only when at least one shade group is selected; otherwise it
            // is hidden and its old rows are left as they were.
            if (numberOfShades > 0)
            {
                dataShadeLevels.Visible = true;

                dataShadeLevels.Rows.Clear();

                for (int i = 0; i < numberOfShades; i++)
                {
                    DataGridViewTextBoxCell label = new DataGridViewTextBoxCell();
                    DataGridViewComboBoxCell level = new DataGridViewComboBoxCell();

                    // Shade Group Label column
                    if (!cfg.CheckItemPartValidity("ShadeLabels", "ShadeLabels"))
                    {
                        dataShadeLevels.Columns["ShadeLabel"].Visible = false;
                    }
                    else
                    {
                        dataShadeLevels.Columns["ShadeLabel"].Visible = true;
                        Part lpart = cfg.GetPart("ShadeLabels", "ShadeLabels");
                        // Bits to bytes as for scene labels; the same prefix allowance follows.
                        int sizeLabel = (lpart.Size + 7) / 8;

                        // Shade group numbers 10 and above need four non-label characters in the string rather than three
                        // otherwise the strings get TOO long. Seems to work OK now.
                        if (i + 1 < 10)
                        {
                            label.MaxInputLength = sizeLabel - 3;
                        }
                        else
                        {
                            label.MaxInputLength = sizeLabel - 4;
                        }

                        Part part = cfg.GetPart("ShadeLabels", "ShadeLabels");
                        data = new byte[(part.Size + 7) / 8];

                        // Shade labels are indexed by shade group, not by scene.
                        if (db.GetPartValue("ShadeLabels", "ShadeLabels", i, ref data))
                        {
                            // Fix data not being cut off and terminating before whole field is used
                            string lname = Encoding.GetEncoding(1252).GetString(data);
                            int nullIndex = lname.IndexOf('\0');
                            if (nullIndex != -1)
                                lname = lname.Substring(0, nullIndex);

                            if (lname.StartsWith("" + (i + 1) + ": "))
                                lname = lname.Substring(("" + (i + 1) + ": ").Length);

                            if (lname.Length == 0)
                            {
                                // As with zones, the default shade name is only displayed and is
                                // not stored.
                                label.Value = "Shade Grp " + (i + 1);
                            }
                            else
                            {
                                label.Value = lname;
                            }
                        }
                    }

                    // Shade Level column
                    if (!cfg.CheckItemPartValidity("SceneInfo", "Shade1") || !cfg.CheckItemPartValidity("SceneInfo", "Shade2") || !cfg.CheckItemPartValidity("SceneInfo", "Shade3"))
                    {
                        // The level column is shown only if all three parts, Shade1 to Shade3, are
                        // valid, whatever the number of shade groups selected.
                        dataShadeLevels.Columns["ShadeLevel"].Visible = false;
                    }
                    else
                    {
                        dataShadeLevels.Columns["ShadeLevel"].Visible = true;
                        // Row i maps to part "Shade" + (i+1); for example, i = 0 uses "Shade1".
                        string partName = "Shade" + (i + 1);

                        // The third argument here is the shade index i, while the stored value
                        // below is read for the selected scene.
                        Dictionary<int, Value> list = cfg.GetPartValues("SceneInfo", partName, i);
                        level.Items.Clear();

                        foreach (int key in list.Keys)
                        {
                            level.Items.Add(list[key].Name);
                        }

                        Part part = cfg.GetPart("SceneInfo", partName);
                        data = new byte[(part.Size + 7) / 8];

                        // Reads this shade group's setting for the selected scene and shows the
                        // matching name.
                        if (db.GetPartValue("SceneInfo", partName, scene, ref data))
                        {
                            level.Value = cfg.GetNameFromValue("SceneInfo", partName, data);
                        }
                    }

                    // Cells go in column order: label, level.
                    DataGridViewRow row = new DataGridViewRow();
                    row.HeaderCell.Value = (i + 1).ToString();
                    row.Cells.Add(label);
                    row.Cells.Add(level);

                    dataShadeLevels.Rows.Add(row);
                }
            }
            else
            {
                dataShadeLevels.Visible = false;
            }
        }

        /// <summary>
        /// Entering any cell of another scene row reloads the zone and shade grids for that scene.
        /// </summary>
        private void dataSceneInfo_CellEnter(object sender, DataGridViewCellEventArgs e)
        {
            UpdateSceneInfo();
        }

        // Something I found helping updating valuechanged on comboboxcolums right away.
        // http://social.msdn.microsoft.com/Forums/en-US/winforms/thread/6ecc108e-bff6-4404-aaec-628f48a27e15/?prof=required
        private void dataSceneInfo_CurrentCellDirtyStateChanged(object sender, EventArgs e)
        {
            // Without this, combo box and checkbox cells raise CellValueChanged only when the cell
            // loses focus. Committing on the dirty flag makes the db write happen as soon as the
            // choice changes.
            DataGridView dgv = (DataGridView)sender;

            if (dgv.IsCurrentCellDirty)
            {
                dgv.CommitEdit(DataGridViewDataErrorContexts.Commit);
            }
        }

        // Update the label or fade rate after a value has changed
        private void dataSceneInfo_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            // Ignores header cells (index -1) and indexes outside the current rows, such as those
            // seen while rows are being rebuilt.
            if (e.ColumnIndex < 0 || e.RowIndex < 0 || e.RowIndex >= dataSceneInfo.RowCount) return;

            byte[] data;

            // Scene Label
            if (dataSceneInfo.Columns[e.ColumnIndex].Name == "SceneLabel")
            {
                // The cell value may be null, so start with an empty string.
                string LabelString = "";

                // See if the label is empty first.
                if (dataSceneInfo.Rows[e.RowIndex].Cells[e.ColumnIndex].Value != null)
                    LabelString = dataSceneInfo.Rows[e.RowIndex].Cells[e.ColumnIndex].Value.ToString();

                // The byte size is computed, but the stored buffer is the one returned by
                // GetValueFromName below.
                Part lpart = cfg.GetPart("SceneInfo", "Label");
                int sizeLabel = (lpart.Size + 7) / 8;

                // Add the scene number in front again
                if (e.RowIndex == 0 && LabelString != "Scene Off")
                {
                    // Row 0 keeps "Scene Off" unprefixed and prefixes anything else with "0: ". On
                    // other rows, "Scene N" for the row's own number stays bare; for example,
                    // "Lobby" on row 5 is saved as "5: Lobby".
                    LabelString = "0: " + LabelString;
                }
                else if (e.RowIndex != 0 && LabelString != "Scene " + e.RowIndex)
                {
                    LabelString = e.RowIndex + ": " + LabelString;
                }

                data = new byte[sizeLabel];
                // GetValueFromName encodes the text into the stored byte form, replacing the array
                // allocated on the line above.
                data = cfg.GetValueFromName("SceneInfo", "Label", LabelString);
                // The row index is used directly as the scene number.
                db.UpdatePart("SceneInfo", "Label", e.RowIndex, data);

                // Scene names are also stored in the Occupancy section
                UpdateSensorControls();
            }
            // Fade Time
            else if (dataSceneInfo.Columns[e.ColumnIndex].Name == "SceneFade")
            {
                Part part = cfg.GetPart("SceneInfo", "FadeTime");
                int dataSize = (part.Size + 7) / 8;

                // The committed combo text is the name of one of the Values listed for the fade
                // part.
                string fadeString = dataSceneInfo.Rows[e.RowIndex].Cells[e.ColumnIndex].Value.ToString();

                data = new byte[dataSize];
                // The name is mapped back to its encoded bytes, which replace the allocated
                // buffer.
                data = cfg.GetValueFromName("SceneInfo", "FadeTime", fadeString);
                db.UpdatePart("SceneInfo", "FadeTime", e.RowIndex, data);
            }
        }

        /// <summary>
        /// Before a scene label edit is committed, removes every character that
        /// charIsValidForLabels rejects and tells the user which characters were removed.
        /// </summary>
        private void dataSceneInfo_CellValidating(object sender, DataGridViewCellValidatingEventArgs e)
        {
            bool invalidEntry = false;
            List<char> invalidCharacters = new List<char>();
            string invalidMessage;
            string cleanString = "";

            // Same guard as the value-changed handler: header cells and indexes outside the rows
            // are skipped.
            if (e.ColumnIndex < 0 || e.RowIndex < 0 || e.RowIndex >= dataSceneInfo.RowCount) return;

            if (dataSceneInfo.Columns[e.ColumnIndex].Name == "SceneLabel")
            {
                // FormattedValue is the text the user typed, before it becomes the cell value.
                string label = e.FormattedValue.ToString();

                // go character by character accepting human readable characters and adding others
                // to a list of unacceptable ones.
                for (int i = 0; i < label.Length; i++)
                {

                    // Each rejected character is collected for the message; accepted ones are
                    // appended to the cleaned string in their original order.
                    if (!charIsValidForLabels(label[i]))
                    {
                        invalidEntry = true;

                        invalidCharacters.Add(label[i]); //Push the character onto the list of removed characters
                        // A space follows each removed character so the message lists them
                        // separately, for example "# @ ".
                        invalidCharacters.Add(' '); //add a space to make it easier to read the final message
                    }
                    else
                    {
                        cleanString += label[i]; //keep it
                    }

                }


                if (invalidEntry)
                {
                    // Writes the cleaned text into the cell; for example, "Lo#bby" becomes
                    // "Lobby".
                    dataSceneInfo.Rows[e.RowIndex].Cells[e.ColumnIndex].Value = cleanString;

                    invalidMessage = new String(invalidCharacters.ToArray()); //concatenate the List<> into an array, then into a string

                    MessageBox.Show("The following unsupported characters have been removed from the label:\n\n" + invalidMessage);

                }
            }
        }

        /// <summary>
        /// Commits immediately, for the same reason as the scene grid's dirty-state handler.
        /// </summary>
        private void dataZoneLevels_CurrentCellDirtyStateChanged(object sender, EventArgs e)
        {
            DataGridView dgv = (DataGridView)sender;

            if (dgv.IsCurrentCellDirty)
            {
                dgv.CommitEdit(DataGridViewDataErrorContexts.Commit);
            }
        }

        // Updated the zone level after value has changed
        private void dataZoneLevels_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            // Skips header cells and out-of-range rows.
            if (e.ColumnIndex < 0 || e.RowIndex < 0 || e.RowIndex >= dataZoneLevels.RowCount) return;

            byte[] data;
            int scene;

            try
            {
                // The scene is the selected row of the scene grid. If there is no current cell,
                // the exception is caught and scene 0 is used.
                scene = dataSceneInfo.CurrentCell.RowIndex;
            }
            catch
            {
                scene = 0;
            }

            if (dataZoneLevels.Columns[e.ColumnIndex].Name == "ZoneLevel")
            {
                Part part = cfg.GetPart("SceneInfo", "Levels");
                int size = (part.Size + 7) / 8;

                // The committed text has the form "N%".
                string levelName = dataZoneLevels.Rows[e.RowIndex].Cells[e.ColumnIndex].Value.ToString();

                data = new byte[size];

                // Reads the whole Levels part first, so that changing one zone's byte keeps the
                // other zones' bytes.
                if (db.GetPartValue("SceneInfo", "Levels", scene, ref data))
                {
                    levelName = levelName.Replace("%", "");
                    // Reverses the percent scaling. For example, "50%" gives 127.5, and
                    // Math.Round's default rounding to even gives 128, which displays as 50%
                    // again.
                    double value = Double.Parse(levelName);

                    value = value * 255.0 / 100.0;
                    value = Math.Round(value);

                    // The row index is the zone index, so only that zone's byte changes.
                    data[e.RowIndex] = (byte)value;
                    db.UpdatePart("SceneInfo", "Levels", scene, data);
                }
            }
            else if (dataZoneLevels.Columns[e.ColumnIndex].Name == "Unaffected")
            {
                Part part = cfg.GetPart("SceneInfo", "UnaffectedBitmap");
                int size = (part.Size + 7) / 8;

                // The checkbox value is cast straight to bool.
                bool Unaffected = (bool)dataZoneLevels.Rows[e.RowIndex].Cells[e.ColumnIndex].Value;

                data = new byte[size];

                // Updated the unaffected byte
                if (db.GetPartValue("SceneInfo", "UnaffectedBitmap", scene, ref data))
                {
                    // Read-modify-write on the scene's bitmap, so only this zone's bit changes.
                    int value = BitConverter.ToInt32(data, 0);
                    if (Unaffected)
                    {
                        // Sets or clears bit RowIndex. For example, row 2 sets 1 << 2 = 4, and
                        // clearing it from 7 leaves 3.
                        value |= 1 << e.RowIndex;
                    }
                    else
                    {
                        value &= ~(1 << e.RowIndex);
                    }

                    // GetBytes returns four bytes in the same machine byte order that ToInt32
                    // read. Resize then trims or zero-pads them to the part's byte size.
                    data = BitConverter.GetBytes(value);
                    Array.Resize(ref data, size);

                    db.UpdatePart("SceneInfo", "UnaffectedBitmap", scene, data);
                }

                // If unaffected, change the color of the cell:
                if (Unaffected)
                {
                    // Same styling rule as in UpdateSceneInfo: an unaffected zone's level cell is
                    // greyed and locked.
                    dataZoneLevels.Rows[e.RowIndex].Cells["ZoneLevel"].Style.BackColor = Color.LightGray;
                    dataZoneLevels.Rows[e.RowIndex].Cells["ZoneLevel"].ReadOnly = true;
                }
                else
                {
                    dataZoneLevels.Rows[e.RowIndex].Cells["ZoneLevel"].Style.BackColor = Color.White;
                    dataZoneLevels.Rows[e.RowIndex].Cells["ZoneLevel"].ReadOnly = false;
                }
            }
        }

        /// <summary>
        /// Commits immediately, as for the other two grids.
        /// </summary>
        private void dataShadeLevels_CurrentCellDirtyStateChanged(object sender, EventArgs e)
        {
            DataGridView dgv = (DataGridView)sender;

            if (dgv.IsCurrentCellDirty)
            {
                dgv.CommitEdit(DataGridViewDataErrorContexts.Commit);
            }
        }

        // Update the shade level after value has changed
        private void dataShadeLevels_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            // Skips header cells and out-of-range rows.
            if (e.ColumnIndex < 0 || e.RowIndex < 0 || e.RowIndex >= dataShadeLevels.RowCount) return;

            byte[] data;
            int scene;

            try
            {
                // Same fallback to scene 0 as the zone handler.
                scene = dataSceneInfo.CurrentCell.RowIndex;
            }
            catch
            {
                scene = 0;
            }

            if (dataShadeLevels.Columns[e.ColumnIndex].Name == "ShadeLevel")
            {
                string levelName = dataShadeLevels.Rows[e.RowIndex].Cells[e.ColumnIndex].Value.ToString();
                Part part;
                int size;
                string partName;

                // Row 0 maps to "Shade1", row 1 to "Shade2", and so on.
                partName = "Shade" + (e.RowIndex + 1);
                part = cfg.GetPart("SceneInfo", partName);
                size = (part.Size + 7) / 8;

                data = new byte[size];

                // Each shade group has its own part, so the whole encoded value is replaced
                // without reading it first.
                data = cfg.GetValueFromName("SceneInfo", partName, levelName);
                db.UpdatePart("SceneInfo", partName, scene, data);
            }
        }

        /// <summary>
        /// Clears and rebuilds the occupancy grid (one row per zone, with occupied and unoccupied
        /// levels, each followed by an unaffected checkbox) and the daylighting grid (scene label
        /// plus an enable checkbox). Clearing first keeps repeated calls from duplicating columns.
        /// </summary>
        public void InitializeSensors()
        {
            // Zone occupancy panel
            dataOccLevels.Columns.Clear();
            dataOccLevels.RowHeadersWidth = 60;
            dataOccLevels.TopLeftHeaderCell.Value = "Zone #";

            DataGridViewTextBoxColumn occLabel = new DataGridViewTextBoxColumn();
            occLabel.Name = "ZoneLabel";
            occLabel.HeaderText = "Zone Label";
            occLabel.ReadOnly = true;
            occLabel.SortMode = DataGridViewColumnSortMode.NotSortable;
            occLabel.Width = 150;
            dataOccLevels.Columns.Add(occLabel);

            DataGridViewComboBoxColumn occLevel = new DataGridViewComboBoxColumn();
            occLevel.Name = "OccLevel";
            occLevel.HeaderText = "Occupied Level";
            occLevel.SortMode = DataGridViewColumnSortMode.NotSortable;
            dataOccLevels.Columns.Add(occLevel);

            DataGridViewCheckBoxColumn occLevelUnaffected = new DataGridViewCheckBoxColumn();
            occLevelUnaffected.Name = "OccAffected";
            occLevelUnaffected.HeaderText = "Unaffected";
            occLevelUnaffected.SortMode = DataGridViewColumnSortMode.NotSortable;
            dataOccLevels.Columns.Add(occLevelUnaffected);

            // The two local variables are reused for the unoccupied pair of columns, which have
            // their own names.
            occLevel = new DataGridViewComboBoxColumn();
            occLevel.Name = "UnoccLevel";
            occLevel.HeaderText = "Unoccupied Level";
            occLevel.SortMode = DataGridViewColumnSortMode.NotSortable;
            dataOccLevels.Columns.Add(occLevel);

            occLevelUnaffected = new DataGridViewCheckBoxColumn();
            occLevelUnaffected.Name = "UnoccAffected";
            occLevelUnaffected.HeaderText = "Unaffected";
            occLevelUnaffected.SortMode = DataGridViewColumnSortMode.NotSortable;
            occLevelUnaffected.Width = 70;
            dataOccLevels.Columns.Add(occLevelUnaffected);

            // Zone daylighting panel
            dataDaylightEnabled.Columns.Clear();
            // The daylighting grid lists scenes, so its row headers say "Scene #".
            dataDaylightEnabled.RowHeadersWidth = 70;
            dataDaylightEnabled.TopLeftHeaderCell.Value = "Scene #";

            DataGridViewTextBoxColumn daylightLabel = new DataGridViewTextBoxColumn();
            daylightLabel.Name = "SceneLabel";
            daylightLabel.HeaderText = "Scene Label";
            daylightLabel.ReadOnly = true;
            daylightLabel.SortMode = DataGridViewColumnSortMode.NotSortable;
            daylightLabel.Width = 150;
            dataDaylightEnabled.Columns.Add(daylightLabel);

            // The width follows the header text "Enable Daylighting".
            DataGridViewCheckBoxColumn daylightEnabled = new DataGridViewCheckBoxColumn();
            daylightEnabled.Name = "Enabled";
            daylightEnabled.HeaderText = "Enable Daylighting";
            daylightEnabled.SortMode = DataGridViewColumnSortMode.NotSortable;
            daylightEnabled.AutoSizeMode = DataGridViewAutoSizeColumnMode.ColumnHeader;
            dataDaylightEnabled.Columns.Add(daylightEnabled);
        }

        /// <summary>
        /// Shows or hides the daylighting and occupancy groups according to the configuration,
        /// fills each mode combo from cfg, selects the stored mode, and then calls
        /// UpdateSensorControls.
        /// </summary>
        private void UpdateSensors()
        {
            byte[] data;

            // Without a DaylightMode item, the daylighting group is hidden and its combo is left
            // as it was.
            if (!cfg.CheckItemValidity("DaylightMode"))
            {
                grpDaylighting.Visible = false;
            }
            else
            {
                grpDaylighting.Visible = true;

                if (!cfg.CheckItemPartValidity("DaylightMode", "DaylightMode"))
                {
                    cboDaylightMode.Enabled = false;
                }
                else
                {
                    cboDaylightMode.Enabled = true;

                    // The mode is a single value, so instance 0 is used for both its choice list
                    // and its stored value.
                    Dictionary<int, Value> list = cfg.GetPartValues("DaylightMode", "DaylightMode", 0);
                    cboDaylightMode.Items.Clear();

                    foreach (int key in list.Keys)
                    {
                        cboDaylightMode.Items.Add(list[key].Name);
                    }

                    // With only one possible mode, the combo still shows it but cannot be changed.
                    if (list.Count == 1)
                    {
                        cboDaylightMode.Enabled = false;
                    }

                    Part part = cfg.GetPart("DaylightMode", "DaylightMode");
                    data = new byte[(part.Size + 7) / 8];

                    // The stored bytes are mapped to a name and selected, and that name should be
                    // one of the items just added.
                    if (db.GetPartValue("DaylightMode", "DaylightMode", 0, ref data))
                    {
                        cboDaylightMode.SelectedItem = cfg.GetNameFromValue("DaylightMode", "DaylightMode", data);
                    }
                }
            }

            // Group visibility depends on the OccupancyInfo item, while the combo depends on the
            // OccupancyMode part.
            if (!cfg.CheckItemValidity("OccupancyInfo"))
            {
                grpOccupancy.Visible = false;
            }
            else
            {
                grpOccupancy.Visible = true;

                if (!cfg.CheckItemPartValidity("OccupancyMode", "OccupancyMode"))
                {
                    cboOccupancyMode.Enabled = false;
                }
                else
                {
                    cboOccupancyMode.Enabled = true;

                    Dictionary<int, Value> list = cfg.GetPartValues("OccupancyMode", "OccupancyMode", 0);
                    cboOccupancyMode.Items.Clear();

                    foreach (int key in list.Keys)
                    {
                        cboOccupancyMode.Items.Add(list[key].Name);
                    }
                    Part part = cfg.GetPart("OccupancyMode", "OccupancyMode");
                    data = new byte[(part.Size + 7) / 8];

                    if (db.GetPartValue("OccupancyMode", "OccupancyMode", 0, ref data))
                    {
                        cboOccupancyMode.SelectedItem = cfg.GetNameFromValue("OccupancyMode", "OccupancyMode", data);
                    }
                }
            }

            // Called whether or not either group is visible. The scene label handler also calls
            // it, because occupancy shows scene names.
            UpdateSensorControls();
        }
    }
}
