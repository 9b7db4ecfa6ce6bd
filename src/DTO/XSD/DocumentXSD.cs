/*
 * Root of an XSD document model whose Children list holds the schema and the declaration in output
 * order. GetText writes the text of each SchemaXSD or DeclarationDTO child on its own line, in
 * list order. Children of any other type are skipped. Setters raise PropertyChanged for bound
 * views.
 */
using System;
using System.Text;
using System.ComponentModel;
using System.Collections.ObjectModel;

namespace FuzzyDALREBEX.DTO.XSD
{
    public class DocumentXSD : INotifyPropertyChanged
    {
        string _Name;
        ObservableCollection<Object> _Children;

        public DocumentXSD(string pName)
        {
            this.Name = pName;
            // The collection is created here so GetText can read Count without a null check.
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
            // With no children the result is an empty string. A declaration placed first and a
            // schema second come out in that order, each followed by a newline.
            if (this.Children.Count > 0)
            {
                foreach (Object c in this.Children)
                {
                    if (c is SchemaXSD)
                    {
                        otp.AppendLine((c as SchemaXSD).GetText());
                    }
                    else if (c is DeclarationDTO)
                    {
                        otp.AppendLine((c as DeclarationDTO).GetText());
                    }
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
