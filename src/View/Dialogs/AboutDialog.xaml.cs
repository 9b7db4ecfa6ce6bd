using System.Windows;
using System.Windows.Controls;

namespace FuzzyDALREBEX.View.Dialogs
{
    /// <summary>
    /// Interaction logic for AboutDialog.xaml
    /// </summary>
    public partial class AboutDialog : Window
    {
        /// <summary>
        /// The window holds only an empty grid, so nothing is shown in it.
        /// </summary>
        public AboutDialog()
        {
            InitializeComponent();
        }
    }
}
