using System;
using System.Collections.Generic;
using System.Windows.Forms;
using SWAP_NG.Data;
using ZedGraph;
using IDS;
using System.Data;
using GLPK_wrapper;

using Excel = Microsoft.Office.Interop.Excel;
using WaitCursor;

namespace SWAP_NG.Editors
{
    public partial class DemandEditor : Form
    {
        public static string lastDBName = "";
        public static string lastLocationTable = "";
        public static string lastLocationTable2 = "";
        public static string lastLocationField = "";
        public static string lastLocationField2 = "";
        public static string lastWhereField = "";

        public DemandData demandData;
        public CropData cropData;
        public ICIR et_db;
        
        #region Private Members

        private object missing = System.Reflection.Missing.Value;

        private TimeData etData = new TimeData(TimeData.TimeEnum.DAILY, YearlyData.ItemAggEnum.AVERAGE);
        private TimeData ramData = new TimeData(TimeData.TimeEnum.DAILY, YearlyData.ItemAggEnum.AVERAGE);
        
        #endregion

        #region Methods
        
        #region General Form

        /// <summary>
        /// Keeps a working copy of the source demand; the source itself is not changed here.
        /// </summary>
        /// <param name="sourceData"></param>
        public DemandEditor(DemandData sourceData, ICIR _et_db, CropData _cropData)
        {
            // Edits go to a deep copy, so closing with Cancel leaves sourceData untouched; the
            // edited copy is exposed through the public demandData field.
            demandData = (DemandData)sourceData.DeepCopy();

            et_db = _et_db;
            cropData = _cropData;

            // Set Locations
            if (et_db != null)
            {
                // availableLocations is static, so this sets the locations for every DemandData,
                // not just this copy. With no ET database, the previous list stays.
                DemandData.availableLocations = et_db.Locations;
            }

            // De facto constructor
            InitializeComponent();

            cmbDemandUnits.Items.Add("Ac-Ft");
            cmbDemandUnits.Items.Add("Inches");
            cmbDemandUnits.Items.Add("Millimeters");
            cmbDemandUnits.SelectedIndex = 0;

            // Now initialize our class members
            UpdateDemandFieldsCombo();

            // This must be created before cmbDemandMode gets its selection below, because that
            // selection runs UpdateDemandTable, which uses tdc. Earlier combo selections in this
            // constructor do no harm only because the mode text is still empty then, so
            // UpdateDemandTable does nothing.
            tdc = new TableDataClass(ref grdDemand);

            grdFieldData.Precision = 2;
            grdFieldData.RowsExtra = 1;
            grdFieldData.DataSource = demandData;

            grdGWFieldData.Precision = 2;
            grdGWFieldData.RowsExtra = 1;
            grdGWFieldData.DataSource = new GWFieldTableData(demandData);

            grdCIRLocations.Precision = 3;
            grdCIRLocations.RowsExtra = 1;
            grdCIRLocations.DataSource = demandData.Locations;
            
            // Build the Soil Grid
            grdSoil.Precision = 2;
            grdSoil.DataSource = new SoilGridData(demandData, false);
            
            grdDemand.Precision = 1;

            // Set the combo to the default of CIR (includes effective rain to soil)
            cmbDemandMode.SelectedIndex = 0;

            // Hook up gridChanged events to make updates for arbitrary changes to the data
            grdCIRLocations.IDSGridValueChanged += new IDSGrid.IDSGridValueChangedEventHandler(grdLocation_IDSGridChanged);
            grdCIRLocations.IDSGridShapeChanged += new IDSGrid.IDSGridShapeChangedEventHandler(grdCIRLocations_IDSGridShapeChanged);

            grdFieldData.IDSGridValueChanged += new IDSGrid.IDSGridValueChangedEventHandler(grdFieldData_IDSGridChanged);
            grdGWFieldData.IDSGridValueChanged += new IDSGrid.IDSGridValueChangedEventHandler(grdGWFieldData_IDSGridChanged);

            grdDemand.IDSGridValueChanged += new IDSGrid.IDSGridValueChangedEventHandler(grdDemand_IDSGridChanged);
            grdSoil.IDSGridValueChanged += new IDSGrid.IDSGridValueChangedEventHandler(grdSoil_IDSGridChanged);

            UpdateData();

            grdDemand.ToolTipOption = true;
        }

        /// <summary>
        /// Clearing the items also clears the selection, so after every rebuild the selector
        /// returns to "All Fields". Selecting it raises SelectedIndexChanged, which refreshes the
        /// demand table.
        /// </summary>
        private void UpdateDemandFieldsCombo()
        {
            cmbDemamdFieldSelector.Items.Clear();

            cmbDemamdFieldSelector.Items.Add("All Fields");

            string name;
            foreach (DemandData.FieldData Field in demandData.fieldList)
            {
                name = Field.cropType;

                if (Field.hasGW)
                {
                    // The prefix appears only in the combo and graph labels; the position in the
                    // list, not this text, identifies the field.
                    name = "GW: " + name;
                }

                cmbDemamdFieldSelector.Items.Add(name);
            }

            // This is necesary for graphs to work right away
            if (cmbDemamdFieldSelector.SelectedIndex < 0) cmbDemamdFieldSelector.SelectedIndex = 0;
        }

