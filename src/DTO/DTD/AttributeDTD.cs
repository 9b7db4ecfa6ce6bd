/*
 * Holds one attribute declaration from a DTD (its name, type and default value) and writes it back
 * as a tab-indented line through GetText. It can be built from separate parts or by splitting the
 * text of a declaration. Every property setter raises PropertyChanged so bound views follow edits,
 * and both constructors assign through those same setters.
 */
using System;
using FuzzyDALREBEX.Model;

namespace FuzzyDALREBEX.DTO.DTD
{
    public class AttributeDTD: System.ComponentModel.INotifyPropertyChanged
    {
        private string _Name;
        private DTDAttributeType _Type;
        private string _DefaultValue;
        private object _Parent;
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        public AttributeDTD(string pName, DTDAttributeType pType, string pDefaultValue, object pParent)
        {
            Name = pName;
            Type = pType;
            DefaultValue = pDefaultValue;
            Parent = pParent;
        }

        /// <summary>
        /// Splits pTag on spaces. The first token becomes the name, the next token the type, and
        /// the last token the default value, so "id CDATA #REQUIRED" gives id, CDATA and #REQUIRED.
        /// Any tokens between the type and the last one are dropped. The tag needs at least three
        /// space-separated tokens: with fewer, IndexOf returns -1 and Substring throws.
        /// </summary>
        public AttributeDTD(object pParent, string pTag)
        {
            pTag = pTag.Trim();
            Name = pTag.Substring(0, pTag.IndexOf(" "));
            pTag = pTag.Substring(Name.Length).Trim();
            Type = CommonModel.GetDTDAttributeType(pTag.Substring(0, pTag.IndexOf(" ")));
            DefaultValue = pTag.Substring(pTag.LastIndexOf(" ")).Trim();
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
        public DTDAttributeType Type
        {
            get { return _Type; }
            set
            {
                _Type = value;
                RaisePropertyChanged("Type");
            }
        }
        public string DefaultValue
        {
            get { return _DefaultValue; }
            set
            {
                _DefaultValue = value;
                RaisePropertyChanged("DefaultValue");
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

        /// <summary>
        /// Type is written by its enum ToString name, so the line follows the parsed order: tab,
        /// name, type, default.
        /// </summary>
        public string GetText()
        {
            return "\t" + Name + " " + Type.ToString() + " " + DefaultValue;
        }

        private void RaisePropertyChanged(string property)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(property));
            }
        }
    }
}
