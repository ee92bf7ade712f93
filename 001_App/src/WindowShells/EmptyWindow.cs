/*
 * Shows a window with no behaviour of its own beyond loading its markup in InitializeComponent.
 */
using System.Windows;
using System.Runtime.CompilerServices;

namespace WindowShells
{
    public partial class EmptyWindow : Window
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public EmptyWindow()
        {
            InitializeComponent();
        }
    }
}
