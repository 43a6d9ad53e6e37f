/*
 * Builds a small maximisation linear program in a GLPK_dataset and hands it to the GLPK wrapper's
 * Create under the given name, returning Create's result. The problem row is added first because
 * every constraint row, column and coefficient entry references it.
 */
namespace SWAP_NG
{
  class GLPK_test
  {
    private GLPK_wrapper.GLPK glpk = new GLPK_wrapper.GLPK();

    public bool Run(string ds_name)
    {
      Database.GLPK_dataset ds1 = new Database.GLPK_dataset();

      Database.GLPK_dataset.ProblemRow p_row1;
      p_row1 = ds1.Problem.NewProblemRow();
      p_row1.Prob_Name = "sample";
      p_row1.Direction = "LPX_MAX";
      ds1.Problem.AddProblemRow(p_row1);

      // Three constraints, p, q and r, numbered 1 to 3 and typed LPX_UP, carry 100, 600 and 300 as
      // their second bound value.
      ds1.Rows.AddRowsRow(p_row1, "p", 1, "LPX_UP", (double)0, (double)100, (double)-1);
      ds1.Rows.AddRowsRow(p_row1, "q", 2, "LPX_UP", (double)0, (double)600, (double)-1);
      ds1.Rows.AddRowsRow(p_row1, "r", 3, "LPX_UP", (double)0, (double)300, (double)-1);

      // Columns x1 to x3 are typed LPX_LO with 0 as their bounds and carry 10, 6 and 4
      // respectively.
      ds1.Cols.AddColsRow(p_row1, "x1", 1, "LPX_LO", (double)0, (double)0, 10, -1);
      ds1.Cols.AddColsRow(p_row1, "x2", 2, "LPX_LO", (double)0, (double)0,  6, -1);
      ds1.Cols.AddColsRow(p_row1, "x3", 3, "LPX_LO", (double)0, (double)0,  4, -1);

      // Each entry is row number, column number, value: row p is 1, 1, 1; row q is 10, 4, 5; row r
      // is 2, 2, 6. Entries are added column by column after the first row, not row by row.
      ds1.Coeff_matrix.AddCoeff_matrixRow(p_row1, 1, 1, 1);
      ds1.Coeff_matrix.AddCoeff_matrixRow(p_row1, 1, 2, 1);
      ds1.Coeff_matrix.AddCoeff_matrixRow(p_row1, 1, 3, 1);
      ds1.Coeff_matrix.AddCoeff_matrixRow(p_row1, 2, 1, 10);
      ds1.Coeff_matrix.AddCoeff_matrixRow(p_row1, 3, 1, 2);
      ds1.Coeff_matrix.AddCoeff_matrixRow(p_row1, 2, 2, 4);
      ds1.Coeff_matrix.AddCoeff_matrixRow(p_row1, 3, 2, 2);
      ds1.Coeff_matrix.AddCoeff_matrixRow(p_row1, 2, 3, 5);
      ds1.Coeff_matrix.AddCoeff_matrixRow(p_row1, 3, 3, 6); 


      return glpk.Create(ds1, ds_name);
    }
  }
}
