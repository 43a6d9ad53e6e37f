// Stand-in for the SourceGrid 4 / DevAge grid library, which no package registry serves.
// Written from the calls in 002_IDS and 005_SWAPNG only; it is not the original library.
namespace SourceGrid { internal class NamespaceMarker { } }
namespace SourceGrid.Cells { internal class NamespaceMarker { } }
namespace SourceGrid.Cells.Controllers { internal class NamespaceMarker { } }
namespace SourceGrid.Cells.Editors { internal class NamespaceMarker { } }
namespace DevAge.Collections { internal class NamespaceMarker { } }
