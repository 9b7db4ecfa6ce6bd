/*
 * Models an xs:complexType node of a schema tree. It owns attributes and a mixed list of child
 * nodes and keeps an untyped reference to its parent. GetText serialises the node by asking each
 * attribute and each recognised child for its own text, so nested nodes are rendered recursively
 * in list order.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Text;

namespace FuzzyDALREBEX.DTO.XSD
{
    public class ComplexTypeXSD : INotifyPropertyChanged
    {
        private string _Name;
        private ObservableCollection<AttributeXSD> _Attributes;
        /// <summary>
        /// Typed object so that order indicators, attribute elements, elements and simple content
        /// can share one ordered list.
        /// </summary>
        private ObservableCollection<object> _Children;
        private object _Parent;

        public ComplexTypeXSD(object pParent)
        {
            // A fixed display label; GetText never writes it.
            Name = "Complex Type";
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

        public string GetText()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("<xs:complexType");

            // Attribute texts go straight after the tag name inside the opening tag, with nothing
            // inserted between them.
            if (Attributes.Count > 0)
                foreach (AttributeXSD att in Attributes)
                    sb.Append(att.GetText());

            sb.AppendLine(">");
            // Types are tested in this order; an object of any other type is skipped, and each
            // recognised child ends up on its own line.
            if (Children.Count > 0)
                foreach (object obj in Children)
                    if (obj is OrderIndicatorsXSD)
                        sb.AppendLine((obj as OrderIndicatorsXSD).GetText());
                    else if (obj is AttributeElementXSD)
                        sb.AppendLine((obj as AttributeElementXSD).GetText());
                    else if (obj is ElementXSD)
                        sb.AppendLine((obj as ElementXSD).GetText());
                    else if (obj is SimpleContentXSD)
                        sb.AppendLine((obj as SimpleContentXSD).GetText());

            // No newline follows the closing tag, so a parent that uses AppendLine supplies it.
            sb.Append("</xs:complexType>");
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
