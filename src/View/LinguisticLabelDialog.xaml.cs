/*
 * Window for editing the stored linguistic labels and the membership-function pieces of each
 * label. Labels are loaded from database storage through Command.Instance into labelList.
 * Selecting one makes it the window's DataContext, and the add, wizard and piece buttons change
 * that object in memory. Nothing reaches storage until OK, which updates the stored label with the
 * same Value or inserts it, or until Delete, which removes the label and reloads the list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Collections.ObjectModel;
using FuzzyDALREBEX.Model;
using FuzzyDALREBEX.ViewModel;
using FuzzyDALREBEX.Model.Storage;
using FuzzyDALREBEX.DTO.XML;

namespace FuzzyDALREBEX.View
{
    /// <summary>
    /// Interaction logic for LinguisticLabelDialog.xaml
    /// </summary>
    public partial class LinguisticLabelDialog : Window
    {
        /// <summary>
        /// Dependency property so the XAML can bind the label list; replacing it with a freshly
        /// loaded collection refreshes the bound list.
        /// </summary>
        public ObservableCollection<FElementXML> labelList
        {
            get { return (ObservableCollection<FElementXML>)GetValue(labelListProperty); }
            set { SetValue(labelListProperty, value); }
        }
        public static readonly DependencyProperty labelListProperty = DependencyProperty.Register("labelList", typeof(ObservableCollection<FElementXML>), typeof(LinguisticLabelDialog), new UIPropertyMetadata(null));

        /// <summary>
        /// The piece selected in FunctionList, kept as a dependency property for binding.
        /// </summary>
        public FFunctionXML activFunction
        {
            get { return (FFunctionXML)GetValue(activFunctionProperty); }
            set { SetValue(activFunctionProperty, value); }
        }
        public static readonly DependencyProperty activFunctionProperty = DependencyProperty.Register("activFunction", typeof(FFunctionXML), typeof(LinguisticLabelDialog), new UIPropertyMetadata(null));

        public LinguisticLabelDialog()
        {
            InitializeComponent();
            LoadLabelList();
        }

        void LoadLabelList()
        {
            labelList = Command.Instance.LoadFuzzyLingValue(StorageType.DB);
        }

        void InsertNewLabel(FElementXML fe)
        {
            Command.Instance.InsertFuzzyLingValue(StorageType.DB, fe);
        }

        void UpdateNewLabel(FElementXML fe)
        {
            Command.Instance.UpdateFuzzyLingValue(StorageType.DB, fe);
        }

        private void ElementList_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // A selection that is not a label, including an empty selection, sets the DataContext
            // to null, and the label-specific handlers then do nothing.
            this.DataContext = List.SelectedItem as FElementXML;
        }

        private void AddLabel_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // The new label exists only in labelList until OK stores it; any exception here is
                // swallowed.
                FElementXML fe = new FElementXML("New Element", null, null);
                labelList.Add(fe);
                this.DataContext = fe;
                List.SelectedItem = fe;
            }
            catch (Exception)
            {
            }
        }

        private void DeleteLabel_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (this.DataContext is FElementXML)
                {
                    Command.Instance.DeleteFuzzyLingValue(StorageType.DB, this.DataContext as FElementXML);
                    this.DataContext = null;
                    // Reloading replaces labelList with what storage holds, so labels that were
                    // added but not yet saved disappear.
                    LoadLabelList();
                }
            }
            catch (Exception)
            {
                MessageBox.Show("Problem is detected", "Error", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        private void FFWizard_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                if (this.DataContext is FElementXML)
                {
                    // Each wizard entry replaces all pieces with a preset shape, and its sloped
                    // parts use the a*x + b form that XQModel.Defuzzification splits at *x. Entry
                    // 1 is a rising ramp then a constant 1, 2 a constant 1 then a falling ramp, 3
                    // a rise then a fall, 4 a rise, flat top and fall, 5 a single constant 1, and
                    // 0 leaves no pieces.
                    int index = (sender as ComboBox).SelectedIndex;
                    switch (index)
                    {
                        case 0:
                            (this.DataContext as FElementXML).FFunctions.Clear();
                            break;
                        case 1:
                            (this.DataContext as FElementXML).FFunctions.Clear();
                            (this.DataContext as FElementXML).FFunctions.Add(new FFunctionXML("1/(Max-Min)*x - Min/(Max-Min)", this.DataContext as FElementXML, 0, 1));
                            (this.DataContext as FElementXML).FFunctions.Add(new FFunctionXML("1", this.DataContext as FElementXML, 1));                            
                                                        
                            break;
                        case 2:
                            (this.DataContext as FElementXML).FFunctions.Clear();
                            (this.DataContext as FElementXML).FFunctions.Add(new FFunctionXML("1", this.DataContext as FElementXML, null, 0));
                            (this.DataContext as FElementXML).FFunctions.Add(new FFunctionXML("-1/(Max-Min)*x + Max/(Max-Min)", this.DataContext as FElementXML, 0, 1));

                            break;
                        case 3:
                            (this.DataContext as FElementXML).FFunctions.Clear();
                            (this.DataContext as FElementXML).FFunctions.Add(new FFunctionXML("1/(Max-Min)*x - Min/(Max-Min)", this.DataContext as FElementXML, 0, 1));
                            (this.DataContext as FElementXML).FFunctions.Add(new FFunctionXML("-1/(Max-Min)*x + Max/(Max-Min)", this.DataContext as FElementXML, 1, 2));

                            break;
                        case 4:
                            (this.DataContext as FElementXML).FFunctions.Clear();
                            (this.DataContext as FElementXML).FFunctions.Add(new FFunctionXML("1/(Max-Min)*x - Min/(Max-Min)", this.DataContext as FElementXML, 0, 1));
                            (this.DataContext as FElementXML).FFunctions.Add(new FFunctionXML("1", this.DataContext as FElementXML,1,2));                                
                            (this.DataContext as FElementXML).FFunctions.Add(new FFunctionXML("-1/(Max-Min)*x + Max/(Max-Min)", this.DataContext as FElementXML, 2,3));

                            break;
                        case 5:
                            (this.DataContext as FElementXML).FFunctions.Clear();
                            (this.DataContext as FElementXML).FFunctions.Add(new FFunctionXML("1", this.DataContext as FElementXML,0, 1));  

                            break;
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        private void FunctionList_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            activFunction = FunctionList.SelectedItem as FFunctionXML;
        }

        private void AddFFunction_Click(object sender, RoutedEventArgs e)
        {
            // A new piece starts as the constant expression 1.
            if (this.DataContext is FElementXML)
            {
                (this.DataContext as FElementXML).FFunctions.Add(new FFunctionXML("1", this.DataContext as FElementXML));
            }
        }

        private void ButtonDeleteFFunction_Click(object sender, RoutedEventArgs e)
        {
            // The piece to remove comes from the clicked button's own DataContext.
            if (this.DataContext is FElementXML)
            {
                (this.DataContext as FElementXML).FFunctions.Remove((sender as Button).DataContext as FFunctionXML);
            }
        }

        private void btmOK_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (this.DataContext is FElementXML)
                {
                    // The check reads storage again rather than labelList. A label whose Value was
                    // changed in this window is therefore inserted as a new entry, and the old one
                    // stays stored.
                    var list = Command.Instance.LoadFuzzyLingValue(StorageType.DB); 
                    if(list.Any(w=>w.Value == (this.DataContext as FElementXML).Value))
                    {
                        UpdateNewLabel(this.DataContext as FElementXML);
                    }
                    else
                    {
                        InsertNewLabel(this.DataContext as FElementXML);
                    }

                }

                // DialogResult is set even when no label is selected; on an exception it is not
                // set and the window stays open.
                this.DialogResult = true;
            }
            catch (Exception)
            {
                MessageBox.Show("Problem is detected", "Error", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            // Clearing the DataContext ends editing, and edits already made to objects in
            // labelList are not written to storage by this window.
            this.DataContext = null;
            this.DialogResult = false;
        }
    }
}
