/*
 * Holds a document name and raises PropertyChanged whenever that name is replaced, so bound views
 * can show the current value.
 */
using System.ComponentModel;

namespace FuzzyDALREBEX.DTO.XQuery
{
    public class DocumentXQ : INotifyPropertyChanged
    {
        private string _Name;

        /// <summary>
        /// The name passes through the setter, but no handler can be attached yet, so that
        /// notification is not observed.
        /// </summary>
        public DocumentXQ(string pName)
        {
            Name = pName;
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

        public string GetText()
        {
            return "";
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