        private void grdSoil_IDSGridChanged(object sender, IDSGrid.IDSGridValueChangedEventArgs e)
        {
            RecalcSoilData();
        }

        public void RecalcETData()
        {
            // Selector index 0 is "All Fields", and the rest follow fieldList order. For example,
            // index 3 gives field 2, and index 0 gives -1, meaning all fields.
            int whichField = cmbDemamdFieldSelector.SelectedIndex - 1; // minus one because first index is all
            bool addPrecip = cmbDemandMode.Text == "ET";

            // Precipitation needs neither a set period nor an ET database, so it returns before
            // those checks.
            if (cmbDemandMode.Text == "Precip")
            {
                etData = demandData.GetPrecip(GetUnits(), whichField);
                return;
            }

            // A StartYear of zero or less means no period is set. In that case, or without an ET
            // database, etData keeps its previous series.
            if (demandData.StartYear > 0 && et_db != null)
            {
                etData = demandData.GetTotalCIR(cropData, GetUnits(), whichField, addPrecip);
            }
        }

        public DemandData.Units GetUnits()
        {
            // Matching is by display text, so these strings must stay identical to the items added
            // in the constructor. Any other text shows a message and then throws.
            if (cmbDemandUnits.Text == "Inches")
            {
                return DemandData.Units.Inches;
            }
            else if (cmbDemandUnits.Text == "Ac-Ft")
            {
                return DemandData.Units.AcFt;
            }
            else if (cmbDemandUnits.Text == "Millimeters")
            {
                return DemandData.Units.Millimeters;
            }
            else
            {
                MessageBox.Show("Error in GetUnits");
                throw new Exception("Error in GetUnits");
            }
        }

        public void RecalcSoilData()
        {
            demandData.UpdateRAM(cropData);
            ramData = demandData.GetTotalRAM(GetUnits(), cmbDemamdFieldSelector.SelectedIndex - 1);
        }
        
        /// <summary>
        /// When the soil or crop changes, the crop needs to recalc
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnCropChanged(object sender, IDSBaseGrid.ColChangedEventArgs e)
        {
            // There's no difference between recalcing the whole crop data or just a small piece since it's all calced at once right now
            RecalcETData();

            // We want to do this regardless. That is, if the graph is set to soil, it will recalc, and it will recalc on crops as well
            RecalcSoilData();

            UpdateDemandTable();
        }

        private void grdFieldData_IDSGridChanged(object sender, IDSGrid.IDSGridValueChangedEventArgs e)
        {
            // The surface and groundwater grids each list only some of the fields, so the grid row
            // is mapped back to its index in fieldList.
            int whichField = demandData.GetFieldFromSurface(e.ChangedPosition.Row);
            updateDemand(whichField);
        }

        private void grdGWFieldData_IDSGridChanged(object sender, IDSGrid.IDSGridValueChangedEventArgs e)
        {
            int whichField = demandData.GetFieldFromGW(e.ChangedPosition.Row);
            updateDemand(whichField);
        }

