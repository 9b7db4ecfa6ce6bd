using System.Windows.Controls;

namespace FuzzyDALREBEX.View
{
    /// <summary>
    /// Interaction logic for TextEditorUserControl.xaml
    /// </summary>
    public partial class TextEditorUserControl : UserControl
    {
        public TextEditorUserControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The text of the editor box.
        /// </summary>
        public string Text
        {
            get { return SyntaxBox.Text; }
            set { SyntaxBox.Text = value; }
        }
    }
}
