using System.Drawing;

namespace NodeContainer
{
  /// <summary>
  /// IReceiver declares the functions that are called on execution
  /// of the command object (IUndoCommand).  The Receiver objects are
  /// (A) the NL, NN, NT, NC, and DA (A) and the Node, Link, and LinkManager (B)
  /// types.
  /// A receiver is something to which an UndoCommand does something.
  /// See http://sourcemaking.com/design_patterns/undo
  /// </summary>
  public interface IReceiver
  {
    // IReceiver (node) methods
    void MoveNode(int actorNodeID, Rectangle newLoc);
    /// <summary>
    /// Nodes are addressed by ID rather than reference so the receiver can find them again after a
    /// deserialized undo snapshot replaces the objects.
    /// </summary>
    void DeleteNode(int actorNodeID);
    void UndeleteNode(int actorNodeID); // this uses actorNode.DataPtr (in delLnkList) but actorLink doesn't use DataPtr, since if links are deleted, then they are temporary (older links) => re-creatable
    void AddNode(Node n);
    void ConnectNodes(Node fromNode, Node toNode);
    /// <summary>
    /// Disconnecting removes the links, so undoing must rebuild them from saved state, not reset
    /// existing link objects.
    /// </summary>
    void DisconnectNodes(Node fromNode, Node toNode); // side-effect when disconnecting nodes is erasure of links, so undoing will have to remake links using SavedState, rather than actorLink.ResetState, because the links are no longer there

    // IReceiver (link) methods
    void DeleteLink(Link actorLink);
    void AddLink(Link actorLink);
    void MoveLink(Link actorLink, PointF offset);

    /// <summary>
    /// whichVertex indexes the link's vertex list; NodeLink does not allow selecting its first or
    /// last vertex.
    /// </summary>
    void MoveVertex(Link actorLink, int whichVertex, PointF offset);
  }

  /// <summary>
  /// IUndoCommand manages (1) execution  and (2) reversal of application-specific commands.
  /// The Execute() and Undo() methods accept a Receiver parameter.
  /// The Receiver will be a Node (A), Link (B), NodeContainer (NL) or NetworksPanel (NN) object;
  /// after calling into subsystems, Execute/Undo call IReceiver methods (defined above)
  /// with Node, Link or NC parameter. Finally, the objects are redrawn by IReceiverObject.
  /// "The Command pattern provides a way to generalize ... You can put different
  /// 'Command' objects (all sub-classed from IUndoCommand) in queues, log them, or 
  /// maintain an Undo/Redo stack to reverse them."
  /// 
  /// Undo and Redo stacks (see http://stackoverflow.com/questions/3940855/undo-redo-design-pattern-c-sharp-net)
  /// NL maintains undo & redo stacks for each level; (as opposed to having NC and NN -- nested and parent NodeContainers -- 
  /// share the same stack). The top of the undo stack is undone and placed on top of 
  /// the redo stack, at the same time, the top of the redo stack gets redone and 
  /// placed on top of the undo stack. In the GUI, the drawing which happened as a 
  /// result of the undo/do is visible as the command effects are made visible within the
  /// IUndoCommand's execute()/undo() methods. Alternatively, one can record the undo/do
  /// activities to avoid needing to view the GUI or maintain a heavyweight state save for
  /// each command action. (Instead of saving a gigantic state, we'll save a small action
  /// object in a list.)
  /// 
  /// See http://sourcemaking.com/refactoring for refactoring tips to make this system compact and abstract.
  /// </summary>
  public interface IUndoCommand
  {
    /// <summary>
    /// Must reverse exactly what Execute did on the same receiver, so a command can move between
    /// the undo and redo stacks any number of times.
    /// </summary>
    void Undo(IReceiver receiver);
    /// <summary>
    /// Called both for the first run and for redo, so it must not depend on state left behind by an
    /// earlier Execute.
    /// </summary>
    void Execute(IReceiver receiver);
  }


} // end of NodeContainer namespace
