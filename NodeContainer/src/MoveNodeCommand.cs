/*
 * Undoable node move that stores both rectangles and sets absolute positions rather than applying
 * a delta: Execute moves the node with that ID to newLoc, and Undo restores originalLoc.
 */
using System.Drawing;

namespace NodeContainer
{
    public class MoveNodeCommand : IUndoCommand
    {
        int actorNodeID;
        Rectangle originalLoc;
        Rectangle newLoc;
        public MoveNodeCommand(int theactorID, Rectangle oldloc, Rectangle newloc)
        {
            actorNodeID = theactorID;
            originalLoc = oldloc;
            newLoc = newloc;
        }
        public void Undo(IReceiver receiver)
        {
            receiver.MoveNode(actorNodeID, originalLoc);
        }
        public void Execute(IReceiver receiver)
        {
            receiver.MoveNode(actorNodeID, newLoc);
        }

    }
}
