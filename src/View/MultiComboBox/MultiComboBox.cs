using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;

namespace FuzzyDALREBEX.View.MultiComboBox
{
    /// <summary>
    /// A combo box whose items are shown with a check box each, so that several can be chosen at
    /// once. SelectedItems holds the checked items, and the box shows them joined by commas.
    /// </summary>
    public class MultiComboBox : ComboBox
    {
        public ObservableCollection<string> SelectedItems { get; private set; }

        public MultiComboBox()
        {
            SelectedItems = new ObservableCollection<string>();
            IsEditable = true;
            IsReadOnly = true;

            // Each item is a check box with the item itself as its content.
            FrameworkElementFactory checkBox = new FrameworkElementFactory(typeof(CheckBox));
            checkBox.SetBinding(ContentControl.ContentProperty, new Binding());
            ItemTemplate = new DataTemplate { VisualTree = checkBox };

            AddHandler(ToggleButton.CheckedEvent, new RoutedEventHandler(Item_Checked));
            AddHandler(ToggleButton.UncheckedEvent, new RoutedEventHandler(Item_Unchecked));
        }

        private void Item_Checked(object sender, RoutedEventArgs e)
        {
            string item = (e.OriginalSource as FrameworkElement).DataContext as string;
            if (item != null && !SelectedItems.Contains(item))
            {
                SelectedItems.Add(item);
            }
            Text = string.Join(", ", SelectedItems);
        }

        private void Item_Unchecked(object sender, RoutedEventArgs e)
        {
            SelectedItems.Remove((e.OriginalSource as FrameworkElement).DataContext as string);
            Text = string.Join(", ", SelectedItems);
        }
    }
}
