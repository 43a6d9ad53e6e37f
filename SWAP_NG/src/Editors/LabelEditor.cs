/*
 * Edits a label's text in a multiline box, alongside a border checkbox and Font and Color buttons.
 * Those buttons open the standard dialogs and apply the result straight to the text box. As a
 * result, the text box itself holds the font and colour that the properties return.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace SWAP_NG.Editors
{
    /// <summary>
    /// Edits a label's text, border, font and colour; the caller reads the properties on OK.
    /// </summary>
    public class LabelEditor : Form
    {
        public bool DrawBorder { get { return cbBorder.Checked; } }
        /// <summary>
        /// The box works with "\r\n", so line ends are folded back to "\n". In the constructor,
        /// "a\r\nb" first becomes "a\nb" and then "a\r\nb", so text that already has CRLF line ends
        /// is not doubled.
        /// </summary>
        public string Label { get { return txtLabel.Text.Replace("\r\n", "\n"); } }
        public Font LabelFont { get { return txtLabel.Font; } }
        public Color LabelColor { get { return txtLabel.ForeColor; } }

        private TextBox txtLabel;
        private CheckBox cbBorder;
        private Button bFont;
        private Button bColor;
        private Button bOK;
        private Button bCancel;

        public LabelEditor(bool drawBorder, string label, Font font, Color color)
        {
            InitializeComponent();
            cbBorder.Checked = drawBorder;
            // labels keep line breaks as "\n" (LabelNode.Import)
            txtLabel.Text = label.Replace("\r\n", "\n").Replace("\n", "\r\n");
            txtLabel.Font = font;
            txtLabel.ForeColor = color;
        }

        private void bFont_Click(object sender, EventArgs e)
        {
            FontDialog fd = new FontDialog();
            // The dialog opens on the current font; Cancel leaves the text box unchanged.
            fd.Font = txtLabel.Font;
            if (fd.ShowDialog() == DialogResult.OK)
                txtLabel.Font = fd.Font;
        }

        private void bColor_Click(object sender, EventArgs e)
        {
            ColorDialog cd = new ColorDialog();
            cd.Color = txtLabel.ForeColor;
            if (cd.ShowDialog() == DialogResult.OK)
                txtLabel.ForeColor = cd.Color;
        }

        /// <summary>
        /// Only CancelButton is set. In this multiline box with AcceptsReturn, Enter inserts a line
        /// break, so OK needs a click.
        /// </summary>
        private void InitializeComponent()
        {
            this.txtLabel = new TextBox();
            this.cbBorder = new CheckBox();
            this.bFont = new Button();
            this.bColor = new Button();
            this.bOK = new Button();
            this.bCancel = new Button();
            this.txtLabel.Multiline = true;
            this.txtLabel.AcceptsReturn = true;
            this.txtLabel.Location = new Point(12, 12);
            this.txtLabel.Size = new Size(360, 120);
            this.cbBorder.Text = "Draw border";
            this.cbBorder.Location = new Point(12, 142);
            this.cbBorder.AutoSize = true;
            this.bFont.Text = "Font...";
            this.bFont.Location = new Point(130, 140);
            this.bFont.Click += new EventHandler(this.bFont_Click);
            this.bColor.Text = "Color...";
            this.bColor.Location = new Point(210, 140);
            this.bColor.Click += new EventHandler(this.bColor_Click);
            this.bOK.Text = "OK";
            this.bOK.DialogResult = DialogResult.OK;
            this.bOK.Location = new Point(216, 176);
            this.bCancel.Text = "Cancel";
            this.bCancel.DialogResult = DialogResult.Cancel;
            this.bCancel.Location = new Point(297, 176);
            this.Controls.AddRange(new Control[] { this.txtLabel, this.cbBorder, this.bFont, this.bColor, this.bOK, this.bCancel });
            this.CancelButton = this.bCancel;
            this.ClientSize = new Size(384, 210);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.Text = "Label";
        }
    }
}
