// Stand-in for Microsoft.Office.Interop.Excel, the COM interop assembly that automates Microsoft
// Excel. Excel is a Windows host program that can't run here, and no package registry serves the
// interop assembly. Written from the calls in SWAP_NG (Editors/InflowEditor.cs, RunDlg.cs)
// only; it is not the original library.
// Workbooks are cells kept in memory. Workbooks.Open reads .xls, .xlsx and .csv files through the
// ExcelDataReader package. A visible Application shows its workbooks the plain way: every sheet's
// values go to a CSV file <workbook>_<sheet>.csv in the folder ShowFolder, written half a second
// after the last change, and the console says where. Formatting (fonts, colours, borders,
// alignment, merges) is accepted and has no effect.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Runtime.InteropServices;
using System.Threading;
using ExcelDataReader;

namespace Microsoft.Office.Interop.Excel {
  public class Application {
    internal static readonly string ShowFolder = Path.Combine(Path.GetTempPath(), "SWAP_Excel");
    // A visible Application stays alive, and with it its timer, until Quit, as Excel's window does.
    static readonly List<Application> shown = new List<Application>();
    // Changes come from the caller's thread and the CSV files are written on the timer's thread.
    internal readonly object sync = new object();
    readonly Timer showTimer;
    bool visible;

    public Application() {
      Workbooks = new Workbooks(this);
      showTimer = new Timer(_ => Show());
    }

    public Workbooks Workbooks { get; }

    public bool Visible {
      get { return visible; }
      set {
        visible = value;
        lock (shown) {
          if (value) { shown.Add(this); } else { shown.Remove(this); }
        }
        Changed(null);
      }
    }

    public void Quit() {
      Visible = false;
      Changed(() => Workbooks.list.Clear());
    }

    internal void Changed(Action change) {
      lock (sync) {
        change?.Invoke();
      }
      if (visible) {
        showTimer.Change(500, Timeout.Infinite);
      }
    }

    void Show() {
      try {
        lock (sync) {
          Directory.CreateDirectory(ShowFolder);
          foreach (Workbook book in Workbooks.list) {
            foreach (string file in book.shownFiles) { File.Delete(file); }
            book.shownFiles.Clear();
            foreach (Worksheet sheet in book.Worksheets.list) {
              string name = book.name + "_" + sheet.Name;
              foreach (char c in Path.GetInvalidFileNameChars()) { name = name.Replace(c, '_'); }
              string file = Path.Combine(ShowFolder, name + ".csv");
              sheet.WriteCsv(file);
              book.shownFiles.Add(file);
            }
            Console.WriteLine("Excel: workbook " + book.name + " shown as CSV files in " + ShowFolder);
          }
        }
      } catch (IOException e) {
        Console.WriteLine("Excel: can't show workbooks in " + ShowFolder + ": " + e.Message);
      }
    }
  }

  public class ApplicationClass : Application {
  }

  public class Workbooks {
    static int bookCount;
    readonly Application app;
    internal readonly List<Workbook> list = new List<Workbook>();

    internal Workbooks(Application app) {
      this.app = app;
    }

    /// <summary>
    /// A new workbook "BookN" (N counts on over the whole process, so shown files of earlier
    /// workbooks stay) with the sheets Sheet1 to Sheet3.
    /// </summary>
    public Workbook Add(object Template) {
      Workbook book = new Workbook(app, "Book" + Interlocked.Increment(ref bookCount));
      for (int i = 0; i < 3; i++) {
        book.Worksheets.list.Add(new Worksheet(book, "Sheet" + (++book.sheetCount)));
      }
      app.Changed(() => list.Add(book));
      return book;
    }

    /// <summary>
    /// Reads every sheet of an .xls, .xlsx or .csv file (a .csv file gives one sheet named after
    /// the file). The first row and column read are row 1 and column A. Dates come as their
    /// Value2 numbers. A file that can't be read gives a COMException, as Excel does.
    /// </summary>
    public Workbook Open(string Filename, object UpdateLinks, object ReadOnly, object Format, object Password,
      object WriteResPassword, object IgnoreReadOnlyRecommended, object Origin, object Delimiter, object Editable,
      object Notify, object Converter, object AddToMru, object Local, object CorruptLoad) {
      Workbook book = new Workbook(app, Path.GetFileNameWithoutExtension(Filename));
      try {
        using (FileStream stream = File.OpenRead(Filename))
        using (IExcelDataReader reader = Path.GetExtension(Filename).Equals(".csv", StringComparison.OrdinalIgnoreCase)
          ? ExcelReaderFactory.CreateCsvReader(stream) : ExcelReaderFactory.CreateReader(stream)) {
          do {
            Worksheet sheet = new Worksheet(book, string.IsNullOrEmpty(reader.Name) ? book.name : reader.Name);
            for (int row = 1; reader.Read(); row++) {
              for (int col = 1; col <= reader.FieldCount; col++) {
                object value = reader.GetValue(col - 1);
                if (value is DateTime) { value = ((DateTime)value).ToOADate(); }
                if (value != null) { sheet.cells[(row, col)] = value; }
              }
            }
            book.Worksheets.list.Add(sheet);
          } while (reader.NextResult());
        }
      } catch (Exception e) {
        throw new COMException("Can't open " + Filename + ": " + e.Message, e);
      }
      app.Changed(() => list.Add(book));
      return book;
    }
  }

