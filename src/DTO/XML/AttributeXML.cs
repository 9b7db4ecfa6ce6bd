/*
 * Holds a name/value pair tied to a parent ElementXML, raises PropertyChanged on each property
 * set, and renders itself as attribute text that ElementXML.GetText appends inside the opening
 * tag.
 */
using System.ComponentModel;

namespace FuzzyDALREBEX.DTO.XML
{
	public class AttributeXML : INotifyPropertyChanged
	{
		private string _Name;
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
		private string _Value;
		public string Value
		{
			get
			{
				return _Value;
			}
			set
			{
				_Value = value;
				RaisePropertyChanged("Value");
			}
		}
		private ElementXML _Parent;
		public ElementXML Parent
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

		public AttributeXML(string pName, string pValue, ElementXML pParent)
		{
			Name = pName;
			Value = pValue;
			Parent = pParent;
		}

		public string GetText()
		{
			// The leading space separates it from the tag name or the previous attribute; Name
			// "id" and Value "7" give " id="7"".
			return " " + Name + "=\"" + Value + "\"";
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
