/*
 * Undoable command that connects fromNode to toNode through the receiver on Execute and
 * disconnects that same pair on Undo.
 */
namespace NodeContainer
{
    public class ConnectNodesCommand : IUndoCommand
    {
        Node toNode;
        Node fromNode;
        public ConnectNodesCommand(Node from, Node to)
        {
            fromNode = from;
            toNode = to;
        }
        public void Undo(IReceiver receiver)
        {
            receiver.DisconnectNodes(fromNode, toNode);
        }
        public void Execute(IReceiver receiver)
        {
            receiver.ConnectNodes(fromNode, toNode);
        }

    }
}
