using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;
using VistaFolderDialogs;

namespace PathEditors
{
    #region Editor
    /// <summary>
    /// Editor for making it easier to use <see cref="VistaFolderBrowserDialog"/> in a PropertyGrid.
    /// </summary>
    public class FolderPathEditor : UITypeEditor
    {
        /// <summary>
        /// Retrieves the editing style of the <see cref="FolderPathEditor.EditValue"/> method.
        /// </summary>
        /// <param name="context">An <see cref="ITypeDescriptorContext"/> that can be used to gain additional context information.</param>
        /// <returns>A <see cref="UITypeEditorEditStyle"/> value that indicates the editing style used by the <see cref="FolderPathEditor.EditValue"/> method.</returns>
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            return UITypeEditorEditStyle.Modal;
        }

        /// <summary>
        /// Edits the specified value using the editor style indicated by <see cref="GetEditStyle"/>.
        /// </summary>
        /// <param name="context">An <see cref="ITypeDescriptorContext"/> that can be used to gain additional context information.</param>
        /// <param name="provider">An <see cref="IServiceProvider"/> that this editor can use to obtain services.</param>
        /// <param name="value">The object to edit.</param>
        /// <returns>The new value of the object. If the value of the object has not changed, this should return the same object it was passed.</returns>
        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            // A new dialog per edit, seeded with the current value's text so browsing starts
            // there.
            VistaFolderBrowserDialog dlg = new VistaFolderBrowserDialog();
            if (value != null)
            {
                dlg.SetFileName2(string.Format("{0}", value));
            }
            // Only OK replaces the value; Cancel or Abort returns the original object, which the
            // property grid treats as unchanged.
            if (dlg.ShowDialog(null) == DialogResult.OK)
            {
                return dlg.GetFileName2();
            }
            return value;
        }
    }
    #endregion
}
