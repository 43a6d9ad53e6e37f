/*
 * Stacks one label per colour, 24 pixels apart, each painted with its colour and showing the text
 * at the same index. A red-text note follows, and the window height is fitted to the rows.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace SWAP_NG.MiscForms
{
    /// <summary>
    /// Key to the scheduler grid's cell colours (RunDlg.GetBGColor) and red text (GetFGColor).
    /// </summary>
    public class LegendForm : Form
    {
        /// <summary>
        /// colors and texts are paired by index, and the loop runs over colors, so both arrays must
        /// keep the same length and order.
        /// </summary>
        static readonly Color[] colors = { Color.LightGreen, Color.YellowGreen, Color.Yellow, Color.Red,
            Color.Violet, Color.Wheat, Color.LightSalmon };
        static readonly string[] texts = { "Irrigating", "Irrigating, triggers irrigation", "Triggers irrigation",
            "Crop stress", "Irrigating, crop stress", "Irrigating, triggers irrigation, crop stress",
            "Triggers irrigation, crop stress" };

        public LegendForm()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            int y = 12;
            for (int i = 0; i < colors.Length; i++)
            {
                Label l = new Label();
                l.BackColor = colors[i];
                l.Text = texts[i];
                l.Location = new Point(12, y);
                l.Size = new Size(280, 20);
                this.Controls.Add(l);
                y += 24;
            }
            Label red = new Label();
            red.ForeColor = Color.Red;
            red.Text = "Red text: the run failed that day, or irrigation was overridden";
            red.Location = new Point(12, y);
            red.Size = new Size(280, 32);
            this.Controls.Add(red);
            this.ClientSize = new Size(304, y + 44);
            this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            this.Text = "Legend";
        }
    }
}
