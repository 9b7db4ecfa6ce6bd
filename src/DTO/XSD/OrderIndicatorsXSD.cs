/*
 * Models one XSD order indicator node (all, choice or sequence) for a tree that a data-bound view
 * can show, and renders it as schema text. Each property setter raises PropertyChanged, so a bound
 * view updates when the node's type, children or parent is swapped. GetText writes the opening
 * tag, then each child's own text on its own line, then the closing tag.
 */
using System;
using System.Linq;
using System.Text;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows;

namespace FuzzyDALREBEX.DTO.XSD {
    public class OrderIndicatorsXSD : INotifyPropertyChanged {
        private string _Name;
        private XSDOrderIndicatorsType _Type;
        private ObservableCollection<Object> _Children;
        private Object _Parent;

        /// <summary>
        /// Sets everything through the property setters, so change events fire, but nothing can
        /// have subscribed yet. Children starts empty, so rendering right away gives just the two
        /// tags.
        /// </summary>
        public OrderIndicatorsXSD(XSDOrderIndicatorsType pType, Object pParent) {
            Name = "Order Indicators";
            Type = pType;
            Children = new ObservableCollection<object>();
            Parent = pParent;
        }

        public string Name {
            get { return _Name; }
            set {
                _Name = value;
                RaisePropertyChanged("Name");
            }
        }

        public XSDOrderIndicatorsType Type {
            get { return _Type; }
            set {
                _Type = value;
                RaisePropertyChanged("Type");
            }
        }

        public ObservableCollection<Object> Children {
            get { return _Children; }
            set {
                _Children = value;
                RaisePropertyChanged("Children");
            }
        }

        public Object Parent {
            get { return _Parent; }
            set {
                _Parent = value;
                RaisePropertyChanged("Parent");
            }
        }

        /// <summary>
        /// Every child must be an ElementXSD, or the cast in the foreach throws. A Type value
        /// outside the three cases gives an empty string. For example, a Sequence with two children
        /// gives "&lt;xs:sequence&gt;", the text of each child, then "&lt;/xs:sequence&gt;", each
        /// on its own line.
        /// </summary>
        public String GetText() {
            StringBuilder mOrderIndicatorsText = new StringBuilder();
            switch (Type) {
                case XSDOrderIndicatorsType.All:
                    mOrderIndicatorsText.AppendLine("<xs:all>");
                    if (Children.Count > 0) {
                        foreach (ElementXSD mChild in Children) {
                            mOrderIndicatorsText.AppendLine(mChild.GetText());
                        }
                    }
                    // Append rather than AppendLine, so the result has no trailing newline and a
                    // parent that calls AppendLine on it adds exactly one.
                    mOrderIndicatorsText.Append("</xs:all>");
                    break;
                case XSDOrderIndicatorsType.Choice:
                    mOrderIndicatorsText.AppendLine("<xs:choice>");
                    foreach (ElementXSD mChild in Children) {
                        mOrderIndicatorsText.AppendLine(mChild.GetText());
                    }
                    mOrderIndicatorsText.Append("</xs:choice>");
                    break;
                case XSDOrderIndicatorsType.Sequence:
                    mOrderIndicatorsText.AppendLine("<xs:sequence>");
                    foreach (ElementXSD mChild in Children) {
                        mOrderIndicatorsText.AppendLine(mChild.GetText());
                    }
                    mOrderIndicatorsText.Append("</xs:sequence>");
                    break;
            }
            return mOrderIndicatorsText.ToString();
        }

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Checks for null because the event has no handler until a view subscribes.
        /// </summary>
        private void RaisePropertyChanged(string property) {
            if (PropertyChanged != null) { PropertyChanged(this, new PropertyChangedEventArgs(property)); }
        }
    }
}
