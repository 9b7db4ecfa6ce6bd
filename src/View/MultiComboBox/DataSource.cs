namespace FuzzyDALREBEX.View.MultiComboBox
{
    /// <summary>
    /// The XQuery dialog's DataContext. The document list is bound through the window itself, so
    /// this holds nothing.
    /// </summary>
    public class DataSource
    {
    }
}
