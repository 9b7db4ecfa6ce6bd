/*
 * Modal prompt that shows a title, a message and a prefilled text box, and returns the entered
 * text through InputText on confirmation.
 */
using System.Windows;

namespace FuzzyDALREBEX.View
{

    /// <summary>
    /// Dialog for input of new column name
    /// </summary>
    public partial class TextInputDialog : Window
    {
        public string InputText { get; set; }

        public TextInputDialog(string pTitle, string pMessage, string pInputText)
        {
            InitializeComponent();

            Title = pTitle;
            tblMessageBox.Text = pMessage;
            tbInputText.Text = pInputText;
        }

        // Add new column
        private void btmOK_Click(object sender, RoutedEventArgs e)
        {
            // InputText is updated even when the text is empty, but DialogResult is then left
            // unset, so the dialog stays open.
            InputText = tbInputText.Text;

            if (InputText != "")
            {
                DialogResult = true;
            }
        }

        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = false;
        }
    }
}
