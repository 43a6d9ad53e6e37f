/*
 * Undoable command that deletes a node by ID; Undo calls the receiver's UndeleteNode for that ID
 * instead of re-adding a node.
 */
namespace NodeContainer
{
    public class DeleteNodeCommand : IUndoCommand
    {
        int actorNodeID;
        public DeleteNodeCommand(int nodeID)
        {
            actorNodeID = nodeID;
        }
        public void Undo(IReceiver receiver)
        {
            receiver.UndeleteNode(actorNodeID);
        }
        public void Execute(IReceiver receiver)
        {
            receiver.DeleteNode(actorNodeID);
        }

    }
}
