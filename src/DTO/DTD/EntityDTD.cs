using System;
using System.ComponentModel;

namespace FuzzyDALREBEX.DTO.DTD
{
    public class EntityDTD: INotifyPropertyChanged
    {
        private string _Name;
        private string _Value;
        private Object _Parent;

        public EntityDTD(string pName, string pValue, Object pParent)
        {
            this.Name = pName;
            this.Value = pValue;
            this.Parent = pParent;
        }

        /// <summary>
        /// Parses a declaration such as &lt;!ENTITY writer "Donald Duck."&gt;. Name is the text up to
        /// the first space ("writer") and Value is the text between the first and the last double
        /// quote ("Donald Duck.").
        /// </summary>
        public EntityDTD(Object pParent, string pTag)
        {
            pTag = pTag.Substring("<!ENTITY".Length).Trim();
            int o = pTag.IndexOf(" ");
            Name = pTag.Substring(0, o);
            Value = pTag.Substring(pTag.IndexOf("\"") + 1, pTag.LastIndexOf("\"") - pTag.IndexOf("\"") - 1);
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
            // A blank name gives an empty string, as for ElementDTD.
            if (this.Name.Trim() != "")
            {
                otp = "<!ENTITY " + this.Name + " \"" + this.Value + "\">";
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
