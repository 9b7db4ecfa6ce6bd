/*
 * Root of an XML document model whose Children collection holds mixed node objects in output
 * order. GetText walks that collection and writes the text of each recognised child on its own
 * line. DTDSchema and Comment are separate properties that GetText does not read, so only what
 * sits in Children is rendered. Every setter raises PropertyChanged for bound views.
 */
using System;
using System.Text;
using System.ComponentModel;
using System.Collections.ObjectModel;

namespace FuzzyDALREBEX.DTO.XML
{
    public class DocumentXML: INotifyPropertyChanged
    {
        string _Name;
        DTDSchemaXML _DTDSchema;
        /// <summary>
        /// Typed as Object so that elements, declarations, DTD schemas and comments can share one
        /// ordered list.
        /// </summary>
        ObservableCollection<Object> _Children;
        CommentXML _Comment;

        public DocumentXML(string pName)
        {
            this.Name = pName;
            // The collection is created here so GetText can iterate without a null check. If
            // Children is later set to null, GetText throws.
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

        public DTDSchemaXML DTDSchema
        {
            get
            {
                return _DTDSchema;
            }

            set
            {
                _DTDSchema = value;
                RaisePropertyChanged("DTDSchema");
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

        public CommentXML Comment
        {
            get
            {
                return _Comment;
            }

            set
            {
                _Comment = value;
                RaisePropertyChanged("Comment");
            }
        }

        public string GetText()
        {
            StringBuilder otp = new StringBuilder();
            // Output follows collection order, and AppendLine puts a newline after each child. A
            // declaration followed by an element gives the declaration line, then the element
            // text. Children of any other type are skipped without error.
            foreach (Object c in this.Children)
            {
                if (c is ElementXML)
                {
                    otp.AppendLine((c as ElementXML).GetText());
                }
                else if (c is DeclarationDTO)
                {
                    otp.AppendLine((c as DeclarationDTO).GetText());
                }
                else if (c is DTDSchemaXML)
                {
                    otp.AppendLine((c as DTDSchemaXML).GetText());
                }
                else if(c is CommentXML)
                {
                    otp.AppendLine((c as CommentXML).GetText());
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
