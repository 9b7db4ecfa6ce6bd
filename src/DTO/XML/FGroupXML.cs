/*
 * Models a group node of the fuzzy XML document: it belongs to an ElementXML parent, carries a
 * dependence type and owns an ordered list of FElementXML children. GetText serialises the group
 * by writing the dependence attribute and then asking each child for its own text, so the output
 * order follows FElements.
 */
using FuzzyDALREBEX.DTO.XSD;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Text;

namespace FuzzyDALREBEX.DTO.XML
{
    public class FGroupXML : INotifyPropertyChanged
    {
        private DependenceType _Dependence;
        private ObservableCollection<FElementXML> _FElements;
        private ElementXML _Parent;

        public FGroupXML(DependenceType pDependence, ElementXML pParent)
        {
            Parent = pParent;
            Dependence = pDependence;
            // Starts empty; replacing the whole collection raises FElements changed, while adding
            // to it raises only the collection's own change events.
            FElements = new ObservableCollection<FElementXML>();
        }

        public string Name { get { return "group"; } }

        public DependenceType Dependence
        {
            get { return _Dependence; }
            set
            {
                _Dependence = value;
                RaisePropertyChanged("Dependence");
            }
        }

        public ObservableCollection<FElementXML> FElements
        {
            get { return _FElements; }
            set
            {
                _FElements = value;
                RaisePropertyChanged("FElements");
            }
        }

        public ElementXML Parent
        {
            get { return _Parent; }
            set
            {
                _Parent = value;
                RaisePropertyChanged("Parent");
            }
        }
        /// <summary>
        /// For two children the result is the opening tag line, one line per child, then
        /// "&lt;/group&gt;" with no trailing newline; with no children the opening line is followed
        /// directly by the closing tag.
        /// </summary>
        public string GetText()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("<group");
            sb.Append(" dependence=\"" + StringEnum.GetStringValue(Dependence) + "\"");
            sb.AppendLine(">");
            foreach (FElementXML el in FElements)
                sb.AppendLine(el.GetText());
            
            sb.Append("</group>");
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