        private void updateDemand(int whichfield)
        {
            // The combo is rebuilt first because the edit may have changed a crop type or
            // groundwater flag shown in its names.
            UpdateDemandFieldsCombo();

            DemandData.FieldData field = demandData.fieldList[whichfield];

            for (int i = 0; i < 6; i++)
            {
                // The cast unboxes, so the soil grid must return boxed floats here; any other
                // boxed type throws. The field's awc must hold at least six entries.
                field.awc[i] = (float)grdSoil.DataSourceO.GetValue(0, i);
            }

            // RAM is updated before ET and CIR are recalculated. Without an ET database, the
            // demand table is not refreshed.
            RecalcSoilData();

            if (et_db != null)
            {
                RecalcETData();

                List<string> warnings = demandData.UpdateCIR(et_db, cropData, whichfield);

                if (warnings.Count > 0)
                {
                    string message = "";

                    foreach (string warning in warnings)
                    {
                        message += warning + "\r\n";
                    }

                    // Warnings are joined one per line into a single box, so a failed update shows
                    // its problems only once.
                    MessageBox.Show(message, "Problems calculating ET", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }

                UpdateDemandTable();
            }
        }

        /// <summary>
        /// When the location changes, the whole irrigaton thing needs to be recalced
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void grdLocation_IDSGridChanged(object sender, IDSGrid.IDSGridValueChangedEventArgs e)
        {
            RecalcETData();

            // A location edit can affect every field, so CIR is updated for all fields rather than
            // just one.
            List<string> warnings = demandData.UpdateCIR(et_db, cropData);

            if (warnings != null && warnings.Count > 0)
            {
                string message = "";

                foreach (string warning in warnings)
                {
                    message += warning + "\r\n";
                }
            }
        }

        private void grdCIRLocations_IDSGridShapeChanged(object sender, IDSBaseGrid.IDSGridShapeCellChangedEventArgs e)
        {
            RecalcETData();

            List<string> warnings = demandData.UpdateCIR(et_db, cropData);

            if (warnings != null && warnings.Count > 0)
            {
                string message = "";

                foreach (string warning in warnings)
                {
                    message += warning + "\r\n";
                }
            }
        }

        private void UpdateData()
        {
            txtName.Text = demandData.name;
        }

        private void bOK_Click(object sender, EventArgs e)
        {
            SaveData();
        }

        private void SaveData()
        {
            demandData.name = txtName.Text;

            // Edits made in the demand table are already in the working copy; see
            // grdDemand_IDSGridChanged.

            // Update Max GW Flow
            demandData.m_gwFlowRate = double.Parse(txtMaxFlowFromGW.Text);
        }

        #endregion

        #region Demand & Graph Form

        private TableDataClass tdc;

        private void bGraph_Click(object sender, EventArgs e)
        {
            tdc.InitializeGraph(demandData.name);

            // Recalc and update the et dataset
            RecalcETData();
            RecalcSoilData();

            if (cmbDemandMode.Text.IndexOf("CIR") >= 0)
            {
                // The CIR series has negatives removed before drawing; the ET and Precip series
                // are drawn as returned.
                etData = demandData.GetTotalCIR(cropData, GetUnits(), -1, false);
                etData.RemoveNegatives();
                tdc.MakeGraph(etData, "Total CIR", "Crop Irrigation Requirement", "Date", cmbDemandUnits.Text);

                int numFields = cmbDemamdFieldSelector.Items.Count;
                for (int i = 1; i < numFields; i++)
                {
                    // Each call replaces etData; the table is shown again below, so it and
                    // etData hold the same series afterwards.
                    etData = demandData.GetTotalCIR(cropData, GetUnits(), i - 1, false); // i-1 because first item is all
                    etData.RemoveNegatives();
                    tdc.MakeGraph(etData, null, (string)cmbDemamdFieldSelector.Items[i], "Date", cmbDemandUnits.Text);
                }
            }
            else if (cmbDemandMode.Text == "ET")
            {
                etData = demandData.GetTotalCIR(cropData, GetUnits(), -1, true);
                tdc.MakeGraph(etData, "Total ET", "Evapotranspiration", "Date", cmbDemandUnits.Text);

                int numFields = cmbDemamdFieldSelector.Items.Count;
                for (int i = 1; i < numFields; i++)
                {
                    etData = demandData.GetTotalCIR(cropData, GetUnits(), i - 1, true); // i-1 because first item is all
                    tdc.MakeGraph(etData, null, (string)cmbDemamdFieldSelector.Items[i], "Date", cmbDemandUnits.Text);
                }
            }
            else if (cmbDemandMode.Text == "Precip")
            {
                etData = demandData.GetPrecip(GetUnits());
                tdc.MakeGraph(etData, "Effective Precip", "Effective Precip", "Date", cmbDemandUnits.Text);

                int numFields = cmbDemamdFieldSelector.Items.Count;
                for (int i = 1; i < numFields; i++)
                {
                    etData = demandData.GetPrecip(GetUnits(), i - 1); // i-1 because first item is all

                    tdc.MakeGraph(etData, null, (string)cmbDemamdFieldSelector.Items[i], "Date", cmbDemandUnits.Text);
                }
            }
            else if (cmbDemandMode.Text == "RAM Capacity")
            {
                tdc.MakeGraph(ramData, "Readily Available Moisture Capacity", "Readily Available Moisture", "Date", cmbDemandUnits.Text);
            }
            else
            {
                MessageBox.Show("Error in Graph Click");
            }

            UpdateDemandTable();
        }

        private void rbMonthly_CheckedChanged(object sender, EventArgs e)
        {
            UpdateDemandTable();
        }

        private void rbDaily_CheckedChanged(object sender, EventArgs e)
        {
            UpdateDemandTable();
        }

        private void bSetPeriod_Click(object sender, EventArgs e)
        {
            // int.Parse throws on empty or non-numeric year text.
            demandData.SetPeriod(int.Parse(txtStartYear.Text), int.Parse(txtEndYear.Text));

            // etData is only reset to the period when a period is actually set.
            if (demandData.StartYear > 0)
            {
                etData.SetPeriod(demandData.StartYear, demandData.EndYear);
                RecalcETData();
                RecalcSoilData();
            }

            // The data sources are reassigned so both crop grids rebind to the new period.
            grdFieldData.DataSource = demandData;
            grdGWFieldData.DataSource = new GWFieldTableData(demandData);
        }

        private void DemandEditor_Load(object sender, EventArgs e)
        {
            txtStartYear.Text = demandData.StartYear.ToString();
            txtEndYear.Text = demandData.EndYear.ToString();
            txtMaxFlowFromGW.Text = demandData.m_gwFlowRate.ToString();
        }

        #endregion

        // This determines whether or not we update the table, for efficiency
        private void tabControl1_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Grids are rebuilt only when their tab is shown, so hidden tabs cost nothing.
            if (tabControl1.SelectedTab == tpDemands)
            {
                UpdateDemandTable();
            }
            else if (tabControl1.SelectedTab == tpGeneral)
            {
                grdFieldData.BuildColumns();
                grdFieldData.BuildGrid();
            }
            else if (tabControl1.SelectedTab == tpSoil)
            {
                grdSoil.BuildGrid();
            }
        }

