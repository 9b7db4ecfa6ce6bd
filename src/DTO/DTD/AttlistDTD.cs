/*
 * Models a DTD attribute-list declaration as an element name and an observable list of
 * AttributeDTD entries, and converts between that model and its text. The parsing constructor
 * reads one attribute per line, and GetText writes the name and each attribute on separate lines,
 * which is the layout the parser reads back. Every property setter raises PropertyChanged.
 */
using System;
using System.Linq;
using System.Text;

namespace FuzzyDALREBEX.DTO.DTD
{
    public class AttlistDTD : System.ComponentModel.INotifyPropertyChanged
    {

        private string _Name;
        private System.Collections.ObjectModel.ObservableCollection<AttributeDTD> _Attributes;
        private object _Parent;


        /// <summary>
        /// Starts with no attributes, so GetText returns an empty string until at least one is
        /// added.
        /// </summary>
        public AttlistDTD(string pName, object pParent)
        {
            Name = pName;
            Attributes = new System.Collections.ObjectModel.ObservableCollection<AttributeDTD>();
            Parent = pParent;
        }

        public AttlistDTD(object pParent, string tag)
        {
            Attributes = new System.Collections.ObjectModel.ObservableCollection<AttributeDTD>();
            Parent = pParent;

            tag = tag.Trim();

            // Skips the keyword and cuts the last character, taken as the closing '>'; for
            // '<!ATTLIST book\nid CDATA #IMPLIED>' f is 10 and tag becomes 'book\nid CDATA
            // #IMPLIED'.
            int f = tag.IndexOf(" ") + 1;
            tag = tag.Substring(f, tag.Length - f - 1).Trim();
            

            // The name ends at the first white space: a space, or the line break that GetText
            // writes after it. With none after the name, f is 0, so Name becomes empty and the
            // whole remainder is parsed as attributes.
            f = tag.IndexOfAny(" \t\n".ToCharArray()) + 1;
            Name = tag.Substring(0, f).Trim();

            tag = tag.Substring(f, tag.Length - f).Trim();
            


            // Each line is one attribute; Trim drops the leading line break, and the text after
            // the last break becomes the final attribute.
            while (tag.Length > 0)
            {
                int k = tag.IndexOf("\n");
                if (k > 0)
                {
                    Attributes.Add(new AttributeDTD(this, tag.Substring(0, k)));
                    tag = tag.Substring(k).Trim();
                }
                else
                {
                    Attributes.Add(new AttributeDTD(this, tag));
                    break;
                }
            }
        }

        public string Name
        {
            get { return _Name; }
            set { _Name = value; RaisePropertyChanged("Name"); }
        }

        public System.Collections.ObjectModel.ObservableCollection<AttributeDTD> Attributes
        {
            get { return _Attributes; }
            set { _Attributes = value; RaisePropertyChanged("Attributes"); }
        }

        public object Parent
        {
            get { return _Parent; }
            set { _Parent = value; RaisePropertyChanged("Parent"); }
        }


        public string GetText()
        {

            StringBuilder buff = new StringBuilder();

            // Without a name or attributes nothing is written, so an empty declaration yields an
            // empty string.
            if (Name.Trim() != "" && Attributes.Count > 0)
            {
                buff.AppendLine("<!ATTLIST " + Name);
                foreach (AttributeDTD item in Attributes)
                {
                    buff.AppendLine(item.GetText());
                }
                buff.Append(">");
            }

            return buff.ToString();
        }

        #region Notify Property Changed
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Events raised from the constructors reach no handler, since none can be subscribed yet.
        /// </summary>
        private void RaisePropertyChanged(string property)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(property));
            }
        }
        #endregion

    }
}
