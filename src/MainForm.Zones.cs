/*
 * Builds and edits the zone and shade settings panel of the main form, moving values between the
 * editable grids and the device data in db, with cfg supplying each part's size, value names and
 * limits. UpdateZoneControls rebuilds both grids and the two checkboxes from db, and writes
 * defaults back for blank labels and for trims that are not in the offered list. The grid event
 * handlers then push each user edit back through cfg and db. Labels are stored with an "N: "
 * zone-number prefix unless they equal the default name, and that prefix is stripped again for
 * display. Load types decide which trim values are offered, with default trims read from
 * LoadInfo.xml in the application folder by the support methods at the end.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Xml;
using System.Drawing;


namespace SUP
{
    public partial class MainForm : Form
    {
        /// <summary>
        /// Because the flag is static, one value is shared by every MainForm instance and can be
        /// read without a reference to a form.
        /// </summary>
        public static bool FileLoadIsInProgress = false;

        /// <summary>
        /// Rebuilds every row of the zone and shade grids and refreshes the two checkboxes from the
        /// current db contents. It must run after db and cfg hold the data to show, and again
        /// whenever the zone count, shade count or advZoneMode changes. Besides filling the display
        /// it also writes to db: a blank label gets its default name, and a dimmable zone whose
        /// stored trim is not in the offered list gets a default trim.
        /// </summary>
        private void UpdateZoneControls()
        {
            // Scratch buffer reused by every read below; each read allocates it to the part's byte
            // size before GetPartValue fills it through ref.
            byte[] value;
            
            int numZones;
            if (cboNumZones.SelectedItem != null)
            {
                // The combo items are number strings, so parsing the selected text gives the
                // count; with nothing selected, six zones are assumed.
                numZones = int.Parse(cboNumZones.SelectedItem.ToString());
            }
            else
            {
                numZones = 6;
            }

            int numShades;
            if (cboNumShades.SelectedItem != null)
            {
                numShades = int.Parse(cboNumShades.SelectedItem.ToString());
            }
            else
            {
                // Zero shades hides the shade group further down.
                numShades = 0;
            }
            
            if (!cfg.CheckItemValidity("ZoneInfo"))
            {
                // The height is also zeroed because the shade group and both checkboxes are placed
                // from grpZones' Bottom and Right.
                grpZones.Visible = false;
                grpZones.Height = 0;
                lnkAdvanced.Visible = false;
            }
            else
            {
                grpZones.Visible = true;
                lnkAdvanced.Visible = true;

                //----- Zone Info Controls -----//

                //Clear all existing rows
                dataZoneInfo.Rows.Clear();

                //Add rows for each zone
                for (int i = 0; i < numZones; i++)
                {
                    // Fresh cells are built for each zone and added to the grid only once all four
                    // are filled, so their values and item lists are set while the cells are still
                    // detached.
                    DataGridViewTextBoxCell labelCell = new DataGridViewTextBoxCell();
                    DataGridViewComboBoxCell loadTypeCell = new DataGridViewComboBoxCell();
                    DataGridViewComboBoxCell lowEndCell = new DataGridViewComboBoxCell();
                    DataGridViewComboBoxCell highEndCell = new DataGridViewComboBoxCell();
                                        
                    // This is set only inside the trim branches, so when the trim columns are
                    // hidden the row keeps the editable white styling.
                    bool isSwitchLeg = false;

                    //update contents of the Label cell
                    if (!cfg.CheckItemPartValidity("ZoneInfo", "Label"))
                    {
                        dataZoneInfo.Columns["ZoneLabel"].Visible = false;
                    }
                    else
                    {
                        dataZoneInfo.Columns["ZoneLabel"].Visible = true;

                        //set maxlength
                        Part part = cfg.GetPart("ZoneInfo", "Label");
                        // Part sizes are in bits, and adding 7 before the integer division rounds
                        // up to whole bytes: a 160-bit label gives 20 bytes and a 161-bit one
                        // gives 21.
                        int maxlength = (part.Size + 7) / 8;
                        // With a 20-byte label, zone 4 allows 17 typed characters and zone 12
                        // allows 16, leaving room for the number and ": " that the change handler
                        // prepends.
                        if ((i + 1) < 10)
                        {
                            labelCell.MaxInputLength = maxlength - 3; //For zone numbers 1-9, will be '# :' hence minus 3
                        }
                        else
                        {
                            labelCell.MaxInputLength = maxlength - 4; //For zone numbers 10 and above, will be '## :' hence minus 4
                        }
                    
                        //update displayed value
                        value = new byte[(part.Size + 7) / 8];
                        if (db.GetPartValue("ZoneInfo", "Label", i, ref value))
                        {
                            // Label bytes are decoded with code page 1252, the same encoding the
                            // shade label handler uses when writing.
                            string labelValue = System.Text.Encoding.GetEncoding(1252).GetString(value);

                            //Belridor always pads out the contents after the first '\0', so this code prevents showing these bytes.
                            int zero_index = labelValue.IndexOf('\0');
                            if (zero_index != -1) labelValue = labelValue.Substring(0, zero_index);

                            //Doesn't display the zone number in the edit box, best to strip off
                            if (labelValue.StartsWith((i + 1).ToString() + ": "))
                            {
                                // A stored "3: Hall" in the third row shows as "Hall"; a label
                                // stored without its own row's prefix is shown whole.
                                labelValue = labelValue.Substring(((i + 1).ToString() + ": ").Length);
                            }

                            //if label is blank, put in default value
                            if (labelValue.Length == 0)
                            {
                                labelValue = "Zone " + (i + 1);
                                // The default label is written without an "N: " prefix, which
                                // matches dataZoneInfo_CellValueChanged: it prefixes every label
                                // except the exact default name.
                                value = cfg.GetValueFromName("ZoneInfo", "Label", labelValue);
                                db.UpdatePart("ZoneInfo", "Label", i, value);
                            }

                            // If GetPartValue returns false, the cell is left blank and nothing is
                            // written back.
                            labelCell.Value = labelValue;
                        }
                    }

                    //update contents of the LoadType cell
                    if (!cfg.CheckItemPartValidity("ZoneInfo", "LoadType"))
                    {
                        dataZoneInfo.Columns["ZoneLoadType"].Visible = false;
                    }
                    else
                    {
                        //Hide dropdown button for empty cells to avoid confusion
                        loadTypeCell.DisplayStyle = DataGridViewComboBoxDisplayStyle.Nothing;

                        dataZoneInfo.Columns["ZoneLoadType"].Visible = true;

                        //Get list of valid values for the cells
                        Dictionary<int, Value> values = cfg.GetPartValues("ZoneInfo", "LoadType", i);
                        // The items come from the values cfg allows for this zone index, so the
                        // offered load types can differ between zones.
                        foreach (int key in values.Keys)
                        {
                            loadTypeCell.Items.Add(values[key].Name);
                        }

                        //update value shown in the cell
                        Part part = cfg.GetPart("ZoneInfo", "LoadType");
                        value = new byte[(part.Size + 7) / 8];
                        if (db.GetPartValue("ZoneInfo", "LoadType", i, ref value))
                        {
                            string displayValue = cfg.GetNameFromValue("ZoneInfo", "LoadType", value);

                            // A stored value whose name is not among the offered items shows the
                            // part's default name instead. Only the display changes here; db keeps
                            // the stored value.
                            if (!loadTypeCell.Items.Contains(displayValue))
                            {
                                displayValue = part.DefaultValue;
                            }
                            loadTypeCell.Value = displayValue;
                        }
                    }

                    //update contents of the LowEnd and HighEnd cells
                    if (!cfg.CheckItemPartValidity("Switchleg", "LowEndTrims") || (advZoneMode == false))
                    {
                        // The trim columns appear only in advanced mode and only when cfg reports
                        // the Switchleg trim part as valid.
                        dataZoneInfo.Columns["ZoneLowEnd"].Visible = false;
                    }
                    else
                    {
                        dataZoneInfo.Columns["ZoneLowEnd"].Visible = true;
                                        
                        //Hide dropdown button for empty cells to avoid confusion
                        lowEndCell.DisplayStyle = DataGridViewComboBoxDisplayStyle.Nothing;
                        
                        //Clear list
                        lowEndCell.Items.Clear();

                        //Disable for DMX / Non-Dim / Remote outputs
                        Part part;
                        // A zone whose load type was not read from db leaves the cell empty, and
                        // it is then trimmed as a dimmable load.
                        if (Convert.ToString(loadTypeCell.Value).Contains("Non-Dim"))
                        {
                            // These checks read the load type name already placed in loadTypeCell,
                            // so the load type block must stay ahead of this one. Non-dim loads
                            // are pinned to a single 0% entry, DMX and Remote to 1%, and all three
                            // mark the row for the read-only styling applied after the row is
                            // added.
                            lowEndCell.Items.Add("0%");
                            lowEndCell.Value = "0%";
                            isSwitchLeg = true;
                        }
                        else if (Convert.ToString(loadTypeCell.Value).Contains("DMX"))
                        {
                            lowEndCell.Items.Add("1%");
                            lowEndCell.Value = "1%";
                            isSwitchLeg = true;
                        }
                        else if (Convert.ToString(loadTypeCell.Value).Contains("Remote"))
                        {
                            lowEndCell.Items.Add("1%");
                            lowEndCell.Value = "1%";
                            isSwitchLeg = true;
                        }
                        else
                        {
                            // Dimmable loads get the 45 entries "1%" through "45%". The high end
                            // list starts at 55%, so the two ranges never overlap.
                            for (int x = 1; x <= 45; x++)
                            {
                                lowEndCell.Items.Add(x.ToString() + "%");       //For a list of strings in the format "%"
                            }
                        }
                    
                        //update displayedvalue
                        part = cfg.GetPart("Switchleg", "LowEndTrims");
                        value = new byte[(part.Size + 7) / 8];
                        if (db.GetPartValue("Switchleg", "LowEndTrims", i, ref value))
                        {
                            //set value
                            if (lowEndCell.Value == null)
                            {
                                // Only a dimmable row gets here, since the fixed types have
                                // already set Value. The stored value's name plus "%" must be one
                                // of the entries: a stored name "20" shows as "20%", while "60" is
                                // outside 1..45 and falls through to the default.
                                if (lowEndCell.Items.Contains(cfg.GetNameFromValue("Switchleg", "LowEndTrims", value) + "%"))
                                {
                                    lowEndCell.Value = cfg.GetNameFromValue("Switchleg", "LowEndTrims", value) + "%";
                                }
                                else
                                {
                                    //Set to value in LoadInfo.xml
                                    string trimValue = GetDefaultTrim(Convert.ToString(loadTypeCell.Value), true);

                                    // The LoadInfo.xml default is used only if its text matches an
                                    // entry exactly, "%" included; otherwise the first entry,
                                    // "1%", is chosen.
                                    if ((trimValue == null) || (!lowEndCell.Items.Contains(trimValue)))
                                    {
                                        lowEndCell.Value = lowEndCell.Items[0];
                                    }
                                    else
                                    {
                                        lowEndCell.Value = trimValue;
                                    }


                                    //update value in processor data
                                    string numberInString = lowEndCell.Value.ToString();
                                    // The "%" is dropped so cfg receives the bare number name,
                                    // e.g. "1%" becomes "1". The chosen fallback is then saved so
                                    // db and display agree.
                                    numberInString = numberInString.TrimEnd(new char[] { '%' });
                                    value = cfg.GetValueFromName("Switchleg", "LowEndTrims", numberInString);
                                    db.UpdatePart("Switchleg", "LowEndTrims", i, value);
                                }
                            }
                        }

                    }

                    // The high end column follows the low end logic with its own Switchleg part: a
                    // fixed 99% for non-dim, DMX and Remote loads, otherwise a list from 55% to
                    // 99%.
                    if (!cfg.CheckItemPartValidity("Switchleg", "HighEndTrims") || (advZoneMode == false))
                    {
                        dataZoneInfo.Columns["ZoneHighEnd"].Visible = false;
                    }
                    else
                    {
                        dataZoneInfo.Columns["ZoneHighEnd"].Visible = true;

                        //Hide dropdown button for empty cells to avoid confusion
                        highEndCell.DisplayStyle = DataGridViewComboBoxDisplayStyle.Nothing;

                        //Clear list
                        highEndCell.Items.Clear();

                        //Disable for DMX / Non-Dim / Remote outputs
                        Part part;
                        if (Convert.ToString(loadTypeCell.Value).Contains("Non-Dim"))
                        {
                            highEndCell.Items.Add("99%");
                            highEndCell.Value = "99%";
                            isSwitchLeg = true;
                        }
                        else if (Convert.ToString(loadTypeCell.Value).Contains("DMX"))
                        {
                            highEndCell.Items.Add("99%");      
                            highEndCell.Value = "99%";          
                            isSwitchLeg = true;
                        }
                        else if (Convert.ToString(loadTypeCell.Value).Contains("Remote"))
                        {
                            highEndCell.Items.Add("99%");
                            highEndCell.Value = "99%";
                            isSwitchLeg = true;
                        }
                        else
                        {
                            // This gives 45 entries, from "55%" to "99%".
                            for (int x = 55; x <= 99; x++)
                            {
                                highEndCell.Items.Add(x.ToString() + "%");       //For a list of strings in the format "%"
                            }
                        }

                        //update displayedvalue
                        part = cfg.GetPart("Switchleg", "HighEndTrims");
                        value = new byte[(part.Size + 7) / 8];
                        if (db.GetPartValue("Switchleg", "HighEndTrims", i, ref value))
                        {
                            //set value
                            if (highEndCell.Value == null)
                            {
                                if (highEndCell.Items.Contains(cfg.GetNameFromValue("Switchleg", "HighEndTrims", value) + "%"))
                                {
                                    highEndCell.Value = cfg.GetNameFromValue("Switchleg", "HighEndTrims", value) + "%";
                                }
                                else
                                {
                                    //Set to value in LoadInfo.xml
                                    string trimValue = GetDefaultTrim(Convert.ToString(loadTypeCell.Value), false);

                                    if ((trimValue == null) || (!highEndCell.Items.Contains(trimValue)))
                                    {
                                        // The high end fallback is the last entry, "99%", where
                                        // the low end falls back to its first entry.
                                        highEndCell.Value = highEndCell.Items[highEndCell.Items.Count - 1];
                                    }
                                    else
                                    {
                                        highEndCell.Value = trimValue;
                                    }


                                    //update value in processor data
                                    string numberInString = highEndCell.Value.ToString();
                                    numberInString = numberInString.TrimEnd(new char[] { '%' });
                                    value = cfg.GetValueFromName("Switchleg", "HighEndTrims", numberInString);
                                    db.UpdatePart("Switchleg", "HighEndTrims", i, value);
                                }
                            }
                        }
                    }


                    //add row containing the controls
                    DataGridViewRow row = new DataGridViewRow();
                    // Rows were cleared before the loop and one row is added per pass, so row i is
                    // the one built here and Rows[i] below addresses it.
                    row.HeaderCell.Value = (i + 1).ToString();      //header starts at 1, i starts at 0
                    // Cells are added in column order: label, load type, low end, high end. The
                    // named column lookups below and in the event handlers assume the grid's
                    // columns are in that order.
                    row.Cells.Add(labelCell);
                    row.Cells.Add(loadTypeCell);
                    row.Cells.Add(lowEndCell);
                    row.Cells.Add(highEndCell);
                    dataZoneInfo.Rows.Add(row);


                    //Disable low-end and high-end dropdowns for DMX / Non-Dim / Remote cells to avoid confusion
                    if (isSwitchLeg)
                    {
                        // The styling is applied after the row has been added because looking up a
                        // cell by column name needs the row to belong to dataZoneInfo.
                        dataZoneInfo.Rows[i].Cells["ZoneLowEnd"].Style.BackColor = Color.LightGray;
                        dataZoneInfo.Rows[i].Cells["ZoneLowEnd"].ReadOnly = true;

                        dataZoneInfo.Rows[i].Cells["ZoneHighEnd"].Style.BackColor = Color.LightGray;
                        dataZoneInfo.Rows[i].Cells["ZoneHighEnd"].ReadOnly = true;
                    }
                    else
                    {
                        dataZoneInfo.Rows[i].Cells["ZoneLowEnd"].Style.BackColor = Color.White;
                        dataZoneInfo.Rows[i].Cells["ZoneLowEnd"].ReadOnly = false;

                        dataZoneInfo.Rows[i].Cells["ZoneHighEnd"].Style.BackColor = Color.White;
                        dataZoneInfo.Rows[i].Cells["ZoneHighEnd"].ReadOnly = false;
                    }
                }


                //update scroll bar and resize group box accordingly
                int width = dataZoneInfo.RowHeadersWidth;
                // The group width is the row header width plus every visible column, plus 8 for
                // the group's border, so hiding the trim columns in basic mode narrows the group.
                foreach (DataGridViewColumn col in dataZoneInfo.Columns)
                {
                    if (col.Visible == true)    //only find width of visible columns
                    {
                        width += col.Width;
                    }
                }
                grpZones.Width = width + 8;
                
                // Up to 16 zones are shown without scrolling: with, say, a 23-pixel header and
                // 22-pixel rows, 6 zones give 23 + 132 + 20 = 175. More zones cap the height at 16
                // rows and turn on a vertical scrollbar. Rows[0] is read, so this step needs at
                // least one zone row.
                if (numZones <= 16)
                {
                    //Fit GroupBox around the DataGridView and update width
                    grpZones.Height = dataZoneInfo.ColumnHeadersHeight + (numZones * dataZoneInfo.Rows[0].Height) + 20;
                    dataZoneInfo.ScrollBars = ScrollBars.None;
                }
                else
                {
                    //Make GroupBox 16 rows tall with a vertical scrollbar and update width
                    grpZones.Height = dataZoneInfo.ColumnHeadersHeight + (16 * dataZoneInfo.Rows[0].Height) + 19;
                    dataZoneInfo.ScrollBars = ScrollBars.Vertical;
                }
            }


            //----- Shade Labels Controls -----//
            if (numShades > 0)
            {
                // The shade grid is rebuilt from scratch in the same way as the zone grid, with
                // one label column.
                grpShades.Visible = true;

                //Clear all existing rows
                dataShadeInfo.Rows.Clear();

                //Add rows for each shade
                for (int i = 0; i < numShades; i++)
                {
                    DataGridViewTextBoxCell labelCell = new DataGridViewTextBoxCell();
                    Part part;

                    //update contents of the Label cell
                    if (!cfg.CheckItemPartValidity("ShadeLabels", "ShadeLabels"))
                    {
                        // When the shade label part is invalid the grid itself is hidden, but rows
                        // are still added, each with an empty cell.
                        dataShadeInfo.Visible = false;
                    }
                    else
                    {
                        dataShadeInfo.Visible = true;

                        //set maxlength
                        part = cfg.GetPart("ShadeLabels", "ShadeLabels");
                        int maxlength = (part.Size + 7) / 8;

                        // Same prefix reservation as for zone labels: 20 bytes leave 17 characters
                        // for shades 1 to 9 and 16 from shade 10 on.
                        if ((i + 1) < 10)
                        {
                            labelCell.MaxInputLength = maxlength - 3; //For shade numbers 1-9, will be '# :' hence minus 3
                        }
                        else
                        {
                            labelCell.MaxInputLength = maxlength - 4; //For shade numbers 10 and above, will be '## :' hence minus 4
                        }

                        //update displayed value
                        part = cfg.GetPart("ShadeLabels", "ShadeLabels");
                        value = new byte[(part.Size + 7) / 8];
                        if (db.GetPartValue("ShadeLabels", "ShadeLabels", i, ref value))
                        {
                            string labelValue = System.Text.Encoding.GetEncoding(1252).GetString(value);

                            //Belridor always pads out the contents after the first '\0', so this code prevents showing these bytes.
                            int zero_index = labelValue.IndexOf('\0');
                            if (zero_index != -1) labelValue = labelValue.Substring(0, zero_index);

                            //Doesn't display the zone number in the edit box, best to strip off
                            if (labelValue.StartsWith((i + 1).ToString() + ": "))
                            {
                                labelValue = labelValue.Substring(((i + 1).ToString() + ": ").Length);
                            }
                        
                            //if label is blank, put in default value
                            if (labelValue.Length == 0)
                            {
                                // The default "Shade Grp N" is stored without a prefix, matching
                                // the exact-default check in dataShadeInfo_CellValueChanged.
                                labelValue = "Shade Grp " + (i + 1);
                                value = cfg.GetValueFromName("ShadeLabels", "ShadeLabels", labelValue);
                                db.UpdatePart("ShadeLabels", "ShadeLabels", i, value);


                            }
                            labelCell.Value = labelValue;
                        }
                    }

                    //add row containing the controls
                    DataGridViewRow row = new DataGridViewRow();
                    row.HeaderCell.Value = (i + 1).ToString();      //header starts at 1, i starts at 0
                    row.Cells.Add(labelCell);
                    dataShadeInfo.Rows.Add(row);
                }

                //position group box
                grpShades.Top = grpZones.Bottom + 5;

                //Determine width of GroupBox
                int width = dataShadeInfo.RowHeadersWidth;
                foreach (DataGridViewColumn col in dataShadeInfo.Columns)
                {
                    if (col.Visible == true)    //only find width of visible columns
                    {
                        width += col.Width;
                    }
                }
                // Width is found the same way as for the zone group; the group then sits 5 pixels
                // below grpZones.
                grpShades.Width = width + 8;

                //Fit GroupBox around the DataGridView
                grpShades.Height = dataShadeInfo.ColumnHeadersHeight + (numShades * dataShadeInfo.Rows[0].Height) + 20;
        }
            else
            {
                // With no shades the grid rows are left as they were; only the group is hidden.
                grpShades.Visible = false;
            }

            //---- Minimum Level Control -----//
            chkMinLevel.Left = grpZones.Right + 10;
            // The checkbox is placed 10 pixels right of grpZones, so it depends on the width
            // computed above. When the item is invalid it is disabled and keeps its previous
            // Checked state.
            if (!cfg.CheckItemValidity("MinimumLevel"))
            {
                chkMinLevel.Enabled = false;
            }
            else
            {
                chkMinLevel.Enabled = true;

                //update displayed contents
                Part part = cfg.GetPart("MinimumLevel", "MinimumLevel");
                value = new byte[(part.Size + 7) / 8];
                if (db.GetPartValue("MinimumLevel", "MinimumLevel", 0, ref value))
                {
                    // Only a value whose name is "1" checks the box; any other name clears it, and
                    // a failed read leaves it unchanged.
                    if (cfg.GetNameFromValue("MinimumLevel", "MinimumLevel", value) == "1")
                    {
                        chkMinLevel.Checked = true;
                    }
                    else
                    {
                        chkMinLevel.Checked = false;
                    }
                }
            }


            //----- DMX Master RL Affections Control -----//
            chkDmxAffected.Left = grpZones.Right + 10;
            // Same handling as the minimum level checkbox, for the DMXMasterRLEffect item.
            if (!cfg.CheckItemValidity("DMXMasterRLEffect"))
            {
                chkDmxAffected.Enabled = false;
            }
            else
            {
                chkDmxAffected.Enabled = true;


                //update displayed contents
                Part part = cfg.GetPart("DMXMasterRLEffect", "DMXMasterRLEffect");
                value = new byte[(part.Size + 7) / 8];
                if (db.GetPartValue("DMXMasterRLEffect", "DMXMasterRLEffect", 0, ref value))
                {
                    if (cfg.GetNameFromValue("DMXMasterRLEffect", "DMXMasterRLEffect", value) == "1")
                    {
                        chkDmxAffected.Checked = true;
                    }
                    else
                    {
                        chkDmxAffected.Checked = false;
                    }
                }
            }
        }

        #region events

        /// <summary>
        /// Toggles between the basic and advanced layouts. The link text names the mode the next
        /// click switches to, and the two checkboxes are visible only in advanced mode. advZoneMode
        /// flips before the rebuild because UpdateZoneControls reads it to decide whether the trim
        /// columns appear.
        /// </summary>
        private void lnkAdvanced_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            if (advZoneMode == true)
            {
                lnkAdvanced.Text = "Advanced";

                chkMinLevel.Visible = false;
                chkDmxAffected.Visible = false;
            }
            else
            {
                lnkAdvanced.Text = "Basic";

                chkMinLevel.Visible = true;
                chkDmxAffected.Visible = true;
            }

            advZoneMode = !advZoneMode;
            UpdateZoneControls();
        }

        /// <summary>
        /// Writes a one-byte 1 or 0 for the checkbox state directly, not through cfg, at index 0,
        /// the same index UpdateZoneControls reads.
        /// </summary>
        private void chkMinLevel_CheckedChanged(object sender, EventArgs e)
        {
            byte[] value = new byte[1];

            //update db
            if (chkMinLevel.Checked)
            {
                value[0] = 1;
            }
            else
            {
                value[0] = 0;
            }
            db.UpdatePart("MinimumLevel", "MinimumLevel", 0, value);
        }

        /// <summary>
        /// Same one-byte 1 or 0 write as the minimum level handler, for the DMXMasterRLEffect item.
        /// </summary>
        private void chkDmxAffected_CheckedChanged(object sender, EventArgs e)
        {
            byte[] value = new byte[1];

            //update db
            if (chkDmxAffected.Checked)
            {
                value[0] = 1;
            }
            else
            {
                value[0] = 0;
            }
            db.UpdatePart("DMXMasterRLEffect", "DMXMasterRLEffect", 0, value);
        }
        #endregion

        #region eventhandler functions

        //this function commits changes to edit a cell to the cell
        //note: didn't have to do this, but was much easier than overriding virtual functions to change cell dirty state
        private void dataZoneInfo_CurrentCellDirtyStateChanged(object sender, EventArgs e)
        {
            // Committing a dirty cell at once makes a combo box choice raise CellValueChanged as
            // soon as it is picked, instead of only when the cell loses focus.
            DataGridView grid = (DataGridView)sender;

            if (grid.IsCurrentCellDirty)
            {
                grid.CommitEdit(DataGridViewDataErrorContexts.Commit);
            }
        }

        /// <summary>
        /// Saves an edited zone cell to db according to its column, then refreshes the scene info
        /// for any column. Header cells and out-of-range rows are filtered out first so the Rows
        /// index below is valid.
        /// </summary>
        private void dataZoneInfo_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            //Check that appropriate cell was clicked
            if ((e.ColumnIndex < 0) || (e.RowIndex < 0) || (e.RowIndex >= dataZoneInfo.RowCount))
            {
                return;
            }


            byte[] value;

            if (dataZoneInfo.Columns[e.ColumnIndex].Name == "ZoneLabel")
            {
                string labelValue;

                //fix minor bug in Belridor display, when label reaches maximum length it doesn't indent new lines
                Part part = cfg.GetPart("ZoneInfo", "Label");
                int maxlength = ((part.Size + 7) / 8);

                // A cleared cell has a null Value, which is saved as an empty label with the "N: "
                // prefix.
                if (dataZoneInfo.Rows[e.RowIndex].Cells[e.ColumnIndex].Value != null)
                {
                    labelValue = dataZoneInfo.Rows[e.RowIndex].Cells[e.ColumnIndex].Value.ToString();
                }
                else
                {
                    labelValue = "";
                }

                //Check if label is same as default label
                if (String.Compare(labelValue, "Zone " + (e.RowIndex + 1)) != 0)
                {
                    // For example, "Kitchen" in row index 2 is saved as "3: Kitchen", while "Zone
                    // 3" is saved unprefixed; UpdateZoneControls strips the prefix again on
                    // display. String.Compare here is case sensitive, so "zone 3" is prefixed.
                    labelValue = (e.RowIndex + 1).ToString() + ": " + labelValue;
                }
                                               
                value = new byte[maxlength];
                value = cfg.GetValueFromName("ZoneInfo", "Label", labelValue);
                db.UpdatePart("ZoneInfo", "Label", e.RowIndex, value);
            }
            else if (dataZoneInfo.Columns[e.ColumnIndex].Name == "ZoneLoadType")
            {
                // The value is the item text picked from the combo list, and cfg turns that name
                // back into its stored bytes.
                string loadType = dataZoneInfo.Rows[e.RowIndex].Cells[e.ColumnIndex].Value.ToString();

                //update Load Type in processor data
                value = cfg.GetValueFromName("ZoneInfo", "LoadType", loadType);
                db.UpdatePart("ZoneInfo", "LoadType", e.RowIndex, value);

                //Update default settings for trims
                LoadDefaultTrims(loadType, e.RowIndex);

                //Disable low-end and high-end dropdowns for DMX / Non-Dim / Remote cells to avoid confusion
                if (loadType.Contains("DMX") || loadType.Contains("Non-Dim") || loadType.Contains("Remote"))
                {
                    // This repeats the read-only styling from UpdateZoneControls so a load type
                    // change takes effect without a rebuild. LoadDefaultTrims, called just above,
                    // has already replaced the trim lists and values.
                    dataZoneInfo.Rows[e.RowIndex].Cells["ZoneLowEnd"].Style.BackColor = Color.LightGray;
                    dataZoneInfo.Rows[e.RowIndex].Cells["ZoneLowEnd"].ReadOnly = true;

                    dataZoneInfo.Rows[e.RowIndex].Cells["ZoneHighEnd"].Style.BackColor = Color.LightGray;
                    dataZoneInfo.Rows[e.RowIndex].Cells["ZoneHighEnd"].ReadOnly = true;
                }
                else
                {
                    dataZoneInfo.Rows[e.RowIndex].Cells["ZoneLowEnd"].Style.BackColor = Color.White;
                    dataZoneInfo.Rows[e.RowIndex].Cells["ZoneLowEnd"].ReadOnly = false;

                    dataZoneInfo.Rows[e.RowIndex].Cells["ZoneHighEnd"].Style.BackColor = Color.White;
                    dataZoneInfo.Rows[e.RowIndex].Cells["ZoneHighEnd"].ReadOnly = false;
                }
            }
            else if (dataZoneInfo.Columns[e.ColumnIndex].Name == "ZoneLowEnd")
            {
                //get minimum and maximum values of this trim 
                Part part = cfg.GetPart("Switchleg", "LowEndTrims");
                value = new byte[(part.Size + 7) / 8];

                // Combo text such as "30%" loses its "%" before parsing.
                string trimValue = dataZoneInfo.Rows[e.RowIndex].Cells[e.ColumnIndex].Value.ToString();
                trimValue = trimValue.TrimEnd(new char[] { '%' });

                int trimValueInt = int.Parse(trimValue);
                
                //ensure value within boundaries
                if (trimValueInt < part.Minimum)
                {
                    // Out-of-range values are clamped to the part's Minimum or Maximum, and the
                    // cell is rewritten with the bare number and no "%". If Maximum were 40, for
                    // example, "45%" would be stored and shown as 40.
                    trimValueInt = part.Minimum;
                    dataZoneInfo.Rows[e.RowIndex].Cells[e.ColumnIndex].Value = trimValueInt.ToString();
                }

                else if (trimValueInt > part.Maximum)
                {
                    trimValueInt = part.Maximum;
                    dataZoneInfo.Rows[e.RowIndex].Cells[e.ColumnIndex].Value = trimValueInt.ToString();
                }

                //update value in processor data
                value = cfg.GetValueFromName("Switchleg", "LowEndTrims", trimValueInt.ToString());
                db.UpdatePart("Switchleg", "LowEndTrims", e.RowIndex, value);
            }
            else if (dataZoneInfo.Columns[e.ColumnIndex].Name == "ZoneHighEnd")
            {
                //get minimum and maximum values of this trim 
                Part part = cfg.GetPart("Switchleg", "HighEndTrims");
                value = new byte[(part.Size + 7) / 8];

                string trimValue = dataZoneInfo.Rows[e.RowIndex].Cells[e.ColumnIndex].Value.ToString();
                trimValue = trimValue.TrimEnd(new char[] { '%' });

                // Same parse and clamp as the low end, against the HighEndTrims part's limits.
                int trimValueInt = int.Parse(trimValue);


                //ensure value within boundaries
                if (trimValueInt < part.Minimum)
                {
                    trimValueInt = part.Minimum;
                    dataZoneInfo.Rows[e.RowIndex].Cells[e.ColumnIndex].Value = trimValueInt.ToString();
                }

                else if (trimValueInt > part.Maximum)
                {
                    trimValueInt = part.Maximum;
                    dataZoneInfo.Rows[e.RowIndex].Cells[e.ColumnIndex].Value = trimValueInt.ToString();
                }


                //update value in processor data
                value = cfg.GetValueFromName("Switchleg", "HighEndTrims", trimValueInt.ToString());
                db.UpdatePart("Switchleg", "HighEndTrims", e.RowIndex, value);
            }
            UpdateSceneInfo();
        }

        /// <summary>
        /// Removes characters that charIsValidForLabels rejects as a label is validated, writes the
        /// cleaned text into the cell and lists what was removed. Validation is never cancelled, so
        /// the edit always goes ahead.
        /// </summary>
        private void dataZoneInfo_CellValidating(object sender, DataGridViewCellValidatingEventArgs e)
        {
            bool replacedChar = false;
            List<Char> replacedCharList = new List<Char>();
            string charListAsString;            

            string validString = "";
            
            //Check that appropriate cell was clicked
            if ((e.ColumnIndex < 0) || (e.RowIndex < 0) || (e.RowIndex >= dataZoneInfo.RowCount))
            {
                return;
            }

            
            // Only the label column is checked; load type and trim values come from fixed lists.
            if (dataZoneInfo.Columns[e.ColumnIndex].Name == "ZoneLabel")
            {
                //Check text entered is valid for labels, and remove any invalid characters
                string str = e.FormattedValue.ToString();

                for (int i = 0; i < str.Length; i++)
                {
                    if (!charIsValidForLabels(str[i]))
                    {
                        replacedChar = true;
                        // Each rejected character is followed by a space so the message lists them
                        // separated: if '#' and '@' were rejected, "A#B@" would become "AB" and
                        // the list would read "# @ ".
                        replacedCharList.Add(str[i]);
                        replacedCharList.Add(' ');
                    }

                    else
                    {
                        validString += str[i].ToString();
                    }
                }

                //update cell value
                if (replacedChar == true)
                {
                    //remove invalid characters from the input
                    dataZoneInfo.Rows[e.RowIndex].Cells[e.ColumnIndex].Value = validString;
                    charListAsString = new string(replacedCharList.ToArray());

                    //tell user that invalid characters have been replaced
                    MessageBox.Show("The following unsupported characters have been removed from the label:\n\n" + charListAsString);
                }
            }
        }

        /// <summary>
        /// Same immediate commit as the zone grid, so a label edit reaches
        /// dataShadeInfo_CellValueChanged without waiting for focus to leave the cell.
        /// </summary>
        private void dataShadeInfo_CurrentCellDirtyStateChanged(object sender, EventArgs e)
        {
            DataGridView grid = (DataGridView)sender;

            if (grid.IsCurrentCellDirty)
            {
                grid.CommitEdit(DataGridViewDataErrorContexts.Commit);
            }
        }

        /// <summary>
        /// Saves an edited shade label. Unlike zone labels, it is encoded here with code page 1252
        /// instead of going through cfg.
        /// </summary>
        private void dataShadeInfo_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            //Check that appropriate cell was clicked
            if ((e.ColumnIndex < 0) || (e.RowIndex < 0) || (e.RowIndex >= dataShadeInfo.RowCount))
            {
                return;
            }


            if (dataShadeInfo.Columns[e.ColumnIndex].Name == "ShadeLabel")
            {
                //fix minor bug in Belridor display, when label reaches maximum length it doesn't indent new lines
                Part part = cfg.GetPart("ShadeLabels", "ShadeLabels");
                int maxlength = ((part.Size + 7) / 8);

                string nameString;
                if (dataShadeInfo.Rows[e.RowIndex].Cells[e.ColumnIndex].Value != null)
                {
                    nameString = dataShadeInfo.Rows[e.RowIndex].Cells[e.ColumnIndex].Value.ToString();
                }
                else
                {
                    nameString = "";
                }

                //Check if label is same as default label 
                if (String.Compare(nameString, "Shade Grp " + (e.RowIndex + 1)) != 0)
                {
                    // Same prefix rule as zone labels, with "Shade Grp N" as the unprefixed
                    // default.
                    nameString = (e.RowIndex + 1).ToString() + ": " + nameString;
                }

                //Pad the label to the full label length so that logs align
                System.Text.Encoding enc = System.Text.Encoding.GetEncoding(1252);
                byte[] nameBytes = enc.GetBytes(nameString);
                // Array.Resize pads with zero bytes or truncates: with 20 bytes, "3: Blinds" gets
                // 11 zeros, and a 25-byte label loses its last 5 bytes.
                System.Array.Resize(ref nameBytes, maxlength);
                db.UpdatePart("ShadeLabels", "ShadeLabels", e.RowIndex, nameBytes);
            }
        }

        /// <summary>
        /// Same character filtering as dataZoneInfo_CellValidating, applied to the ShadeLabel
        /// column.
        /// </summary>
        private void dataShadeInfo_CellValidating(object sender, DataGridViewCellValidatingEventArgs e)
        {
            bool replacedChar = false;
            List<Char> replacedCharList = new List<Char>();
            string charListAsString;
            string validString = "";

            //Check that appropriate cell was clicked
            if ((e.ColumnIndex < 0) || (e.RowIndex < 0) || (e.RowIndex >= dataShadeInfo.RowCount))
            {
                return;
            }

            if (dataShadeInfo.Columns[e.ColumnIndex].Name == "ShadeLabel")
            {
                //Check text entered is valid for labels, and remove any invalid characters
                string str = e.FormattedValue.ToString();
                
                for (int i = 0; i < str.Length; i++)
                {
                    if (!charIsValidForLabels(str[i]))
                    {
                        replacedChar = true;
                        replacedCharList.Add(str[i]);
                        replacedCharList.Add(' ');
                    }
                    
                    else
                    {
                        validString += str[i].ToString();
                    }
                }

                //update cell value
                if (replacedChar == true)
                {
                    //remove invalid characters from the input
                    dataShadeInfo.Rows[e.RowIndex].Cells[e.ColumnIndex].Value = validString;
                    charListAsString = new string(replacedCharList.ToArray());
                    
                    //tell user that invalid characters have been replaced
                    MessageBox.Show("The following unsupported characters have been removed from the label:\n\n" + charListAsString);
                }
            }
        }
        #endregion

        #region private support functions
        /// <summary>
        /// Resets a zone's trim lists and values to the LoadInfo.xml defaults for a load type; it
        /// is called after the user changes a load type, and the file is reopened and parsed on
        /// each call. Only a "Non-Dim" name narrows the lists, to 0% and 99%. Every other matched
        /// type, DMX and Remote included, gets the full 1%..45% and 55%..99% lists.
        /// </summary>
        private void LoadDefaultTrims(string loadType, int zoneNumber)
        {
            XmlReader xr = null;
            XmlDocument xd;

            try
            {
                //open file and load into xmldocument
                xr = XmlReader.Create(Application.StartupPath + "\\LoadInfo.xml");
                xd = new XmlDocument();
                xd.Load(xr);
            }
            catch
            {
                // If the file is missing or malformed, the error is logged and shown and the cells
                // keep their old lists and values. The finally block still closes the reader,
                // because it also runs on this return.
                Log.WriteToLog(this.GetType().ToString(), "Error: Failed to read LoadInfo.xml");
                MessageBox.Show("Error: Failed to read LoadInfo.xml");
                return;
            }
            finally
            {
                if (xr != null)
                {
                    xr.Close();
                }
            }

            XmlNode node = FindLoadTypeNode(xd, loadType);

            if (node != null)
            {
                DataGridViewComboBoxCell lowEndCell = (DataGridViewComboBoxCell)dataZoneInfo.Rows[zoneNumber].Cells["ZoneLowEnd"];
                DataGridViewComboBoxCell highEndCell = (DataGridViewComboBoxCell)dataZoneInfo.Rows[zoneNumber].Cells["ZoneHighEnd"];

                if (loadType.Contains("Non-Dim"))
                {
                    //clear low end trim dropdown
                    lowEndCell.Items.Clear();
                    lowEndCell.Items.Add("0%");

                    //clear high end trim dropdown
                    highEndCell.Items.Clear();
                    highEndCell.Items.Add("99%");
                }
                else
                {
                    //populate low end trim dropdown
                    lowEndCell.Items.Clear();
                    for (int x = 1; x <= 45; x++)
                    {
                        lowEndCell.Items.Add(x.ToString() + "%");
                    }

                    //populate high end trim dropdown
                    highEndCell.Items.Clear();
                    for (int x = 55; x <= 99; x++)
                    {
                        highEndCell.Items.Add(x.ToString() + "%");
                    }
                }

                //find values and update the cell
                string lowend = node.Attributes["lowend"].Value;
                // The matched element must carry both lowend and highend attributes. Their text
                // goes into the cells unchanged, so it needs to match list entries such as "20%".
                string highend = node.Attributes["highend"].Value;

                dataZoneInfo.Rows[zoneNumber].Cells["ZoneLowEnd"].Value = lowend;
                dataZoneInfo.Rows[zoneNumber].Cells["ZoneHighEnd"].Value = highend;
            }
            else
            {
                // An unmatched load type leaves both trim cells as they were.
                Log.WriteToLog(this.GetType().ToString(), "Error: Loadtype '" + loadType + "' not found in LoadInfo.xml, not updating trim values");
            }
        }

        //This function returns a string containing the trim specified in LoadInfo.xml for the loadtype if found, otherwise null
        private string GetDefaultTrim(string loadType, bool getLowEndTrim)
        {
            
            // Returns the lowend or highend attribute text for a load type, or null when the file
            // can't be read or no element matches. UpdateZoneControls treats null, or text not in
            // the list, as a signal to use the list's first or last entry.
            string trimValue = null; //Initalize as null as it will be returned if errors are encoutered

            XmlReader xr = null;
            XmlDocument xd;

            try
            {
                //open file and load into xmldocument
                xr = XmlReader.Create(Application.StartupPath + "\\LoadInfo.xml");
                xd = new XmlDocument();
                xd.Load(xr);
            }
            catch
            {
                Log.WriteToLog(this.GetType().ToString(), "GetDefaultTrim() Error: Failed to read LoadInfo.xml");
                MessageBox.Show("Error: Failed to read LoadInfo.xml");
                return null;
            }
            finally
            {
                if (xr != null)
                {
                    xr.Close();
                }
            }

            XmlNode node = FindLoadTypeNode(xd, loadType);

            if (node != null)
            {
                if (getLowEndTrim)
                {
                    trimValue = node.Attributes["lowend"].Value;
                }
                else
                {
                    trimValue = node.Attributes["highend"].Value;
                }
            }
            else
            {
                Log.WriteToLog(this.GetType().ToString(), "GetDefaultTrim() Error: Loadtype '" + loadType + "' not found in LoadInfo.xml, returning null string to indicate failure");
                return null;
            }

            return trimValue;            
        }

        //returns the LoadType node whose name attribute matches the loadtype, otherwise null
        private static XmlNode FindLoadTypeNode(XmlDocument xd, string loadType)
        {
            // Scans each LoadType child of the LoadTypes root and returns the first whose name
            // attribute equals loadType exactly, case included. Elements without a name attribute
            // are skipped, and with no match the result is null.
            foreach (XmlNode candidate in xd.SelectNodes("/LoadTypes/LoadType"))
            {
                XmlAttribute nameAttribute = candidate.Attributes["name"];
                if ((nameAttribute != null) && (nameAttribute.Value == loadType))
                {
                    return candidate;
                }
            }
            return null;
        }

        #endregion
    }    
}
