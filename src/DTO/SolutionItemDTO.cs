/*
 * Holds one entry of the solution list: a storage type, a name, a path and an arbitrary value,
 * with every property raising PropertyChanged when set so that bound views refresh. The solution
 * explorer shows these items and, on selection, makes Value its DataContext and casts it to
 * ObservableCollection<object> as the main window's active document.
 */
using System.ComponentModel;

namespace FuzzyDALREBEX.DTO
{
    public class SolutionItemDTO : INotifyPropertyChanged
    {
        private StorageType _StorageType;
        private string _Name;
        private string _Path;
        private object _Value;

        /// <summary>
        /// Assigning through the properties raises four notifications, but no handler can be
        /// attached during construction, so none of them reaches a listener.
        /// </summary>
        public SolutionItemDTO(StorageType pStorageType, string pName, string pPath, object pValue)
        {
            this.StorageType = pStorageType;
            this.Name = pName;
            this.Path = pPath;
            this.Value = pValue;
        }
        public StorageType StorageType
        {
            get { return _StorageType; }
            set
            {
                _StorageType = value;
                RaisePropertyChanged("StorageType");
            }
        }
        public string Name
        {
            get { return _Name; }
            set
            {
                _Name = value;
                RaisePropertyChanged("Name");
            }
        }
        public string Path
        {
            get { return _Path; }
            set
            {
                _Path = value;
                RaisePropertyChanged("Path");
            }
        }
        /// <summary>
        /// Typed as object; the explorer's cast yields null when the value is not an
        /// ObservableCollection&lt;object&gt;.
        /// </summary>
        public object Value
        {
            get { return _Value; }
            set
            {
                _Value = value;
                RaisePropertyChanged("Value");
            }
        }

        #region INotifyPropertyChanged Members
        public event PropertyChangedEventHandler PropertyChanged;
        private void RaisePropertyChanged(string property)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(property));
            }
        }
        #endregion
    }
}
