/*
 * Models an xs:simpleType node in an XSD tree, shaped like the simple-content node: observable
 * attribute and child collections, an untyped parent link, and PropertyChanged raised on every
 * property set. GetText turns the node into markup.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Text;

namespace FuzzyDALREBEX.DTO.XSD
{
    public class SimpleTypeXSD : System.ComponentModel.INotifyPropertyChanged
    {
        private string _Name;
        private ObservableCollection<AttributeXSD> _Attributes;
        private ObservableCollection<object> _Children;
        private object _Parent;
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        public SimpleTypeXSD(object pParent)
        {
            // GetText writes this default label, space included, as the name attribute until Name
            // is changed.
            Name = "Simple Type";
            Attributes = new ObservableCollection<AttributeXSD>();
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

        public ObservableCollection<AttributeXSD> Attributes
        {
            get { return _Attributes; }
            set
            {
                _Attributes = value;
                RaisePropertyChanged("Attributes");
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
        /// Writes Name as the name attribute, appends each attribute's text right after it, and
        /// ends the open tag with a line break. Only RestrictionXSD children are emitted, each on
        /// its own line, and any other child object is ignored. For Name "size" with one
        /// restriction child, the output is the open tag with name="size", then the restriction's
        /// text, then &lt;/xs:simpleType&gt; with no trailing newline.
        /// </summary>
        public string GetText()
        {
            StringBuilder output = new StringBuilder();
            output.Append("<xs:simpleType");
            output.Append(" name=\"" + Name + "\"");
            
            if (Attributes.Count > 0)
            {
                foreach (AttributeXSD attr in Attributes)
                {
                    output.Append(attr.GetText());
                }
            }

            output.AppendLine(">");

            if (Children.Count > 0)
            {
                foreach (object child in Children)
                {
                    if (child is RestrictionXSD)
                    {
                        output.AppendLine((child as RestrictionXSD).GetText());
                    }
                }
            }

            output.Append("</xs:simpleType>");

            return output.ToString();
        }

        /// <summary>
        /// Subscribers are checked first because invoking a null event delegate throws.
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
