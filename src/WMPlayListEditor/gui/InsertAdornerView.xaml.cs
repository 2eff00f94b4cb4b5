/*
 * Code-behind for the view that ListBoxInsertAdorner draws as its only visual child.
 */
using System.Windows;
using System.Windows.Controls;

namespace WMPlayListEditor.gui
{
    public partial class InsertAdornerView : UserControl
    {
        public InsertAdornerView()
        {
            InitializeComponent();
        }
    }
}
