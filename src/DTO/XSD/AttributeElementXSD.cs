/*
 * Holds the data of one XSD attribute declaration and renders it as a single xs:attribute tag.
 * Each property setter stores its value and then raises PropertyChanged with that property's name,
 * so bound listeners see every edit. GetText reads the current values when it is called, and it
 * writes at most one of default, fixed and use, in that order of priority. Parent is kept as an
 * untyped reference and GetText never reads it.
 */
using System;
using System.ComponentModel;

namespace FuzzyDALREBEX.DTO.XSD
{
    public class AttributeElementXSD : INotifyPropertyChanged
    {
        private string _Name;
        private XSDValueType _Type;
        private string _Default;
        private string _Fixed;
        private string _Use;
        private object _Parent;

        /// <summary>
        /// Assigning through the properties raises PropertyChanged, but no handler can be attached
        /// yet. Default, Fixed and Use start as null, so GetText writes none of them until they are
        /// set.
        /// </summary>
        public AttributeElementXSD(string pName, XSDValueType pType, object pParent)
        {
            this.Name = pName;
            this.Type = pType;
            this.Parent = pParent;
        }

        #region Properties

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

        public XSDValueType Type
        {
            get
            {
                return _Type;
            }
            set
            {
                _Type = value;
                RaisePropertyChanged("Type");
            }
        }

        public string Default
        {
            get
            {
                return _Default;
            }
            set
            {
                _Default = value;
                RaisePropertyChanged("Default");
            }
        }

        public string Fixed
        {
            get
            {
                return _Fixed;
            }
            set
            {
                _Fixed = value;
                RaisePropertyChanged("Fixed");
            }
        }

        public string Use
        {
            get
            {
                return _Use;
            }
            set
            {
                _Use = value;
                RaisePropertyChanged("Use");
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

        #endregion

        #region Functions

        public string GetText()
        {
            string Text = "";

            // Null and empty are treated alike through ?? "". Example: Name "id", Type whose
            // ToString gives "Integer", Default null, Fixed "5", Use "required" gives
            // <xs:attribute name="id" type="xs:integer" fixed="5"/>. Use is dropped because Fixed
            // is not empty.
            Text = "<xs:attribute name=\"" + this.Name + "\" type=\"xs:" + this.Type.ToString().ToLower() + "\"" + (((this.Default ?? "") != "") ? " default=\"" + this.Default + "\"" : ((this.Fixed ?? "") != "" ? " fixed=\"" + this.Fixed + "\"" : ((this.Use ?? "") != "" ? " use=\"" + this.Use + "\"" : ""))) + "/>";

            return Text;
        }

        #endregion

        #region INotifyPropertyChanged Members

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// The event fires only when at least one handler is subscribed. The argument is the
        /// property's name as written, so a misspelled name would not match the property for
        /// listeners.
        /// </summary>
        private void RaisePropertyChanged(string property)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(property));
        }

        #endregion
    }
}
