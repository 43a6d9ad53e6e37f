/*
 * Undoable command that shifts a whole link by an offset through the receiver; Undo applies the
 * negated offset, e.g. (5,-3) is undone by (-5,3).
 */
using System.Drawing;

namespace NodeContainer
{
    public class MoveLinkCommand : IUndoCommand
    {
        Link actorLink;
        PointF offset;
        public MoveLinkCommand(Link n, PointF _offset)
        {
            actorLink = n;
            offset = _offset;
        }
        public void Undo(IReceiver receiver)
        {
            receiver.MoveLink(actorLink, new PointF(-offset.X, -offset.Y));
        }
        public void Execute(IReceiver receiver)
        {
            receiver.MoveLink(actorLink, offset);
        }

    }
}
