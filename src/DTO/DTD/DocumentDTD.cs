using System;
using System.Text;
using System.ComponentModel;
using System.Collections.ObjectModel;

namespace FuzzyDALREBEX.DTO.DTD
{
    public class DocumentDTD : INotifyPropertyChanged
    {
        string _Name;
        ObservableCollection<Object> _Children;

        public DocumentDTD(string pName)
        {
            this.Name = pName;
            this.Children = new ObservableCollection<Object>();
        }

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

        public ObservableCollection<Object> Children
        {
            get
            {
                return _Children;
            }

            set
            {
                _Children = value;
                RaisePropertyChanged("Children");
            }
        }

        public string GetText()
        {
            StringBuilder otp = new StringBuilder();
            // One line per child, in the order of Children. Types not listed below are skipped.
            foreach (Object c in this.Children)
            {
                if (c is DeclarationDTO)
                {
                    otp.AppendLine((c as DeclarationDTO).GetText());
                }
                else if (c is ElementDTD)
                {
                    otp.AppendLine((c as ElementDTD).GetText());
                }
                else if (c is AttlistDTD)
                {
                    otp.AppendLine((c as AttlistDTD).GetText());
                }
                else if (c is EntityDTD)
                {
                    otp.AppendLine((c as EntityDTD).GetText());
                }
            }

            return otp.ToString();
        }

        public event PropertyChangedEventHandler PropertyChanged;
        private void RaisePropertyChanged(string property)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(property));
            }
        }
    }
}
