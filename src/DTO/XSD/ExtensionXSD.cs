/*
 * Models an xs:extension node whose base type comes from an XSDValueType and whose children are
 * patterns, attributes or elements. GetText writes the opening tag with its base attribute, then
 * each child's text on its own line, then the closing tag. Every setter raises PropertyChanged,
 * and Parent is an untyped back-reference this class only stores.
 */
using System;
using System.Linq;
using System.Text;
using System.Collections.ObjectModel;
using System.ComponentModel;

namespace FuzzyDALREBEX.DTO.XSD
{
    public class ExtensionXSD: INotifyPropertyChanged
    {
        private string _Name;
        private XSDValueType _Base;
        private ObservableCollection<Object> _Children;

        Object _Parent;

        public ExtensionXSD(XSDValueType pType, Object pParent)
        {
            // A fixed label, not used by GetText.
            Name = "Extension";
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
            otp.Append("<xs:extension");
            // The base type is the enum member's name in lower case with an xs: prefix. A member
            // named Decimal would give base="xs:decimal".
            otp.Append(" base=\"xs:" + this.Base.ToString().ToLower() + "\"");
            otp.AppendLine(">");
            // With no children the result is the opening tag, a newline and </xs:extension>.
            if (this.Children.Count > 0)
            {
                foreach (object co in this.Children)
                {
                    // The type tests run in this order, and the first match decides which GetText
                    // is called. Children of any other type are skipped.
                    if (co is PatternXSD) { otp.AppendLine((co as PatternXSD).GetText()); }
                    else if (co is AttributeElementXSD) { otp.AppendLine((co as AttributeElementXSD).GetText()); }
                    else if (co is ElementXSD) { otp.AppendLine((co as ElementXSD).GetText()); }
                }
            }
            // Append rather than AppendLine, so the text ends without a newline and the parent
            // decides the line break.
            otp.Append("</xs:extension>");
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
