/*
 * A dialog that edits how four kinds of link are drawn: canal (stream), demand, inflow and return
 * flow, each with a colour, width, dash style and a curve flag. The constructor fills the four
 * style combos from the same styles array, then UpdateUI copies every value from the Customize
 * object into the controls. Until OK, each colour lives only in its button's ForeColor and each
 * width only as text. OK parses all four widths first, then writes every group back into the
 * object. The defaults buttons call a restore method on the object before any OK or Cancel, then
 * reload all controls from it.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using SWAP_NG.Data;

namespace SWAP_NG
{
	namespace Editors
	{
		/// <summary>
		/// Dialog that edits four link kinds on the Customize object it is given. Colours and
		/// widths are held in the controls until OK copies them back.
		/// </summary>
		public class CustomizeEditor : System.Windows.Forms.Form
		{
		
			/// <summary>
			/// The instance passed to the constructor, which the dialog reads from and writes to.
			/// UpdateUI reads it, OK writes into it, and the defaults buttons act on it directly.
			/// </summary>
			private Customize customizeData;

			// styles used for diagram
			public DashStyle[] styles = { DashStyle.Solid, DashStyle.Dash, DashStyle.DashDot, DashStyle.DashDotDot, DashStyle.Dot };
			private System.ComponentModel.IContainer components;
			private System.Windows.Forms.Button bCancel;
			private System.Windows.Forms.Button bOK;
			private System.Windows.Forms.GroupBox groupBox1;
			private System.Windows.Forms.Button bStreamDefault;
			private System.Windows.Forms.ComboBox cmbStreamStyle;
			private System.Windows.Forms.Label label2;
			private System.Windows.Forms.TextBox txtStreamWidth;
			private System.Windows.Forms.Label label1;
			private System.Windows.Forms.Button bStreamColor;
			private System.Windows.Forms.GroupBox groupBox2;
			private System.Windows.Forms.Button bDemandDefault;
			private System.Windows.Forms.ComboBox cmbDemandStyle;
			private System.Windows.Forms.Label label3;
			private System.Windows.Forms.TextBox txtDemandWidth;
			private System.Windows.Forms.Label label4;
			private System.Windows.Forms.Button bDemandColor;
			private System.Windows.Forms.GroupBox groupBox3;
			private System.Windows.Forms.Button bInflowDefault;
			private System.Windows.Forms.ComboBox cmbInflowStyle;
			private System.Windows.Forms.Label label5;
			private System.Windows.Forms.TextBox txtInflowWidth;
			private System.Windows.Forms.Label label6;
			private System.Windows.Forms.Button bInflowColor;
			private System.Windows.Forms.GroupBox groupBox4;
			private System.Windows.Forms.Button bReturnflowDefault;
			private System.Windows.Forms.ComboBox cmbReturnflowStyle;
			private System.Windows.Forms.Label label7;
			private System.Windows.Forms.TextBox txtReturnflowWidth;
			private System.Windows.Forms.Label label8;
			private System.Windows.Forms.Button bReturnflowColor;
			/// <summary>
			/// One check box per group. OK copies its Checked state into the matching flag on
			/// customizeData.
			/// </summary>
			private System.Windows.Forms.CheckBox cbStreamUseCurves;
			private System.Windows.Forms.CheckBox cbDemandUseCurves;
			private System.Windows.Forms.CheckBox cbInflowUseCurves;
			private System.Windows.Forms.CheckBox cbReturnflowUseCurves;

			// constructor
			public CustomizeEditor(Customize customize)
			{				
				//
				// Required for Windows Form Designer support
				//
				InitializeComponent();
				// This must be assigned, and the combo boxes filled, before UpdateUI runs, because
				// UpdateUI reads from this field and selects existing combo entries.
				this.customizeData = customize;
				// iterate through the styles array to fill the combo boxes
				foreach (DashStyle ds in this.styles)
				{
					// Items are added in the same order as styles, so a combo index maps straight
					// back to styles on OK.
					this.cmbStreamStyle.Items.Add(ds);
					// The other three combos get the same entries in the same order, so
					// styles[SelectedIndex] is the right lookup for every group.
					this.cmbDemandStyle.Items.Add(ds);
					this.cmbInflowStyle.Items.Add(ds);
					this.cmbReturnflowStyle.Items.Add(ds);
				}
				// update the user interface to display formatted data
				UpdateUI();
			}


			// method that will update the user interface
			public void UpdateUI()
			{
				// streams
				this.bStreamColor.ForeColor = customizeData.streamColor;
				// The width is shown with the current culture, and float.TryParse on OK reads it back
				// with the same culture.
				this.txtStreamWidth.Text = customizeData.streamWidth.ToString();
				// If the stored dash style is not one of styles, no entry is selected.
				this.cmbStreamStyle.SelectedItem = customizeData.streamDash;
				this.cbStreamUseCurves.Checked = customizeData.streamUseCurves;
				// demands
				this.bDemandColor.ForeColor = customizeData.demandColor;
				// The same four steps repeat for demands, inflows and return flows, each with its
				// own fields and controls.
				this.txtDemandWidth.Text = customizeData.demandWidth.ToString();
				this.cmbDemandStyle.SelectedItem = customizeData.demandDash;
				this.cbDemandUseCurves.Checked = customizeData.demandUseCurves;
				// inflows
				this.bInflowColor.ForeColor = customizeData.inflowColor;
				this.txtInflowWidth.Text = customizeData.inflowWidth.ToString();
				this.cmbInflowStyle.SelectedItem = customizeData.inflowDash;
				this.cbInflowUseCurves.Checked = customizeData.inflowUseCurves;
				// return flows
				this.bReturnflowColor.ForeColor = customizeData.returnflowColor;
				this.txtReturnflowWidth.Text = customizeData.returnflowWidth.ToString();
				this.cmbReturnflowStyle.SelectedItem = customizeData.returnflowDash;
				this.cbReturnflowUseCurves.Checked = customizeData.returnflowUseCurves;
			}

			// OK button
			private void bOK_Click(object sender, System.EventArgs e)
			{
				// All widths are read before any field is written. If one is empty or not a
				// number, the dialog stays open and nothing is changed.
				float streamWidth, demandWidth, inflowWidth, returnflowWidth;
				// The || chain stops at the first width that fails. Past this if, all four
				// TryParse calls have succeeded, which is why the four locals can be used below.
				// For example, "2.5" parses to 2.5f, while "" or "abc" fails. Any value float
				// accepts passes, including zero or negative numbers.
				if (!float.TryParse(this.txtStreamWidth.Text, out streamWidth)
					|| !float.TryParse(this.txtDemandWidth.Text, out demandWidth)
					|| !float.TryParse(this.txtInflowWidth.Text, out inflowWidth)
					|| !float.TryParse(this.txtReturnflowWidth.Text, out returnflowWidth))
				{
					MessageBox.Show("Each width must be a number.");
					// bOK's DialogResult is OK, and the button sets that on the form as it is
					// clicked. Putting None back here keeps the dialog open so the user can
					// correct the text.
					this.DialogResult = DialogResult.None;
					return;
				}
				// streams
                customizeData.streamColor = bStreamColor.ForeColor;
				// The parsed width is written here, not the raw text, so the culture-specific
				// formatting shown in the box does not reach the object.
				customizeData.streamWidth = streamWidth;
				// SelectedIndex is -1 when nothing is selected, and indexing styles with -1
				// throws.
				customizeData.streamDash = styles[this.cmbStreamStyle.SelectedIndex];
				customizeData.streamUseCurves = this.cbStreamUseCurves.Checked;
				// demands
				customizeData.demandColor = bDemandColor.ForeColor;
				customizeData.demandWidth = demandWidth;
				// As an example, if the user picked the third entry, SelectedIndex is 2 and
				// styles[2] is DashStyle.DashDot.
				customizeData.demandDash = styles[this.cmbDemandStyle.SelectedIndex];
				customizeData.demandUseCurves = this.cbDemandUseCurves.Checked;
				// inflows
				customizeData.inflowColor = bInflowColor.ForeColor;
				customizeData.inflowWidth = inflowWidth;
				customizeData.inflowDash = styles[this.cmbInflowStyle.SelectedIndex];
				customizeData.inflowUseCurves = this.cbInflowUseCurves.Checked;
				// return flows
				customizeData.returnflowColor = bReturnflowColor.ForeColor;
				customizeData.returnflowWidth = returnflowWidth;
				customizeData.returnflowDash = styles[this.cmbReturnflowStyle.SelectedIndex];
				customizeData.returnflowUseCurves = this.cbReturnflowUseCurves.Checked;
			}

			// stream color button
			private void bStreamColor_Click(object sender, System.EventArgs e)
			{
				// The dialog opens on the colour currently held in the button, and that colour is
				// only replaced when the user picks OK.
				ColorDialog colorDialog = new ColorDialog();
				colorDialog.Color = this.bStreamColor.ForeColor;
				// pop up the color selection box
				if (colorDialog.ShowDialog () == DialogResult.OK)
				{
					// ForeColor is both the preview the user sees and the value OK later copies
					// into customizeData. Cancelling this colour dialog leaves the earlier colour
					// in place.
					this.bStreamColor.ForeColor = colorDialog.Color;
				}
			}
			// demand color button
			private void bDemandColor_Click(object sender, System.EventArgs e)
			{
				// This works the same way as the stream colour button, applied to the demand
				// group. A new ColorDialog is made for each click, so it always starts from the
				// button's current colour.
				ColorDialog colorDialog = new ColorDialog();
				colorDialog.Color = this.bDemandColor.ForeColor;
				// pop up the color selection box
				if (colorDialog.ShowDialog () == DialogResult.OK)
				{
					this.bDemandColor.ForeColor = colorDialog.Color;
				}
			}
			// inflow color button
			private void bInflowColor_Click(object sender, System.EventArgs e)
			{
				// This works the same way as the stream colour button, applied to the inflow
				// group.
				ColorDialog colorDialog = new ColorDialog();
				colorDialog.Color = this.bInflowColor.ForeColor;
				// pop up the color selection box
				if (colorDialog.ShowDialog () == DialogResult.OK)
				{
					this.bInflowColor.ForeColor = colorDialog.Color;
				}
			}
			// return flow color button
			private void bReturnflowColor_Click(object sender, System.EventArgs e)
			{
				// This works the same way as the stream colour button, applied to the return flow
				// group.
				ColorDialog colorDialog = new ColorDialog();
				colorDialog.Color = this.bReturnflowColor.ForeColor;
				// pop up the color selection box
				if (colorDialog.ShowDialog () == DialogResult.OK)
				{
					this.bReturnflowColor.ForeColor = colorDialog.Color;
				}
			}
			// stream defaults button
			private void bStreamDefault_Click(object sender, System.EventArgs e)
			{
				// UpdateUI reloads all four groups. Unsaved edits in the other groups, such as
				// typed widths or picked colours, are replaced by the values held in
				// customizeData.
				this.customizeData.RestoreStreamDefaults();
				// UpdateUI must follow the restore call, otherwise the controls keep showing the
				// old values. OK would then copy those old values back over the restored ones.
				UpdateUI();
			}
			// demand defaults button
			private void bDemandDefault_Click(object sender, System.EventArgs e)
			{
				// This works the same way as the stream defaults button. It restores only the
				// demand fields, but the reload still replaces unsaved edits in all four groups.
				this.customizeData.RestoreDemandDefaults();
				UpdateUI();
			}
			// inflow defaults button
			private void bInflowDefault_Click(object sender, System.EventArgs e)
			{
				// This works the same way as the stream defaults button, applied to the inflow
				// fields.
				this.customizeData.RestoreInflowDefaults();
				UpdateUI();
			}
			// return flow defaults button
			private void bReturnflowDefault_Click(object sender, System.EventArgs e)
			{
				// This works the same way as the stream defaults button, applied to the return
				// flow fields.
				this.customizeData.RestoreReturnflowDefaults();
				UpdateUI();
			}


			// Clean up any resources being used.
			protected override void Dispose( bool disposing )
			{
				// Components are only disposed on an explicit Dispose, not during finalization.
				if( disposing )
				{
					if (components != null) 
					{
						components.Dispose();
					}
				}
				// This runs on both the disposing and finalizer paths, so the Form's own cleanup
				// happens either way.
				base.Dispose( disposing );
			}

			#region Windows Form Designer generated code
			/// <summary>
			/// Required method for Designer support - do not modify
			/// the contents of this method with the code editor.
			/// </summary>
			private void InitializeComponent()
			{
				this.bCancel = new System.Windows.Forms.Button();
				this.bOK = new System.Windows.Forms.Button();
				this.groupBox1 = new System.Windows.Forms.GroupBox();
				this.cbStreamUseCurves = new System.Windows.Forms.CheckBox();
				this.bStreamDefault = new System.Windows.Forms.Button();
				this.cmbStreamStyle = new System.Windows.Forms.ComboBox();
				this.label2 = new System.Windows.Forms.Label();
				this.txtStreamWidth = new System.Windows.Forms.TextBox();
				this.label1 = new System.Windows.Forms.Label();
				this.bStreamColor = new System.Windows.Forms.Button();
				this.groupBox2 = new System.Windows.Forms.GroupBox();
				this.cbDemandUseCurves = new System.Windows.Forms.CheckBox();
				this.bDemandDefault = new System.Windows.Forms.Button();
				this.cmbDemandStyle = new System.Windows.Forms.ComboBox();
				this.label3 = new System.Windows.Forms.Label();
				this.txtDemandWidth = new System.Windows.Forms.TextBox();
				this.label4 = new System.Windows.Forms.Label();
				this.bDemandColor = new System.Windows.Forms.Button();
				this.groupBox3 = new System.Windows.Forms.GroupBox();
				this.cbInflowUseCurves = new System.Windows.Forms.CheckBox();
				this.bInflowDefault = new System.Windows.Forms.Button();
				this.cmbInflowStyle = new System.Windows.Forms.ComboBox();
				this.label5 = new System.Windows.Forms.Label();
				this.txtInflowWidth = new System.Windows.Forms.TextBox();
				this.label6 = new System.Windows.Forms.Label();
				this.bInflowColor = new System.Windows.Forms.Button();
				this.groupBox4 = new System.Windows.Forms.GroupBox();
				this.cbReturnflowUseCurves = new System.Windows.Forms.CheckBox();
				this.bReturnflowDefault = new System.Windows.Forms.Button();
				this.cmbReturnflowStyle = new System.Windows.Forms.ComboBox();
				this.label7 = new System.Windows.Forms.Label();
				this.txtReturnflowWidth = new System.Windows.Forms.TextBox();
				this.label8 = new System.Windows.Forms.Label();
				this.bReturnflowColor = new System.Windows.Forms.Button();
				this.groupBox1.SuspendLayout();
				this.groupBox2.SuspendLayout();
				this.groupBox3.SuspendLayout();
				this.groupBox4.SuspendLayout();
				this.SuspendLayout();
				// 
				// bCancel
				// 
				this.bCancel.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right));
				this.bCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
				this.bCancel.Location = new System.Drawing.Point(420, 269);
				this.bCancel.Name = "bCancel";
				this.bCancel.Size = new System.Drawing.Size(75, 23);
				this.bCancel.TabIndex = 11;
				this.bCancel.Text = "Cancel";
				this.bCancel.UseVisualStyleBackColor = true;
				// 
				// bOK
				// 
				this.bOK.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left));
				this.bOK.DialogResult = System.Windows.Forms.DialogResult.OK;
				this.bOK.Location = new System.Drawing.Point(12, 269);
				this.bOK.Name = "bOK";
				this.bOK.Size = new System.Drawing.Size(75, 23);
				this.bOK.TabIndex = 10;
				this.bOK.Text = "OK";
				this.bOK.UseVisualStyleBackColor = true;
				this.bOK.Click += new System.EventHandler(this.bOK_Click);
				// 
				// groupBox1
				// 
				this.groupBox1.Anchor = (System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right);
				this.groupBox1.Controls.Add(this.cbStreamUseCurves);
				this.groupBox1.Controls.Add(this.bStreamDefault);
				this.groupBox1.Controls.Add(this.cmbStreamStyle);
				this.groupBox1.Controls.Add(this.label2);
				this.groupBox1.Controls.Add(this.txtStreamWidth);
				this.groupBox1.Controls.Add(this.label1);
				this.groupBox1.Controls.Add(this.bStreamColor);
				this.groupBox1.Location = new System.Drawing.Point(12, 12);
				this.groupBox1.Name = "groupBox1";
				this.groupBox1.Size = new System.Drawing.Size(483, 56);
				this.groupBox1.TabIndex = 12;
				this.groupBox1.TabStop = false;
				this.groupBox1.Text = "Canal Links";
				// 
				// cbStreamUseCurves
				// 
				this.cbStreamUseCurves.AutoSize = true;
				this.cbStreamUseCurves.Location = new System.Drawing.Point(296, 23);
				this.cbStreamUseCurves.Name = "cbStreamUseCurves";
				this.cbStreamUseCurves.Size = new System.Drawing.Size(81, 17);
				this.cbStreamUseCurves.TabIndex = 16;
				this.cbStreamUseCurves.Text = "Use Curves";
				this.cbStreamUseCurves.UseVisualStyleBackColor = true;
				// 
				// bStreamDefault
				// 
				this.bStreamDefault.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
				this.bStreamDefault.Location = new System.Drawing.Point(381, 19);
				this.bStreamDefault.Name = "bStreamDefault";
				this.bStreamDefault.Size = new System.Drawing.Size(96, 23);
				this.bStreamDefault.TabIndex = 15;
				this.bStreamDefault.Text = "Restore Defaults";
				this.bStreamDefault.UseVisualStyleBackColor = true;
				this.bStreamDefault.Click += new System.EventHandler(this.bStreamDefault_Click);
				// 
				// cmbStreamStyle
				// 
				this.cmbStreamStyle.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
				this.cmbStreamStyle.FormattingEnabled = true;
				this.cmbStreamStyle.Location = new System.Drawing.Point(199, 21);
				this.cmbStreamStyle.Name = "cmbStreamStyle";
				this.cmbStreamStyle.Size = new System.Drawing.Size(91, 21);
				this.cmbStreamStyle.TabIndex = 14;
				// 
				// label2
				// 
				this.label2.AutoSize = true;
				this.label2.Location = new System.Drawing.Point(160, 24);
				this.label2.Name = "label2";
				this.label2.Size = new System.Drawing.Size(33, 13);
				this.label2.TabIndex = 13;
				this.label2.Text = "Style:";
				// 
				// txtStreamWidth
				// 
				this.txtStreamWidth.Location = new System.Drawing.Point(118, 21);
				this.txtStreamWidth.Name = "txtStreamWidth";
				this.txtStreamWidth.Size = new System.Drawing.Size(36, 20);
				this.txtStreamWidth.TabIndex = 12;
				// 
				// label1
				// 
				this.label1.AutoSize = true;
				this.label1.Location = new System.Drawing.Point(74, 24);
				this.label1.Name = "label1";
				this.label1.Size = new System.Drawing.Size(38, 13);
				this.label1.TabIndex = 11;
				this.label1.Text = "Width:";
				// 
				// bStreamColor
				// 
				this.bStreamColor.Location = new System.Drawing.Point(11, 19);
				this.bStreamColor.Name = "bStreamColor";
				this.bStreamColor.Size = new System.Drawing.Size(57, 23);
				this.bStreamColor.TabIndex = 10;
				this.bStreamColor.Text = "Color";
				this.bStreamColor.UseVisualStyleBackColor = true;
				this.bStreamColor.Click += new System.EventHandler(this.bStreamColor_Click);
				// 
				// groupBox2
				// 
				this.groupBox2.Anchor = (System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right);
				this.groupBox2.Controls.Add(this.cbDemandUseCurves);
				this.groupBox2.Controls.Add(this.bDemandDefault);
				this.groupBox2.Controls.Add(this.cmbDemandStyle);
				this.groupBox2.Controls.Add(this.label3);
				this.groupBox2.Controls.Add(this.txtDemandWidth);
				this.groupBox2.Controls.Add(this.label4);
				this.groupBox2.Controls.Add(this.bDemandColor);
				this.groupBox2.Location = new System.Drawing.Point(12, 74);
				this.groupBox2.Name = "groupBox2";
				this.groupBox2.Size = new System.Drawing.Size(483, 56);
				this.groupBox2.TabIndex = 16;
				this.groupBox2.TabStop = false;
				this.groupBox2.Text = "Demand Links";
				// 
				// cbDemandUseCurves
				// 
				this.cbDemandUseCurves.AutoSize = true;
				this.cbDemandUseCurves.Location = new System.Drawing.Point(296, 23);
				this.cbDemandUseCurves.Name = "cbDemandUseCurves";
				this.cbDemandUseCurves.Size = new System.Drawing.Size(81, 17);
				this.cbDemandUseCurves.TabIndex = 17;
				this.cbDemandUseCurves.Text = "Use Curves";
				this.cbDemandUseCurves.UseVisualStyleBackColor = true;
				// 
				// bDemandDefault
				// 
				this.bDemandDefault.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
				this.bDemandDefault.Location = new System.Drawing.Point(381, 19);
				this.bDemandDefault.Name = "bDemandDefault";
				this.bDemandDefault.Size = new System.Drawing.Size(96, 23);
				this.bDemandDefault.TabIndex = 15;
				this.bDemandDefault.Text = "Restore Defaults";
				this.bDemandDefault.UseVisualStyleBackColor = true;
				this.bDemandDefault.Click += new System.EventHandler(this.bDemandDefault_Click);
				// 
				// cmbDemandStyle
				// 
				this.cmbDemandStyle.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
				this.cmbDemandStyle.FormattingEnabled = true;
				this.cmbDemandStyle.Location = new System.Drawing.Point(199, 21);
				this.cmbDemandStyle.Name = "cmbDemandStyle";
				this.cmbDemandStyle.Size = new System.Drawing.Size(91, 21);
				this.cmbDemandStyle.TabIndex = 14;
				// 
				// label3
				// 
				this.label3.AutoSize = true;
				this.label3.Location = new System.Drawing.Point(160, 24);
				this.label3.Name = "label3";
				this.label3.Size = new System.Drawing.Size(33, 13);
				this.label3.TabIndex = 13;
				this.label3.Text = "Style:";
				// 
				// txtDemandWidth
				// 
				this.txtDemandWidth.Location = new System.Drawing.Point(118, 21);
				this.txtDemandWidth.Name = "txtDemandWidth";
				this.txtDemandWidth.Size = new System.Drawing.Size(36, 20);
				this.txtDemandWidth.TabIndex = 12;
				// 
				// label4
				// 
				this.label4.AutoSize = true;
				this.label4.Location = new System.Drawing.Point(74, 24);
				this.label4.Name = "label4";
				this.label4.Size = new System.Drawing.Size(38, 13);
				this.label4.TabIndex = 11;
				this.label4.Text = "Width:";
				// 
				// bDemandColor
				// 
				this.bDemandColor.Location = new System.Drawing.Point(11, 19);
				this.bDemandColor.Name = "bDemandColor";
				this.bDemandColor.Size = new System.Drawing.Size(57, 23);
				this.bDemandColor.TabIndex = 10;
				this.bDemandColor.Text = "Color";
				this.bDemandColor.UseVisualStyleBackColor = true;
				this.bDemandColor.Click += new System.EventHandler(this.bDemandColor_Click);
				// 
				// groupBox3
				// 
				this.groupBox3.Anchor = (System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right);
				this.groupBox3.Controls.Add(this.cbInflowUseCurves);
				this.groupBox3.Controls.Add(this.bInflowDefault);
				this.groupBox3.Controls.Add(this.cmbInflowStyle);
				this.groupBox3.Controls.Add(this.label5);
				this.groupBox3.Controls.Add(this.txtInflowWidth);
				this.groupBox3.Controls.Add(this.label6);
				this.groupBox3.Controls.Add(this.bInflowColor);
				this.groupBox3.Location = new System.Drawing.Point(12, 136);
				this.groupBox3.Name = "groupBox3";
				this.groupBox3.Size = new System.Drawing.Size(483, 56);
				this.groupBox3.TabIndex = 17;
				this.groupBox3.TabStop = false;
				this.groupBox3.Text = "Inflow Links";
				// 
				// cbInflowUseCurves
				// 
				this.cbInflowUseCurves.AutoSize = true;
				this.cbInflowUseCurves.Location = new System.Drawing.Point(296, 23);
				this.cbInflowUseCurves.Name = "cbInflowUseCurves";
				this.cbInflowUseCurves.Size = new System.Drawing.Size(81, 17);
				this.cbInflowUseCurves.TabIndex = 17;
				this.cbInflowUseCurves.Text = "Use Curves";
				this.cbInflowUseCurves.UseVisualStyleBackColor = true;
				// 
				// bInflowDefault
				// 
				this.bInflowDefault.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
				this.bInflowDefault.Location = new System.Drawing.Point(381, 19);
				this.bInflowDefault.Name = "bInflowDefault";
				this.bInflowDefault.Size = new System.Drawing.Size(96, 23);
				this.bInflowDefault.TabIndex = 15;
				this.bInflowDefault.Text = "Restore Defaults";
				this.bInflowDefault.UseVisualStyleBackColor = true;
				this.bInflowDefault.Click += new System.EventHandler(this.bInflowDefault_Click);
				// 
				// cmbInflowStyle
				// 
				this.cmbInflowStyle.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
				this.cmbInflowStyle.FormattingEnabled = true;
				this.cmbInflowStyle.Location = new System.Drawing.Point(199, 21);
				this.cmbInflowStyle.Name = "cmbInflowStyle";
				this.cmbInflowStyle.Size = new System.Drawing.Size(91, 21);
				this.cmbInflowStyle.TabIndex = 14;
				// 
				// label5
				// 
				this.label5.AutoSize = true;
				this.label5.Location = new System.Drawing.Point(160, 24);
				this.label5.Name = "label5";
				this.label5.Size = new System.Drawing.Size(33, 13);
				this.label5.TabIndex = 13;
				this.label5.Text = "Style:";
				// 
				// txtInflowWidth
				// 
				this.txtInflowWidth.Location = new System.Drawing.Point(118, 21);
				this.txtInflowWidth.Name = "txtInflowWidth";
				this.txtInflowWidth.Size = new System.Drawing.Size(36, 20);
				this.txtInflowWidth.TabIndex = 12;
				// 
				// label6
				// 
				this.label6.AutoSize = true;
				this.label6.Location = new System.Drawing.Point(74, 24);
				this.label6.Name = "label6";
				this.label6.Size = new System.Drawing.Size(38, 13);
				this.label6.TabIndex = 11;
				this.label6.Text = "Width:";
				// 
				// bInflowColor
				// 
				this.bInflowColor.Location = new System.Drawing.Point(11, 19);
				this.bInflowColor.Name = "bInflowColor";
				this.bInflowColor.Size = new System.Drawing.Size(57, 23);
				this.bInflowColor.TabIndex = 10;
				this.bInflowColor.Text = "Color";
				this.bInflowColor.UseVisualStyleBackColor = true;
				this.bInflowColor.Click += new System.EventHandler(this.bInflowColor_Click);
				// 
				// groupBox4
				// 
				this.groupBox4.Anchor = (System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right);
				this.groupBox4.Controls.Add(this.cbReturnflowUseCurves);
				this.groupBox4.Controls.Add(this.bReturnflowDefault);
				this.groupBox4.Controls.Add(this.cmbReturnflowStyle);
				this.groupBox4.Controls.Add(this.label7);
				this.groupBox4.Controls.Add(this.txtReturnflowWidth);
				this.groupBox4.Controls.Add(this.label8);
				this.groupBox4.Controls.Add(this.bReturnflowColor);
				this.groupBox4.Location = new System.Drawing.Point(12, 198);
				this.groupBox4.Name = "groupBox4";
				this.groupBox4.Size = new System.Drawing.Size(483, 56);
				this.groupBox4.TabIndex = 18;
				this.groupBox4.TabStop = false;
				this.groupBox4.Text = "Return Flow Links";
				// 
				// cbReturnflowUseCurves
				// 
				this.cbReturnflowUseCurves.AutoSize = true;
				this.cbReturnflowUseCurves.Location = new System.Drawing.Point(296, 23);
				this.cbReturnflowUseCurves.Name = "cbReturnflowUseCurves";
				this.cbReturnflowUseCurves.Size = new System.Drawing.Size(81, 17);
				this.cbReturnflowUseCurves.TabIndex = 17;
				this.cbReturnflowUseCurves.Text = "Use Curves";
				this.cbReturnflowUseCurves.UseVisualStyleBackColor = true;
				// 
				// bReturnflowDefault
				// 
				this.bReturnflowDefault.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
				this.bReturnflowDefault.Location = new System.Drawing.Point(381, 19);
				this.bReturnflowDefault.Name = "bReturnflowDefault";
				this.bReturnflowDefault.Size = new System.Drawing.Size(96, 23);
				this.bReturnflowDefault.TabIndex = 15;
				this.bReturnflowDefault.Text = "Restore Defaults";
				this.bReturnflowDefault.UseVisualStyleBackColor = true;
				this.bReturnflowDefault.Click += new System.EventHandler(this.bReturnflowDefault_Click);
				// 
				// cmbReturnflowStyle
				// 
				this.cmbReturnflowStyle.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
				this.cmbReturnflowStyle.FormattingEnabled = true;
				this.cmbReturnflowStyle.Location = new System.Drawing.Point(199, 21);
				this.cmbReturnflowStyle.Name = "cmbReturnflowStyle";
				this.cmbReturnflowStyle.Size = new System.Drawing.Size(91, 21);
				this.cmbReturnflowStyle.TabIndex = 14;
				// 
				// label7
				// 
				this.label7.AutoSize = true;
				this.label7.Location = new System.Drawing.Point(160, 24);
				this.label7.Name = "label7";
				this.label7.Size = new System.Drawing.Size(33, 13);
				this.label7.TabIndex = 13;
				this.label7.Text = "Style:";
				// 
				// txtReturnflowWidth
				// 
				this.txtReturnflowWidth.Location = new System.Drawing.Point(118, 21);
				this.txtReturnflowWidth.Name = "txtReturnflowWidth";
				this.txtReturnflowWidth.Size = new System.Drawing.Size(36, 20);
				this.txtReturnflowWidth.TabIndex = 12;
				// 
				// label8
				// 
				this.label8.AutoSize = true;
				this.label8.Location = new System.Drawing.Point(74, 24);
				this.label8.Name = "label8";
				this.label8.Size = new System.Drawing.Size(38, 13);
				this.label8.TabIndex = 11;
				this.label8.Text = "Width:";
				// 
				// bReturnflowColor
				// 
				this.bReturnflowColor.Location = new System.Drawing.Point(11, 19);
				this.bReturnflowColor.Name = "bReturnflowColor";
				this.bReturnflowColor.Size = new System.Drawing.Size(57, 23);
				this.bReturnflowColor.TabIndex = 10;
				this.bReturnflowColor.Text = "Color";
				this.bReturnflowColor.UseVisualStyleBackColor = true;
				this.bReturnflowColor.Click += new System.EventHandler(this.bReturnflowColor_Click);
				// 
				// CustomizeEditor
				// 
				this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
				this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
				this.ClientSize = new System.Drawing.Size(507, 304);
				this.Controls.Add(this.groupBox4);
				this.Controls.Add(this.groupBox3);
				this.Controls.Add(this.groupBox2);
				this.Controls.Add(this.groupBox1);
				this.Controls.Add(this.bCancel);
				this.Controls.Add(this.bOK);
				this.Name = "CustomizeEditor";
				this.Text = "Customization Editor";
				this.groupBox1.ResumeLayout(false);
				this.groupBox1.PerformLayout();
				this.groupBox2.ResumeLayout(false);
				this.groupBox2.PerformLayout();
				this.groupBox3.ResumeLayout(false);
				this.groupBox3.PerformLayout();
				this.groupBox4.ResumeLayout(false);
				this.groupBox4.PerformLayout();
				this.ResumeLayout(false);
			}
			#endregion
		}
	}
}
