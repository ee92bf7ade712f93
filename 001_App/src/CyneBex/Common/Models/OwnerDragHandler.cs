namespace CyneBex.Common.Models
{
    using App.DragDrop.Model;
    using App.Styles.Dialogs;
    using DropHandling;
    using GroupItems;

    /// <summary>
    /// Owner drag handler
    /// </summary>
    /// <seealso cref="DataDropTarget" />
    public class OwnerDragHandler : DataDropTarget
    {
        /// <summary>
        /// The style selection window
        /// </summary>
        private StyleSelectWindow styleWindow;

        /// <summary>
        /// Initializes a new instance of the <see cref="OwnerDragHandler"/> class.
        /// </summary>
        /// <param name="styleSelectWindow">The style selection window.</param>
        public OwnerDragHandler(StyleSelectWindow styleSelectWindow)
        {
            this.styleWindow = styleSelectWindow;
        }

        /// <summary>
        /// Drops the specified drop information.
        /// </summary>
        /// <param name="dropInfo">The drop information.</param>
        public override void Drop(IDragItem dropInfo)
        {
            base.Drop(dropInfo);

            // Groups are rewired only when the drag began on a different element than the
            // GetSource() one; drops within one element get just the base handling and the save.
            if (dropInfo.GetSourceElement() != dropInfo.GetSource().GetElement())
            {
                var src = dropInfo.GetData() as MenuGroup;
                var tar = dropInfo.GetSource().GetItem() as MenuGroup;

                if (tar != null)
                {
                    // Non-group data falls back to the source ListBox's DataContext; any other
                    // element or context passes null.
                    if (src == null)
                        tar.SetParent((dropInfo.GetSourceElement() as System.Windows.Controls.ListBox)?.DataContext as MenuGroup);
                    else
                        tar.SetParent(src.GetParent());
                }
            }

            // Runs on every drop, rewired or not.
            StyleSelectWindow.SaveStyles();
        }
    }
}
