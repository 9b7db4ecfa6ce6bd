using System;
using System.ComponentModel;
using System.Globalization;

namespace FuzzyDALREBEX.DTO.XML
{
    /// <summary>
    /// A membership function of a fuzzy element. Value is the function text, and it may contain Min
    /// and Max tokens for the bounds.
    /// </summary>
    public class FFunctionXML : INotifyPropertyChanged
    {
        private string _Value;
        private string _MatxValue;
        private double? _MinValue;
        private double? _MaxValue;
        private FElementXML _Parent;

        public FFunctionXML(string pValue, FElementXML pParent, double? pMinValue = null, double? pMaxValue = null)
        {
            Value = pValue;
            Parent = pParent;
            MinValue = pMinValue;
            MaxValue = pMaxValue;
        }

        public string Name
        {
            get { return "function"; }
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

        public string MatxValue
        {
            get{
                // This is rebuilt on every read and raises no change notification when the bounds
                // change. For example, Value "trap(Min,Max)" with bounds 1 and 5 gives
                // "trap(1,5)". The replacement is case-sensitive, so Value must not be null. The
                // doubles are formatted with the invariant culture, so 0.5 stays "0.5".
                _MatxValue = Value.Replace("Min",MinValue?.ToString(CultureInfo.InvariantCulture)).Replace("Max",MaxValue?.ToString(CultureInfo.InvariantCulture));
                return _MatxValue;
            }
        }

        public double? MinValue
        {
            get { return _MinValue; }
            set
            {
                _MinValue = value;
                RaisePropertyChanged("MinValue");
            }
        }
        public double? MaxValue
        {
            get { return _MaxValue; }
            set
            {
                _MaxValue = value;
                RaisePropertyChanged("MaxValue");
            }
        }

        public FElementXML Parent
        {
            get { return _Parent; }
            set
            {
                _Parent = value;
                RaisePropertyChanged("Parent");
            }
        }


        public string GetText()
        {
            string txt = "<function";
                // A bound is written only when it has a value, again in invariant-culture format.
                if (MinValue != null)
                    txt = txt + " minValue=\"" + MinValue.Value.ToString(CultureInfo.InvariantCulture) + "\"";
                if (MaxValue != null)
                    txt = txt + " maxValue=\"" + MaxValue.Value.ToString(CultureInfo.InvariantCulture) + "\"";
            txt = txt + ">";
            txt = txt + Value + "</function>";
            return txt;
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
