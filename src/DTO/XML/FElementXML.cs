/*
 * Represents a fuzzy value element with an optional possibility degree and a list of FFunctionXML
 * entries, raising PropertyChanged on each property set. GetText writes a fuzzy tag whose
 * attributes come from Value and Possibility, then each function's own text on its own line.
 */
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Globalization;
using System.Text;

namespace FuzzyDALREBEX.DTO.XML
{
	public class FElementXML : INotifyPropertyChanged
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
		private double? _Possibility;
		public double? Possibility
		{
			get
			{
				return _Possibility;
			}
			set
			{
				_Possibility = value;
				RaisePropertyChanged("Possibility");
			}
		}
		private ObservableCollection<FFunctionXML> _FFunctions;
		public ObservableCollection<FFunctionXML> FFunctions
		{
			get
			{
				return _FFunctions;
			}
			set
			{
				_FFunctions = value;
				RaisePropertyChanged("FFunctions");
			}
		}
		private object _Parent;
		public object Parent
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

		public FElementXML(string pValue, object pParent, double? pPossibility = null)
		{
			// Name is fixed here, but GetText writes the tag name literally and uses Value as the
			// name attribute.
			Name = "fuzzy";
			Parent = pParent;
			Value = pValue;
			FFunctions = new ObservableCollection<FFunctionXML>();
			Possibility = pPossibility;
		}

		public string GetText()
		{
			StringBuilder tStr = new StringBuilder();
			tStr.Append("<fuzzy");
			// A null Value omits the name attribute; an empty string still writes name="".
			if (Value != null)
			{
				tStr.Append(" name=\"" + Value + "\"");
			}
			if (Possibility != null)
			{
				// The nullable double is converted with the invariant culture's number format.
				tStr.Append(" possibility=\"" + Possibility.Value.ToString(CultureInfo.InvariantCulture) + "\"");
			}
			// The open and close tags are written even with no functions; Value "low" and
			// Possibility 0.5 give "<fuzzy name="low" possibility="0.5">", a line break, then
			// "</fuzzy>".
			tStr.AppendLine(">");
			foreach (FFunctionXML tFunc in FFunctions)
			{
				tStr.AppendLine(tFunc.GetText());
			}
			tStr.Append("</fuzzy>");
			return tStr.ToString();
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
