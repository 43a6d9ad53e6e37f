/*
 * Undoable command that shifts one vertex of a link, chosen by index, by an offset; Undo applies
 * the negated offset to the same index, so it relies on that index still naming the same vertex.
 */
using System.Drawing;

namespace NodeContainer
{
    public class MoveVertexCommand : IUndoCommand
    {
        Link actorLink;
        int whichVertex;
        PointF offset;
        public MoveVertexCommand(Link l, int _whichVertex, PointF _offset)
        {
            actorLink = l;
            whichVertex = _whichVertex;
            offset = _offset;
        }
        public void Undo(IReceiver receiver)
        {
            receiver.MoveVertex(actorLink, whichVertex, new PointF(-offset.X, -offset.Y));
        }
        public void Execute(IReceiver receiver)
        {
            receiver.MoveVertex(actorLink, whichVertex, offset);
        }

    }
}
