/*
 * Mirror of the connect command: Execute disconnects fromNode from toNode through the receiver,
 * and Undo connects them again.
 */
namespace NodeContainer
{
    public class DisconnectNodesCommand : IUndoCommand
    {
        Node toNode;
        Node fromNode;
        public DisconnectNodesCommand(Node from, Node to)
        {
            fromNode = from;
            toNode = to;
        }
        public void Undo(IReceiver receiver)
        {
            receiver.ConnectNodes(fromNode, toNode);
        }
        public void Execute(IReceiver receiver)
        {
            receiver.DisconnectNodes(fromNode, toNode);
        }

    }
}
