/*
 * Turns toolbar button clicks into item-creation requests. Each handler calls one method on the
 * shared ViewModel.Command.Instance, passing a fixed item-type enum value and the control's
 * DataContext as read at click time. The handlers form three families by target method:
 * CreateXMLItem for XML and fuzzy XML items, CreateDTDItem for DTD items, and CreateXSDItem for
 * XSD items. The control keeps no state of its own, so what each click acts on depends entirely on
 * the DataContext it inherits or is given.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using FuzzyDALREBEX.ViewModel;

namespace FuzzyDALREBEX.View
{
    /// <summary>
    /// Logique d'interaction pour ToolsUserControl.xaml
    /// </summary>
    public partial class ToolsUserControl : System.Windows.Controls.UserControl
    {
        public ToolsUserControl()
        {
            // Loads the XAML markup, which is where the buttons are connected to the Click
            // handlers below; without this call no handler would run.
            InitializeComponent();
        }

        private void btnElement_Click(object sender, RoutedEventArgs e)
        {
            // DataContext is read afresh on every click rather than cached, so changing the
            // control's DataContext immediately redirects later creations.
            ViewModel.Command.Instance.CreateXMLItem(XMLItemType.Element, this.DataContext);
        }

        private void btnAttribute_Click(object sender, RoutedEventArgs e)
        {
            ViewModel.Command.Instance.CreateXMLItem(XMLItemType.Attribute, this.DataContext);
        }

        private void btnSchemaDTD_Click(object sender, RoutedEventArgs e)
        {
            // DTDSchema and XSDSchema go through CreateXMLItem with XMLItemType values, unlike the
            // DTD and XSD buttons further down, which use CreateDTDItem and CreateXSDItem.
            ViewModel.Command.Instance.CreateXMLItem(XMLItemType.DTDSchema, this.DataContext);
        }

        private void btnSchemaXSD_Click(object sender, RoutedEventArgs e)
        {
            ViewModel.Command.Instance.CreateXMLItem(XMLItemType.XSDSchema, this.DataContext);
        }

        private void btnComment_Click(object sender, RoutedEventArgs e)
        {
            ViewModel.Command.Instance.CreateXMLItem(XMLItemType.Comment, this.DataContext);
        }

        private void btnDeclaration_Click(object sender, RoutedEventArgs e)
        {
            ViewModel.Command.Instance.CreateXMLItem(XMLItemType.Declaration, this.DataContext);
        }

        #region fuzzyXML
        private void btnFGroup_Click(object sender, RoutedEventArgs e)
        {
            // Fuzzy XML items take the same CreateXMLItem path as plain XML items; only the enum
            // value differs.
            ViewModel.Command.Instance.CreateXMLItem(XMLItemType.FGroup, this.DataContext);
        }

        private void btnFElement_Click(object sender, RoutedEventArgs e)
        {
            ViewModel.Command.Instance.CreateXMLItem(XMLItemType.FElement, this.DataContext);
        }

        private void btnFFunction_Click(object sender, RoutedEventArgs e)
        {
            ViewModel.Command.Instance.CreateXMLItem(XMLItemType.FFunction, this.DataContext);
        }
        #endregion

        #region DTD
        private void btnDTDAttlist_Click(object sender, RoutedEventArgs e)
        {
            // Names such as Attribute, Declaration and Element occur in more than one item-type
            // enum, so a new button must pair the matching enum with its matching Create method.
            ViewModel.Command.Instance.CreateDTDItem(DTDItemType.Attlist, this.DataContext);
        }

        private void btnDTDAttribute_Click(object sender, RoutedEventArgs e)
        {
            ViewModel.Command.Instance.CreateDTDItem(DTDItemType.Attribute, this.DataContext);
        }

        private void btnDTDDeclaration_Click(object sender, RoutedEventArgs e)
        {
            ViewModel.Command.Instance.CreateDTDItem(DTDItemType.Declaration, this.DataContext);
        }

        private void btnDTDElement_Click(object sender, RoutedEventArgs e)
        {
            ViewModel.Command.Instance.CreateDTDItem(DTDItemType.Element, this.DataContext);
        }

        private void btnDTDEntity_Click(object sender, RoutedEventArgs e)
        {
            ViewModel.Command.Instance.CreateDTDItem(DTDItemType.Entity, this.DataContext);
        }
        #endregion

        #region DTDFuzzy
        private void btnDTDFElement_Click(object sender, RoutedEventArgs e)
        {
            // FElement appears in XMLItemType, DTDItemType and XSDItemType; this handler sends the
            // DTD one.
            ViewModel.Command.Instance.CreateDTDItem(DTDItemType.FElement, this.DataContext);
        }
        #endregion

        #region XSD
        private void btnXSDAttributeElement_Click(object sender, RoutedEventArgs e)
        {
            // From here on, every handler passes an XSDItemType value to CreateXSDItem.
            ViewModel.Command.Instance.CreateXSDItem(XSDItemType.AttributeElement, this.DataContext);
        }

        private void btnXSDAttribute_Click(object sender, RoutedEventArgs e)
        {
            ViewModel.Command.Instance.CreateXSDItem(XSDItemType.Attribute, this.DataContext);
        }

        private void btnXSDComplexType_Click(object sender, RoutedEventArgs e)
        {
            ViewModel.Command.Instance.CreateXSDItem(XSDItemType.ComplexType, this.DataContext);
        }

        private void btnXSDDeclaration_Click(object sender, RoutedEventArgs e)
        {
            ViewModel.Command.Instance.CreateXSDItem(XSDItemType.Declaration, this.DataContext);
        }

        private void btnXSDElement_Click(object sender, RoutedEventArgs e)
        {
            ViewModel.Command.Instance.CreateXSDItem(XSDItemType.Element, this.DataContext);
        }

        private void btnXSDExtension_Click(object sender, RoutedEventArgs e)
        {
            ViewModel.Command.Instance.CreateXSDItem(XSDItemType.Extension, this.DataContext);
        }

        private void btnXSDOrderIndicators_Click(object sender, RoutedEventArgs e)
        {
            ViewModel.Command.Instance.CreateXSDItem(XSDItemType.OrderIndicators, this.DataContext);
        }

        private void btnXSDInclude_Click(object sender, RoutedEventArgs e)
        {
            ViewModel.Command.Instance.CreateXSDItem(XSDItemType.Include, this.DataContext);
        }

        private void btnXSDPattern_Click(object sender, RoutedEventArgs e)
        {
            ViewModel.Command.Instance.CreateXSDItem(XSDItemType.Pattern, this.DataContext);
        }

        private void btnXSDRestriction_Click(object sender, RoutedEventArgs e)
        {
            ViewModel.Command.Instance.CreateXSDItem(XSDItemType.Restriction, this.DataContext);
        }

        private void btnXSDSchema_Click(object sender, RoutedEventArgs e)
        {
            // XSDItemType.Schema is separate from XMLItemType.XSDSchema, which btnSchemaXSD_Click
            // sends through CreateXMLItem.
            ViewModel.Command.Instance.CreateXSDItem(XSDItemType.Schema, this.DataContext);
        }

        private void btnXSDSimpleType_Click(object sender, RoutedEventArgs e)
        {
            ViewModel.Command.Instance.CreateXSDItem(XSDItemType.SimpleType, this.DataContext);
        }

        private void btnXSDSimpleContent_Click(object sender, RoutedEventArgs e)
        {
            ViewModel.Command.Instance.CreateXSDItem(XSDItemType.SimpleContent, this.DataContext);
        }
        #endregion

        #region XSDFuzzy
        private void btnXSDFElement_Click(object sender, RoutedEventArgs e)
        {
            // This is the XSD FElement, sent through CreateXSDItem rather than the XML or DTD
            // creation methods.
            ViewModel.Command.Instance.CreateXSDItem(XSDItemType.FElement, this.DataContext);
        }
        #endregion
    }
}
