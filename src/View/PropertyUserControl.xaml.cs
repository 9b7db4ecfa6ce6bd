/*
 * Shows an editing form for whichever object is set as this control's DataContext, and lets the
 * user change that object's collections from the form. When the DataContext changes, the control
 * looks up a ControlTemplate resource chosen by the new object's runtime type and replaces its
 * whole template with it. A wizard combo box swaps an FElementXML's function list for a preset set
 * of piecewise expressions. The delete-button handlers each remove the item bound to the clicked
 * button from a collection on the object being shown. The current DataContext is the only state
 * these handlers share, and each one checks its type before acting.
 */
namespace FuzzyDALREBEX.View
{
    using FuzzyDALREBEX.DTO.XML;
    using FuzzyDALREBEX.DTO;
    using System.Windows;
    using System.Windows.Controls;
    using FuzzyDALREBEX.DTO.DTD;
    using FuzzyDALREBEX.DTO.XSD;

    /// <summary>
    /// Interaction logic for PropertyUserControl.xaml
    /// </summary>
    public partial class PropertyUserControl : UserControl
    {
        /// <summary>
        /// Builds the control and shows the empty template until a supported object is bound.
        /// </summary>
        public PropertyUserControl()
        {
            // Must run first so the XAML-defined parts and resources exist before any template
            // lookup.
            InitializeComponent();
            // Subscribing here means every later DataContext change, including one inherited from
            // a parent, re-picks the template.
            this.DataContextChanged += PropertyUserControl_DataContextChanged;
            // Sets a starting template because the change handler only runs on a change. If the
            // resource is missing, TryFindResource returns null and the `as` cast leaves Template
            // null.
            this.Template = this.TryFindResource("EmptyProperty") as ControlTemplate;
        }

        //In case we get another object type from a selection we want to change displaying template
        private void PropertyUserControl_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // The tests run in order and the first match wins, so if one of these types derives
            // from another, the subtype must be tested before its base or it will get the base's
            // template.
            if (e.NewValue is DocumentXML)
            {
                this.Template = this.TryFindResource("DocumentProperty") as ControlTemplate;
            }
            else if (e.NewValue is DeclarationDTO)
            {
                this.Template = this.TryFindResource("DeclarationProperty") as ControlTemplate;
            }
            else if (e.NewValue is DTDSchemaXML)
            {
                this.Template = this.TryFindResource("DTDSchemaProperty") as ControlTemplate;
            }
            else if (e.NewValue is ElementXML)
            {
                this.Template = this.TryFindResource("ElementProperty") as ControlTemplate;
            }
            else if (e.NewValue is CommentXML)
            {
                this.Template = this.TryFindResource("CommentProperty") as ControlTemplate;
            }
            else if (e.NewValue is FGroupXML)
            {
                this.Template = this.TryFindResource("FGroupProperty") as ControlTemplate;
            }
            else if (e.NewValue is FElementXML)
            {
                this.Template = this.TryFindResource("FElementProperty") as ControlTemplate;
            }
            else if (e.NewValue is FFunctionXML)
            {
                this.Template = this.TryFindResource("FFunctionProperty") as ControlTemplate;
            }
            else if (e.NewValue is DocumentDTD)
            {
                this.Template = this.TryFindResource("DocumentDTDProperty") as ControlTemplate;
            }
            else if (e.NewValue is ElementDTD)
            {
                this.Template = this.TryFindResource("ElementDTDProperty") as ControlTemplate;
            }
            else if (e.NewValue is AttlistDTD)
            {
                this.Template = this.TryFindResource("AttlistDTDProperty") as ControlTemplate;
            }
            else if (e.NewValue is AttributeDTD)
            {
                this.Template = this.TryFindResource("AttributeDTDProperty") as ControlTemplate;
            }
            else if (e.NewValue is EntityDTD)
            {
                this.Template = this.TryFindResource("EntityDTDProperty") as ControlTemplate;
            }
            else if (e.NewValue is AttributeElementXSD)
            {
                this.Template = this.TryFindResource("AttributeElementXSDProperty") as ControlTemplate;
            }
            else if (e.NewValue is ComplexTypeXSD)
            {
                this.Template = this.TryFindResource("ComplexTypeXSDProperty") as ControlTemplate;
            }
            else if (e.NewValue is DocumentXSD)
            {
                this.Template = this.TryFindResource("DocumentXSDProperty") as ControlTemplate;
            }
            else if (e.NewValue is ElementXSD)
            {
                this.Template = this.TryFindResource("ElementXSDProperty") as ControlTemplate;
            }
            else if (e.NewValue is ExtensionXSD)
            {
                this.Template = this.TryFindResource("ExtensionXSDProperty") as ControlTemplate;
            }
            else if (e.NewValue is IncludeXSD)
            {
                this.Template = this.TryFindResource("IncludeXSDProperty") as ControlTemplate;
            }
            else if (e.NewValue is OrderIndicatorsXSD)
            {
                this.Template = this.TryFindResource("OrderIndicatorsXSDProperty") as ControlTemplate;
            }
            else if (e.NewValue is PatternXSD)
            {
                this.Template = this.TryFindResource("PatternXSDProperty") as ControlTemplate;
            }
            else if (e.NewValue is RestrictionXSD)
            {
                this.Template = this.TryFindResource("RestrictionXSDProperty") as ControlTemplate;
            }
            else if (e.NewValue is SchemaXSD)
            {
                this.Template = this.TryFindResource("SchemaXSDProperty") as ControlTemplate;
            }
            else if (e.NewValue is SimpleContentXSD)
            {
                this.Template = this.TryFindResource("SimpleContentXSDProperty") as ControlTemplate;
            }
            else if (e.NewValue is SimpleTypeXSD)
            {
                this.Template = this.TryFindResource("SimpleTypeXSDProperty") as ControlTemplate;
            }
            else
            {
                // Reached for null, which happens when the selection is cleared, and for any type
                // not listed above. The form falls back to the empty template.
                this.Template = this.TryFindResource("EmptyProperty") as ControlTemplate;
            }


        }

