/*
 * Holds the version, encoding and standalone settings of an XML declaration and renders them as
 * one "<?xml ... ?>" line. Every setter raises PropertyChanged, so a bound view sees each change.
 * Parent is an untyped back-reference that this class only stores. DocumentXML and DocumentXSD
 * render it when it is one of their children.
 */
using System;
using System.Text;
using System.ComponentModel;

namespace FuzzyDALREBEX.DTO
{
    public class DeclarationDTO: INotifyPropertyChanged
    {
        private string _Version;
        private DeclarationEncoding _Encoding;
        private DeclarationStandalone _Standalone;

        Object _Parent;

        /// <summary>
        /// Only pParent is required. The defaults give version 1.0 and leave encoding and
        /// standalone at Nothing, which keeps both out of the output.
        /// </summary>
        public DeclarationDTO(Object pParent, string pVersion = "1.0", DeclarationEncoding pEncoding = DeclarationEncoding.Nothing, DeclarationStandalone pStandalone = DeclarationStandalone.Nothing)
        {
            this.Version = pVersion;
            this.Encoding = pEncoding;
            this.Standalone = pStandalone;
            this.Parent = pParent;
        }

        /// <summary>
        /// Fixed and read-only, with no setter and no change event.
        /// </summary>
        public string Name
        {
            get
            {
                return "declaration";
            }
        }

        public string Version
        {
            get
            {
                return _Version;
            }

            set
            {
                _Version = value;
                RaisePropertyChanged("Version");
            }
        }

        public DeclarationEncoding Encoding
        {
            get
            {
                return _Encoding;
            }

            set
            {
                _Encoding = value;
                RaisePropertyChanged("Encoding");
            }
        }

        public DeclarationStandalone Standalone
        {
            get
            {
                return _Standalone;
            }

            set
            {
                _Standalone = value;
                RaisePropertyChanged("Standalone");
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
            // Version is always written. Encoding and standalone are added only when they are not
            // Nothing, and StringEnum.GetStringValue supplies their text. Each attribute ends with
            // a space, so with the defaults the result is <?xml version="1.0" ?>.
            string otp = "<?xml version=\"" + this.Version + "\" ";
            if (this.Encoding != DeclarationEncoding.Nothing)
            { otp += "encoding=\"" + StringEnum.GetStringValue(this.Encoding) + "\" "; }
            if (this.Standalone != DeclarationStandalone.Nothing)
            { otp += "standalone=\"" + StringEnum.GetStringValue(this.Standalone) + "\" "; }
            otp += "?>";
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
