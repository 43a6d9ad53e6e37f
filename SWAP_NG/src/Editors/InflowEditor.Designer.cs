namespace SWAP_NG.Editors {
  partial class InflowEditor {
    private System.ComponentModel.IContainer components = null;

    protected override void Dispose(bool disposing) {
      if (disposing && (components != null)) {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    private void InitializeComponent() {
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(InflowEditor));
      this.txtName = new System.Windows.Forms.TextBox();
      this.label1 = new System.Windows.Forms.Label();
      this.bCancel = new System.Windows.Forms.Button();
      this.bOK = new System.Windows.Forms.Button();
      this.label2 = new System.Windows.Forms.Label();
      this.txtStartYear = new System.Windows.Forms.TextBox();
      this.txtEndYear = new System.Windows.Forms.TextBox();
      this.label3 = new System.Windows.Forms.Label();
      this.bSetPeriod = new System.Windows.Forms.Button();
      this.label4 = new System.Windows.Forms.Label();
      this.bGraph = new System.Windows.Forms.Button();
      this.rbFlowDeliveryDaily = new System.Windows.Forms.RadioButton();
      this.rbFlowDeliveryMonthly = new System.Windows.Forms.RadioButton();
      this.groupBox1 = new System.Windows.Forms.GroupBox();
      this.bImport = new System.Windows.Forms.Button();
      this.bShow = new System.Windows.Forms.Button();
      this.label6 = new System.Windows.Forms.Label();
      this.bSelSS = new System.Windows.Forms.Button();
      this.txtSS = new System.Windows.Forms.TextBox();
      this.cmbWorksheets = new System.Windows.Forms.ComboBox();
      this.label5 = new System.Windows.Forms.Label();
      this.grdInflow = new IDS.IDSGrid();
      this.groupBox1.SuspendLayout();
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
      this.bCancel.Location = new System.Drawing.Point(386, 501);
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
      this.bOK.Location = new System.Drawing.Point(12, 501);
      this.bOK.Name = "bOK";
      this.bOK.Size = new System.Drawing.Size(75, 23);
      this.bOK.TabIndex = 8;
      this.bOK.Text = "OK";
      this.bOK.UseVisualStyleBackColor = true;
      this.bOK.Click += new System.EventHandler(this.bOK_Click);
      // 
      // label2
      // 
      this.label2.AutoSize = true;
      this.label2.Location = new System.Drawing.Point(12, 43);
      this.label2.Name = "label2";
      this.label2.Size = new System.Drawing.Size(57, 13);
      this.label2.TabIndex = 12;
      this.label2.Text = "Start Year:";
      // 
      // txtStartYear
      // 
      this.txtStartYear.Location = new System.Drawing.Point(75, 40);
      this.txtStartYear.Name = "txtStartYear";
      this.txtStartYear.Size = new System.Drawing.Size(42, 20);
      this.txtStartYear.TabIndex = 13;
      // 
      // txtEndYear
      // 
      this.txtEndYear.Location = new System.Drawing.Point(193, 40);
      this.txtEndYear.Name = "txtEndYear";
      this.txtEndYear.Size = new System.Drawing.Size(42, 20);
      this.txtEndYear.TabIndex = 15;
      // 
      // label3
      // 
      this.label3.AutoSize = true;
      this.label3.Location = new System.Drawing.Point(130, 43);
      this.label3.Name = "label3";
      this.label3.Size = new System.Drawing.Size(54, 13);
      this.label3.TabIndex = 14;
      this.label3.Text = "End Year:";
      // 
      // bSetPeriod
      // 
      this.bSetPeriod.Location = new System.Drawing.Point(251, 38);
      this.bSetPeriod.Name = "bSetPeriod";
      this.bSetPeriod.Size = new System.Drawing.Size(75, 23);
      this.bSetPeriod.TabIndex = 16;
      this.bSetPeriod.Text = "Set Period";
      this.bSetPeriod.UseVisualStyleBackColor = true;
      this.bSetPeriod.Click += new System.EventHandler(this.bSetPeriod_Click);
      // 
      // label4
      // 
      this.label4.AutoSize = true;
      this.label4.Location = new System.Drawing.Point(12, 161);
      this.label4.Name = "label4";
      this.label4.Size = new System.Drawing.Size(154, 13);
      this.label4.TabIndex = 17;
      this.label4.Text = "Flow Through Headgate (CFS):";
      // 
      // bGraph
      // 
      this.bGraph.Location = new System.Drawing.Point(388, 156);
      this.bGraph.Name = "bGraph";
      this.bGraph.Size = new System.Drawing.Size(75, 23);
      this.bGraph.TabIndex = 25;
      this.bGraph.Text = "Graph";
      this.bGraph.UseVisualStyleBackColor = true;
      this.bGraph.Click += new System.EventHandler(this.bGraph_Click);
      // 
      // rbFlowDeliveryDaily
      // 
      this.rbFlowDeliveryDaily.AutoSize = true;
      this.rbFlowDeliveryDaily.Checked = true;
      this.rbFlowDeliveryDaily.Location = new System.Drawing.Point(333, 159);
      this.rbFlowDeliveryDaily.Name = "rbFlowDeliveryDaily";
      this.rbFlowDeliveryDaily.Size = new System.Drawing.Size(48, 17);
      this.rbFlowDeliveryDaily.TabIndex = 1;
      this.rbFlowDeliveryDaily.TabStop = true;
      this.rbFlowDeliveryDaily.Text = "Daily";
      this.rbFlowDeliveryDaily.UseVisualStyleBackColor = true;
      this.rbFlowDeliveryDaily.CheckedChanged += new System.EventHandler(this.rbFlowDeliveryDaily_CheckedChanged);
      // 
      // rbFlowDeliveryMonthly
      // 
      this.rbFlowDeliveryMonthly.AutoSize = true;
      this.rbFlowDeliveryMonthly.Location = new System.Drawing.Point(265, 159);
      this.rbFlowDeliveryMonthly.Name = "rbFlowDeliveryMonthly";
      this.rbFlowDeliveryMonthly.Size = new System.Drawing.Size(62, 17);
      this.rbFlowDeliveryMonthly.TabIndex = 0;
      this.rbFlowDeliveryMonthly.Text = "Monthly";
      this.rbFlowDeliveryMonthly.UseVisualStyleBackColor = true;
      this.rbFlowDeliveryMonthly.CheckedChanged += new System.EventHandler(this.rbFlowDeliveryMonthly_CheckedChanged);
      // 
      // groupBox1
      // 
      this.groupBox1.Controls.Add(this.bImport);
      this.groupBox1.Controls.Add(this.bShow);
      this.groupBox1.Controls.Add(this.label6);
      this.groupBox1.Controls.Add(this.bSelSS);
      this.groupBox1.Controls.Add(this.txtSS);
      this.groupBox1.Controls.Add(this.cmbWorksheets);
      this.groupBox1.Controls.Add(this.label5);
      this.groupBox1.Location = new System.Drawing.Point(15, 67);
      this.groupBox1.Name = "groupBox1";
      this.groupBox1.Size = new System.Drawing.Size(464, 83);
      this.groupBox1.TabIndex = 27;
      this.groupBox1.TabStop = false;
      this.groupBox1.Text = "Import Spreadsheet";
      // 
      // bImport
      // 
      this.bImport.Location = new System.Drawing.Point(343, 29);
      this.bImport.Name = "bImport";
      this.bImport.Size = new System.Drawing.Size(107, 23);
      this.bImport.TabIndex = 6;
      this.bImport.Text = "Import/Refresh";
      this.bImport.UseVisualStyleBackColor = true;
      this.bImport.Click += new System.EventHandler(this.bImport_Click);
      // 
      // bShow
      // 
      this.bShow.Location = new System.Drawing.Point(259, 43);
      this.bShow.Name = "bShow";
      this.bShow.Size = new System.Drawing.Size(59, 23);
      this.bShow.TabIndex = 5;
      this.bShow.Text = "Show";
      this.bShow.UseVisualStyleBackColor = true;
      this.bShow.Click += new System.EventHandler(this.bShow_Click);
      // 
      // label6
      // 
      this.label6.AutoSize = true;
      this.label6.Location = new System.Drawing.Point(64, 48);
      this.label6.Name = "label6";
      this.label6.Size = new System.Drawing.Size(62, 13);
      this.label6.TabIndex = 4;
      this.label6.Text = "Worksheet:";
      // 
      // bSelSS
      // 
      this.bSelSS.Location = new System.Drawing.Point(259, 17);
      this.bSelSS.Name = "bSelSS";
      this.bSelSS.Size = new System.Drawing.Size(35, 23);
      this.bSelSS.TabIndex = 3;
      this.bSelSS.Text = "...";
      this.bSelSS.UseVisualStyleBackColor = true;
      this.bSelSS.Click += new System.EventHandler(this.bSelSS_Click);
      // 
      // txtSS
      // 
      this.txtSS.Location = new System.Drawing.Point(132, 19);
      this.txtSS.Name = "txtSS";
      this.txtSS.Size = new System.Drawing.Size(119, 20);
      this.txtSS.TabIndex = 2;
      // 
      // cmbWorksheets
      // 
      this.cmbWorksheets.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.cmbWorksheets.FormattingEnabled = true;
      this.cmbWorksheets.Location = new System.Drawing.Point(132, 45);
      this.cmbWorksheets.Name = "cmbWorksheets";
      this.cmbWorksheets.Size = new System.Drawing.Size(119, 21);
      this.cmbWorksheets.TabIndex = 1;
      // 
      // label5
      // 
      this.label5.AutoSize = true;
      this.label5.Location = new System.Drawing.Point(10, 22);
      this.label5.Name = "label5";
      this.label5.Size = new System.Drawing.Size(116, 13);
      this.label5.TabIndex = 0;
      this.label5.Text = "Inflow Table (per hour):";
      // 
      // grdInflow
      // 
      this.grdInflow.AddTotalColumn = false;
      this.grdInflow.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                  | System.Windows.Forms.AnchorStyles.Left)
                  | System.Windows.Forms.AnchorStyles.Right)));
      this.grdInflow.AutoStretchColumnsToFitWidth = true;
      this.grdInflow.CopyIncludesHeader = false;
      this.grdInflow.CustomController = null;
      this.grdInflow.DataSource = null;
      this.grdInflow.Location = new System.Drawing.Point(12, 185);
      this.grdInflow.Name = "grdInflow";
      this.grdInflow.OptimizeMode = SourceGrid.CellOptimizeMode.ForRows;
      this.grdInflow.RowsExtra = 0;
      this.grdInflow.RunningTotal = false;
      this.grdInflow.SelectionMode = SourceGrid.GridSelectionMode.Row;
      this.grdInflow.Size = new System.Drawing.Size(457, 310);
      this.grdInflow.TabIndex = 28;
      this.grdInflow.TabStop = true;
      this.grdInflow.ToolTipOption = true;
      this.grdInflow.ToolTipText = "";
      // 
      // InflowEditor
      // 
      this.AcceptButton = this.bOK;
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.CancelButton = this.bCancel;
      this.ClientSize = new System.Drawing.Size(473, 536);
      this.Controls.Add(this.grdInflow);
      this.Controls.Add(this.groupBox1);
      this.Controls.Add(this.rbFlowDeliveryDaily);
      this.Controls.Add(this.rbFlowDeliveryMonthly);
      this.Controls.Add(this.bGraph);
      this.Controls.Add(this.label4);
      this.Controls.Add(this.bSetPeriod);
      this.Controls.Add(this.txtEndYear);
      this.Controls.Add(this.label3);
      this.Controls.Add(this.txtStartYear);
      this.Controls.Add(this.label2);
      this.Controls.Add(this.txtName);
      this.Controls.Add(this.label1);
      this.Controls.Add(this.bCancel);
      this.Controls.Add(this.bOK);
      this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
      this.Name = "InflowEditor";
      this.Text = "Inflow Properties";
      this.groupBox1.ResumeLayout(false);
      this.groupBox1.PerformLayout();
      this.ResumeLayout(false);
      this.PerformLayout();
    }

    private System.Windows.Forms.TextBox txtName;
    private System.Windows.Forms.Label label1;
    private System.Windows.Forms.Button bCancel;
    private System.Windows.Forms.Button bOK;
    private System.Windows.Forms.Label label2;
    private System.Windows.Forms.TextBox txtStartYear;
    private System.Windows.Forms.TextBox txtEndYear;
    private System.Windows.Forms.Label label3;
    private System.Windows.Forms.Button bSetPeriod;
    private System.Windows.Forms.Label label4;
    private System.Windows.Forms.Button bGraph;
    private System.Windows.Forms.RadioButton rbFlowDeliveryDaily;
    private System.Windows.Forms.RadioButton rbFlowDeliveryMonthly;
    private System.Windows.Forms.GroupBox groupBox1;
    private System.Windows.Forms.TextBox txtSS;
    private System.Windows.Forms.ComboBox cmbWorksheets;
    private System.Windows.Forms.Label label5;
    private System.Windows.Forms.Button bImport;
    private System.Windows.Forms.Button bShow;
    private System.Windows.Forms.Label label6;
    private System.Windows.Forms.Button bSelSS;
    private IDS.IDSGrid grdInflow;
  }
}
