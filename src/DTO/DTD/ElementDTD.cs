using FuzzyDALREBEX.DTO.XML;
using System;
using System.ComponentModel;

namespace FuzzyDALREBEX.DTO.DTD
{
    public class ElementDTD: INotifyPropertyChanged
    {
        private string _Name;
        private string _Value;
        private Object _Parent;

        public ElementDTD(string pName, string pValue, Object pParent)
        {
            this.Name = pName;
            this.Value = pValue;
            this.Parent = pParent;
        }

        /// <summary>
        /// Parses a declaration such as &lt;!ELEMENT note (to,from)&gt;. Name is the text up to the
        /// first space ("note") and Value is the whole content model as written, up to the final
        /// "&gt;" ("(to,from)", "EMPTY", "(a, (b | c)*)"). The tag needs a space after the name, or
        /// Substring throws.
        /// </summary>
        public ElementDTD(Object pParent, string pTag)
        {
            pTag = pTag.Substring("<!ELEMENT".Length).Trim();
            int o = pTag.IndexOf(" ");
            Name = pTag.Substring(0, o);
            Value = pTag.Substring(o, pTag.Length - o - 1).Trim();
            Parent = pParent;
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

        public object Parent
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
            string otp = "";
            // A blank name gives an empty string, so an unnamed element adds no declaration. Name
            // must not be null. Value holds its parentheses, if any, and is written as it is.
            if (this.Name.Trim() != "")
            {
                otp = "<!ELEMENT " + this.Name + " " + this.Value + ">";
            }
            return otp;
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
