using System.Runtime.InteropServices;

// Opaque GLPK problem object; GLPK_wrapper.GLPK holds a pointer to one.
public struct glp_prob
{
}

// GLPK entry points of Debian's libglpk40 (GLPK 5.0). The old lpx_* API the wrapper was written
// against is gone from GLPK 5.0, so its names are bound to the glp_* functions that replace them.
// The versioned file name loads without the libglpk-dev symlink.
internal unsafe partial class Module1
{
	private const string Lib = "libglpk.so.40";

	[DllImport(Lib, EntryPoint = "glp_create_prob", CallingConvention = CallingConvention.Cdecl)]
	internal static extern glp_prob* _glp_lpx_create_prob();

	[DllImport(Lib, EntryPoint = "glp_delete_prob", CallingConvention = CallingConvention.Cdecl)]
	internal static extern void _glp_lpx_delete_prob(glp_prob* lp);

	[DllImport(Lib, CallingConvention = CallingConvention.Cdecl)]
	internal static extern void glp_erase_prob(glp_prob* lp);

	[DllImport(Lib, CallingConvention = CallingConvention.Cdecl)]
	internal static extern void glp_set_obj_dir(glp_prob* lp, int dir);

	[DllImport(Lib, CallingConvention = CallingConvention.Cdecl)]
	internal static extern int glp_add_rows(glp_prob* lp, int nrs);

	[DllImport(Lib, CallingConvention = CallingConvention.Cdecl)]
	internal static extern int glp_add_cols(glp_prob* lp, int ncs);

	[DllImport(Lib, CallingConvention = CallingConvention.Cdecl)]
	internal static extern void glp_set_row_bnds(glp_prob* lp, int i, int type, double lb, double ub);

	[DllImport(Lib, CallingConvention = CallingConvention.Cdecl)]
	internal static extern void glp_set_col_bnds(glp_prob* lp, int j, int type, double lb, double ub);

	[DllImport(Lib, CallingConvention = CallingConvention.Cdecl)]
	internal static extern void glp_set_obj_coef(glp_prob* lp, int j, double coef);

	[DllImport(Lib, CallingConvention = CallingConvention.Cdecl)]
	internal static extern int glp_check_dup(int m, int n, int ne, int[] ia, int[] ja);

	[DllImport(Lib, CallingConvention = CallingConvention.Cdecl)]
	internal static extern void glp_load_matrix(glp_prob* lp, int ne, int[] ia, int[] ja, double[] ar);

	[DllImport(Lib, CallingConvention = CallingConvention.Cdecl)]
	internal static extern int glp_term_out(int flag);

	[DllImport(Lib, CallingConvention = CallingConvention.Cdecl)]
	internal static extern int glp_simplex(glp_prob* lp, void* parm);

	[DllImport(Lib, CallingConvention = CallingConvention.Cdecl)]
	internal static extern int glp_get_status(glp_prob* lp);

	[DllImport(Lib, CallingConvention = CallingConvention.Cdecl)]
	internal static extern double glp_get_row_prim(glp_prob* lp, int i);

	[DllImport(Lib, CallingConvention = CallingConvention.Cdecl)]
	internal static extern double glp_get_col_prim(glp_prob* lp, int j);
}
