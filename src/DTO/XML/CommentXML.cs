/*
 * Holds the text of an XML comment node together with the object that owns it, and raises
 * PropertyChanged whenever Value or Parent is assigned so that bound views can refresh. GetText
 * renders the stored text inside comment delimiters.
 */
using System;
using System.ComponentModel;
using System.Windows;

namespace FuzzyDALREBEX.DTO.XML
{
    public class CommentXML : INotifyPropertyChanged
    {
        public CommentXML(string pValue, object pParent)
          {
              Value = pValue;
              Parent = pParent;
          }

        #region Properties

        /// <summary>
        /// Constant and not backed by a field, so it never raises a change notification.
        /// </summary>
        public string Name { get { return "comment"; } }

        private string _Value;
        public string Value
        {
            get { return _Value; }
            set
            {
                _Value = value;
                // Raised on every assignment, even when the new value equals the old one.
                this.RaisePropertyChanged("Value");
            }
        }

        private object _Parent;
        public object Parent
        {
            get { return _Parent; }
            set
            {
                _Parent = value;
                this.RaisePropertyChanged("Parent");
            }
        }

        #endregion

        #region Methods

        public String GetText()
        {
            // A space follows the opening delimiter but none precedes the closing one, so a Value
            // of "x" yields "<!-- x-->".
            return "<!-- " + this.Value + "-->";
        }

        #endregion

        #region INotifyPropertyChanged Members

        public event PropertyChangedEventHandler PropertyChanged;
        private void RaisePropertyChanged(String property)
        {
            // With no subscribers the event is null and nothing is raised.
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(property));
            }
        }
        #endregion
    }
}
