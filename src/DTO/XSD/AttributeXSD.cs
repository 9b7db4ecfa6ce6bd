/*
 * Holds one name/value pair and its untyped parent, raising PropertyChanged when either changes.
 * GetText renders the pair as attribute text meant to follow a tag name inside an opening tag.
 */
using System;
using System.ComponentModel;

namespace FuzzyDALREBEX.DTO.XSD
{
    public class AttributeXSD: INotifyPropertyChanged
    {
        private string _Name;
        private string _Value;
        Object _Parent;

        public AttributeXSD(string pName, string pValue, Object pParent)
        {
            Name = pName;
            Value = pValue;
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
            // The leading space separates the result from the tag name or from the previous
            // attribute. Name "id" with Value "x1" gives  id="x1". Value is inserted as it is, and
            // a null Name or Value is written as empty text.
            return " " + Name + "=\"" + Value +"\"";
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
