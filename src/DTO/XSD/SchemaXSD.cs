/*
 * Models an xs:schema element of an XSD document and renders it back to XSD text. It holds an
 * attribute list and an ordered list of child nodes, and belongs to a parent DocumentXSD. Every
 * property setter raises PropertyChanged so bound views refresh when a property is replaced, while
 * changes inside the collections are reported by the ObservableCollections themselves. GetText
 * writes the opening tag with its attributes, then one line per supported child, then the closing
 * tag.
 */
using System.Linq;
using System.Text;
using System.ComponentModel;
using System.Collections.ObjectModel;

namespace FuzzyDALREBEX.DTO.XSD
{   
    public class SchemaXSD : INotifyPropertyChanged
    {
        private string _Name;
        private ObservableCollection<AttributeXSD> _Attributes;
        /// <summary>
        /// Children are typed as object; GetText renders only IncludeXSD, ElementXSD and
        /// ComplexTypeXSD items and silently skips any other type.
        /// </summary>
        private ObservableCollection<object> _Children;
        private DocumentXSD _Parent;

        public SchemaXSD(string pName, DocumentXSD pParent)
        {
            this.Name = pName;
            this.Attributes = new ObservableCollection<AttributeXSD>();
            this.Children = new ObservableCollection<object>();
            this.Parent = pParent;
        }

        public string Name
        {
            get { return this._Name; }
            set 
            { 
                this._Name = value;
                RaisePropertyChanged("Name");
            }
        }

        public ObservableCollection<AttributeXSD> Attributes
        {
            get { return this._Attributes; }
            set
            {
                this._Attributes = value;
                RaisePropertyChanged("Attributes");
            }
        }

        public ObservableCollection<object> Children
        {
            get { return this._Children; }
            set
            {
                this._Children = value;
                RaisePropertyChanged("Children");
            }
        }

        public DocumentXSD Parent
        {
            get { return this._Parent; }
            set
            {
                this._Parent = value;
                RaisePropertyChanged("Parent");
            }
        }

        public string GetText()
        {
            StringBuilder sb = new StringBuilder();
            // Attribute text is appended straight after "<xs:schema" with no separator, so each
            // AttributeXSD.GetText must supply its own leading space.
            sb.Append("<xs:schema");
            if(this.Attributes.Count > 0)
            {
                foreach(AttributeXSD att in this.Attributes)
                {
                    sb.Append(att.GetText());
                }
            }
            sb.AppendLine(">");
            // Collection order is output order; with no attributes or children the result is
            // "<xs:schema>", a line break, then "</xs:schema>".
            if (this.Children.Count > 0)
            {
                foreach (object child in this.Children)
                {
                    if (child is IncludeXSD)
                        sb.AppendLine((child as IncludeXSD).GetText());

                    else if (child is ElementXSD)
                        sb.AppendLine((child as ElementXSD).GetText());

                    else if (child is ComplexTypeXSD)
                        sb.AppendLine((child as ComplexTypeXSD).GetText());
                }
            }
            sb.Append("</xs:schema>");

            return sb.ToString();
        }

        public event PropertyChangedEventHandler PropertyChanged;

        private void RaisePropertyChanged(string property)
        {
            // The null check means nothing is raised while no handler is attached, as during the
            // constructor.
            if (this.PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(property));
            }
        }        
    }
}
