/*
 * Undoable command that deletes a link through the receiver; Undo adds the same link object back.
 */
namespace NodeContainer
{
    public class DeleteLinkCommand : IUndoCommand
    {
        Link actorLink;
        public DeleteLinkCommand(Link n)
        {
            actorLink = n;
        }
        public void Undo(IReceiver receiver)
        {
            receiver.AddLink(actorLink);
        }
        public void Execute(IReceiver receiver)
        {
            receiver.DeleteLink(actorLink);
        }

    }
}
