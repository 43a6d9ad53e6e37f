using System;
using System.Runtime.InteropServices;

namespace GLPK_wrapper
{
    public unsafe class GLPK : IDisposable
    {

        public unsafe glp_prob* lp;



        public unsafe GLPK()
        {

            lp = Module1._glp_lpx_create_prob();

        }


        private unsafe void DeleteProblem()
        {
            Module1._glp_lpx_delete_prob(lp);

        }
        protected virtual unsafe void Dispose([MarshalAs(UnmanagedType.U1)] bool s)
        {

            // Frees only on explicit disposal; with s false nothing is deleted.
            if (s && lp != null)
            {
                Module1._glp_lpx_delete_prob(lp); // free memory
                // Nulling lp makes repeated Dispose calls skip the delete, so native memory is
                // freed once.
                lp = null;
            }
        }
        public  void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);

        }








    }
}
