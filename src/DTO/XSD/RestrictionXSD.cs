/*
 * Models an xs:restriction node whose base type comes from an XSDValueType and whose children are
 * PatternXSD facets. GetText writes the opening tag with its base attribute, each pattern on its
 * own line, then the closing tag. Every setter raises PropertyChanged, and Parent is an untyped
 * back-reference this class only stores.
 */
using System;
using System.Linq;
using System.Text;
using System.Collections.ObjectModel;
using System.ComponentModel;

namespace FuzzyDALREBEX.DTO.XSD
{
    public class RestrictionXSD: INotifyPropertyChanged
    {
        private string _Name;
        private XSDValueType _Base;
        private ObservableCollection<Object> _Children;

        Object _Parent;

        public RestrictionXSD(XSDValueType pType, Object pParent)
        {
            // A fixed label, not used by GetText.
            Name = "Restriction";
            Base = pType;
            Children = new ObservableCollection<Object>();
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

        public XSDValueType Base
        {
            get
            {
                return _Base;
            }

            set
            {
                _Base = value;
                RaisePropertyChanged("Base");
            }
        }

        public ObservableCollection<Object> Children
        {
            get
            {
                return _Children;
            }

            set
            {
                _Children = value;
                RaisePropertyChanged("Children");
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
            StringBuilder otp = new StringBuilder();
            otp.Append("<xs:restriction");
            // As in ExtensionXSD, the base is the lower-cased enum member name with an xs: prefix.
            otp.Append(" base=\"xs:" + this.Base.ToString().ToLower() + "\"");
            otp.AppendLine(">");
            if (this.Children.Count > 0)
            {
                // The foreach casts each child to PatternXSD. Every child must therefore be a
                // PatternXSD, or the loop throws InvalidCastException when it reaches the first
                // child of another type.
                foreach (PatternXSD co in this.Children)
                {
                    otp.AppendLine(co.GetText());
                }
            }
            // The text ends without a newline, so the caller adds the line break.
            otp.Append("</xs:restriction>");
            return otp.ToString();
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
