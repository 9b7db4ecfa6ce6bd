/*
 * Wraps a single CDATA text value for data binding, raising PropertyChanged with the name Value
 * whenever it is assigned.
 */
namespace FuzzyDALREBEX.DTO.XML
{
    public class CDataXML : System.ComponentModel.INotifyPropertyChanged
    {


        private string _Value;
        public string Value
        {
            get { return _Value; }
            set { _Value = value; RaisePropertyChanged("Value"); }
        }

        #region Notify Property Changed
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Skips raising when no handler is subscribed; otherwise passes this object as the sender.
        /// </summary>
        private void RaisePropertyChanged(string property)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(property));
            }
        }
        #endregion
    }
}
