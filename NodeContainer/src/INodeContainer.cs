/*
 * Declares what a node view offers: redrawing and imaging nodes, finding nodes by ID, mapping
 * world rectangles to view coordinates, and running commands with undo and redo.
 */
using System.Drawing;
using System.Windows.Forms;

namespace NodeContainer
{
  public interface INodeContainer
  {
    // NC
    void RefreshNode(Node node_to_update);
    void ChangeImageForSelectedNode();
    Image GetImage(string image_source);
    Panel GetDA();
    INodeContainerParent ContainerNetwork { get; }
    Node GetNodeFromID(int id);
    Rectangle GetViewRectangle(Rectangle worldRect);
    void Undo();
    void Redo();
    void ExecuteCommand(IUndoCommand cmd);
    void ExecuteCommand(IUndoCommand cmd, bool addToUndoStack);

    void DisconnectNodes(Node up, Node down);
  }
} // end of NodeContainer namespace
