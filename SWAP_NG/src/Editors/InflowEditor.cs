/*
 * Edits the object returned by sourceData.DeepCopy() in a dialog. The constructor fills the text
 * boxes, lists the worksheets of the chosen spreadsheet and fills the grid through the
 * TableDataClass helper bound to grdInflow. Gage flows come in through bImport_Click, either from
 * an Excel worksheet laid out as month columns by day rows or from a whitespace-separated text
 * file whose values are averaged per month. Each change to the gage series, and each daily/monthly
 * switch, ends in UpdateInflowTable so the grid shows the current data; bOK_Click writes the text
 * fields back into inflowData.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using SWAP_NG.Data;
using IDS;
using ZedGraph;
using Excel = Microsoft.Office.Interop.Excel;

namespace SWAP_NG.Editors {
  public partial class InflowEditor : Form {
    /// <summary>
    /// Holds the edited record; imports change its gage series directly, while name, worksheet,
    /// spreadsheet and years are written only in bOK_Click.
    /// </summary>
    public InflowData inflowData;
    /// <summary>
    /// Bound to grdInflow; both the grid refresh and the graph go through it.
    /// </summary>
    TableDataClass tdc;

    public InflowEditor(InflowData sourceData) {
      InitializeComponent();
      // tdc must exist before UpdateInflowTable runs below, since that method calls it.
      tdc = new TableDataClass(ref grdInflow);
      inflowData = (InflowData)sourceData.DeepCopy();
      txtName.Text = inflowData.name;
      txtStartYear.Text = inflowData.startYear.ToString();
      txtEndYear.Text = inflowData.endYear.ToString();
      txtSS.Text = inflowData.inflowSpreadsheet;
      LoadWorksheets();
      UpdateInflowTable();
      grdInflow.ToolTipOption = true;
    }
    /// <summary>
    /// Passed for each optional COM argument of Workbooks.Open and Workbook.Close.
    /// </summary>
    private Object missing = System.Reflection.Missing.Value;

    private void LoadWorksheets() {
      cmbWorksheets.Items.Clear();
      // Only a path with ".xls" after its first character opens Excel; a text file leaves the list
      // empty and no worksheet selected.
      if ((txtSS.Text.Length > 0) && (txtSS.Text.IndexOf(".xls") > 0)) {
        Excel.Application xlApp = null;
        Excel.Workbook xlWorkbook = null;
        try {
          xlApp = new Excel.ApplicationClass();
          xlWorkbook = xlApp.Workbooks.Open(txtSS.Text, missing, missing, missing, missing, missing, 
            missing, missing, missing, missing, missing, missing, missing, missing, missing);
          foreach (Excel.Worksheet xlWorksheet in xlWorkbook.Worksheets) {
            cmbWorksheets.Items.Add(xlWorksheet.Name);
          }
        } catch (System.Runtime.InteropServices.COMException) {
          // do nothing
        } finally {
          // Closing without saving and quitting runs even after a COMException, so the names added
          // up to that point still stay in the list.
          if (xlWorkbook != null) {
            xlWorkbook.Close(false, missing, missing);
          }
          if (xlApp != null) {
            xlApp.Quit();
          }
        }
        // FindString matches by prefix and gives -1 when the stored worksheet is absent; the first
        // sheet is then chosen instead.
        cmbWorksheets.SelectedIndex = cmbWorksheets.FindString(inflowData.inflowWorksheet);
        if ((cmbWorksheets.SelectedIndex < 0) && (cmbWorksheets.Items.Count > 0)) {
          cmbWorksheets.SelectedIndex = 0;
        }
      }
    }

    private void bSetPeriod_Click(object sender, EventArgs e) {
      TimeData td = inflowData[InflowData.InflowDataEnum.Gage];
      // The period comes from the text boxes, not from inflowData.startYear/endYear, which are set
      // only on OK.
      td.SetPeriod(Convert.ToInt32(txtStartYear.Text), Convert.ToInt32(txtEndYear.Text));
      UpdateInflowTable();
    }

    private void bImport_Click(object sender, EventArgs e) {
      if (txtSS.Text.IndexOf(".xls") > 0) {
        Excel.Application xlApp = new Excel.ApplicationClass();
        Excel.Workbook xlWorkbook = xlApp.Workbooks.Open(txtSS.Text, missing, missing, missing, missing, missing,
          missing, missing, missing, missing, missing, missing, missing, missing, missing);
        Excel.Worksheet ws;
        try {
          ws = xlWorkbook.Worksheets[cmbWorksheets.SelectedItem] as Excel.Worksheet;
          int yr = 0;
          int startRow = 0;
          // Scans B1:B20: a cell whose first four characters parse as a number sets the year, and
          // the first cell starting with "jan" marks the header row. For example, "2005" in B3 and
          // "Jan" in B5 give yr 2005 and startRow 6.
          Excel.Range r = ws.get_Range("B1", "B20");
          for (int row = 1; row <= r.Rows.Count; row++) {
            Excel.Range cell = r[row, 1] as Excel.Range;
            string st = Convert.ToString(cell.Value2);
            if (st.Length >= 3) {
              int y = 0;
              try {
                if (st.Length >= 4) { y = Convert.ToInt32(st.Substring(0, 4)); }
              } catch (FormatException) {
                // do nothing
              }
              if (y > 0) { yr = y; }
              if (st.Substring(0, 3).ToLower() == "jan") {
                startRow = row + 1;
                break;
              }
            }
          }
          if (startRow > 0) {
            Cursor = Cursors.WaitCursor;
            // Columns B to M are the twelve months and the 31 rows are days, so c is the month and
            // row the day; r[3,2] is Feb 3 and goes to day 34 of the year.
            r = ws.get_Range("B" + startRow.ToString(), "M" + (startRow + 30).ToString());
            for (int c = 1; c <= r.Columns.Count; c++) {
              for (int row = 1; row <= r.Rows.Count; row++) {
                Excel.Range cell = r[row, c] as Excel.Range;
                if (Convert.ToString(cell.Value2).Length > 0) {
                  try {
                    float v = Convert.ToSingle(cell.Value2);
                    try {
                      // Throw an exception if the year/month/day combination is not a valid date (like June 31).
                      DateTime td = new DateTime(yr, c, row);
                      // SetValue's index is the one-based day of the year, so Feb 1 is 32 whatever cells
                      // are blank.
                      inflowData[InflowData.InflowDataEnum.Gage].SetValue(yr, td.DayOfYear, v);
                    } catch (DataError) {
                      // skip invalid date
                    } catch (ArgumentOutOfRangeException) {
                      // skip invalid date
                    }
                  } catch (FormatException) {
                    // do nothing
                  }
                }
              }
            }
          }
        } finally {
          Cursor = Cursors.Default;
          xlWorkbook.Close(false, missing, missing);
          xlApp.Quit();
        }
      } else {
        // read in text file
        System.IO.StreamReader reader = new System.IO.StreamReader(txtSS.Text);
        // The first line is skipped; the second must split into exactly two tokens, the second
        // being the start year.
        string ln = reader.ReadLine();
        ln = reader.ReadLine();
        int startYr = -1;
        if (ln.IndexOf("Year") >= 0) {
          string[] st = ln.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
          if (st.GetLength(0) == 2) {
            try {
              startYr = int.Parse(st[1]);
            } catch (FormatException) {
            }
          }
        }
        if (startYr < 0) {
          MessageBox.Show("Can't find year in text file.");
          return;
        } else {
          // Data rows start after the first line containing "---".
          while (ln != null && ln.IndexOf("---") < 0) { ln = reader.ReadLine(); }
          if (ln == null) {
            MessageBox.Show("Unable to parse gage data.", "", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            return;
          } else {
            // Values are zero-based months, keyed by the lowercased first token of each row; June
            // and July use the longer keys.
            Dictionary<string, int> monthMap = new Dictionary<string, int>();
            monthMap["jan"] = 0;
            monthMap["feb"] = 1;
            monthMap["mar"] = 2;
            monthMap["apr"] = 3;
            monthMap["may"] = 4;
            monthMap["june"] = 5;
            monthMap["july"] = 6;
            monthMap["aug"] = 7;
            monthMap["sep"] = 8;
            monthMap["oct"] = 9;
            monthMap["nov"] = 10;
            monthMap["dec"] = 11;
            int lastYear = -1;
            int lastMo = -1;
            float monthlyCFS = 0f;
            int counterCFS = 0;
            ln = reader.ReadLine();
            // One pass more than there are rows (ln null) writes the last month too.
            while (true) {
              string[] st = ln == null ? null : ln.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
              // Token 0 is the month, token 1 the year and token 4 the flow.
              int mo = ln == null ? -1 : monthMap[st[0].ToLower()];
              int yr = ln == null ? -1 : int.Parse(st[1]);
              if (yr != lastYear || mo != lastMo) {
                // The average of the month just ended goes to each of its days.
                if (counterCFS > 0) { monthlyCFS = monthlyCFS / counterCFS; }
                // The lastYear > 0 guard skips the first pass, when no month has been read yet.
                // For example, a June 2005 month whose flows sum to 300 over 30 rows writes 10 to
                // each of June 1 to 30.
                for (int d = 1; lastYear > 0 && d <= DateTime.DaysInMonth(lastYear, lastMo + 1); d++)
                  inflowData[InflowData.InflowDataEnum.Gage].SetValueDate(TimeData.YearTypeEnum.CALENDAR, monthlyCFS, lastYear, lastMo + 1, d);
                lastYear = yr;
                lastMo = mo;
                monthlyCFS = 0f;
                counterCFS = 0;
              }
              // Exits only after the flush above has written the final month.
              if (ln == null) { break; }
              try {
                // A row whose flow does not parse is neither added nor counted, so the average
                // covers parsed values only.
                float cfs = float.Parse(st[4]);
                monthlyCFS += cfs;
                counterCFS += 1;
              } catch (FormatException) {
                // do nothing
              }
              ln = reader.ReadLine();
            }
          }
        }
      }
      // Reached after both branches; the early returns in the text branch leave the grid as it
      // was.
      UpdateInflowTable();
    }

    private void UpdateInflowTable() {
      // (re)load the inflow data grid
      TimeData gage = inflowData[InflowData.InflowDataEnum.Gage];
      // Daily or monthly display follows the radio buttons; the year type is always calendar.
      tdc.UpdateTable(rbFlowDeliveryDaily.Checked ? TimeData.TimeEnum.DAILY : TimeData.TimeEnum.MONTHLY, TimeData.YearTypeEnum.CALENDAR, ref gage, 2);
    }

    private void bSelSS_Click(object sender, EventArgs e) {
      OpenFileDialog ofd = new OpenFileDialog();
      // A .txt choice has no ".xls" in its path, so import takes the text-file branch.
      ofd.Filter = "Excel Spreadsheets|*.xls|ET Toolbox Raw Gage Data|*.txt";
      ofd.Multiselect = false;
      if (ofd.ShowDialog() == DialogResult.OK) {
        txtSS.Text = ofd.FileName;
        LoadWorksheets();
      }
    }

    private void bShow_Click(object sender, EventArgs e) {
      Excel.Application xlApp = new Excel.ApplicationClass();
      Excel.Workbook xlWorkbook = xlApp.Workbooks.Open(txtSS.Text, missing, missing, missing, missing, missing,
        missing, missing, missing, missing, missing, missing, missing, missing, missing);
      // Leaves the workbook open in a visible Excel window for the user.
      xlApp.Visible = true;
    }

    private void bOK_Click(object sender, EventArgs e) {
      // Runs before the dialog closes, since bOK carries DialogResult.OK.
      inflowData.name = txtName.Text;
      inflowData.inflowWorksheet = cmbWorksheets.Text;
      inflowData.inflowSpreadsheet = txtSS.Text;
      inflowData.startYear = Convert.ToInt32(txtStartYear.Text);
      inflowData.endYear = Convert.ToInt32(txtEndYear.Text);
    }

    private void rbFlowDeliveryMonthly_CheckedChanged(object sender, EventArgs e) {
      // Switching raises CheckedChanged on both buttons; this check and the one in the daily
      // handler let only the newly checked one reload the grid.
      if (rbFlowDeliveryMonthly.Checked) {
        UpdateInflowTable();
      }
    }

    private void rbFlowDeliveryDaily_CheckedChanged(object sender, EventArgs e) {
      if (rbFlowDeliveryDaily.Checked) {
        UpdateInflowTable();
      }
    }

    private void bGraph_Click(object sender, EventArgs e) {
      // Graphs through tdc, titled with the name from inflowData.
      tdc.MakeGraph("Inflows for " + inflowData.name, "Inflow", "Date", "CFS");
    }
  }
}
