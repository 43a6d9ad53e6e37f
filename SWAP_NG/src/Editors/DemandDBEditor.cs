/*
 * A Windows Forms dialog that edits a DemandDBConfig in place across four tabs: three database
 * tabs (location, soil, irrigated acreage), each with a path box and a grid, and a calculator tab
 * whose grid is bound to the whole config. SetData must run before any handler, because
 * demandConfig is used without a null check. A new path, from a file dialog or typed before Save,
 * goes to that component's SetDB, then its grid rebuilds columns and rows, and UpdateUI recolours
 * the boxes and enables or disables the grids. Switching tabs refreshes the config's choices and
 * rebuilds the calculator grid. Closing only hides the form, so one instance keeps its state
 * between showings.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using IDS;
using SWAP_NG;
using SWAP_NG.Data;

namespace SWAP_NG.Editors
{
    /// <summary>
    /// Edits the demand settings object passed to SetData in place.
    /// </summary>
    public class DemandDBEditor : Form
    {
        private IContainer components;
        private TabControl tabControl1;
        private TabPage tpLocationDatabase;
        private TabPage tpKeys;
        private OneToManyGrid grdDemandKeys;
        private Button bLocDB;
        private Label label1;
        /// <summary>
        /// Labelled Save and wired to bClose_Click; it is the only control field declared public.
        /// </summary>
        public Button bOK;
        private TextBox txtLocationDB;
        private IDSDynamicRowChoicesGrid grdLocation;
        private Button bAddSoilAWC;
        private Button bAddLocations;
        private Button bAddAcreages;
        private TabPage tpSoilDatabase;
        private TabPage tpIrrAcres;
        private Label label4;
        private Button bSoilDB;
        private IDSDynamicRowChoicesGrid grdSoil;
        private TextBox txtSoilDB;
        private Label label2;
        private Button bSoilDBDir;
        private TextBox txtSoilNRCSDir;
        private Label label5;
        private Label label6;
        private Button bFillIrrAcresDB;
        private IDSDynamicRowChoicesGrid grdIrrAcres;
        private Label label7;
        private TextBox txtIrrAcresDB;
        private Button bIrrAcresDB;
        private Label label3;
        /// <summary>
        /// Set by SetData and then read and changed by the handlers, so the grids and SetDB calls
        /// work on the caller's config.
        /// </summary>
        private DemandDBConfig demandConfig;
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }
        /// <summary>
        /// Builds the four tab pages and wires the events: the three browse buttons, the folder
        /// button, the fill and three add buttons, tab selection, Save, VisibleChanged and
        /// FormClosing. Layout is suspended while controls are added and resumed at the end.
        /// </summary>
        private void InitializeComponent()
        {
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tpLocationDatabase = new System.Windows.Forms.TabPage();
            this.grdLocation = new IDS.IDSDynamicRowChoicesGrid();
            this.label6 = new System.Windows.Forms.Label();
            this.txtLocationDB = new System.Windows.Forms.TextBox();
            this.bLocDB = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.tpSoilDatabase = new System.Windows.Forms.TabPage();
            this.bSoilDBDir = new System.Windows.Forms.Button();
            this.txtSoilNRCSDir = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.bSoilDB = new System.Windows.Forms.Button();
            this.grdSoil = new IDS.IDSDynamicRowChoicesGrid();
            this.txtSoilDB = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.tpIrrAcres = new System.Windows.Forms.TabPage();
            this.bFillIrrAcresDB = new System.Windows.Forms.Button();
            this.grdIrrAcres = new IDS.IDSDynamicRowChoicesGrid();
            this.label7 = new System.Windows.Forms.Label();
            this.txtIrrAcresDB = new System.Windows.Forms.TextBox();
            this.bIrrAcresDB = new System.Windows.Forms.Button();
            this.label3 = new System.Windows.Forms.Label();
            this.tpKeys = new System.Windows.Forms.TabPage();
            this.bAddAcreages = new System.Windows.Forms.Button();
            this.bAddSoilAWC = new System.Windows.Forms.Button();
            this.bAddLocations = new System.Windows.Forms.Button();
            this.grdDemandKeys = new IDS.OneToManyGrid();
            this.bOK = new System.Windows.Forms.Button();
            this.tabControl1.SuspendLayout();
            this.tpLocationDatabase.SuspendLayout();
            this.tpSoilDatabase.SuspendLayout();
            this.tpIrrAcres.SuspendLayout();
            this.tpKeys.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabControl1
            // 
            this.tabControl1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top 
            | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tabControl1.Controls.Add(this.tpLocationDatabase);
            this.tabControl1.Controls.Add(this.tpSoilDatabase);
            this.tabControl1.Controls.Add(this.tpIrrAcres);
            this.tabControl1.Controls.Add(this.tpKeys);
            this.tabControl1.Location = new System.Drawing.Point(12, 12);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(599, 273);
            this.tabControl1.TabIndex = 15;
            this.tabControl1.Selected += new System.Windows.Forms.TabControlEventHandler(this.tabControl1_Selected);
            // 
            // tpLocationDatabase
            // 
            this.tpLocationDatabase.Controls.Add(this.grdLocation);
            this.tpLocationDatabase.Controls.Add(this.label6);
            this.tpLocationDatabase.Controls.Add(this.txtLocationDB);
            this.tpLocationDatabase.Controls.Add(this.bLocDB);
            this.tpLocationDatabase.Controls.Add(this.label1);
            this.tpLocationDatabase.Location = new System.Drawing.Point(4, 22);
            this.tpLocationDatabase.Name = "tpLocationDatabase";
            this.tpLocationDatabase.Padding = new System.Windows.Forms.Padding(3);
            this.tpLocationDatabase.Size = new System.Drawing.Size(591, 247);
            this.tpLocationDatabase.TabIndex = 0;
            this.tpLocationDatabase.Text = "CIR Location Database";
            this.tpLocationDatabase.UseVisualStyleBackColor = true;
            // 
            // grdLocation
            // 
            this.grdLocation.AddTotalColumn = false;
            this.grdLocation.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.grdLocation.AutoStretchColumnsToFitWidth = true;
            this.grdLocation.CopyIncludesHeader = false;
            this.grdLocation.CustomController = null;
            this.grdLocation.DataSource = null;
            this.grdLocation.Location = new System.Drawing.Point(9, 59);
            this.grdLocation.Name = "grdLocation";
            this.grdLocation.OptimizeMode = SourceGrid.CellOptimizeMode.ForRows;
            this.grdLocation.RowsExtra = 1;
            this.grdLocation.RunningTotal = false;
            this.grdLocation.SelectionMode = SourceGrid.GridSelectionMode.Row;
            this.grdLocation.Size = new System.Drawing.Size(573, 182);
            this.grdLocation.TabIndex = 42;
            this.grdLocation.TabStop = true;
            this.grdLocation.ToolTipOption = true;
            this.grdLocation.ToolTipText = "";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(6, 13);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(192, 13);
            this.label6.TabIndex = 39;
            this.label6.Text = "Location Information for determining ET";
            // 
            // txtLocationDB
            // 
            this.txtLocationDB.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtLocationDB.Location = new System.Drawing.Point(68, 32);
            this.txtLocationDB.Name = "txtLocationDB";
            this.txtLocationDB.Size = new System.Drawing.Size(471, 20);
            this.txtLocationDB.TabIndex = 41;
            // 
            // bLocDB
            // 
            this.bLocDB.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.bLocDB.Location = new System.Drawing.Point(548, 30);
            this.bLocDB.Name = "bLocDB";
            this.bLocDB.Size = new System.Drawing.Size(26, 23);
            this.bLocDB.TabIndex = 34;
            this.bLocDB.Text = "...";
            this.bLocDB.UseVisualStyleBackColor = true;
            this.bLocDB.Click += new System.EventHandler(this.bLocDB_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(6, 35);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(56, 13);
            this.label1.TabIndex = 32;
            this.label1.Text = "Database:";
            // 
            // tpSoilDatabase
            // 
            this.tpSoilDatabase.Controls.Add(this.bSoilDBDir);
            this.tpSoilDatabase.Controls.Add(this.txtSoilNRCSDir);
            this.tpSoilDatabase.Controls.Add(this.label5);
            this.tpSoilDatabase.Controls.Add(this.label4);
            this.tpSoilDatabase.Controls.Add(this.bSoilDB);
            this.tpSoilDatabase.Controls.Add(this.grdSoil);
            this.tpSoilDatabase.Controls.Add(this.txtSoilDB);
            this.tpSoilDatabase.Controls.Add(this.label2);
            this.tpSoilDatabase.Location = new System.Drawing.Point(4, 22);
            this.tpSoilDatabase.Name = "tpSoilDatabase";
            this.tpSoilDatabase.Size = new System.Drawing.Size(591, 247);
            this.tpSoilDatabase.TabIndex = 2;
            this.tpSoilDatabase.Text = "Soil Databases";
            this.tpSoilDatabase.UseVisualStyleBackColor = true;
            // 
            // bSoilDBDir
            // 
            this.bSoilDBDir.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.bSoilDBDir.Location = new System.Drawing.Point(542, 67);
            this.bSoilDBDir.Name = "bSoilDBDir";
            this.bSoilDBDir.Size = new System.Drawing.Size(26, 23);
            this.bSoilDBDir.TabIndex = 47;
            this.bSoilDBDir.Text = "...";
            this.bSoilDBDir.UseVisualStyleBackColor = true;
            this.bSoilDBDir.Click += new System.EventHandler(this.bSoilDBDir_Click);
            // 
            // txtSoilNRCSDir
            // 
            this.txtSoilNRCSDir.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtSoilNRCSDir.Location = new System.Drawing.Point(265, 69);
            this.txtSoilNRCSDir.Name = "txtSoilNRCSDir";
            this.txtSoilNRCSDir.Size = new System.Drawing.Size(271, 20);
            this.txtSoilNRCSDir.TabIndex = 46;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(3, 72);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(256, 13);
            this.label5.TabIndex = 45;
            this.label5.Text = "Top-level Directory Containing NRCS Soil Databases";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(3, 12);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(311, 13);
            this.label4.TabIndex = 44;
            this.label4.Text = "Soil Information for Determining Average Water Holding Capacity";
            // 
            // bSoilDB
            // 
            this.bSoilDB.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.bSoilDB.Location = new System.Drawing.Point(542, 38);
            this.bSoilDB.Name = "bSoilDB";
            this.bSoilDB.Size = new System.Drawing.Size(26, 23);
            this.bSoilDB.TabIndex = 20;
            this.bSoilDB.Text = "...";
            this.bSoilDB.UseVisualStyleBackColor = true;
            this.bSoilDB.Click += new System.EventHandler(this.bSoilDB_Click);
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
            this.grdSoil.Location = new System.Drawing.Point(6, 96);
            this.grdSoil.Name = "grdSoil";
            this.grdSoil.OptimizeMode = SourceGrid.CellOptimizeMode.ForRows;
            this.grdSoil.RowsExtra = 1;
            this.grdSoil.RunningTotal = false;
            this.grdSoil.SelectionMode = SourceGrid.GridSelectionMode.Row;
            this.grdSoil.Size = new System.Drawing.Size(573, 148);
            this.grdSoil.TabIndex = 43;
            this.grdSoil.TabStop = true;
            this.grdSoil.ToolTipOption = true;
            this.grdSoil.ToolTipText = "";
            // 
            // txtSoilDB
            // 
            this.txtSoilDB.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtSoilDB.Location = new System.Drawing.Point(65, 40);
            this.txtSoilDB.Name = "txtSoilDB";
            this.txtSoilDB.Size = new System.Drawing.Size(471, 20);
            this.txtSoilDB.TabIndex = 42;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(3, 43);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(56, 13);
            this.label2.TabIndex = 18;
            this.label2.Text = "Database:";
            // 
            // tpIrrAcres
            // 
            this.tpIrrAcres.Controls.Add(this.bFillIrrAcresDB);
            this.tpIrrAcres.Controls.Add(this.grdIrrAcres);
            this.tpIrrAcres.Controls.Add(this.label7);
            this.tpIrrAcres.Controls.Add(this.txtIrrAcresDB);
            this.tpIrrAcres.Controls.Add(this.bIrrAcresDB);
            this.tpIrrAcres.Controls.Add(this.label3);
            this.tpIrrAcres.Location = new System.Drawing.Point(4, 22);
            this.tpIrrAcres.Name = "tpIrrAcres";
            this.tpIrrAcres.Size = new System.Drawing.Size(591, 247);
            this.tpIrrAcres.TabIndex = 3;
            this.tpIrrAcres.Text = "Irrigated Acreages Database";
            this.tpIrrAcres.UseVisualStyleBackColor = true;
            // 
            // bFillIrrAcresDB
            // 
            this.bFillIrrAcresDB.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.bFillIrrAcresDB.Location = new System.Drawing.Point(226, 221);
            this.bFillIrrAcresDB.Name = "bFillIrrAcresDB";
            this.bFillIrrAcresDB.Size = new System.Drawing.Size(138, 23);
            this.bFillIrrAcresDB.TabIndex = 44;
            this.bFillIrrAcresDB.Text = "Fill DB From Demand Data";
            this.bFillIrrAcresDB.UseVisualStyleBackColor = true;
            this.bFillIrrAcresDB.Click += new System.EventHandler(this.bFillIrrAcresDB_Click);
            // 
            // grdIrrAcres
            // 
            this.grdIrrAcres.AddTotalColumn = false;
            this.grdIrrAcres.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.grdIrrAcres.AutoStretchColumnsToFitWidth = true;
            this.grdIrrAcres.CopyIncludesHeader = false;
            this.grdIrrAcres.CustomController = null;
            this.grdIrrAcres.DataSource = null;
            this.grdIrrAcres.Location = new System.Drawing.Point(7, 61);
            this.grdIrrAcres.Name = "grdIrrAcres";
            this.grdIrrAcres.OptimizeMode = SourceGrid.CellOptimizeMode.ForRows;
            this.grdIrrAcres.RowsExtra = 1;
            this.grdIrrAcres.RunningTotal = false;
            this.grdIrrAcres.SelectionMode = SourceGrid.GridSelectionMode.Row;
            this.grdIrrAcres.Size = new System.Drawing.Size(575, 154);
            this.grdIrrAcres.TabIndex = 44;
            this.grdIrrAcres.TabStop = true;
            this.grdIrrAcres.ToolTipOption = true;
            this.grdIrrAcres.ToolTipText = "";
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(6, 11);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(143, 13);
            this.label7.TabIndex = 40;
            this.label7.Text = "Irrigated Acreage Information";
            // 
            // txtIrrAcresDB
            // 
            this.txtIrrAcresDB.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtIrrAcresDB.Location = new System.Drawing.Point(68, 33);
            this.txtIrrAcresDB.Name = "txtIrrAcresDB";
            this.txtIrrAcresDB.Size = new System.Drawing.Size(473, 20);
            this.txtIrrAcresDB.TabIndex = 43;
            // 
            // bIrrAcresDB
            // 
            this.bIrrAcresDB.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.bIrrAcresDB.Location = new System.Drawing.Point(556, 31);
            this.bIrrAcresDB.Name = "bIrrAcresDB";
            this.bIrrAcresDB.Size = new System.Drawing.Size(26, 23);
            this.bIrrAcresDB.TabIndex = 23;
            this.bIrrAcresDB.Text = "...";
            this.bIrrAcresDB.UseVisualStyleBackColor = true;
            this.bIrrAcresDB.Click += new System.EventHandler(this.bIrrAcresDB_Click);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(6, 36);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(56, 13);
            this.label3.TabIndex = 21;
            this.label3.Text = "Database:";
            // 
            // tpKeys
            // 
            this.tpKeys.Controls.Add(this.bAddAcreages);
            this.tpKeys.Controls.Add(this.bAddSoilAWC);
            this.tpKeys.Controls.Add(this.bAddLocations);
            this.tpKeys.Controls.Add(this.grdDemandKeys);
            this.tpKeys.Location = new System.Drawing.Point(4, 22);
            this.tpKeys.Name = "tpKeys";
            this.tpKeys.Padding = new System.Windows.Forms.Padding(3);
            this.tpKeys.Size = new System.Drawing.Size(591, 247);
            this.tpKeys.TabIndex = 1;
            this.tpKeys.Text = "Calculator";
            this.tpKeys.UseVisualStyleBackColor = true;
            // 
            // bAddAcreages
            // 
            this.bAddAcreages.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom)));
            this.bAddAcreages.Location = new System.Drawing.Point(364, 218);
            this.bAddAcreages.Name = "bAddAcreages";
            this.bAddAcreages.Size = new System.Drawing.Size(125, 23);
            this.bAddAcreages.TabIndex = 3;
            this.bAddAcreages.Text = "Add Acreage Data";
            this.bAddAcreages.UseVisualStyleBackColor = true;
            this.bAddAcreages.Click += new System.EventHandler(this.bAddAcreages_Click);
            // 
            // bAddSoilAWC
            // 
            this.bAddSoilAWC.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom)));
            this.bAddSoilAWC.Location = new System.Drawing.Point(233, 218);
            this.bAddSoilAWC.Name = "bAddSoilAWC";
            this.bAddSoilAWC.Size = new System.Drawing.Size(125, 23);
            this.bAddSoilAWC.TabIndex = 2;
            this.bAddSoilAWC.Text = "Add Soil Data";
            this.bAddSoilAWC.UseVisualStyleBackColor = true;
            this.bAddSoilAWC.Click += new System.EventHandler(this.bAddSoilAWC_Click);
            // 
            // bAddLocations
            // 
            this.bAddLocations.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom)));
            this.bAddLocations.Location = new System.Drawing.Point(102, 218);
            this.bAddLocations.Name = "bAddLocations";
            this.bAddLocations.Size = new System.Drawing.Size(125, 23);
            this.bAddLocations.TabIndex = 1;
            this.bAddLocations.Text = "Add Location Data";
            this.bAddLocations.UseVisualStyleBackColor = true;
            this.bAddLocations.Click += new System.EventHandler(this.bAddLocations_Click);
            // 
            // grdDemandKeys
            // 
            this.grdDemandKeys.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.grdDemandKeys.AutoStretchColumnsToFitWidth = true;
            this.grdDemandKeys.CopyIncludesHeader = false;
            this.grdDemandKeys.CustomController = null;
            this.grdDemandKeys.DataSource = null;
            this.grdDemandKeys.Location = new System.Drawing.Point(0, 0);
            this.grdDemandKeys.Name = "grdDemandKeys";
            this.grdDemandKeys.OptimizeMode = SourceGrid.CellOptimizeMode.ForRows;
            this.grdDemandKeys.RowsExtra = 1;
            this.grdDemandKeys.SelectionMode = SourceGrid.GridSelectionMode.Row;
            this.grdDemandKeys.Size = new System.Drawing.Size(591, 212);
            this.grdDemandKeys.TabIndex = 0;
            this.grdDemandKeys.TabStop = true;
            this.grdDemandKeys.ToolTipOption = true;
            this.grdDemandKeys.ToolTipText = "";
            // 
            // bOK
            // 
            this.bOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom)));
            this.bOK.Location = new System.Drawing.Point(274, 291);
            this.bOK.Name = "bOK";
            this.bOK.Size = new System.Drawing.Size(75, 23);
            this.bOK.TabIndex = 16;
            this.bOK.Text = "Save";
            this.bOK.UseVisualStyleBackColor = true;
            this.bOK.Click += new System.EventHandler(this.bClose_Click);
            // 
            // DemandDBEditor
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(623, 326);
            this.Controls.Add(this.bOK);
            this.Controls.Add(this.tabControl1);
            this.Name = "DemandDBEditor";
            this.Text = "Crop Demand Calculators";
            this.VisibleChanged += new System.EventHandler(this.DemandDBEditor_VisibleChanged);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.DemandDBEditor_FormClosing);
            this.tabControl1.ResumeLayout(false);
            this.tpLocationDatabase.ResumeLayout(false);
            this.tpLocationDatabase.PerformLayout();
            this.tpSoilDatabase.ResumeLayout(false);
            this.tpSoilDatabase.PerformLayout();
            this.tpIrrAcres.ResumeLayout(false);
            this.tpIrrAcres.PerformLayout();
            this.tpKeys.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        public DemandDBEditor()
        {
            this.InitializeComponent();

            // Set on all four grids before SetData gives them a data source.
            grdSoil.ResizeColumnIfChanged = false;
            grdLocation.ResizeColumnIfChanged = false;
            grdIrrAcres.ResizeColumnIfChanged = false;
            grdDemandKeys.ResizeColumnIfChanged = false;

            // Runs before SetData while the text boxes are still empty, so every path shows red
            // and every grid is disabled. VisibleChanged refreshes this once the form is shown
            // with real paths.
            UpdateUI();
        }
        /// <summary>
        /// Binds the calculator grid to the whole config and each database grid to its entry in
        /// demandComponents, indexed by the Components enum cast to int. It then copies the stored
        /// paths into the text boxes but does not call UpdateUI, so their colours are refreshed by
        /// the next VisibleChanged.
        /// </summary>
        internal void SetData(DemandDBConfig demandDBConfig)
        {
            demandConfig = demandDBConfig;

            // Setup keys grid, which includes the names of all the db objects
            grdDemandKeys.DataSource = demandConfig;

            // Setup CIR database
            grdLocation.DataChoicesBasedOnRow = true;
            // Column 0 is registered as driving the row-based choices of the other columns.
            grdLocation.ColsThatAffectOtherCols.Add(0);
            grdLocation.DataSource = demandConfig.demandComponents[(int)DemandDBConfig.Components.Location];

            // Setup Soil AWC database
            grdSoil.DataChoicesBasedOnRow = true;
            grdSoil.ColsThatAffectOtherCols.Add(0);
            grdSoil.DataSource = demandConfig.demandComponents[(int)DemandDBConfig.Components.Soil];

            txtSoilNRCSDir.Text = demandConfig.soilNRCSDir;

            // Setup Irr. Acreage database
            grdIrrAcres.DataChoicesBasedOnRow = true;
            grdIrrAcres.ColsThatAffectOtherCols.Add(0);
            grdIrrAcres.DataSource = demandConfig.demandComponents[(int)DemandDBConfig.Components.IrrigatedAcres];

            // A null database path leaves the box empty, which bClose_Click's null-to-empty
            // comparison treats as unchanged.
            txtLocationDB.Text = demandConfig.demandComponents[(int)DemandDBConfig.Components.Location].database;
            txtSoilDB.Text = demandConfig.demandComponents[(int)DemandDBConfig.Components.Soil].database;
            txtIrrAcresDB.Text = demandConfig.demandComponents[(int)DemandDBConfig.Components.IrrigatedAcres].database;
        }

        private void bLocDB_Click(object sender, EventArgs e)
        {
            OpenFileDialog ofd = new OpenFileDialog();
            ofd.AddExtension = true;
            // Only .mdb files are offered; the soil and acreage browse buttons use the same
            // filter.
            ofd.Filter = "Access Databases (*.mdb) | *.mdb";

            if (ofd.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                // The text box and the config are both updated here, so UpdateUI's colouring
                // matches the stored path. Cancelling the dialog leaves both unchanged.
                txtLocationDB.Text = ofd.FileName;
                demandConfig.demandComponents[(int)DemandDBConfig.Components.Location].SetDB(ofd.FileName);
                // Columns are rebuilt before rows, and both follow SetDB so the grid reads the
                // newly set database.
                grdLocation.BuildColumns();
                grdLocation.BuildGrid();
                UpdateUI();
            }
        }
        private void bSoilDB_Click(object sender, EventArgs e)
        {
            OpenFileDialog ofd = new OpenFileDialog();
            ofd.AddExtension = true;
            ofd.Filter = "Access Databases (*.mdb) | *.mdb";

            if (ofd.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                // Same sequence as bLocDB_Click: text box, SetDB, column and row rebuild, then
                // recolouring.
                txtSoilDB.Text = ofd.FileName;
                demandConfig.demandComponents[(int)DemandDBConfig.Components.Soil].SetDB(ofd.FileName);
                grdSoil.BuildColumns();
                grdSoil.BuildGrid();
                UpdateUI();
            }
        }
        private void bIrrAcresDB_Click(object sender, EventArgs e)
        {
            OpenFileDialog ofd = new OpenFileDialog();
            ofd.AddExtension = true;
            ofd.Filter = "Access Databases (*.mdb) | *.mdb";

            if (ofd.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                txtIrrAcresDB.Text = ofd.FileName;
                // The chosen file has its tables checked before SetDB points the component at it
                // and the grid is rebuilt from it.
                SWAP_Project.self.CheckCreateIrrAcresTables(ofd.FileName);
                demandConfig.demandComponents[(int)DemandDBConfig.Components.IrrigatedAcres].SetDB(ofd.FileName);
                grdIrrAcres.BuildColumns();
                grdIrrAcres.BuildGrid();
                UpdateUI();
            }
        }

        /// <summary>
        /// Any tab switch rebuilds the calculator grid from refreshed choices, so databases picked
        /// on the other tabs show up there. SetData must have run first, since demandConfig is used
        /// without a check.
        /// </summary>
        private void tabControl1_Selected(object sender, TabControlEventArgs e)
        {
            demandConfig.UpdateChoices();

            grdDemandKeys.BuildColumns();
            grdDemandKeys.BuildGrid();
        }
        /// <summary>
        /// Save copies any typed paths into demandConfig, then hides the window.
        /// </summary>
        private void bClose_Click(object sender, EventArgs e)
        {
            var cir = demandConfig.demandComponents[(int)DemandDBConfig.Components.Location];
            // Null is treated as empty, so a blank box over a null path is not a change. Stored
            // null with box "" skips SetDB; stored "a.mdb" with box "b.mdb" calls SetDB("b.mdb")
            // and rebuilds that grid.
            if ((cir.database ?? "") != txtLocationDB.Text)
            {
                cir.SetDB(txtLocationDB.Text);
                grdLocation.BuildColumns();
                grdLocation.BuildGrid();
            }
            var soil = demandConfig.demandComponents[(int)DemandDBConfig.Components.Soil];
            if ((soil.database ?? "") != txtSoilDB.Text)
            {
                soil.SetDB(txtSoilDB.Text);
                grdSoil.BuildColumns();
                grdSoil.BuildGrid();
            }
            var irr = demandConfig.demandComponents[(int)DemandDBConfig.Components.IrrigatedAcres];
            if ((irr.database ?? "") != txtIrrAcresDB.Text)
            {
                // As in bIrrAcresDB_Click, the typed file goes to CheckCreateIrrAcresTables before
                // SetDB.
                SWAP_Project.self.CheckCreateIrrAcresTables(txtIrrAcresDB.Text);
                irr.SetDB(txtIrrAcresDB.Text);
                grdIrrAcres.BuildColumns();
                grdIrrAcres.BuildGrid();
            }
            // Stored directly with no rebuild, since no grid is bound to this folder.
            if ((demandConfig.soilNRCSDir ?? "") != txtSoilNRCSDir.Text)
            {
                demandConfig.soilNRCSDir = txtSoilNRCSDir.Text;
            }
            UpdateUI();
            // Hide keeps the instance alive, as FormClosing does.
            this.Hide();
        }

        private void bFillIrrAcresDB_Click(object sender, EventArgs e)
        {
            // Needs at least one irrigated-acreage component with two extra fields, or the
            // indexing throws.
            SWAP_Project.self.BuildIrrAcresDB(demandConfig.demandComponents[(int)DemandDBConfig.Components.IrrigatedAcres].database,
                demandConfig.demandComponents[(int)DemandDBConfig.Components.IrrigatedAcres].compList[0].table,
                demandConfig.demandComponents[(int)DemandDBConfig.Components.IrrigatedAcres].compList[0].SAField,
                demandConfig.demandComponents[(int)DemandDBConfig.Components.IrrigatedAcres].compList[0].extraFields[0],
                demandConfig.demandComponents[(int)DemandDBConfig.Components.IrrigatedAcres].compList[0].extraFields[1],
                demandConfig.demandComponents[(int)DemandDBConfig.Components.IrrigatedAcres].compList[0].resultField);
        }

        private void bAddLocations_Click(object sender, EventArgs e)
        {
            // The whole config is passed; no grid on this form is rebuilt afterwards.
            SWAP_Project.self.AddLocationData(demandConfig);
        }

        private void bAddSoilAWC_Click(object sender, EventArgs e)
        {
            SWAP_Project.self.AddSoilData(demandConfig);

            // Only the soil button recalculates demand afterward; the location and acreage buttons
            // do not.
            SWAP_Project.self.RecalculateDemandRAM();
        }
        private void bAddAcreages_Click(object sender, EventArgs e)
        {
            SWAP_Project.self.AddAcreageData(demandConfig);
        }

        private void DemandDBEditor_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Closing is cancelled and the window only hides, so the same instance and its grids
            // are reused the next time it is shown.
            Visible = false;
            e.Cancel = true;
        }

        private void bSoilDBDir_Click(object sender, EventArgs e)
        {
            FolderBrowserDialog fbd = new FolderBrowserDialog();
            fbd.Description = "Select the top-level directory containing NRCS soil databases.";
            // Opens the browser at the current folder when one is set.
            if (!String.IsNullOrEmpty(txtSoilNRCSDir.Text))
            {
                fbd.SelectedPath = txtSoilNRCSDir.Text;
            }

            if (fbd.ShowDialog() == DialogResult.OK)
            {
                txtSoilNRCSDir.Text = fbd.SelectedPath;
                // Only the config and the colours change here, because no grid depends on the
                // folder.
                demandConfig.soilNRCSDir = fbd.SelectedPath;
                UpdateUI();
            }
        }

        private void DemandDBEditor_VisibleChanged(object sender, EventArgs e)
        {
            // Fires on both show and hide; on show it recolours the boxes with the paths SetData
            // loaded.
            UpdateUI();
        }

        void UpdateUI()
        {
            // File.Exists and Directory.Exists return false for an empty path, so a blank box is
            // shown red the same as a missing file.
            txtLocationDB.ForeColor = File.Exists(txtLocationDB.Text) ? Color.Black : Color.Red;
            txtSoilDB.ForeColor = File.Exists(txtSoilDB.Text) ? Color.Black : Color.Red;
            txtSoilNRCSDir.ForeColor = Directory.Exists(txtSoilNRCSDir.Text) ? Color.Black : Color.Red;
            txtIrrAcresDB.ForeColor = File.Exists(txtIrrAcresDB.Text) ? Color.Black : Color.Red;

            // Each database grid is enabled only while its box names an existing file. The check
            // runs only when UpdateUI does (a browse, Save, or a visibility change), so typing a
            // valid path alone does not enable the grid. For example, a box holding a deleted
            // file's path stays red and its grid disabled.
            grdLocation.Enabled = File.Exists(txtLocationDB.Text);
            grdSoil.Enabled = File.Exists(txtSoilDB.Text);
            grdIrrAcres.Enabled = File.Exists(txtIrrAcresDB.Text);
        }
    }
}
