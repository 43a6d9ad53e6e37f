namespace SWAP_NG.Editors
{
    partial class DemandEditor
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DemandEditor));
            this.txtName = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.bCancel = new System.Windows.Forms.Button();
            this.bOK = new System.Windows.Forms.Button();
            this.bGraph = new System.Windows.Forms.Button();
            this.rbDaily = new System.Windows.Forms.RadioButton();
            this.rbMonthly = new System.Windows.Forms.RadioButton();
            this.cmbDemandMode = new System.Windows.Forms.ComboBox();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tpGeneral = new System.Windows.Forms.TabPage();
            this.grdFieldData = new IDS.IDSGrid();
            this.bSetPeriod = new System.Windows.Forms.Button();
            this.txtEndYear = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.txtStartYear = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.tpGW = new System.Windows.Forms.TabPage();
            this.txtMaxFlowFromGW = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.grdGWFieldData = new IDS.IDSGrid();
            this.tpLocation = new System.Windows.Forms.TabPage();
            this.grdCIRLocations = new IDS.IDSGrid();
            this.tpDemands = new System.Windows.Forms.TabPage();
            this.rbYearly = new System.Windows.Forms.RadioButton();
            this.cmbDemamdFieldSelector = new System.Windows.Forms.ComboBox();
            this.cmbDemandUnits = new System.Windows.Forms.ComboBox();
            this.grdDemand = new IDS.IDSGrid();
            this.tpSoil = new System.Windows.Forms.TabPage();
            this.grdSoil = new IDS.IDSGrid();
            this.tabControl1.SuspendLayout();
            this.tpGeneral.SuspendLayout();
            this.tpGW.SuspendLayout();
            this.tpLocation.SuspendLayout();
            this.tpDemands.SuspendLayout();
            this.tpSoil.SuspendLayout();
            this.SuspendLayout();
            // 
            // txtName
            // 
            this.txtName.Location = new System.Drawing.Point(56, 6);
            this.txtName.Name = "txtName";
            this.txtName.Size = new System.Drawing.Size(140, 20);
            this.txtName.TabIndex = 11;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 9);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(38, 13);
            this.label1.TabIndex = 10;
            this.label1.Text = "Name:";
            // 
            // bCancel
            // 
            this.bCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.bCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.bCancel.Location = new System.Drawing.Point(604, 424);
            this.bCancel.Name = "bCancel";
            this.bCancel.Size = new System.Drawing.Size(75, 23);
            this.bCancel.TabIndex = 9;
            this.bCancel.Text = "Cancel";
            this.bCancel.UseVisualStyleBackColor = true;
            // 
            // bOK
            // 
            this.bOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.bOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.bOK.Location = new System.Drawing.Point(12, 424);
            this.bOK.Name = "bOK";
            this.bOK.Size = new System.Drawing.Size(75, 23);
            this.bOK.TabIndex = 8;
            this.bOK.Text = "OK";
            this.bOK.UseVisualStyleBackColor = true;
            this.bOK.Click += new System.EventHandler(this.bOK_Click);
            // 
            // bGraph
            // 
            this.bGraph.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.bGraph.Location = new System.Drawing.Point(588, 14);
            this.bGraph.Name = "bGraph";
            this.bGraph.Size = new System.Drawing.Size(75, 23);
            this.bGraph.TabIndex = 25;
            this.bGraph.Text = "Graph";
            this.bGraph.UseVisualStyleBackColor = true;
            this.bGraph.Click += new System.EventHandler(this.bGraph_Click);
            // 
            // rbDaily
            // 
            this.rbDaily.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.rbDaily.AutoSize = true;
            this.rbDaily.Location = new System.Drawing.Point(476, 17);
            this.rbDaily.Name = "rbDaily";
            this.rbDaily.Size = new System.Drawing.Size(48, 17);
            this.rbDaily.TabIndex = 1;
            this.rbDaily.Text = "Daily";
            this.rbDaily.UseVisualStyleBackColor = true;
            this.rbDaily.Click += new System.EventHandler(this.rbDaily_Click);
            // 
            // rbMonthly
            // 
            this.rbMonthly.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.rbMonthly.AutoSize = true;
            this.rbMonthly.Checked = true;
            this.rbMonthly.Location = new System.Drawing.Point(408, 17);
            this.rbMonthly.Name = "rbMonthly";
            this.rbMonthly.Size = new System.Drawing.Size(62, 17);
            this.rbMonthly.TabIndex = 0;
            this.rbMonthly.TabStop = true;
            this.rbMonthly.Text = "Monthly";
            this.rbMonthly.UseVisualStyleBackColor = true;
            this.rbMonthly.Click += new System.EventHandler(this.rbMonthly_Click);
            // 
            // cmbDemandMode
            // 
            this.cmbDemandMode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbDemandMode.DropDownWidth = 230;
            this.cmbDemandMode.FormattingEnabled = true;
            this.cmbDemandMode.Items.AddRange(new object[] {
            "CIR (includes Effective Rain to Soil)",
            "RAM Capacity",
            "ET",
            "Precip"});
            this.cmbDemandMode.Location = new System.Drawing.Point(6, 16);
            this.cmbDemandMode.Name = "cmbDemandMode";
            this.cmbDemandMode.Size = new System.Drawing.Size(115, 21);
            this.cmbDemandMode.TabIndex = 31;
            this.cmbDemandMode.SelectedIndexChanged += new System.EventHandler(this.cmbDemandMode_SelectedIndexChanged);
            // 
            // tabControl1
            // 
            this.tabControl1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tabControl1.Controls.Add(this.tpGeneral);
            this.tabControl1.Controls.Add(this.tpGW);
            this.tabControl1.Controls.Add(this.tpLocation);
            this.tabControl1.Controls.Add(this.tpDemands);
            this.tabControl1.Controls.Add(this.tpSoil);
            this.tabControl1.Location = new System.Drawing.Point(12, 41);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(672, 377);
            this.tabControl1.TabIndex = 33;
            this.tabControl1.SelectedIndexChanged += new System.EventHandler(this.tabControl1_SelectedIndexChanged);
            // 
            // tpGeneral
            // 
            this.tpGeneral.Controls.Add(this.grdFieldData);
            this.tpGeneral.Controls.Add(this.bSetPeriod);
            this.tpGeneral.Controls.Add(this.txtEndYear);
            this.tpGeneral.Controls.Add(this.label3);
            this.tpGeneral.Controls.Add(this.txtStartYear);
            this.tpGeneral.Controls.Add(this.label4);
            this.tpGeneral.Location = new System.Drawing.Point(4, 22);
            this.tpGeneral.Name = "tpGeneral";
            this.tpGeneral.Padding = new System.Windows.Forms.Padding(3);
            this.tpGeneral.Size = new System.Drawing.Size(664, 351);
            this.tpGeneral.TabIndex = 0;
            this.tpGeneral.Text = "Crops -- Surface Irrigated";
            this.tpGeneral.UseVisualStyleBackColor = true;
            // 
            // grdFieldData
            // 
            this.grdFieldData.AddTotalColumn = false;
            this.grdFieldData.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.grdFieldData.AutoStretchColumnsToFitWidth = true;
            this.grdFieldData.CopyIncludesHeader = false;
            this.grdFieldData.CustomController = null;
            this.grdFieldData.DataSource = null;
            this.grdFieldData.Location = new System.Drawing.Point(0, 34);
            this.grdFieldData.Name = "grdFieldData";
            this.grdFieldData.OptimizeMode = SourceGrid.CellOptimizeMode.ForRows;
            this.grdFieldData.RowsCount = 1;
            this.grdFieldData.RowsExtra = 0;
            this.grdFieldData.RunningTotal = false;
            this.grdFieldData.SelectionMode = SourceGrid.GridSelectionMode.Cell;
            this.grdFieldData.Size = new System.Drawing.Size(658, 310);
            this.grdFieldData.TabIndex = 22;
            this.grdFieldData.TabStop = true;
            this.grdFieldData.ToolTipOption = true;
            this.grdFieldData.ToolTipText = "";
            // 
            // bSetPeriod
            // 
            this.bSetPeriod.Location = new System.Drawing.Point(250, 6);
            this.bSetPeriod.Name = "bSetPeriod";
            this.bSetPeriod.Size = new System.Drawing.Size(75, 23);
            this.bSetPeriod.TabIndex = 21;
            this.bSetPeriod.Text = "Set Period";
            this.bSetPeriod.UseVisualStyleBackColor = true;
            this.bSetPeriod.Click += new System.EventHandler(this.bSetPeriod_Click);
            // 
            // txtEndYear
            // 
            this.txtEndYear.Location = new System.Drawing.Point(192, 8);
            this.txtEndYear.Name = "txtEndYear";
            this.txtEndYear.Size = new System.Drawing.Size(42, 20);
            this.txtEndYear.TabIndex = 20;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(129, 11);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(54, 13);
            this.label3.TabIndex = 19;
            this.label3.Text = "End Year:";
            // 
            // txtStartYear
            // 
            this.txtStartYear.Location = new System.Drawing.Point(74, 8);
            this.txtStartYear.Name = "txtStartYear";
            this.txtStartYear.Size = new System.Drawing.Size(42, 20);
            this.txtStartYear.TabIndex = 18;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(11, 11);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(57, 13);
            this.label4.TabIndex = 17;
            this.label4.Text = "Start Year:";
            // 
            // tpGW
            // 
            this.tpGW.Controls.Add(this.txtMaxFlowFromGW);
            this.tpGW.Controls.Add(this.label2);
            this.tpGW.Controls.Add(this.grdGWFieldData);
            this.tpGW.Location = new System.Drawing.Point(4, 22);
            this.tpGW.Name = "tpGW";
            this.tpGW.Size = new System.Drawing.Size(664, 351);
            this.tpGW.TabIndex = 4;
            this.tpGW.Text = "Crops -- Groundwater & Surface Irrigated";
            this.tpGW.UseVisualStyleBackColor = true;
            // 
            // txtMaxFlowFromGW
            // 
            this.txtMaxFlowFromGW.Location = new System.Drawing.Point(193, 12);
            this.txtMaxFlowFromGW.Name = "txtMaxFlowFromGW";
            this.txtMaxFlowFromGW.Size = new System.Drawing.Size(43, 20);
            this.txtMaxFlowFromGW.TabIndex = 2;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(37, 15);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(150, 13);
            this.label2.TabIndex = 1;
            this.label2.Text = "Maximum Flow to Crops (CFS):";
            // 
            // grdGWFieldData
            // 
            this.grdGWFieldData.AddTotalColumn = false;
            this.grdGWFieldData.AutoStretchColumnsToFitWidth = true;
            this.grdGWFieldData.CopyIncludesHeader = false;
            this.grdGWFieldData.CustomController = null;
            this.grdGWFieldData.DataSource = null;
            this.grdGWFieldData.Location = new System.Drawing.Point(3, 41);
            this.grdGWFieldData.Name = "grdGWFieldData";
            this.grdGWFieldData.OptimizeMode = SourceGrid.CellOptimizeMode.ForRows;
            this.grdGWFieldData.RowsExtra = 0;
            this.grdGWFieldData.RunningTotal = false;
            this.grdGWFieldData.SelectionMode = SourceGrid.GridSelectionMode.Cell;
            this.grdGWFieldData.Size = new System.Drawing.Size(658, 307);
            this.grdGWFieldData.TabIndex = 0;
            this.grdGWFieldData.TabStop = true;
            this.grdGWFieldData.ToolTipOption = true;
            this.grdGWFieldData.ToolTipText = "";
            // 
            // tpLocation
            // 
            this.tpLocation.Controls.Add(this.grdCIRLocations);
            this.tpLocation.Location = new System.Drawing.Point(4, 22);
            this.tpLocation.Name = "tpLocation";
            this.tpLocation.Size = new System.Drawing.Size(664, 351);
            this.tpLocation.TabIndex = 2;
            this.tpLocation.Text = "CIR Locations";
            this.tpLocation.UseVisualStyleBackColor = true;
            // 
            // grdCIRLocations
            // 
            this.grdCIRLocations.AddTotalColumn = false;
            this.grdCIRLocations.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.grdCIRLocations.AutoStretchColumnsToFitWidth = true;
            this.grdCIRLocations.CopyIncludesHeader = false;
            this.grdCIRLocations.CustomController = null;
            this.grdCIRLocations.DataSource = null;
            this.grdCIRLocations.Location = new System.Drawing.Point(3, 3);
            this.grdCIRLocations.Name = "grdCIRLocations";
            this.grdCIRLocations.OptimizeMode = SourceGrid.CellOptimizeMode.ForRows;
            this.grdCIRLocations.RowsExtra = 0;
            this.grdCIRLocations.RunningTotal = false;
            this.grdCIRLocations.SelectionMode = SourceGrid.GridSelectionMode.Cell;
            this.grdCIRLocations.Size = new System.Drawing.Size(658, 347);
            this.grdCIRLocations.TabIndex = 0;
            this.grdCIRLocations.TabStop = true;
            this.grdCIRLocations.ToolTipOption = true;
            this.grdCIRLocations.ToolTipText = "";
            // 
            // tpDemands
            // 
            this.tpDemands.Controls.Add(this.rbYearly);
            this.tpDemands.Controls.Add(this.cmbDemamdFieldSelector);
            this.tpDemands.Controls.Add(this.cmbDemandUnits);
            this.tpDemands.Controls.Add(this.grdDemand);
            this.tpDemands.Controls.Add(this.bGraph);
            this.tpDemands.Controls.Add(this.cmbDemandMode);
            this.tpDemands.Controls.Add(this.rbMonthly);
            this.tpDemands.Controls.Add(this.rbDaily);
            this.tpDemands.Location = new System.Drawing.Point(4, 22);
            this.tpDemands.Name = "tpDemands";
            this.tpDemands.Padding = new System.Windows.Forms.Padding(3);
            this.tpDemands.Size = new System.Drawing.Size(664, 351);
            this.tpDemands.TabIndex = 1;
            this.tpDemands.Text = "Irrigation Info";
            this.tpDemands.UseVisualStyleBackColor = true;
            // 
            // rbYearly
            // 
            this.rbYearly.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.rbYearly.AutoSize = true;
            this.rbYearly.Location = new System.Drawing.Point(524, 17);
            this.rbYearly.Name = "rbYearly";
            this.rbYearly.Size = new System.Drawing.Size(54, 17);
            this.rbYearly.TabIndex = 36;
            this.rbYearly.Text = "Yearly";
            this.rbYearly.UseVisualStyleBackColor = true;
            this.rbYearly.CheckedChanged += new System.EventHandler(this.rbYearly_CheckedChanged);
            // 
            // cmbDemamdFieldSelector
            // 
            this.cmbDemamdFieldSelector.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbDemamdFieldSelector.FormattingEnabled = true;
            this.cmbDemamdFieldSelector.Items.AddRange(new object[] {
            "All Fields"});
            this.cmbDemamdFieldSelector.Location = new System.Drawing.Point(218, 16);
            this.cmbDemamdFieldSelector.Name = "cmbDemamdFieldSelector";
            this.cmbDemamdFieldSelector.Size = new System.Drawing.Size(113, 21);
            this.cmbDemamdFieldSelector.TabIndex = 35;
            this.cmbDemamdFieldSelector.SelectedIndexChanged += new System.EventHandler(this.cmbDemandField_SelectedIndexChanged);
            // 
            // cmbDemandUnits
            // 
            this.cmbDemandUnits.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbDemandUnits.FormattingEnabled = true;
            this.cmbDemandUnits.Location = new System.Drawing.Point(127, 16);
            this.cmbDemandUnits.Name = "cmbDemandUnits";
            this.cmbDemandUnits.Size = new System.Drawing.Size(85, 21);
            this.cmbDemandUnits.TabIndex = 34;
            this.cmbDemandUnits.SelectedIndexChanged += new System.EventHandler(this.cmbDemandField_SelectedIndexChanged);
            // 
            // grdDemand
            // 
            this.grdDemand.AddTotalColumn = false;
            this.grdDemand.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.grdDemand.AutoStretchColumnsToFitWidth = true;
            this.grdDemand.CopyIncludesHeader = false;
            this.grdDemand.CustomController = null;
            this.grdDemand.DataSource = null;
            this.grdDemand.Location = new System.Drawing.Point(0, 43);
            this.grdDemand.Name = "grdDemand";
            this.grdDemand.OptimizeMode = SourceGrid.CellOptimizeMode.ForRows;
            this.grdDemand.RowsCount = 1;
            this.grdDemand.RowsExtra = 0;
            this.grdDemand.RunningTotal = false;
            this.grdDemand.SelectionMode = SourceGrid.GridSelectionMode.Cell;
            this.grdDemand.Size = new System.Drawing.Size(658, 307);
            this.grdDemand.TabIndex = 33;
            this.grdDemand.TabStop = true;
            this.grdDemand.ToolTipOption = true;
            this.grdDemand.ToolTipText = "";
            // 
            // tpSoil
            // 
            this.tpSoil.Controls.Add(this.grdSoil);
            this.tpSoil.Location = new System.Drawing.Point(4, 22);
            this.tpSoil.Name = "tpSoil";
            this.tpSoil.Size = new System.Drawing.Size(664, 351);
            this.tpSoil.TabIndex = 3;
            this.tpSoil.Text = "Soil Characteristics";
            this.tpSoil.UseVisualStyleBackColor = true;
            // 
            // grdSoil
            // 
            this.grdSoil.AddTotalColumn = false;
            this.grdSoil.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.grdSoil.AutoStretchColumnsToFitWidth = true;
            this.grdSoil.CopyIncludesHeader = false;
            this.grdSoil.CustomController = null;
            this.grdSoil.DataSource = null;
            this.grdSoil.Location = new System.Drawing.Point(3, 3);
            this.grdSoil.Name = "grdSoil";
            this.grdSoil.OptimizeMode = SourceGrid.CellOptimizeMode.ForRows;
            this.grdSoil.RowsExtra = 0;
            this.grdSoil.RunningTotal = false;
            this.grdSoil.SelectionMode = SourceGrid.GridSelectionMode.Cell;
            this.grdSoil.Size = new System.Drawing.Size(658, 344);
            this.grdSoil.TabIndex = 0;
            this.grdSoil.TabStop = true;
            this.grdSoil.ToolTipOption = true;
            this.grdSoil.ToolTipText = "";
            // 
            // DemandEditor
            // 
            this.AcceptButton = this.bOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.bCancel;
            this.ClientSize = new System.Drawing.Size(691, 459);
            this.Controls.Add(this.tabControl1);
            this.Controls.Add(this.txtName);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.bCancel);
            this.Controls.Add(this.bOK);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "DemandEditor";
            this.Text = "Service Area Properties";
            this.Load += new System.EventHandler(this.DemandEditor_Load);
            this.tabControl1.ResumeLayout(false);
            this.tpGeneral.ResumeLayout(false);
            this.tpGeneral.PerformLayout();
            this.tpGW.ResumeLayout(false);
            this.tpGW.PerformLayout();
            this.tpLocation.ResumeLayout(false);
            this.tpDemands.ResumeLayout(false);
            this.tpDemands.PerformLayout();
            this.tpSoil.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.TextBox txtName;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button bCancel;
        private System.Windows.Forms.Button bOK;
        private System.Windows.Forms.Button bGraph;
        private System.Windows.Forms.RadioButton rbDaily;
        private System.Windows.Forms.RadioButton rbMonthly;
        private System.Windows.Forms.ComboBox cmbDemandMode;
        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage tpGeneral;
        private System.Windows.Forms.TabPage tpDemands;
        private System.Windows.Forms.Button bSetPeriod;
        private System.Windows.Forms.TextBox txtEndYear;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox txtStartYear;
        private System.Windows.Forms.Label label4;
        private IDS.IDSGrid grdFieldData;
        private IDS.IDSGrid grdDemand;
        private System.Windows.Forms.TabPage tpLocation;
        private IDS.IDSGrid grdCIRLocations;
        private System.Windows.Forms.TabPage tpSoil;
        private IDS.IDSGrid grdSoil;
        private System.Windows.Forms.ComboBox cmbDemamdFieldSelector;
        private System.Windows.Forms.ComboBox cmbDemandUnits;
        private System.Windows.Forms.RadioButton rbYearly;
        private System.Windows.Forms.TabPage tpGW;
        private IDS.IDSGrid grdGWFieldData;
        private System.Windows.Forms.TextBox txtMaxFlowFromGW;
        private System.Windows.Forms.Label label2;
    }
}
