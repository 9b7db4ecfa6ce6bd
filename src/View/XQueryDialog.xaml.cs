/*
 * Dialog for writing and running queries against stored XML documents, with controls for new,
 * open, save, delete and execute. Stored queries and the document list all come from the shared
 * ViewModel.Command.Instance. Open and Delete show an ItemListDialog, and Save shows a
 * TextInputDialog. Each acts only when that child dialog returns true.
 */
using FuzzyDALREBEX.ViewModel;
using System;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;

namespace FuzzyDALREBEX.View
{
    /// <summary>
    /// Interaction logic for XQueryDialog.xaml
    /// </summary>
    public partial class XQueryDialog: Window
    {

        /// <summary>
        /// Dependency-property wrapper, so XAML bindings can see the list of document names.
        /// </summary>
        public ObservableCollection<string> documentList
        {
            get { return (ObservableCollection<string>) GetValue(documentListProperty); }
            set { SetValue(documentListProperty, value); }
        }

        public XQueryDialog()
        {
            InitializeComponent();

            View.MultiComboBox.DataSource source = new View.MultiComboBox.DataSource();
            // The window's DataContext becomes a MultiComboBox.DataSource, which binding paths in
            // this window resolve against.
            DataContext = source;
            // Filled once, when the window is built. Documents added later do not appear until the
            // dialog is opened again.
            documentList = ViewModel.Command.Instance.GetXMLList();
        }

        /// <summary>
        /// Registered with a null default, so the list is empty until the constructor assigns it.
        /// </summary>
        public static readonly DependencyProperty documentListProperty
          = DependencyProperty.Register("documentList", typeof(ObservableCollection<string>),
            typeof(XQueryDialog), new UIPropertyMetadata(null));

        private void New_Click(object sender, RoutedEventArgs e)
        {
            teQuery.Text = "";
            teResult.Text = "";
        }

        private void Open_Click(object sender, RoutedEventArgs e)
        {
            ItemListDialog wnd = new ItemListDialog();
            wnd.documentList = ViewModel.Command.Instance.GetXQList();
            bool? result = wnd.ShowDialog();
            if (result == true && result.HasValue)
            {
                // Loads the stored query text by the chosen name and clears the previous result,
                // so an old result never shows beside a different query.
                teQuery.Text = ViewModel.Command.Instance.GetXQ(wnd.Selected);
                teResult.Text = "";
            }
        }

        private void Save_Click(object sender, RoutedEventArgs e)
        {
            TextInputDialog wnd = new TextInputDialog("Save XQuery", "Enter Name", "");
            bool? result = wnd.ShowDialog();
            if (result == true && result.HasValue)
            {
                // Stores the editor text under the entered name.
                ViewModel.Command.Instance.SaveXQ(wnd.InputText, teQuery.Text);
            }
        }

        private void Delete_Click(object sender, RoutedEventArgs e)
        {
            ItemListDialog wnd = new ItemListDialog();
            wnd.documentList = ViewModel.Command.Instance.GetXQList();
            bool? result = wnd.ShowDialog();
            if (result == true && result.HasValue)
            {
                // Removes the stored query with the selected name. The editor text is left as it
                // is.
                ViewModel.Command.Instance.DeleteXQ(wnd.Selected);
            }
        }

        private void Execute_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // The as-cast gives null if SelectedItems is not an ObservableCollection<string>,
                // and that null is passed to RunQuery.
                ObservableCollection<string> list = cbDocumentList.SelectedItems as ObservableCollection<string>;
                string result = ViewModel.Command.Instance.RunQuery(list, teQuery.Text);
                // Puts a line break between adjacent tags for display. "<a><b/></a>" becomes three
                // lines: <a>, <b/> and </a>.
                teResult.Text = result.Replace("><", ">\n<");
            }
            catch (Exception )
            {
                // Any exception from the cast, the query or the formatting ends here. Only this
                // generic message is shown, and the exception's details are dropped.
                MessageBox.Show("Query is not executed.", "Error", MessageBoxButton.OK, MessageBoxImage.Error);
            }

        }
    }
}
