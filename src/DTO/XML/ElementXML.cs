/*
 * Models a generic XML element as a bindable tree node with a name, a text value, attributes and a
 * Children list that may mix ElementXML, FGroupXML, FElementXML and CommentXML nodes. Every
 * property setter raises PropertyChanged. GetText walks the tree recursively by asking each child
 * for its own text, so a root's result is its whole subtree.
 */
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Text;

namespace FuzzyDALREBEX.DTO.XML
{
	public class ElementXML : INotifyPropertyChanged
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
		private ObservableCollection<AttributeXML> _Attributes;
		public ObservableCollection<AttributeXML> Attributes
		{
			get
			{
				return _Attributes;
			}
			set
			{
				_Attributes = value;
				RaisePropertyChanged("Attributes");
			}
		}
		/// <summary>
		/// Typed as object so one ordered list can hold different node kinds; GetText renders the
		/// four types it checks and skips any other.
		/// </summary>
		private ObservableCollection<object> _Children;
		public ObservableCollection<object> Children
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
		private ObservableCollection<FElementXML> _FChildren;
		public ObservableCollection<FElementXML> FChildren
		{
			get
			{
				return _FChildren;
			}
			set
			{
				_FChildren = value;
				RaisePropertyChanged("FChildren");
			}
		}
		private ObservableCollection<FGroupXML> _FGroups;
		public ObservableCollection<FGroupXML> FGroups
		{
			get
			{
				return _FGroups;
			}
			set
			{
				_FGroups = value;
				RaisePropertyChanged("FGroups");
			}
		}
		private CommentXML _Comment;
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

		/// <summary>
		/// Every collection is created here, so GetText can read Count without null checks; events
		/// raised during construction reach no one, since nothing can be subscribed yet.
		/// </summary>
		public ElementXML(string pName, object pParent)
		{
			Name = pName;
			Value = "";
			Attributes = new ObservableCollection<AttributeXML>();
			Children = new ObservableCollection<object>();
			FGroups = new ObservableCollection<FGroupXML>();
			FChildren = new ObservableCollection<FElementXML>();
			Parent = pParent;
		}

		public string GetText()
		{
			// The self-closing form is used only with no value, no attributes and all three child
			// lists empty; FGroups and FChildren count here, although the body below writes only
			// Children.
			if (Value == "" && Children.Count + FGroups.Count + FChildren.Count == 0 && Attributes.Count == 0)
			{
				return "<" + Name + "/>";
			}
			StringBuilder tStr = new StringBuilder();
			tStr.Append("<" + Name);
			if (Attributes.Count > 0)
			{
				foreach (AttributeXML tAttr in Attributes)
				{
					tStr.Append(tAttr.GetText());
				}
				tStr.Append(">");
			}
			else
			{
				tStr.Append(">");
			}
			if (Value != "")
			{
				tStr.Append(Value);
			}
			else
			{
				// With no value, the opening tag ends its line so that children start on new
				// lines; an element a with attribute x="1" and nothing else yields "<a x="1">", a
				// line break, then "</a>".
				tStr.AppendLine("");
			}
			if (Children.Count > 0)
			{
				foreach (object tChild in Children)
				{
					if (tChild is ElementXML)
					{
						tStr.AppendLine((tChild as ElementXML).GetText());
					}
					else if (tChild is FGroupXML)
					{
						tStr.AppendLine((tChild as FGroupXML).GetText());
					}
					else if (tChild is FElementXML)
					{
						tStr.AppendLine((tChild as FElementXML).GetText());
					}
					else if (tChild is CommentXML)
					{
						tStr.AppendLine((tChild as CommentXML).GetText());
					}
				}
			}
			tStr.Append("</" + Name + ">");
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