        //User changed combo box selection to choose f-property so the default functions are based on selection
        private void FFWizard_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Acts only while an FElementXML is shown. Any other DataContext ignores the wizard.
            if (this.DataContext is FElementXML)
            {
                // Assumes the event comes from a ComboBox. The selected index picks a preset, and
                // each preset clears the list before adding, so the functions are replaced rather
                // than appended.
                switch ((sender as ComboBox).SelectedIndex)
                {
                    // Index 0 leaves the current functions unchanged.
                    case 0:
                        return;
                    // A rising line, then a constant 1. The expression gives 0 at x=Min and 1 at
                    // x=Max. For example, with Min=10, Max=20 and x=15: 0.1*15 - 1 = 0.5. The
                    // pieces pass 0,1 and then 1,null, so they share the value 1, and null leaves
                    // the last piece open.
                    case 1:
                        (this.DataContext as FElementXML).FFunctions.Clear();
                        (this.DataContext as FElementXML).FFunctions.Add(new FFunctionXML("1/(Max-Min)*x - Min/(Max-Min)", this.DataContext as FElementXML, 0, 1));
                        (this.DataContext as FElementXML).FFunctions.Add(new FFunctionXML("1", this.DataContext as FElementXML, 1, null));
                        break;
                    // A constant 1, then a falling line. The expression gives 1 at x=Min and 0 at
                    // x=Max. For example, with Min=10, Max=20 and x=15: -1.5 + 2 = 0.5. Here null
                    // is in the first slot of the first piece, and the pieces meet at 0.
                    case 2:
                        (this.DataContext as FElementXML).FFunctions.Clear();
                        (this.DataContext as FElementXML).FFunctions.Add(new FFunctionXML("1", this.DataContext as FElementXML, null, 0));
                        (this.DataContext as FElementXML).FFunctions.Add(new FFunctionXML("-1/(Max-Min)*x + Max/(Max-Min)", this.DataContext as FElementXML, 0, 1));
                        break;
                    // A rising line over 0,1, then a falling line over 1,2, which makes a peak
                    // where the two pieces meet.
                    case 3:
                        (this.DataContext as FElementXML).FFunctions.Clear();
                        (this.DataContext as FElementXML).FFunctions.Add(new FFunctionXML("1/(Max-Min)*x - Min/(Max-Min)", this.DataContext as FElementXML, 0, 1));
                        (this.DataContext as FElementXML).FFunctions.Add(new FFunctionXML("-1/(Max-Min)*x + Max/(Max-Min)", this.DataContext as FElementXML, 1, 2));
                        break;
                    // Rising, flat at 1, then falling, over the consecutive pairs 0,1 then 1,2
                    // then 2,3. This gives a plateau between the two slopes.
                    case 4:
                        (this.DataContext as FElementXML).FFunctions.Clear();
                        (this.DataContext as FElementXML).FFunctions.Add(new FFunctionXML("1/(Max-Min)*x - Min/(Max-Min)", this.DataContext as FElementXML, 0, 1));
                        (this.DataContext as FElementXML).FFunctions.Add(new FFunctionXML("1", this.DataContext as FElementXML, 1, 2));
                        (this.DataContext as FElementXML).FFunctions.Add(new FFunctionXML("-1/(Max-Min)*x + Max/(Max-Min)", this.DataContext as FElementXML, 2, 3));
                        break;
                    // A single constant piece of 1 over 0,1.
                    case 5:
                        (this.DataContext as FElementXML).FFunctions.Clear();
                        (this.DataContext as FElementXML).FFunctions.Add(new FFunctionXML("1", this.DataContext as FElementXML, 0, 1));
                        break;
                }


            }
        }


        //Deleting functions from UI wizards
        private void ButtonDeleteAttribute_Click(object sender, RoutedEventArgs e)
        {
            // The button's DataContext is the list item its template row is bound to. The `as`
            // cast turns anything that is not an AttributeXML into null before Remove is called.
            if (this.DataContext is ElementXML)
            {
                ((this.DataContext) as ElementXML).Attributes.Remove((sender as Button).DataContext as AttributeXML);
            }

        }

        /// <summary>
        /// Serves both the element form and the document form. The type of the object being shown
        /// decides which Children collection the row is removed from.
        /// </summary>
        private void ButtonDeleteElement_Click(object sender, RoutedEventArgs e)
        {
            // The row item is passed uncast, so any kind of child in the list can be removed.
            if (this.DataContext is ElementXML)
            {
                (this.DataContext as ElementXML).Children.Remove((sender as Button).DataContext);
            }
            else if (this.DataContext is DocumentXML)
            {
                (this.DataContext as DocumentXML).Children.Remove((sender as Button).DataContext);
            }

        }

        /// <summary>
        /// Removes an FElementXML row from the shown FGroupXML. It does nothing if another type is
        /// shown.
        /// </summary>
        private void ButtonDeleteFElement_Click(object sender, RoutedEventArgs e)
        {
            if (this.DataContext is FGroupXML)
            {
                (this.DataContext as FGroupXML).FElements.Remove((sender as Button).DataContext as FElementXML);
            }
        }

        /// <summary>
        /// Removes one piece from the shown FElementXML's function list. This also lets the user
        /// trim a preset the wizard built.
        /// </summary>
        private void ButtonDeleteFFunction_Click(object sender, RoutedEventArgs e)
        {
            if (this.DataContext is FElementXML)
            {
                (this.DataContext as FElementXML).FFunctions.Remove((sender as Button).DataContext as FFunctionXML);
            }
        }

        /// <summary>
        /// Removes a child row of any type from the shown DocumentDTD.
        /// </summary>
        private void ButtonDeleteDTDElement_Click(object sender, RoutedEventArgs e)
        {
            if (this.DataContext is DocumentDTD)
            {
                (this.DataContext as DocumentDTD).Children.Remove((sender as Button).DataContext);
            }
        }

        /// <summary>
        /// Removes an AttributeDTD row from the shown AttlistDTD's Attributes.
        /// </summary>
        private void ButtonDeleteAttributeDTDElement_Click(object sender, RoutedEventArgs e)
        {
            if (this.DataContext is AttlistDTD)
            {
                (this.DataContext as AttlistDTD).Attributes.Remove((sender as Button).DataContext as AttributeDTD);
            }
        }

        /// <summary>
        /// Removes an attribute row. It works on Attributes, while the handler below works on
        /// Children of the same ComplexTypeXSD.
        /// </summary>
        private void ButtonDeleteComplexTypeXSDAttributes_Click(object sender, RoutedEventArgs e)
        {
            if (this.DataContext is ComplexTypeXSD)
            {
                (this.DataContext as ComplexTypeXSD).Attributes.Remove((sender as Button).DataContext as AttributeXSD);
            }
        }

        /// <summary>
        /// Removes a child row of any type from the shown ComplexTypeXSD.
        /// </summary>
        private void ButtonDeleteComplexTypeXSD_Click(object sender, RoutedEventArgs e)
        {
            if (this.DataContext is ComplexTypeXSD)
            {
                (this.DataContext as ComplexTypeXSD).Children.Remove((sender as Button).DataContext);
            }
        }

        /// <summary>
        /// Removes a child row of any type from the shown DocumentXSD.
        /// </summary>
        private void ButtonDeleteDocumentXSD_Click(object sender, RoutedEventArgs e)
        {
            if (this.DataContext is DocumentXSD)
            {
                (this.DataContext as DocumentXSD).Children.Remove((sender as Button).DataContext);
            }
        }

        /// <summary>
        /// Removes a child row of any type from the shown ElementXSD.
        /// </summary>
        private void ButtonDeleteElementXSD_Click(object sender, RoutedEventArgs e)
        {
            if (this.DataContext is ElementXSD)
            {
                (this.DataContext as ElementXSD).Children.Remove((sender as Button).DataContext);
            }
        }

        /// <summary>
        /// Removes a child row of any type from the shown ExtensionXSD.
        /// </summary>
        private void ButtonDeleteExtensionXSD_Click(object sender, RoutedEventArgs e)
        {
            if (this.DataContext is ExtensionXSD)
            {
                (this.DataContext as ExtensionXSD).Children.Remove((sender as Button).DataContext);
            }
        }

        /// <summary>
        /// The row item is cast to PatternXSD, so a child of any other type reaches Remove as null.
        /// </summary>
        private void ButtonDeleteRestrictionXSD_Click(object sender, RoutedEventArgs e)
        {
            if (this.DataContext is RestrictionXSD)
            {
                (this.DataContext as RestrictionXSD).Children.Remove((sender as Button).DataContext as PatternXSD);
            }
        }

        /// <summary>
        /// The row item is cast to ElementXSD, so a child of any other type reaches Remove as null.
        /// </summary>
        private void ButtonDeleteOrderIndicatorsXSD_Click(object sender, RoutedEventArgs e)
        {
            if (this.DataContext is OrderIndicatorsXSD)
            {
                (this.DataContext as OrderIndicatorsXSD).Children.Remove((sender as Button).DataContext as ElementXSD);
            }
        }

        /// <summary>
        /// Works on the schema's Attributes. The next handler works on its Children.
        /// </summary>
        private void ButtonDeleteSchemaXSDAttributes_Click(object sender, RoutedEventArgs e)
        {
            if (this.DataContext is SchemaXSD)
            {
                (this.DataContext as SchemaXSD).Attributes.Remove((sender as Button).DataContext as AttributeXSD);
            }
        }

        /// <summary>
        /// Removes a child row of any type from the shown SchemaXSD.
        /// </summary>
        private void ButtonDeleteSchemaXSD_Click(object sender, RoutedEventArgs e)
        {
            if (this.DataContext is SchemaXSD)
            {
                (this.DataContext as SchemaXSD).Children.Remove((sender as Button).DataContext);
            }
        }

        /// <summary>
        /// Removes an AttributeXSD row from the shown SimpleContentXSD's Attributes.
        /// </summary>
        private void ButtonDeleteSimpleContentXSDAttributes_Click(object sender, RoutedEventArgs e)
        {
            if (this.DataContext is SimpleContentXSD)
            {
                (this.DataContext as SimpleContentXSD).Attributes.Remove((sender as Button).DataContext as AttributeXSD);
            }
        }

        /// <summary>
        /// Removes a child row of any type from the shown SimpleContentXSD.
        /// </summary>
        private void ButtonDeleteSimpleContentXSD_Click(object sender, RoutedEventArgs e)
        {
            if (this.DataContext is SimpleContentXSD)
            {
                (this.DataContext as SimpleContentXSD).Children.Remove((sender as Button).DataContext);
            }
        }

        /// <summary>
        /// Removes an AttributeXSD row from the shown SimpleTypeXSD's Attributes.
        /// </summary>
        private void ButtonDeleteSimpleTypeXSDAttributes_Click(object sender, RoutedEventArgs e)
        {
            if (this.DataContext is SimpleTypeXSD)
            {
                (this.DataContext as SimpleTypeXSD).Attributes.Remove((sender as Button).DataContext as AttributeXSD);
            }
        }

        /// <summary>
        /// Removes a child row of any type from the shown SimpleTypeXSD. It does nothing if another
        /// type is shown.
        /// </summary>
        private void ButtonDeleteSimpleTypeXSD_Click(object sender, RoutedEventArgs e)
        {
            if (this.DataContext is SimpleTypeXSD)
            {
                (this.DataContext as SimpleTypeXSD).Children.Remove((sender as Button).DataContext);
            }
        }
    }
}
