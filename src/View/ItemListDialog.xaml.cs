/*
 * Modal WPF dialog that lets the user pick one string from documentList, a dependency property so
 * the XAML list can bind to it. OK copies the chosen value into Selected and closes with true;
 * Cancel closes with false, so callers read Selected only after a true result.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Collections.ObjectModel;

namespace FuzzyDALREBEX.View
{
	/// <summary>
	/// Interaction logic for ItemListDialog.xaml
	/// </summary>
	public partial class ItemListDialog : Window
	{
        public static readonly DependencyProperty documentListProperty = DependencyProperty.Register("documentList", 
                                                                              typeof(ObservableCollection<String>),
                                                                              typeof(ItemListDialog), new UIPropertyMetadata(null));

        public ObservableCollection<String> documentList
        {
            get { return (ObservableCollection<String>)GetValue(documentListProperty); }
            set { SetValue(documentListProperty, value); }
        }

        public String Selected { get; set; }

		public ItemListDialog()
		{ 
            this.InitializeComponent();		 
		}

        private void btmOK_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // With no selection SelectedValue is null and ToString throws, which the catch
                // below turns into a prompt while leaving the dialog open.
                Selected = SolutionList.SelectedValue.ToString();
                // An empty-string item keeps the dialog open with no message.
                if (Selected != "")
                {
                    this.DialogResult = true;
                }
            }
            catch (Exception)
            {
                MessageBox.Show("Please, select item in list", "Error", MessageBoxButton.OK, MessageBoxImage.Stop);
            }
        }

        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            this.DialogResult = false;
        }
	}
}
