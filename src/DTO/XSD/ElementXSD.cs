/*
 * Models an xs:element node of a schema tree. The properties hold the element's attributes as
 * plain strings, apart from Type, and every setter raises PropertyChanged so that bound editors
 * refresh. Children holds nested type definitions and Parent an untyped back-reference; GetText
 * turns the node into text, recursing into each ComplexTypeXSD or SimpleTypeXSD child so that a
 * whole subtree is serialised in one call.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Text;

namespace FuzzyDALREBEX.DTO.XSD
{
    /// <summary>
    /// <element 
    /// name="NCName" 
    /// type="QName " 
    /// default="anySimpleType" 
    /// fixed="anySimpleType"
    /// nillable="true|false" 
    /// abstract="true|false" 
    /// block="#all|list of (extension|restriction|substitution)"
    /// final="#all|list of (extension|restriction|substitution)"
    /// form="qualified|unqualified"
    /// id="ID" 
    /// maxOccurs="nonNegativeInteger|unbounded" 
    /// minOccurs="nonNegativeInteger"
    /// ref="QName" 
    /// substitutionGroup="QName"
    /// any attributes
    /// >
    ///   <annotation/>
    ///   <complexType/>
    /// </element>
    /// </summary>
    public class ElementXSD : INotifyPropertyChanged
    {
        private string _Name;
        private string _ElementName;
        private string _Ref;
        private XSDValueType _Type;
        private string _Default;
        private string _Fixed;
        /// <summary>
        /// Occurrence bounds are kept as strings and written verbatim, so "unbounded" or "0" pass
        /// through unchanged and nothing checks that they are numbers.
        /// </summary>
        private string _MinOccurs;
        private string _MaxOccurs;
        /// <summary>
        /// Typed object so that complex and simple type definitions can share one ordered list; its
        /// order is the output order.
        /// </summary>
        private ObservableCollection<object> _Children;
        private object _Parent;

        /// <summary>
        /// Every string property starts null, so a fresh element serialises with none of the string
        /// attributes; Children starts empty rather than null, which GetText relies on when it
        /// reads Count.
        /// </summary>
        public ElementXSD(object pParent)
        {
            // Name is a fixed display label; the schema name attribute comes from ElementName
            // instead, and GetText never writes Name.
            Name = "Element";
            Children = new ObservableCollection<object>();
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

        public string ElementName
        {
            get { return _ElementName; }
            set
            {
                _ElementName = value;
                RaisePropertyChanged("ElementName");
            }
        }

        public string Ref
        {
            get { return _Ref; }
            set
            {
                _Ref = value;
                RaisePropertyChanged("Ref");
            }
        }

        public XSDValueType Type
        {
            get { return _Type; }
            set
            {
                _Type = value;
                RaisePropertyChanged("Type");
            }
        }

        public string Default
        {
            get { return _Default; }
            set
            {
                _Default = value;
                RaisePropertyChanged("Default");
            }
        }

        public string Fixed
        {
            get { return _Fixed; }
            set
            {
                _Fixed = value;
                RaisePropertyChanged("Fixed");
            }
        }

        public string MinOccurs
        {
            get { return _MinOccurs; }
            set
            {
                _MinOccurs = value;
                RaisePropertyChanged("MinOccurs");
            }
        }

        public string MaxOccurs
        {
            get { return _MaxOccurs; }
            set
            {
                _MaxOccurs = value;
                RaisePropertyChanged("MaxOccurs");
            }
        }



        public ObservableCollection<object> Children
        {
            get { return _Children; }
            set
            {
                _Children = value;
                RaisePropertyChanged("Children");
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
        /// The attributes are written in a fixed order: name, ref, type, default, fixed, minOccurs,
        /// maxOccurs; a null or empty one is left out. Every value is inserted without escaping.
        /// </summary>
        public string GetText()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("<xs:element");
            // A value of only spaces is neither null nor "", so it is still written, for example
            // name=" ".
            if (ElementName != null && ElementName != "")
                sb.Append(" name=\"" + ElementName.ToString() + "\"");
            if (Ref != null && Ref != "")
                sb.Append(" ref=\"" + Ref + "\"");
            // The value is prefixed with the xs namespace and lower-cased, so a Type whose text is
            // "String" produces type="xs:string".
            if (Type != null)
                sb.Append(" type=\"xs:" + Type.ToString().ToLower() + "\"");
            if (Default != null && Default != "")
                sb.Append(" default=\"" + Default + "\"");
            if (Fixed != null && Fixed != "")
                sb.Append(" fixed=\"" + Fixed + "\"");
            if (MinOccurs != null && MinOccurs != "")
                sb.Append(" minOccurs=\"" + MinOccurs + "\"");
            if (MaxOccurs != null && MaxOccurs != "")
                sb.Append(" maxOccurs=\"" + MaxOccurs + "\"");
            // The opening tag always ends with a line break, even when no children follow, so an
            // element without children becomes two lines: the opening tag and "</xs:element>".
            sb.AppendLine(">");
            // Only ComplexTypeXSD and SimpleTypeXSD children are written. Any other object in
            // Children is skipped without notice.
            if (Children.Count > 0)
                foreach (object obj in Children)
                    if (obj is ComplexTypeXSD)
                        sb.AppendLine((obj as ComplexTypeXSD).GetText());
                    else if (obj is SimpleTypeXSD)
                        sb.AppendLine((obj as SimpleTypeXSD).GetText());
            // No newline follows, leaving the parent's AppendLine to end the line.
            sb.Append("</xs:element>");
            return sb.ToString();
        }

        #region INotifyPropertyChanged Members
        public event PropertyChangedEventHandler PropertyChanged;
        private void RaisePropertyChanged(string property)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(property));
            }
        }
        #endregion
    }
}
