/*
 * Models an xs:pattern facet of a schema tree: it keeps the pattern text and an untyped parent
 * reference, raises PropertyChanged on each assignment, and serialises itself as a single
 * self-closing tag.
 */
using System.ComponentModel;

namespace FuzzyDALREBEX.DTO.XSD
{
    public class PatternXSD : INotifyPropertyChanged
    {
        private string _Name;
        private string _Value;
        private object _Parent;

        public PatternXSD(string pValue, object pParent)
        {
            // A fixed display label, not written by GetText.
            Name = "Pattern";
            Value = pValue;
            Parent = pParent;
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
        public object Parent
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
            // Value is inserted verbatim with no escaping of quotes or ampersands; a null Value
            // concatenates as empty, giving <xs:pattern value=""/>.
            return "<xs:pattern value=\"" + Value + "\"/>";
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
