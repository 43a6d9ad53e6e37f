/*
 * Implements undo and redo for edits applied to an IReceiver. Each execution wraps one command or
 * a list in a GroupCommand, runs it at once against the receiver, and pushes it onto the undo
 * list, whose top is index 0. Undo pops that group, reverses it and pushes it onto the redo list;
 * Redo does the opposite, and any new recorded execution empties the redo list. To build a group,
 * call StartGroup, then AddToGroup for each command, then EndAndExecuteGroup.
 */
using System.Collections.Generic;

namespace NodeContainer
{
    /// <summary>
    /// Runs a batch of commands as one undo step; Undo walks them in reverse, so each step is undone
    /// before the steps it rests on.
    /// </summary>
    public class GroupCommand
    {
        List<IUndoCommand> commandStack = new List<IUndoCommand>();
        public GroupCommand(IUndoCommand cmd)
        {
            commandStack.Add(cmd);
        }
        public GroupCommand(List<IUndoCommand> cmds)
        {
            commandStack.AddRange(cmds);
        }
        public void Execute(IReceiver receiver)
        {
            foreach (IUndoCommand c in commandStack)
            {
                c.Execute(receiver);
            }
        }
        public void Undo(IReceiver receiver)
        {
            for (int i = commandStack.Count - 1; i >= 0; i--)
            {
                commandStack[i].Undo(receiver);
            }
        }
    }
    public class CommandManager
    {
        IReceiver receiver;
        List<GroupCommand> commandStack = new List<GroupCommand>();
        List<GroupCommand> redoCommandStack = new List<GroupCommand>();
        /// <summary>
        /// Commands gathered between StartGroup and EndAndExecuteGroup; kept apart from the stacks
        /// so several edits become one undo step.
        /// </summary>
        List<IUndoCommand> groupList = new List<IUndoCommand>();
        public CommandManager(IReceiver thereceiver)
        {
            receiver = thereceiver;
        }
        public void StartGroup()
        {
            groupList.Clear();
        }
        public void AddToGroup(IUndoCommand cmd)
        {
            groupList.Add(cmd);
        }
        public void EndAndExecuteGroup()
        {
            ExecuteCommand(groupList);
            // Clearing does not empty the recorded group, since the GroupCommand constructor
            // copied the commands with AddRange.
            groupList.Clear();
        }
        public void ExecuteCommand(IUndoCommand cmd)
        {
            ExecuteCommand(cmd, true);
        }
        /// <summary>
        /// Like the list overload, a command put on the undo stack clears the redo stack; with
        /// addToUndoStack false the command runs but can never be undone.
        /// </summary>
        public void ExecuteCommand(IUndoCommand cmd, bool addToUndoStack)
        {
            GroupCommand gcmd = new GroupCommand(cmd);
            gcmd.Execute(receiver);

            if (addToUndoStack)
            {
                redoCommandStack.Clear();
                // Inserting at index 0 makes the front of the list the top of the stack, so Undo
                // always takes the latest group.
                commandStack.Insert(0, gcmd);
            }
        }
        public void ExecuteCommand(List<IUndoCommand> cmds)
        {
            GroupCommand gcmd = new GroupCommand(cmds);
            gcmd.Execute(receiver);
            redoCommandStack.Clear();
            commandStack.Insert(0, gcmd);
        }
        public void Undo()
        {
            // With nothing to undo the call does nothing; Redo behaves the same on an empty redo
            // list.
            if (commandStack.Count > 0)
            {
                GroupCommand gcmd = commandStack[0];
                commandStack.RemoveAt(0);
                gcmd.Undo(receiver);
                redoCommandStack.Insert(0, gcmd);
            }
        }
        public void Redo()
        {
            if (redoCommandStack.Count > 0)
            {
                GroupCommand gcmd = redoCommandStack[0];

                redoCommandStack.RemoveAt(0);
                gcmd.Execute(receiver);
                commandStack.Insert(0, gcmd);
            }
        }

    }

}
