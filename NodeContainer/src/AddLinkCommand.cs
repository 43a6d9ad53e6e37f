/*
 * Undoable command that adds one link through the receiver on Execute and deletes that same link
 * object on Undo.
 */
namespace NodeContainer
{
    public class AddLinkCommand : IUndoCommand
    {
        Link actorLink;
        public AddLinkCommand(Link n)
        {
            actorLink = n;
        }
        public void Undo(IReceiver receiver)
        {
            receiver.DeleteLink(actorLink);
        }
        public void Execute(IReceiver receiver)
        {
            receiver.AddLink(actorLink);
        }

    }
}
