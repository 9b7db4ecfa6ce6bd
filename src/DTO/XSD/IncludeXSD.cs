/*
 * Models one xs:include entry of a schema and renders it as a single tag. The constructor sets
 * Name to the fixed text "Include" and stores the location and the owning SchemaXSD. Each setter
 * raises PropertyChanged named after its property. GetText builds its output only from
 * SchemaLocation at call time, and the Parent link is not read there.
 */
using System.ComponentModel;

namespace FuzzyDALREBEX.DTO.XSD
{
    public class IncludeXSD : INotifyPropertyChanged
    {
        private string _Name;
        private string _SchemaLocation;
        private SchemaXSD _Parent;

        

        /// <summary>
        /// Every assignment goes through a setter. Name is set to "Include" whatever location is
        /// given, and it can still be changed later through its setter.
        /// </summary>
        public IncludeXSD(string pSchemaLocation, SchemaXSD pParent)
        {
            this.Name = "Include";
            this.SchemaLocation = pSchemaLocation;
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

        public string SchemaLocation
        {
            get
            {
                return _SchemaLocation;
            }
            set
            {
                _SchemaLocation = value;
                RaisePropertyChanged("SchemaLocation");
            }
        }

        public SchemaXSD Parent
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

            // A null SchemaLocation is concatenated as empty. For example, "a.xsd" gives
            // <xs:include schemaLocation ="a.xsd"/>.
            Text = "<xs:include schemaLocation =\"" + this.SchemaLocation + "\"/>";
            return Text;
        }

        #endregion

        #region INotifyPropertyChanged Members

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Nothing is raised while no handler is attached. The property name passed in is the name
        /// listeners receive.
        /// </summary>
        private void RaisePropertyChanged(string property)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(property));
        }

        #endregion
    }
}
