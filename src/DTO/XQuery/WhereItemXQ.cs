/*
 * Holds one where item as a name, a textual value and two numbers, priority and threshold, each
 * raising PropertyChanged when assigned so that bound editors stay in step.
 */
using FuzzyDALREBEX.DTO.XML;
using System.ComponentModel;

namespace FuzzyDALREBEX.DTO.XQuery
{
    public class WhereItemXQ : INotifyPropertyChanged
    {
        private string _Name;
        private string _Value;
        private double _Priority;
        private double _Threshold;

        /// <summary>
        /// Leaves every field at its default until set: Name and Value are null, Priority and
        /// Threshold are 0.0.
        /// </summary>
        public WhereItemXQ()
        {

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

        public string Value
        {
            get { return _Value; }
            set
            {
                _Value = value;
                RaisePropertyChanged("Value");
            }
        }

        public double Priority
        {
            get { return _Priority; }
            // The setter accepts any double, including negatives or NaN, and notifies even when
            // the new value equals the old one.
            set
            {
                _Priority = value;
                RaisePropertyChanged("Priority");
            }
        }

        public double Threshold
        {
            get { return _Threshold; }
            set
            {
                _Threshold = value;
                RaisePropertyChanged("Threshold");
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
