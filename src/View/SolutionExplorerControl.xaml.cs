using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using FuzzyDALREBEX.DTO;

namespace FuzzyDALREBEX.View
{
    /// <summary>
    /// Interaction logic for SolutionExplorerControl.xaml
    /// </summary>
    public partial class SolutionExplorerControl : UserControl
    {
        public SolutionExplorerControl()
        {
            InitializeComponent();
        }

        private void SolutionList_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Items that are not SolutionItemDTO, and a cleared selection, leave the previous
            // DataContext and active document in place.
            SolutionItemDTO selectedItem = SolutionList.SelectedItem as SolutionItemDTO;
            if (selectedItem != null)
            {
                this.DataContext = selectedItem.Value;
                ((MainWindow)Window.GetWindow(this)).ActivDocument = selectedItem.Value as ObservableCollection<object>;
            }
        }
    }
}
