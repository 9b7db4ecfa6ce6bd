/*
 * Stores the name and system identifier of a DOCTYPE declaration and renders them as one line of
 * text. Each property set raises PropertyChanged so bound views refresh.
 */
namespace FuzzyDALREBEX.DTO.XML
{
    public class DTDSchemaXML : System.ComponentModel.INotifyPropertyChanged
    {
        private string _Name;
        private string _Value;
        private object _Parent;
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        public DTDSchemaXML(string pName, string pValue, object pParent)
        {
            Name = pName;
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
            get{ return _Parent; }
            set
            {
                _Parent = value;
                RaisePropertyChanged("Parent");
            }
        }

        /// <summary>
        /// An empty Name stands for no declaration and yields an empty string. Otherwise, Name
        /// "note" with Value "note.dtd" gives &lt;!DOCTYPE note SYSTEM "note.dtd"&gt;.
        /// </summary>
        public string GetText()
        {
            string result = "";
            if (Name != "")
            {
                result = "<!DOCTYPE " + Name + " SYSTEM \"" + Value + "\">";
            }

            return result;
        }

        /// <summary>
        /// Handlers are invoked only when at least one is subscribed, because invoking a null event
        /// delegate throws.
        /// </summary>
        private void RaisePropertyChanged(string property)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(property));
            }
        }
    }
}
