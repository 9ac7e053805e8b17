using System;
using System.Linq;
using System.Windows.Forms;
using System.Runtime.InteropServices;


namespace BRTapeRecovery
{
    /// <summary>
    /// This is a helper class for TreeView functionality that the .NET TreeView does not natively expose.
    /// </summary>
    public static class TreeViewExtensions
    {
        // Send Message Constants
        private const int TVIF_STATE = 0x8;
        /// <summary>
        /// The state image index sits in bits 12 to 15 of the item state, and the checkbox is drawn
        /// as a state image, so this mask selects only those bits.
        /// </summary>
        private const int TVIS_STATEIMAGEMASK = 0xF000;
        private const int TV_FIRST = 0x1100;
        /// <summary>
        /// 0x1100 + 63 = 0x113F, the wide-character set-item message, which matches CharSet.Auto
        /// marshalling Text as Unicode.
        /// </summary>
        private const int TVM_SETITEM = TV_FIRST + 63;

        #region P/Invoke
        // API declaration for SendMessage
        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        private static extern IntPtr SendMessage(IntPtr hWnd, Int32 msg, IntPtr wParam, ref TV_ITEM lParam);

        // Structure used to communicate changes we want to make to the node
        [StructLayout(LayoutKind.Sequential, Pack = 8, CharSet = CharSet.Auto)]
        private struct TV_ITEM
        {
            /// <summary>
            /// The fields must keep this order to match the native item structure; with TVIF_STATE
            /// only Mask, Handle, State and StateMask are read.
            /// </summary>
            public int Mask; // Indicates which members of this structure have data assigned
            public IntPtr Handle; // A handle to the item to be changed
            public int State; // The new state to be applied
            public int StateMask; // A flag indicating which bits of the new state are valid
            [MarshalAs(UnmanagedType.LPTStr)]
            public string Text;
            public int TextMax;
            public int ImageIndex;
            public int SelectedImageIndex;
            public int ChildCount;
            public IntPtr LParam;
        }
        #endregion

        /// <summary>
        /// A hack to remove the magic checkbox from an arbritrary TreeView node on Windows.
        /// This method is mostly made because the .NET TreeView is missing this functionality. 
        /// Note that if you ever have a need to remove a checkbox on a node with this hack, you have a really messy user interface. 
        /// </summary>
        /// <param name="node">The node you want to magically remove the checkbox from.</param>
        public static void HideCheckBox(this TreeNode node)
        {
            // The node must already belong to a TreeView whose handle exists; a detached node
            // makes node.TreeView null and the call below throws.
            TV_ITEM tvi = new TV_ITEM();

            // The node for which we want to change state
            tvi.Handle = node.Handle;
            // Tell the treeview that we want to apply these setting (because we could just be querying it!)
            tvi.Mask = TVIF_STATE;
            // Tell the treeview what bits we care about
            tvi.StateMask = TVIS_STATEIMAGEMASK;
            // State image index 0 means no state image, so the checkbox is not drawn; other state
            // bits are untouched because StateMask covers only bits 12 to 15.
            tvi.State = 0;

            //Send the TV_MESSAGE that we have constructed to the treeview
            SendMessage(node.TreeView.Handle, TVM_SETITEM, IntPtr.Zero, ref tvi);
        }


    }
}	
