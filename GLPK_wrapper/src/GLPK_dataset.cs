/*
 * Holds one linear program as four DataTables, which the dataset's constructor creates and
 * registers under fixed names. Rows in Rows, Cols and Coeff_matrix tie back to their problem only
 * by carrying a copy of the ProblemRow's Prob_Name string. No DataRelation or key enforces that
 * link, so the problem row's name must be set before rows are added for it. Only the Problem table
 * produces a typed row class; the other tables return plain DataRow objects that are read by
 * column name.
 */
using System.Data;

namespace SWAP_NG.Database
{
    /// <summary>
    /// Typed dataset holding one linear program for GLPK_wrapper.GLPK.Create: the problem
    /// (name, direction), its rows and columns (bound type "LPX_FR/LO/UP/DB/FX", bounds, objective
    /// coefficient) and the nonzero matrix entries. Create writes each row's and column's primal
    /// value into "Prim".
    /// </summary>
    public class GLPK_dataset : DataSet
    {
        public ProblemDataTable Problem { get; } = new ProblemDataTable();
        public RowsDataTable Rows { get; } = new RowsDataTable();
        public ColsDataTable Cols { get; } = new ColsDataTable();
        public Coeff_matrixDataTable Coeff_matrix { get; } = new Coeff_matrixDataTable();

        public GLPK_dataset()
        {
            DataSetName = "GLPK_dataset";
            // The registration order fixes each table's position in Tables: Problem is 0, Rows 1,
            // Cols 2 and Coeff_matrix 3.
            Tables.Add(Problem);
            Tables.Add(Rows);
            Tables.Add(Cols);
            Tables.Add(Coeff_matrix);
        }

        public class ProblemDataTable : DataTable
        {
            public ProblemDataTable() : base("Problem")
            {
                Columns.Add("Prob_Name", typeof(string));
                Columns.Add("Direction", typeof(string));
            }

            public ProblemRow NewProblemRow()
            {
                // The cast holds because NewRowFromBuilder below makes every row of this table a
                // ProblemRow; the new row stays detached until AddProblemRow adds it.
                return (ProblemRow)NewRow();
            }

            public void AddProblemRow(ProblemRow row)
            {
                Rows.Add(row);
            }

            /// <summary>
            /// DataTable builds ProblemRow instances only because both this method and GetRowType
            /// are overridden.
            /// </summary>
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
            {
                return new ProblemRow(builder);
            }

            protected override System.Type GetRowType()
            {
                return typeof(ProblemRow);
            }
        }

        public class ProblemRow : DataRow
        {
            internal ProblemRow(DataRowBuilder rb) : base(rb)
            {
            }

            public string Prob_Name
            {
                // A column that was never assigned holds DBNull, so this cast then throws
                // InvalidCastException; Direction behaves the same way.
                get { return (string)this["Prob_Name"]; }
                set { this["Prob_Name"] = value; }
            }

            public string Direction
            {
                get { return (string)this["Direction"]; }
                set { this["Direction"] = value; }
            }
        }

        public class RowsDataTable : DataTable
        {
            public RowsDataTable() : base("Rows")
            {
                Columns.Add("Prob_Name", typeof(string));
                Columns.Add("Name", typeof(string));
                Columns.Add("Index", typeof(int));
                Columns.Add("Bound_Type", typeof(string));
                Columns.Add("LB", typeof(double));
                Columns.Add("UB", typeof(double));
                Columns.Add("Prim", typeof(double));
            }

            /// <summary>
            /// Inside the table, Rows means DataTable.Rows, not the dataset's property; an index
            /// past the end throws IndexOutOfRangeException.
            /// </summary>
            public DataRow this[int index]
            {
                get { return Rows[index]; }
            }

            public DataRow AddRowsRow(ProblemRow problem, string name, int index, string boundType, double lb, double ub, double prim)
            {
                // Values are matched to columns by position, so their order must follow the
                // Columns.Add calls above; a null problem throws NullReferenceException.
                return Rows.Add(problem.Prob_Name, name, index, boundType, lb, ub, prim);
            }
        }

        public class ColsDataTable : DataTable
        {
            public ColsDataTable() : base("Cols")
            {
                Columns.Add("Prob_Name", typeof(string));
                Columns.Add("Name", typeof(string));
                Columns.Add("Index", typeof(int));
                Columns.Add("Bound_Type", typeof(string));
                Columns.Add("LB", typeof(double));
                Columns.Add("UB", typeof(double));
                Columns.Add("Obj_Coef", typeof(double));
                Columns.Add("Prim", typeof(double));
            }

            public DataRow this[int index]
            {
                get { return Rows[index]; }
            }

            public DataRow AddColsRow(ProblemRow problem, string name, int index, string boundType, double lb, double ub, double objCoef, double prim)
            {
                // The same positional rule applies here: objCoef lands in Obj_Coef because it is
                // the seventh value, just before Prim.
                return Rows.Add(problem.Prob_Name, name, index, boundType, lb, ub, objCoef, prim);
            }
        }

        public class Coeff_matrixDataTable : DataTable
        {
            public Coeff_matrixDataTable() : base("Coeff_matrix")
            {
                Columns.Add("Prob_Name", typeof(string));
                Columns.Add("Row", typeof(int));
                Columns.Add("Col", typeof(int));
                Columns.Add("Value", typeof(double));
            }

            public DataRow AddCoeff_matrixRow(ProblemRow problem, int row, int col, double value)
            {
                // Row and Col are stored as given; nothing here checks them against the Index
                // values held in Rows or Cols.
                return Rows.Add(problem.Prob_Name, row, col, value);
            }
        }
    }
}
