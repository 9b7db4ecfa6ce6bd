/*
 * Models an xs:simpleContent node in an XSD tree. Its attributes and child nodes sit in observable
 * collections, and GetText walks both to build the element's markup. The parent is held as an
 * untyped object, so the node can hang under any container. Each property set raises
 * PropertyChanged for bound views.
 */
using System.Collections.ObjectModel;
using System.Linq;
using System.Text;

namespace FuzzyDALREBEX.DTO.XSD
{
    public class SimpleContentXSD : System.ComponentModel.INotifyPropertyChanged
    {
        private string _Name;
        private ObservableCollection<AttributeXSD> _Attributes;
        private ObservableCollection<object> _Children;
        private object _Parent;
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        public SimpleContentXSD(object pParent)
        {
            // Name is only a display label, and GetText never writes it.
            Name = "Simple Content";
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
        /// Builds the open tag with each attribute's text appended directly after the tag name,
        /// then writes one line per child, then the closing tag with no trailing newline so the
        /// caller controls line breaks. Children that are neither RestrictionXSD nor ExtensionXSD
        /// are skipped without error. Attributes and Children must be non-null when this runs,
        /// because their setters accept any value.
        /// </summary>
        public string GetText()
        {
            StringBuilder output = new StringBuilder();
            output.Append("<xs:simpleContent");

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
                    else if (child is ExtensionXSD)
                    {
                        output.AppendLine((child as ExtensionXSD).GetText());
                    }
                }
            }

            output.Append("</xs:simpleContent>");

            return output.ToString();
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
