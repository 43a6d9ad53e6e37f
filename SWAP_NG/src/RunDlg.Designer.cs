namespace SWAP_NG
{
    partial class RunDlg
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RunDlg));
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.cmbSystem = new System.Windows.Forms.ComboBox();
            this.label8 = new System.Windows.Forms.Label();
            this.bOutputByDay = new System.Windows.Forms.Button();
            this.bGraph = new System.Windows.Forms.Button();
            this.txtPrecision = new System.Windows.Forms.TextBox();
            this.label7 = new System.Windows.Forms.Label();
            this.cmbUnits = new System.Windows.Forms.ComboBox();
            this.label6 = new System.Windows.Forms.Label();
            this.cmbViewMode = new System.Windows.Forms.ComboBox();
            this.label5 = new System.Windows.Forms.Label();
            this.bRun = new System.Windows.Forms.Button();
            this.bSetCurrentCond = new System.Windows.Forms.Button();
            this.cmbMode = new System.Windows.Forms.ComboBox();
            this.label4 = new System.Windows.Forms.Label();
            this.cmbYear = new System.Windows.Forms.ComboBox();
            this.txtEnd = new System.Windows.Forms.TextBox();
            this.txtStart = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.bCancel = new System.Windows.Forms.Button();
            this.bExport = new System.Windows.Forms.Button();
            this.bShowLegend = new System.Windows.Forms.Button();
            this.grdRun = new IDS.IDSGrid();
            this.bCalendar = new System.Windows.Forms.Button();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.cmbSystem);
            this.groupBox1.Controls.Add(this.label8);
            this.groupBox1.Controls.Add(this.bOutputByDay);
            this.groupBox1.Controls.Add(this.bGraph);
            this.groupBox1.Controls.Add(this.txtPrecision);
            this.groupBox1.Controls.Add(this.label7);
            this.groupBox1.Controls.Add(this.cmbUnits);
            this.groupBox1.Controls.Add(this.label6);
            this.groupBox1.Controls.Add(this.cmbViewMode);
            this.groupBox1.Controls.Add(this.label5);
            this.groupBox1.Controls.Add(this.bRun);
            this.groupBox1.Controls.Add(this.bSetCurrentCond);
            this.groupBox1.Controls.Add(this.cmbMode);
            this.groupBox1.Controls.Add(this.label4);
            this.groupBox1.Controls.Add(this.cmbYear);
            this.groupBox1.Controls.Add(this.txtEnd);
            this.groupBox1.Controls.Add(this.txtStart);
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Location = new System.Drawing.Point(12, 12);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(727, 80);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Run Parameters";
            // 
            // cmbSystem
            // 
            this.cmbSystem.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbSystem.FormattingEnabled = true;
            this.cmbSystem.Location = new System.Drawing.Point(593, 47);
            this.cmbSystem.Name = "cmbSystem";
            this.cmbSystem.Size = new System.Drawing.Size(113, 21);
            this.cmbSystem.TabIndex = 19;
            this.cmbSystem.SelectedIndexChanged += new System.EventHandler(this.cmbSystem_SelectedIndexChanged);
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(543, 51);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(44, 13);
            this.label8.TabIndex = 18;
            this.label8.Text = "System:";
            // 
            // bOutputByDay
            // 
            this.bOutputByDay.Location = new System.Drawing.Point(522, 15);
            this.bOutputByDay.Name = "bOutputByDay";
            this.bOutputByDay.Size = new System.Drawing.Size(89, 23);
            this.bOutputByDay.TabIndex = 17;
            this.bOutputByDay.Text = "Output By Day";
            this.bOutputByDay.UseVisualStyleBackColor = true;
            this.bOutputByDay.Click += new System.EventHandler(this.bOutputByDay_Click);
            // 
            // bGraph
            // 
            this.bGraph.Location = new System.Drawing.Point(462, 46);
            this.bGraph.Name = "bGraph";
            this.bGraph.Size = new System.Drawing.Size(75, 23);
            this.bGraph.TabIndex = 16;
            this.bGraph.Text = "Graph";
            this.bGraph.UseVisualStyleBackColor = true;
            this.bGraph.Click += new System.EventHandler(this.bGraph_Click);
            // 
            // txtPrecision
            // 
            this.txtPrecision.Location = new System.Drawing.Point(427, 48);
            this.txtPrecision.Name = "txtPrecision";
            this.txtPrecision.Size = new System.Drawing.Size(29, 20);
            this.txtPrecision.TabIndex = 15;
            this.txtPrecision.TextChanged += new System.EventHandler(this.txtPrecision_TextChanged);
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(368, 51);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(53, 13);
            this.label7.TabIndex = 14;
            this.label7.Text = "Precision:";
            // 
            // cmbUnits
            // 
            this.cmbUnits.DropDownHeight = 300;
            this.cmbUnits.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbUnits.FormattingEnabled = true;
            this.cmbUnits.IntegralHeight = false;
            this.cmbUnits.Items.AddRange(new object[] {
            "Ac-Ft",
            "CFS",
            "in."});
            this.cmbUnits.Location = new System.Drawing.Point(281, 48);
            this.cmbUnits.Name = "cmbUnits";
            this.cmbUnits.Size = new System.Drawing.Size(81, 21);
            this.cmbUnits.TabIndex = 13;
            this.cmbUnits.SelectedIndexChanged += new System.EventHandler(this.cmbUnits_SelectedIndexChanged);
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(241, 51);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(34, 13);
            this.label6.TabIndex = 12;
            this.label6.Text = "Units:";
            // 
            // cmbViewMode
            // 
            this.cmbViewMode.DropDownHeight = 300;
            this.cmbViewMode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbViewMode.FormattingEnabled = true;
            this.cmbViewMode.IntegralHeight = false;
            this.cmbViewMode.Items.AddRange(new object[] {
            "Set Current Conditions (1=ditch is on)",
            "RAM at beginning of day",
            "RAM at beginning of day (Fraction Full)",
            "Flow",
            "Flow Cumulative",
            "Flow At Bottom of Canal",
            "On (1 = true)",
            "Conveyance Loss",
            "Application Efficiency Loss",
            "Rank (Smaller numbers are higher priority)",
            "Done with Rotation (1 = true)",
            "Number of Days Until Dry",
            "Flow For Irrigation",
            "TAM at beginning of day",
            "Crop Irrigation Requirement (CIR)",
            "Irrigation Capacity (%)",
            "Statistics"});
            this.cmbViewMode.Location = new System.Drawing.Point(75, 48);
            this.cmbViewMode.Name = "cmbViewMode";
            this.cmbViewMode.Size = new System.Drawing.Size(160, 21);
            this.cmbViewMode.TabIndex = 11;
            this.cmbViewMode.SelectedIndexChanged += new System.EventHandler(this.cmbViewMode_SelectedIndexChanged);
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(6, 51);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(63, 13);
            this.label5.TabIndex = 10;
            this.label5.Text = "View Mode:";
            // 
            // bRun
            // 
            this.bRun.ForeColor = System.Drawing.Color.Red;
            this.bRun.Location = new System.Drawing.Point(617, 15);
            this.bRun.Name = "bRun";
            this.bRun.Size = new System.Drawing.Size(89, 23);
            this.bRun.TabIndex = 9;
            this.bRun.Text = "&Run";
            this.bRun.UseVisualStyleBackColor = true;
            this.bRun.Click += new System.EventHandler(this.bRun_Click);
            // 
            // bSetCurrentCond
            // 
            this.bSetCurrentCond.Location = new System.Drawing.Point(408, 15);
            this.bSetCurrentCond.Name = "bSetCurrentCond";
            this.bSetCurrentCond.Size = new System.Drawing.Size(108, 23);
            this.bSetCurrentCond.TabIndex = 8;
            this.bSetCurrentCond.Text = "Current Conditions";
            this.bSetCurrentCond.UseVisualStyleBackColor = true;
            this.bSetCurrentCond.Click += new System.EventHandler(this.bSetCurrentCond_Click);
            // 
            // cmbMode
            // 
            this.cmbMode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbMode.FormattingEnabled = true;
            this.cmbMode.Items.AddRange(new object[] {
            "Operations",
            "Planning"});
            this.cmbMode.Location = new System.Drawing.Point(312, 17);
            this.cmbMode.Name = "cmbMode";
            this.cmbMode.Size = new System.Drawing.Size(90, 21);
            this.cmbMode.TabIndex = 7;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(274, 20);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(37, 13);
            this.label4.TabIndex = 6;
            this.label4.Text = "Mode:";
            // 
            // cmbYear
            // 
            this.cmbYear.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbYear.FormattingEnabled = true;
            this.cmbYear.Location = new System.Drawing.Point(205, 17);
            this.cmbYear.Name = "cmbYear";
            this.cmbYear.Size = new System.Drawing.Size(63, 21);
            this.cmbYear.TabIndex = 5;
            this.cmbYear.SelectedIndexChanged += new System.EventHandler(this.cmbYear_SelectedIndexChanged);
            // 
            // txtEnd
            // 
            this.txtEnd.Location = new System.Drawing.Point(120, 17);
            this.txtEnd.Name = "txtEnd";
            this.txtEnd.Size = new System.Drawing.Size(41, 20);
            this.txtEnd.TabIndex = 4;
            // 
            // txtStart
            // 
            this.txtStart.Location = new System.Drawing.Point(41, 17);
            this.txtStart.Name = "txtStart";
            this.txtStart.Size = new System.Drawing.Size(41, 20);
            this.txtStart.TabIndex = 3;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(167, 20);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(32, 13);
            this.label3.TabIndex = 2;
            this.label3.Text = "Year:";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(88, 20);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(26, 13);
            this.label2.TabIndex = 1;
            this.label2.Text = "End";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(6, 20);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(29, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Start";
            // 
            // bCancel
            // 
            this.bCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.bCancel.CausesValidation = false;
            this.bCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.bCancel.Location = new System.Drawing.Point(664, 328);
            this.bCancel.Name = "bCancel";
            this.bCancel.Size = new System.Drawing.Size(75, 23);
            this.bCancel.TabIndex = 7;
            this.bCancel.Text = "Close";
            this.bCancel.UseVisualStyleBackColor = true;
            this.bCancel.Click += new System.EventHandler(this.bCancel_Click);
            // 
            // bExport
            // 
            this.bExport.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.bExport.Location = new System.Drawing.Point(12, 328);
            this.bExport.Name = "bExport";
            this.bExport.Size = new System.Drawing.Size(75, 23);
            this.bExport.TabIndex = 8;
            this.bExport.Text = "Export";
            this.bExport.UseVisualStyleBackColor = true;
            this.bExport.Click += new System.EventHandler(this.bExport_Click);
            // 
            // bShowLegend
            // 
            this.bShowLegend.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.bShowLegend.Location = new System.Drawing.Point(191, 328);
            this.bShowLegend.Name = "bShowLegend";
            this.bShowLegend.Size = new System.Drawing.Size(75, 23);
            this.bShowLegend.TabIndex = 9;
            this.bShowLegend.Text = "Legend";
            this.bShowLegend.UseVisualStyleBackColor = true;
            this.bShowLegend.Click += new System.EventHandler(this.bShowLegend_Click);
            // 
            // grdRun
            // 
            this.grdRun.AddTotalColumn = false;
            this.grdRun.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.grdRun.AutoStretchColumnsToFitWidth = true;
            this.grdRun.CopyIncludesHeader = false;
            this.grdRun.CustomController = null;
            this.grdRun.DataSource = null;
            this.grdRun.Location = new System.Drawing.Point(12, 98);
            this.grdRun.Name = "grdRun";
            this.grdRun.OptimizeMode = SourceGrid.CellOptimizeMode.ForRows;
            this.grdRun.RowsExtra = 0;
            this.grdRun.RunningTotal = false;
            this.grdRun.SelectionMode = SourceGrid.GridSelectionMode.Row;
            this.grdRun.Size = new System.Drawing.Size(727, 224);
            this.grdRun.TabIndex = 1;
            this.grdRun.TabStop = true;
            this.grdRun.ToolTipOption = true;
            this.grdRun.ToolTipText = "";
            // 
            // bCalendar
            // 
            this.bCalendar.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.bCalendar.Location = new System.Drawing.Point(98, 328);
            this.bCalendar.Name = "bCalendar";
            this.bCalendar.Size = new System.Drawing.Size(75, 23);
            this.bCalendar.TabIndex = 10;
            this.bCalendar.Text = "Calendar";
            this.bCalendar.UseVisualStyleBackColor = true;
            this.bCalendar.Click += new System.EventHandler(this.bCalendar_Click);
            // 
            // RunDlg
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(751, 360);
            this.Controls.Add(this.bCalendar);
            this.Controls.Add(this.bShowLegend);
            this.Controls.Add(this.bExport);
            this.Controls.Add(this.bCancel);
            this.Controls.Add(this.grdRun);
            this.Controls.Add(this.groupBox1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "RunDlg";
            this.Text = "Scheduler";
            this.VisibleChanged += new System.EventHandler(this.RunDlg_VisibleChanged);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.RunDlg_FormClosing);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.TextBox txtEnd;
        private System.Windows.Forms.TextBox txtStart;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ComboBox cmbMode;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.ComboBox cmbYear;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Button bRun;
        private System.Windows.Forms.Button bSetCurrentCond;
        private System.Windows.Forms.ComboBox cmbViewMode;
        private System.Windows.Forms.TextBox txtPrecision;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.ComboBox cmbUnits;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Button bOutputByDay;
        private System.Windows.Forms.Button bGraph;
        private IDS.IDSGrid grdRun;
        private System.Windows.Forms.Button bCancel;
        private System.Windows.Forms.Button bExport;
        private System.Windows.Forms.Button bShowLegend;
        private System.Windows.Forms.ComboBox cmbSystem;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Button bCalendar;
    }
}
