// Stand-in: the outside namespaces that SWAP_NG's files import (CIR_DB_MySQL: References,
// DB_comp: NG, DemandEditor: WaitCursor) and take nothing from. Their libraries are not part of
// the program, so the namespaces are declared here empty; compiled into SWAP_NG.
namespace References { }
namespace NG { }
namespace WaitCursor { }
