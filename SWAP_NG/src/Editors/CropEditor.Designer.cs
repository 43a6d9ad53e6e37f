namespace SWAP_NG.Editors {
    public partial class CropEditor : System.Windows.Forms.Form {
        private System.ComponentModel.IContainer components;

        private System.Windows.Forms.Button bCropsAddFromDemands;
        public System.Windows.Forms.Button bOK;
        private System.Windows.Forms.Button bCropSaveToDB;
        private System.Windows.Forms.Button bCancel;
        private IDS.IDSGrid grdCrops;
        private System.Windows.Forms.ComboBox cmbDatabasePath;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Button bChooseDatabase;
        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage tpCropProps;
        private System.Windows.Forms.TabPage tpCropNameChange;
        private IDS.IDSGrid grdCropNameChange;



        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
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
            this.bCropsAddFromDemands = new System.Windows.Forms.Button();
            this.bOK = new System.Windows.Forms.Button();
            this.bCropSaveToDB = new System.Windows.Forms.Button();
            this.bCancel = new System.Windows.Forms.Button();
            this.grdCrops = new IDS.IDSGrid();
            this.cmbDatabasePath = new System.Windows.Forms.ComboBox();
            this.label2 = new System.Windows.Forms.Label();
            this.bChooseDatabase = new System.Windows.Forms.Button();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tpCropProps = new System.Windows.Forms.TabPage();
            this.tpCropNameChange = new System.Windows.Forms.TabPage();
            this.grdCropNameChange = new IDS.IDSGrid();
            this.tabControl1.SuspendLayout();
            this.tpCropProps.SuspendLayout();
            this.tpCropNameChange.SuspendLayout();
            this.SuspendLayout();
            // 
            // bCropsAddFromDemands
            // 
            this.bCropsAddFromDemands.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Top));
            this.bCropsAddFromDemands.Location = new System.Drawing.Point(294, 48);
            this.bCropsAddFromDemands.Name = "bCropsAddFromDemands";
            this.bCropsAddFromDemands.Size = new System.Drawing.Size(170, 23);
            this.bCropsAddFromDemands.TabIndex = 14;
            this.bCropsAddFromDemands.Text = "Add Crops Used by Demands";
            this.bCropsAddFromDemands.UseVisualStyleBackColor = true;
            this.bCropsAddFromDemands.Click += new System.EventHandler(this.bCropsAddFromDemands_Click);
            // 
            // bOK
            // 
            this.bOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.bOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.bOK.Location = new System.Drawing.Point(12, 394);
            this.bOK.Name = "bOK";
            this.bOK.Size = new System.Drawing.Size(75, 23);
            this.bOK.TabIndex = 15;
            this.bOK.Text = "OK";
            this.bOK.UseVisualStyleBackColor = true;
            this.bOK.Click += new System.EventHandler(this.bOK_Click);
            // 
            // bCropSaveToDB
            // 
            this.bCropSaveToDB.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Top));
            this.bCropSaveToDB.Location = new System.Drawing.Point(103, 48);
            this.bCropSaveToDB.Name = "bCropSaveToDB";
            this.bCropSaveToDB.Size = new System.Drawing.Size(166, 23);
            this.bCropSaveToDB.TabIndex = 13;
            this.bCropSaveToDB.Text = "Save Changes to Database";
            this.bCropSaveToDB.UseVisualStyleBackColor = true;
            this.bCropSaveToDB.Click += new System.EventHandler(this.bCropSaveToDB_Click);
            // 
            // bCancel
            // 
            this.bCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.bCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.bCancel.Location = new System.Drawing.Point(512, 394);
            this.bCancel.Name = "bCancel";
            this.bCancel.Size = new System.Drawing.Size(75, 23);
            this.bCancel.TabIndex = 16;
            this.bCancel.Text = "Cancel";
            this.bCancel.UseVisualStyleBackColor = true;
            this.bCancel.Click += new System.EventHandler(this.bCancel_Click);
            // 
            // grdCrops
            // 
            this.grdCrops.AddTotalColumn = false;
            this.grdCrops.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.grdCrops.AutoStretchColumnsToFitWidth = true;
            this.grdCrops.CopyIncludesHeader = false;
            this.grdCrops.CustomController = null;
            this.grdCrops.DataSource = null;
            this.grdCrops.Location = new System.Drawing.Point(0, 77);
            this.grdCrops.Name = "grdCrops";
            this.grdCrops.OptimizeMode = SourceGrid.CellOptimizeMode.ForRows;
            this.grdCrops.RowsCount = 2;
            this.grdCrops.RowsExtra = 1;
            this.grdCrops.RunningTotal = false;
            this.grdCrops.SelectionMode = SourceGrid.GridSelectionMode.Row;
            this.grdCrops.Size = new System.Drawing.Size(567, 273);
            this.grdCrops.TabIndex = 12;
            this.grdCrops.TabStop = true;
            this.grdCrops.ToolTipOption = true;
            this.grdCrops.ToolTipText = "";
            // 
            // cmbDatabasePath
            // 
            this.cmbDatabasePath.FormattingEnabled = true;
            this.cmbDatabasePath.Location = new System.Drawing.Point(159, 15);
            this.cmbDatabasePath.Name = "cmbDatabasePath";
            this.cmbDatabasePath.Size = new System.Drawing.Size(354, 21);
            this.cmbDatabasePath.TabIndex = 19;
            this.cmbDatabasePath.SelectedIndexChanged += new System.EventHandler(this.cmbDatabasePath_SelectedIndexChanged);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(24, 18);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(129, 13);
            this.label2.TabIndex = 17;
            this.label2.Text = "Crop Database (Optional):";
            // 
            // bChooseDatabase
            // 
            this.bChooseDatabase.Location = new System.Drawing.Point(519, 15);
            this.bChooseDatabase.Name = "bChooseDatabase";
            this.bChooseDatabase.Size = new System.Drawing.Size(27, 23);
            this.bChooseDatabase.TabIndex = 18;
            this.bChooseDatabase.Text = "...";
            this.bChooseDatabase.UseVisualStyleBackColor = true;
            this.bChooseDatabase.Click += new System.EventHandler(this.bChooseDatabase_Click);
            // 
            // tabControl1
            // 
            this.tabControl1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tabControl1.Controls.Add(this.tpCropProps);
            this.tabControl1.Controls.Add(this.tpCropNameChange);
            this.tabControl1.Location = new System.Drawing.Point(12, 12);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(575, 376);
            this.tabControl1.TabIndex = 20;
            // 
            // tpCropProps
            // 
            this.tpCropProps.Controls.Add(this.grdCrops);
            this.tpCropProps.Controls.Add(this.cmbDatabasePath);
            this.tpCropProps.Controls.Add(this.label2);
            this.tpCropProps.Controls.Add(this.bCropSaveToDB);
            this.tpCropProps.Controls.Add(this.bChooseDatabase);
            this.tpCropProps.Controls.Add(this.bCropsAddFromDemands);
            this.tpCropProps.Location = new System.Drawing.Point(4, 25);
            this.tpCropProps.Name = "tpCropProps";
            this.tpCropProps.Padding = new System.Windows.Forms.Padding(3);
            this.tpCropProps.Size = new System.Drawing.Size(567, 347);
            this.tpCropProps.TabIndex = 0;
            this.tpCropProps.Text = "Crop Properties";
            this.tpCropProps.UseVisualStyleBackColor = true;
            // 
            // tpCropNameChange
            // 
            this.tpCropNameChange.Controls.Add(this.grdCropNameChange);
            this.tpCropNameChange.Location = new System.Drawing.Point(4, 25);
            this.tpCropNameChange.Name = "tpCropNameChange";
            this.tpCropNameChange.Padding = new System.Windows.Forms.Padding(3);
            this.tpCropNameChange.Size = new System.Drawing.Size(567, 347);
            this.tpCropNameChange.TabIndex = 1;
            this.tpCropNameChange.Text = "Change Crop Names";
            this.tpCropNameChange.UseVisualStyleBackColor = true;
            // 
            // grdCropNameChange
            // 
            this.grdCropNameChange.AddTotalColumn = false;
            this.grdCropNameChange.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.grdCropNameChange.AutoStretchColumnsToFitWidth = true;
            this.grdCropNameChange.CopyIncludesHeader = false;
            this.grdCropNameChange.CustomController = null;
            this.grdCropNameChange.DataSource = null;
            this.grdCropNameChange.Location = new System.Drawing.Point(0, 3);
            this.grdCropNameChange.Name = "grdCropNameChange";
            this.grdCropNameChange.OptimizeMode = SourceGrid.CellOptimizeMode.ForRows;
            this.grdCropNameChange.RowsExtra = 0;
            this.grdCropNameChange.RunningTotal = false;
            this.grdCropNameChange.SelectionMode = SourceGrid.GridSelectionMode.Row;
            this.grdCropNameChange.Size = new System.Drawing.Size(569, 283);
            this.grdCropNameChange.TabIndex = 0;
            this.grdCropNameChange.TabStop = true;
            this.grdCropNameChange.ToolTipOption = true;
            this.grdCropNameChange.ToolTipText = "";
            // 
            // CropEditor
            // 
            this.AcceptButton = this.bOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.bCancel;
            this.ClientSize = new System.Drawing.Size(599, 429);
            this.Controls.Add(this.tabControl1);
            this.Controls.Add(this.bOK);
            this.Controls.Add(this.bCancel);
            this.Name = "CropEditor";
            this.Text = "Crop Editor";
            this.VisibleChanged += new System.EventHandler(this.CropEditor_VisibleChanged);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.CropEditor_FormClosing);
            this.tabControl1.ResumeLayout(false);
            this.tpCropProps.ResumeLayout(false);
            this.tpCropProps.PerformLayout();
            this.tpCropNameChange.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion
    }
}
