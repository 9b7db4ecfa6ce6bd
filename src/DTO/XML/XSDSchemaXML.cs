/*
 * Pairs a schema text Value with the DocumentXML it belongs to and raises PropertyChanged on each
 * change. GetText returns an empty string whatever Value holds, so rendering this object adds
 * nothing to the output.
 */
using System.ComponentModel;

namespace FuzzyDALREBEX.DTO.XML
{
    public class XSDSchemaXML: INotifyPropertyChanged
    {
        string _Value;
        DocumentXML _Parent;

        public XSDSchemaXML(string pValue, DocumentXML pParent)
        {
            this.Value = pValue;
            this.Parent = pParent;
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

        public DocumentXML Parent
        {
            get
            {
                return _Parent;
            }

            set
            {
                _Parent = value;
                RaisePropertyChanged("Parent");
            }
        }

        public string GetText()
        {
            // Neither Value nor Parent is read here.
            return "";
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
