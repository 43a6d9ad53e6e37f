using System.Windows.Forms;

namespace IDS
{
    /// <summary>
    /// A small dialog asking for one line of text: set label.Text, show it, read txtEntry.Text on OK.
    /// </summary>
    public class TextEntry : Form
    {
        public Label label = new Label { Left = 12, Top = 12, Width = 300 };
        public TextBox txtEntry = new TextBox { Left = 12, Top = 36, Width = 300 };

        public TextEntry()
        {
            Button ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Left = 156, Top = 68 };
            Button cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Left = 237, Top = 68 };
            Controls.AddRange(new Control[] { label, txtEntry, ok, cancel });
            AcceptButton = ok;
            CancelButton = cancel;
            ClientSize = new System.Drawing.Size(324, 103);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = false;
            StartPosition = FormStartPosition.CenterParent;
        }
    }
}
