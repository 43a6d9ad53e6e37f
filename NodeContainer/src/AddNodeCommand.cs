/*
 * Undoable command that adds a node through the receiver; Undo deletes it again by the node's ID
 * rather than by object.
 */
namespace NodeContainer
{
    public class AddNodeCommand : IUndoCommand
    {
        Node actorNode;
        public AddNodeCommand(Node n)
        {
            actorNode = n;
        }
        public void Undo(IReceiver receiver)
        {
            receiver.DeleteNode(actorNode.ID);
        }
        public void Execute(IReceiver receiver)
        {
            receiver.AddNode(actorNode);
        }

    }
}
