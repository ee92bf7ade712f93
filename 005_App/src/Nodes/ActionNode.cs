/*
 * Base for command nodes that act on an array of shell items. Subclasses override the name,
 * description, help text, enabled state and Invoke, and each node can hold child nodes and a
 * state. The defaults return the type's name, empty text and Enabled, and Invoke shows the type
 * name in a message box.
 */
using ActionAvailability;
using ShellIntegration;
using Shell.ViewState;
using System;
using System.Windows.Forms;
using zr3ZjXTUhMG6UaR0MoJ;

namespace Nodes
{
    public abstract class ActionNode
    {
        internal AutomationHost Owner;

        private Guid nodeGuid;

        private NodeState state;

        private ActionNode[] children;

        public AutomationHost GetOwner()
        {
            return Owner;
        }

        public Guid GetNodeGuid()
        {
            return nodeGuid;
        }

        public void SetNodeGuid(Guid value)
        {
            nodeGuid = value;
        }

        public NodeState GetState()
        {
            return state;
        }

        public void SetState(NodeState value)
        {
            state = value;
        }

        public ActionNode[] GetChildren()
        {
            return children;
        }

        public void SetChildren(ActionNode[] value)
        {
            children = value;
        }

        public ActionNode()
        {
            // Takes the GUID of the concrete subclass's type, so instances of one subclass share
            // an id unless SetNodeGuid changes it.
            SetNodeGuid(GetType().GUID);
        }

        public virtual string GetTypeName(ShellExtension2[] items)
        {
            return GetType().Name;
        }

        public virtual string GetDescription(ShellExtension2[] items)
        {
            return string.Empty;
        }

        public virtual string GetHelpText(ShellExtension2[] items)
        {
            return string.Empty;
        }

        public virtual bool Invoke(ShellExtension2[] items)
        {
            MessageBox.Show(GetTypeName(items));
            return true;
        }

        public virtual ItemState GetEnabledState(ShellExtension2[] items)
        {
            return ItemState.Enabled;
        }
    }
}
