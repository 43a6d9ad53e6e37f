/*
 * Tests that GLPK.Create solves a linear program stored in a GLPK_dataset, writes the primal
 * values back into its Cols and Rows tables, and returns false for an infeasible problem.
 * SampleProblem builds a new dataset on each call, so the infeasible test can change row bounds
 * without affecting the other test.
 */
using NUnit.Framework;
using SWAP_NG.Database;

namespace GLPK_wrapper
{
	[TestFixture]
	public class GLPKTest
	{
		// The three-row, three-column maximisation problem GLPK_test.Run builds.
		static GLPK_dataset SampleProblem()
		{
			GLPK_dataset ds1 = new GLPK_dataset();
			GLPK_dataset.ProblemRow p_row1 = ds1.Problem.NewProblemRow();
			p_row1.Prob_Name = "sample";
			p_row1.Direction = "LPX_MAX";
			ds1.Problem.AddProblemRow(p_row1);
			ds1.Rows.AddRowsRow(p_row1, "p", 1, "LPX_UP", (double)0, (double)100, (double)-1);
			ds1.Rows.AddRowsRow(p_row1, "q", 2, "LPX_UP", (double)0, (double)600, (double)-1);
			ds1.Rows.AddRowsRow(p_row1, "r", 3, "LPX_UP", (double)0, (double)300, (double)-1);
			ds1.Cols.AddColsRow(p_row1, "x1", 1, "LPX_LO", (double)0, (double)0, 10, -1);
			ds1.Cols.AddColsRow(p_row1, "x2", 2, "LPX_LO", (double)0, (double)0,  6, -1);
			ds1.Cols.AddColsRow(p_row1, "x3", 3, "LPX_LO", (double)0, (double)0,  4, -1);
			// Entries are (row, column, coefficient): p is x1+x2+x3, q is 10x1+4x2+5x3, r is
			// 2x1+2x2+6x3.
			ds1.Coeff_matrix.AddCoeff_matrixRow(p_row1, 1, 1, 1);
			ds1.Coeff_matrix.AddCoeff_matrixRow(p_row1, 1, 2, 1);
			ds1.Coeff_matrix.AddCoeff_matrixRow(p_row1, 1, 3, 1);
			ds1.Coeff_matrix.AddCoeff_matrixRow(p_row1, 2, 1, 10);
			ds1.Coeff_matrix.AddCoeff_matrixRow(p_row1, 3, 1, 2);
			ds1.Coeff_matrix.AddCoeff_matrixRow(p_row1, 2, 2, 4);
			ds1.Coeff_matrix.AddCoeff_matrixRow(p_row1, 3, 2, 2);
			ds1.Coeff_matrix.AddCoeff_matrixRow(p_row1, 2, 3, 5);
			ds1.Coeff_matrix.AddCoeff_matrixRow(p_row1, 3, 3, 6);
			return ds1;
		}

		[Test]
		public void CreateSolvesSampleProblem()
		{
			GLPK_dataset ds = SampleProblem();
			// The solver is disposed before the asserts, so the results checked below are the ones
			// Create stored in ds.
			using (GLPK glpk = new GLPK())
				Assert.IsTrue(glpk.Create(ds, "sample"));
			// Check: x1=33.3333, x2=66.6667, x3=0 gives p=100 and q=333.333+266.667=600, both at
			// their upper bounds, and r=66.667+133.333=200.
			Assert.AreEqual(33.3333, (double)ds.Cols[0]["Prim"], 1e-4);
			Assert.AreEqual(66.6667, (double)ds.Cols[1]["Prim"], 1e-4);
			Assert.AreEqual(0, (double)ds.Cols[2]["Prim"], 1e-4);
			Assert.AreEqual(100, (double)ds.Rows[0]["Prim"], 1e-4);
			Assert.AreEqual(600, (double)ds.Rows[1]["Prim"], 1e-4);
			Assert.AreEqual(200, (double)ds.Rows[2]["Prim"], 1e-4);
		}

		[Test]
		public void CreateReportsInfeasibleProblem()
		{
			// x1 + x2 + x3 fixed at 1000 cannot meet q = 10x1 + 4x2 + 5x3 <= 600 with x >= 0.
			GLPK_dataset ds = SampleProblem();
			ds.Rows[0]["Bound_Type"] = "LPX_FX";
			ds.Rows[0]["LB"] = 1000.0;
			ds.Rows[0]["UB"] = 1000.0;
			using (GLPK glpk = new GLPK())
				Assert.IsFalse(glpk.Create(ds, ""));
		}
	}
}
