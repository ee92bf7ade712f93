/*
 * Declares an action node with a fixed COM GUID whose constructor sets its state to the directory
 * state.
 */
using System;
using System.ComponentModel.Composition;
using System.IO;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Nodes;

namespace ComponentHost
{
    [Guid("EEA1618B-EF51-4479-8999-EB998FD2E156")]
    public class HostControl : ActionNode
    {
        public HostControl()
        {
            SetState(Shell.ViewState.NodeState.Directory);
        }
    }
}