  public class Workbook {
    internal readonly Application app;
    internal readonly string name;
    internal int sheetCount;
    internal readonly List<string> shownFiles = new List<string>();

    internal Workbook(Application app, string name) {
      this.app = app;
      this.name = name;
      Worksheets = new Sheets(this);
    }

    public Sheets Worksheets { get; }

    public Sheets Sheets {
      get { return Worksheets; }
    }

    public void Close(object SaveChanges, object Filename, object RouteWorkbook) {
      app.Changed(() => app.Workbooks.list.Remove(this));
    }
  }

  public class Sheets : IEnumerable {
    readonly Workbook book;
    internal readonly List<Worksheet> list = new List<Worksheet>();

    internal Sheets(Workbook book) {
      this.book = book;
    }

    public int Count {
      get { return list.Count; }
    }

    /// <summary>
    /// The sheet of that name, in any case.
    /// </summary>
    public object this[object Index] {
      get {
        Worksheet sheet = list.Find(s => string.Equals(s.Name, (string)Index, StringComparison.OrdinalIgnoreCase));
        if (sheet == null) {
          throw new COMException("No sheet named " + Index);
        }
        return sheet;
      }
    }

    /// <summary>
    /// A new sheet "SheetN" in front of the others.
    /// </summary>
    public object Add(object Before, object After, object Count, object Type) {
      Worksheet sheet = new Worksheet(book, "Sheet" + (++book.sheetCount));
      book.app.Changed(() => list.Insert(0, sheet));
      return sheet;
    }

    public IEnumerator GetEnumerator() {
      return list.ToArray().GetEnumerator();
    }
  }

  public class Worksheet {
    internal readonly Workbook book;
    string name;
    internal readonly Dictionary<(int, int), object> cells = new Dictionary<(int, int), object>();

    internal Worksheet(Workbook book, string name) {
      this.book = book;
      this.name = name;
    }

    public string Name {
      get { return name; }
      set { book.app.Changed(() => name = value); }
    }

    /// <summary>
    /// Every cell of the sheet, from A1.
    /// </summary>
    public Range Cells {
      get { return new Range(this, 1, 1, 1048576, 16384); }
    }

    /// <summary>
    /// The range spanning both cell references ("B1", "M31"); either may be an area such as
    /// "D5:J5", and Cell2 may be left out.
    /// </summary>
    public Range get_Range(object Cell1, object Cell2) {
      List<string> refs = new List<string>(((string)Cell1).Split(':'));
      if (Cell2 is string) { refs.AddRange(((string)Cell2).Split(':')); }
      int top = int.MaxValue, left = int.MaxValue, bottom = 0, right = 0;
      foreach (string r in refs) {
        int i = 0, col = 0;
        while (i < r.Length && char.IsLetter(r[i])) { col = col * 26 + char.ToUpperInvariant(r[i++]) - 'A' + 1; }
        int row = int.Parse(r.Substring(i), CultureInfo.InvariantCulture);
        top = Math.Min(top, row);
        bottom = Math.Max(bottom, row);
        left = Math.Min(left, col);
        right = Math.Max(right, col);
      }
      return new Range(this, top, left, bottom - top + 1, right - left + 1);
    }

    public void Delete() {
      book.app.Changed(() => book.Worksheets.list.Remove(this));
    }

    internal object Get(int row, int col) {
      object value;
      return cells.TryGetValue((row, col), out value) ? value : null;
    }

    internal void Set(int row, int col, object value) {
      book.app.Changed(() => {
        if (value == null) { cells.Remove((row, col)); } else { cells[(row, col)] = value; }
      });
    }

    /// <summary>
    /// Rows 1 to the last used row, columns A to the last used column; empty cells stay empty.
    /// </summary>
    internal void WriteCsv(string file) {
      int rows = 0, cols = 0;
      foreach ((int, int) key in cells.Keys) {
        rows = Math.Max(rows, key.Item1);
        cols = Math.Max(cols, key.Item2);
      }
      using (StreamWriter w = new StreamWriter(file)) {
        for (int row = 1; row <= rows; row++) {
          for (int col = 1; col <= cols; col++) {
            if (col > 1) { w.Write(','); }
            string text = Convert.ToString(Get(row, col), CultureInfo.InvariantCulture);
            if (text.IndexOfAny(new[] { ',', '"', '\n', '\r' }) >= 0) {
              text = "\"" + text.Replace("\"", "\"\"") + "\"";
            }
            w.Write(text);
          }
          w.WriteLine();
        }
      }
    }
  }
}
