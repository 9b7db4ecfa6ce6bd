using System.Windows;

namespace FuzzyDALREBEX.View.Dialogs
{
    /// <summary>
    /// Dialog for the database connection string, which it gets as DataContext
    /// </summary>
    public partial class DBSettingsDialog : Window
    {
        public string InputText { get; set; }

        public DBSettingsDialog()
        {
            InitializeComponent();
        }

        private void btmOK_Click(object sender, RoutedEventArgs e)
        {
            InputText = tbInputText.Text;
            DialogResult = true;
        }

        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = false;
        }
    }
}
