/*
 * A bindable record of a name, a value, a priority and a threshold. Each setter stores its value
 * and raises PropertyChanged with the property's name. The class has no rendering, parsing or
 * validation of its own.
 */
using System.ComponentModel;

namespace FuzzyDALREBEX.DTO.XQuery
{
    public class FElementXQ : INotifyPropertyChanged
    {
        string _Name;
        string _Value;
        double _Priority;
        double _Threshold;

        /// <summary>
        /// Leaves Name and Value null and both doubles at 0 until a caller assigns them.
        /// </summary>
        public FElementXQ()
        {
        }


        public string Name
        {
            get
            {
                return _Name;
            }

            set
            {
                _Name = value;
                RaisePropertyChanged("Name");
            }
        }

        public string Value
        {
            get
            {
                return _Value;
            }

            set
            {
                _Value = value;
                RaisePropertyChanged("Value");
            }
        }

        public double Priority
        {
            get
            {
                return _Priority;
            }

            // Any double is accepted, including negative numbers or NaN, because no range check is
            // made. The same holds for Threshold.
            set
            {
                _Priority = value;
                RaisePropertyChanged("Priority");
            }
        }

        public double Threshold
        {
            get
            {
                return _Threshold;
            }

            set
            {
                _Threshold = value;
                RaisePropertyChanged("Threshold");
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;
        private void RaisePropertyChanged(string property)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(property));
            }
        }
    }
}
