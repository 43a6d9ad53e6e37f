/*
 * Builds a fixed-size dialog whose five stacked controls show a link's override flag, colour,
 * width, dash style and curve setting, with OK and Cancel below them. Nothing is stored apart from
 * the controls. The chosen colour lives in the Color button's background, which its click handler
 * changes through a ColorDialog. Each public property reads the matching control at the moment it
 * is called.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace NodeContainer
{
    /// <summary>
    /// Dialog for a link's own style (LinkManager's "Edit" menu item); the values are read back
    /// only after OK.
    /// </summary>
    public class LinkEditor : Form
    {
        CheckBox chkOverride = new CheckBox();
        Button btnColor = new Button();
        NumericUpDown numWidth = new NumericUpDown();
        ComboBox cboStyle = new ComboBox();
        CheckBox chkCurves = new CheckBox();

        public LinkEditor(bool override_defaults, Color color, int width, DashStyle style, bool useCurves)
        {
            Text = "Link";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MinimizeBox = MaximizeBox = false;
            ClientSize = new Size(230, 200);
            chkOverride.Text = "Override defaults";
            chkOverride.Checked = override_defaults;
            btnColor.Text = "Color...";
            btnColor.BackColor = color;
            btnColor.Click += new EventHandler(btnColor_Click);
            numWidth.Minimum = 1;
            numWidth.Maximum = 20;
            // NumericUpDown throws when Value falls outside Minimum..Maximum, so the width is
            // first clamped to 1..20. For example, 0 becomes 1 and 35 becomes 20.
            numWidth.Value = Math.Max(1, Math.Min(20, width));
            cboStyle.DropDownStyle = ComboBoxStyle.DropDownList;
            foreach (DashStyle ds in new DashStyle[] { DashStyle.Solid, DashStyle.Dash, DashStyle.Dot, DashStyle.DashDot, DashStyle.DashDotDot })
                cboStyle.Items.Add(ds);
            // Items hold boxed DashStyle values, so the style is matched by value. A style not in
            // the five, such as DashStyle.Custom, matches nothing and leaves the list with no
            // selection.
            cboStyle.SelectedItem = style;
            chkCurves.Text = "Curved lines";
            chkCurves.Checked = useCurves;
            Button ok = new Button();
            ok.Text = "OK";
            // These DialogResult values close the modal dialog with OK or Cancel. AcceptButton and
            // CancelButton also map Enter and Esc to them.
            ok.DialogResult = DialogResult.OK;
            Button cancel = new Button();
            cancel.Text = "Cancel";
            cancel.DialogResult = DialogResult.Cancel;
            AcceptButton = ok;
            CancelButton = cancel;
            Control[] rows = { chkOverride, btnColor, numWidth, cboStyle, chkCurves };
            for (int i = 0; i < rows.Length; i++)
            {
                // Rows are 30 px apart from y = 10, so the fifth row sits at y = 130 and ends at
                // 154, above the buttons at y = 165.
                rows[i].SetBounds(10, 10 + i * 30, 200, 24);
                Controls.Add(rows[i]);
            }
            ok.SetBounds(30, 165, 80, 25);
            cancel.SetBounds(120, 165, 80, 25);
            Controls.AddRange(new Control[] { ok, cancel });
        }

        void btnColor_Click(object sender, EventArgs e)
        {
            ColorDialog dlg = new ColorDialog();
            // The picker starts from the current colour. Only a confirmed pick replaces the
            // button's BackColor, which LinkColor returns.
            dlg.Color = btnColor.BackColor;
            if (dlg.ShowDialog() == DialogResult.OK)
                btnColor.BackColor = dlg.Color;
        }

        public bool Override { get { return chkOverride.Checked; } }
        public Color LinkColor { get { return btnColor.BackColor; } }
        public int LinkWidth { get { return (int)numWidth.Value; } }
        /// <summary>
        /// A null selection, left by a style outside the list, reads back as Solid.
        /// </summary>
        public DashStyle LinkStyle { get { return cboStyle.SelectedItem == null ? DashStyle.Solid : (DashStyle)cboStyle.SelectedItem; } }
        public bool UseCurvedLines { get { return chkCurves.Checked; } }
    }
}
