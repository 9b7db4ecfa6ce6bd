/*
 * Code-behind for the graphic editor view: selecting a tree item makes it both this control's
 * DataContext and the host window's active object, and a button forces a layout pass.
 */
using System.Windows;
using System.Windows.Controls;
using FuzzyDALREBEX.ViewModel;
using System.Xml.Serialization;
using System.Xml.Xsl;
using System.Xml.Schema;

namespace FuzzyDALREBEX.View
{
    /// <summary>
    /// Logique d'interaction pour GraphicEditorUserControl.xaml
    /// </summary>  

    public partial class GraphicEditorUserControl : System.Windows.Controls.UserControl
    {
        public GraphicEditorUserControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// update of the usercontrol when we select an item
        /// </summary>
        private void GraphicTreeView_SelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            DataContext = e.NewValue;
            ((MainWindow)Window.GetWindow(this)).ActivObject = e.NewValue;
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            UpdateLayout();
        }
    }
}