        private void cmbDemandMode_SelectedIndexChanged(object sender, EventArgs e)
        {
            UpdateDemandTable();
        }

        private void UpdateDemandTable()
        {
            // IndexOf matches the full first item text "CIR (includes Effective Rain to Soil)".
            // When no mode is selected, the text is empty and no branch runs.
            if (cmbDemandMode.Text.IndexOf("CIR") >= 0 || cmbDemandMode.Text == "ET" || cmbDemandMode.Text == "Precip")
            {
                // Recalc and update the et dataset
                RecalcETData();

                tdc.UpdateTable(GetTimeInterval(), TimeData.YearTypeEnum.CALENDAR, ref etData, 2);
            }
            else if (cmbDemandMode.Text == "RAM Capacity")
            {
                RecalcSoilData();
                tdc.UpdateTable(GetTimeInterval(), TimeData.YearTypeEnum.CALENDAR, ref ramData, 2);
            }
        }

        private TimeData.TimeEnum GetTimeInterval()
        {
            if (rbDaily.Checked)
            {
                return TimeData.TimeEnum.DAILY;
            }
            else if (rbMonthly.Checked)
            {
                return TimeData.TimeEnum.MONTHLY;
            }
            else if (rbYearly.Checked)
            {
                // Yearly values, as when no option is checked.
                return TimeData.TimeEnum.YEARLY;
            }
            else
            {
                return TimeData.TimeEnum.YEARLY;
            }
        }
        

        private void grdDemand_IDSGridChanged(object sender, IDSGrid.IDSGridValueChangedEventArgs e)
        {
            // An edit is written into fieldList[0] only, so an edit to a multi-field demand would
            // have nowhere to go.
            if (demandData.fieldList.Count != 1)
            {
                MessageBox.Show("Edits are only saved if the demand contains a single field.", "Change Not Allowed" , MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            // Only CIR and RAM edits are kept; edits in the ET or Precip views are not. The edited
            // series goes at once into the field's own data, in acre-feet, so the CIR recalculated
            // for another tab, interval, unit or the graph shows it, and OK keeps it. The RAM view
            // recalculates RAM from the soils each time it is shown, which replaces a RAM edit.
            if (cmbDemandMode.Text.IndexOf("CIR") >= 0)
            {
                demandData.fieldList[0].cir_data = InAcreFeet(etData);
            }
            else if(cmbDemandMode.Text == "RAM Capacity")
            {
                demandData.fieldList[0].RAM_max = InAcreFeet(ramData);
            }
        }

        /// <summary>
        /// The demand table's series of the single field, taken back to acre-feet from the chosen
        /// units the way GetTotalCIR and GetTotalRAM convert them; years without acreage stay.
        /// </summary>
        private TimeData InAcreFeet(TimeData shown)
        {
            TimeData acreFeet = shown.Clone() as TimeData;
            if (GetUnits() != DemandData.Units.AcFt)
            {
                for (int y = acreFeet.StartYear; y <= acreFeet.EndYear; y++)
                {
                    float acres = demandData.fieldList[0].acres[y][1];
                    if (acres > 0)
                        acreFeet.Transform(y, acres / (GetUnits() == DemandData.Units.Inches ? 12f : 304.8f));
                }
            }
            return acreFeet;
        }

        private void rbMonthly_Click(object sender, EventArgs e)
        {
            UpdateDemandTable();
        }

        private void rbDaily_Click(object sender, EventArgs e)
        {
            UpdateDemandTable();
        }

        private void rbYearly_CheckedChanged(object sender, EventArgs e)
        {
            UpdateDemandTable();
        }

        private void cmbDemandField_SelectedIndexChanged(object sender, EventArgs e)
        {
            UpdateDemandTable();
        }

        #endregion
    }
}
