/*
 * Handles the main window's menus for an editor that keeps a list of XML, DTD, XSD and XQuery
 * documents. Three dependency properties hold the state every handler shares: SolutionItemList
 * (the open items), ActivDocument (the collection shown as the current document) and ActivObject
 * (the selected node). Most handlers forward to the Command.Instance singleton with a storage kind
 * (File or DB) and a file type, adding any returned item to the list. Save, print and close find
 * the current item by comparing each item's Value with ActivDocument. GenerateDTD walks an XML
 * document and builds a matching DTD through ConvertElement and ConvertFElement, then makes the
 * result the active document.
 */
using FuzzyDALREBEX.DTO;
using FuzzyDALREBEX.DTO.DTD;
using FuzzyDALREBEX.DTO.XML;
using FuzzyDALREBEX.View;
using FuzzyDALREBEX.View.Dialogs;
using FuzzyDALREBEX.ViewModel;
using MLApp;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Configuration;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;

namespace FuzzyDALREBEX {
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window {

        /// <summary>
        /// The registered default is null, so the list exists only because the constructor assigns
        /// one; WPF bindings and the handlers below all use this one instance.
        /// </summary>
        public static readonly DependencyProperty SolutionItemListProperty = DependencyProperty.Register("SolutionItemList", typeof(ObservableCollection<SolutionItemDTO>), typeof(MainWindow), new UIPropertyMetadata(null));
        public ObservableCollection<SolutionItemDTO> SolutionItemList {
            get { return (ObservableCollection<SolutionItemDTO>)GetValue(SolutionItemListProperty); }
            set { SetValue(SolutionItemListProperty, value); }
        }

        /// <summary>
        /// The document currently shown, wrapped in a collection. Handlers find its solution item
        /// with ==, which for these reference types is reference equality, so only the same
        /// collection instance matches, not one with equal contents.
        /// </summary>
        public static readonly DependencyProperty ActivDocumentProperty = DependencyProperty.Register("ActivDocument", typeof(ObservableCollection<object>), typeof(MainWindow), new UIPropertyMetadata(null));
        public ObservableCollection<object> ActivDocument {
            get { return (ObservableCollection<object>)GetValue(ActivDocumentProperty); }
            set { SetValue(ActivDocumentProperty, value); }
        }

        /// <summary>
        /// The node selected in the current document, passed unchanged to the Create and Delete
        /// item commands; it stays null until something assigns it.
        /// </summary>
        public static readonly DependencyProperty ActivObjectProperty = DependencyProperty.Register("ActivObject", typeof(object), typeof(MainWindow), new UIPropertyMetadata(null));
        public object ActivObject {
            get { return GetValue(ActivObjectProperty); }
            set { SetValue(ActivObjectProperty, value); }
        }

        /// <summary>
        /// The list is created before InitializeComponent so bindings set up in XAML attach to a
        /// real collection rather than the null default; ActivDocument and ActivObject remain null
        /// here.
        /// </summary>
        public MainWindow() {
            SolutionItemList = new ObservableCollection<SolutionItemDTO>();
            InitializeComponent();
        }

        
        /// <summary>
        /// Removes the solution item that owns the active collection and then empties that
        /// collection, so anything bound to ActivDocument shows nothing while the instance itself
        /// is kept. If no item matches, nothing changes.
        /// </summary>
        private void CloseDocument_Click(object sender, RoutedEventArgs e) {
            // FirstOrDefault returns only the first match, so if two items shared the active
            // collection only one would be removed.
            var doc = SolutionItemList.Where(c => c.Value == ActivDocument).FirstOrDefault();
            if (doc != null) {
                SolutionItemList.Remove(doc);
                ActivDocument.Clear();
            }
        }
        private void CloseSolution_Click(object sender, RoutedEventArgs e) {
            // Clearing the list and the active collection empties the solution, but the
            // ActivDocument instance itself is kept; before any selection there is none to clear.
            SolutionItemList.Clear();
            ActivDocument?.Clear();
        }
        private void Exit_Click(object sender, RoutedEventArgs e) {
            this.Close();
        }

        /// <summary>
        /// The four file-based New handlers differ only in FileType; a null result from
        /// CreateDocument adds nothing, so the list only ever receives real items.
        /// </summary>
        private void NewXML_Click(object sender, RoutedEventArgs e) {
            var item = Command.Instance.CreateDocument(StorageType.File, FileType.XML);
            if (item != null) {
                SolutionItemList.Add(item);
            }
        }
        private void NewDTD_Click(object sender, RoutedEventArgs e) {
            var item = Command.Instance.CreateDocument(StorageType.File, FileType.DTD);
            if (item != null) {
                SolutionItemList.Add(item);
            }
        }
        private void NewXSD_Click(object sender, RoutedEventArgs e) {
            var item = Command.Instance.CreateDocument(StorageType.File, FileType.XSD);
            if (item != null) {
                SolutionItemList.Add(item);
            }
        }
        private void NewXQuery_Click(object sender, RoutedEventArgs e) {
            var item = Command.Instance.CreateDocument(StorageType.File, FileType.XQuery);
            if (item != null) {
                SolutionItemList.Add(item);
            }
        }

        /// <summary>
        /// Open handlers follow the same pattern as New: Command builds the item and this window
        /// only records a non-null result in the solution list.
        /// </summary>
        private void OpenXML_Click(object sender, RoutedEventArgs e) {
            var item = Command.Instance.OpenDocument(StorageType.File, FileType.XML);
            if (item != null) {
                SolutionItemList.Add(item);
            }
        }
        private void OpenDTD_Click(object sender, RoutedEventArgs e) {
            var item = Command.Instance.OpenDocument(StorageType.File, FileType.DTD);
            if (item != null) {
                SolutionItemList.Add(item);
            }
        }
        private void OpenXSD_Click(object sender, RoutedEventArgs e) {
            var item = Command.Instance.OpenDocument(StorageType.File, FileType.XSD);
            if (item != null) {
                SolutionItemList.Add(item);
            }
        }
        private void OpenXQuery_Click(object sender, RoutedEventArgs e) {
            var item = Command.Instance.OpenDocument(StorageType.File, FileType.XQuery);
            if (item != null) {
                SolutionItemList.Add(item);
            }
        }

        /// <summary>
        /// Passes an empty string as the text, unlike SaveText, which passes the editor contents;
        /// what SaveDocument does with each is decided inside Command.
        /// </summary>
        private void SaveDiagram_Click(object sender, RoutedEventArgs e) {
            var doc = SolutionItemList.Where(c => c.Value == ActivDocument).FirstOrDefault();
            if (doc != null) {
                Command.Instance.SaveDocument(doc, "");
            }
        }
        /// <summary>
        /// The emptiness check runs before the lookup, so in this window only the diagram saves
        /// ever pass an empty string to SaveDocument.
        /// </summary>
        private void SaveText_Click(object sender, RoutedEventArgs e) {
            // Only a zero-length string is refused; text made only of spaces or line breaks passes
            // and is saved.
            if (TextEditor.SyntaxBox.Text == "") {
                MessageBox.Show("Text editor is empty", "Error", MessageBoxButton.OK, MessageBoxImage.Error);
                return;
            }
            var doc = SolutionItemList.Where(c => c.Value == ActivDocument).FirstOrDefault();
            if (doc != null) {
                Command.Instance.SaveDocument(doc, TextEditor.SyntaxBox.Text);
            }
        }

        /// <summary>
        /// Delete handlers pass only storage and file type, not the active document, and they leave
        /// SolutionItemList untouched even if an open item is affected.
        /// </summary>
        private void DeleteXML_Click(object sender, RoutedEventArgs e) {
            Command.Instance.DeleteDocument(StorageType.File, FileType.XML);
        }
        private void DeleteDTD_Click(object sender, RoutedEventArgs e) {
            Command.Instance.DeleteDocument(StorageType.File, FileType.DTD);
        }
        private void DeleteXSD_Click(object sender, RoutedEventArgs e) {
            Command.Instance.DeleteDocument(StorageType.File, FileType.XSD);
        }
        private void DeleteXQuery_Click(object sender, RoutedEventArgs e) {
            Command.Instance.DeleteDocument(StorageType.File, FileType.XQuery);
        }

        /// <summary>
        /// Printing needs an open item matched by ActivDocument; with no match the click does
        /// nothing.
        /// </summary>
        private void PrintDocument_Click(object sender, RoutedEventArgs e) {
            var doc = SolutionItemList.Where(c => c.Value == ActivDocument).FirstOrDefault();
            if (doc != null) {
                Command.Instance.PrintDocument(doc);
            }
        }



        /// <summary>
        /// The DB handlers mirror the file handlers one to one, differing only in StorageType.DB.
        /// </summary>
        private void DBNewXML_Click(object sender, RoutedEventArgs e) {
            var item = Command.Instance.CreateDocument(StorageType.DB, FileType.XML);
            if (item != null) {
                SolutionItemList.Add(item);
            }
        }
        private void DBNewDTD_Click(object sender, RoutedEventArgs e) {
            var item = Command.Instance.CreateDocument(StorageType.DB, FileType.DTD);
            if (item != null) {
                SolutionItemList.Add(item);
            }
        }
        private void DBNewXSD_Click(object sender, RoutedEventArgs e) {
            var item = Command.Instance.CreateDocument(StorageType.DB, FileType.XSD);
            if (item != null) {
                SolutionItemList.Add(item);
            }
        }
        private void DBNewXQuery_Click(object sender, RoutedEventArgs e) {
            var item = Command.Instance.CreateDocument(StorageType.DB, FileType.XQuery);
            if (item != null) {
                SolutionItemList.Add(item);
            }
        }

        /// <summary>
        /// As with the file versions, a null result from OpenDocument leaves the solution list
        /// unchanged.
        /// </summary>
        private void DBOpenXML_Click(object sender, RoutedEventArgs e) {
            var item = Command.Instance.OpenDocument(StorageType.DB, FileType.XML);
            if (item != null) {
                SolutionItemList.Add(item);
            }
        }
        private void DBOpenDTD_Click(object sender, RoutedEventArgs e) {
            var item = Command.Instance.OpenDocument(StorageType.DB, FileType.DTD);
            if (item != null) {
                SolutionItemList.Add(item);
            }
        }
        private void DBOpenXSD_Click(object sender, RoutedEventArgs e) {
            var item = Command.Instance.OpenDocument(StorageType.DB, FileType.XSD);
            if (item != null) {
                SolutionItemList.Add(item);
            }
        }
        private void DBOpenXQuery_Click(object sender, RoutedEventArgs e) {
            var item = Command.Instance.OpenDocument(StorageType.DB, FileType.XQuery);
            if (item != null) {
                SolutionItemList.Add(item);
            }
        }

        /// <summary>
        /// Same lookup and empty-text call as SaveDiagram_Click, with the item's own storage kind
        /// carried inside the item passed to Command.
        /// </summary>
        private void DBSaveDiagram_Click(object sender, RoutedEventArgs e) {
            var doc = SolutionItemList.Where(c => c.Value == ActivDocument).FirstOrDefault();
            if (doc != null) {
                Command.Instance.SaveDocument(doc, "");
            }
        }
        /// <summary>
        /// Same empty-editor guard as SaveText_Click, applied before the active item is looked up.
        /// </summary>
        private void DBSaveText_Click(object sender, RoutedEventArgs e) {
            if (TextEditor.SyntaxBox.Text == "") {
                MessageBox.Show("Text editor is empty", "Error", MessageBoxButton.OK, MessageBoxImage.Error);
                return;
            }
            var doc = SolutionItemList.Where(c => c.Value == ActivDocument).FirstOrDefault();
            if (doc != null) {
                Command.Instance.SaveDocument(doc, TextEditor.SyntaxBox.Text);
            }
        }

        /// <summary>
        /// Like the file delete handlers, these do not update the open solution list.
        /// </summary>
        private void DBDeleteXML_Click(object sender, RoutedEventArgs e) {
            Command.Instance.DeleteDocument(StorageType.DB, FileType.XML);
        }
        private void DBDeleteDTD_Click(object sender, RoutedEventArgs e) {
            Command.Instance.DeleteDocument(StorageType.DB, FileType.DTD);
        }
        private void DBDeleteXSD_Click(object sender, RoutedEventArgs e) {
            Command.Instance.DeleteDocument(StorageType.DB, FileType.XSD);
        }
        private void DBDeleteXQuery_Click(object sender, RoutedEventArgs e) {
            Command.Instance.DeleteDocument(StorageType.DB, FileType.XQuery);
        }

        /// <summary>
        /// The dialog gets the current ConnectionString setting as its DataContext, and on
        /// confirmation its InputText is stored back under the same key.
        /// </summary>
        private void DBConnection_Click(object sender, RoutedEventArgs e) {
            DBSettingsDialog dialog = new DBSettingsDialog();
            dialog.DataContext = System.Configuration.ConfigurationManager.AppSettings["ConnectionString"];

            if (dialog.ShowDialog() == true && dialog.DialogResult.HasValue) {
                System.Configuration.ConfigurationManager.AppSettings.Set("ConnectionString", dialog.InputText);
            }
        }



        private void GenerateDTD_Click(object sender, RoutedEventArgs e) {
            // The first entry of the active collection is taken as the document. Anything other
            // than a DocumentXML, an empty collection or no active document makes this a no-op.
            var document = ActivDocument?.FirstOrDefault();

            if (document is DocumentXML) {
                var xmlDoc = (document as DocumentXML);
                // Drops the last three characters of the XML name and appends "dtd", so
                // "books.xml" becomes "books." + "dtd" = "books.dtd"; any three-character ending
                // is cut the same way.
                string name = xmlDoc.Name.Substring(0, xmlDoc.Name.Length - 3) + "dtd";
                DocumentDTD dtdDoc = new DocumentDTD(name);

                // Only top-level declarations, ordinary elements and fuzzy elements are converted;
                // other child kinds are skipped without output.
                foreach (var child in xmlDoc.Children) {

                    if (child is DeclarationDTO) {
                        // A fresh declaration with version "1.0" and no encoding or standalone
                        // value replaces the XML one; none of the source declaration's own values
                        // are copied.
                        dtdDoc.Children.Add(new DeclarationDTO(dtdDoc, "1.0", DeclarationEncoding.Nothing, DeclarationStandalone.Nothing));
                    }
                    else if (child is ElementXML) {
                        // Top-level elements receive the DTD document as parent, and
                        // ConvertElement passes the DTD on as parent when it recurses, so every
                        // generated declaration sits directly under the document.
                        ConvertElement(ref dtdDoc, child as ElementXML, dtdDoc);
                    }
                    else if (child is FElementXML) {
                        ConvertFElement(ref dtdDoc, child as FElementXML, dtdDoc);
                    }
                }
                // The new DTD is wrapped in its own collection, and the same instance is given
                // both to the solution item and to ActivDocument, so the reference lookups in
                // save, print and close can find this item.
                var documents = new ObservableCollection<object>();
                documents.Add(dtdDoc);
                SolutionItemDTO solutionItem = new SolutionItemDTO(StorageType.File, name, "", documents);
                ActivDocument = documents;
                SolutionItemList.Add(solutionItem);
            }
        }


        /// <summary>
        /// Emits an ELEMENT declaration for the XML element, then an ATTLIST if it has attributes,
        /// then recurses into child elements. The output is therefore in pre-order: each element
        /// before its descendants. Each occurrence of a name emits its own declarations, so an
        /// element name appearing twice in the XML appears twice in the DTD.
        /// </summary>
        private void ConvertElement(ref DocumentDTD dtd, ElementXML xml, object parent) {

            // Starts as "(#PCDATA)" and keeps that value when the element has no element children,
            // including when its children are only comments or text.
            ElementDTD dtdElement = new ElementDTD(xml.Name, "(#PCDATA)", parent);

            if (xml.Children.Count > 0) {
                List<string> lst = new List<string>();

                // Both plain and fuzzy child elements contribute their Name to the content model;
                // other child kinds are ignored.
                foreach (var child in xml.Children) {
                    if (child is ElementXML) {
                        lst.Add((child as ElementXML).Name);
                    }
                    else if (child is FElementXML) {
                        lst.Add((child as FElementXML).Name);
                    }
                }
                // Example: children title, author, title give the list [title, author, title];
                // Distinct leaves title and author, building "(title, author, ", and cutting the
                // final ", " and adding ")" yields "(title, author)".
                string contentModel = "(";

                foreach (var item in lst.Distinct()) {
                    contentModel += item + ", ";
                }
                // Tests the raw list, which is empty exactly when the distinct list is, so the
                // trim runs only when at least one ", " was appended.
                if (lst.Count > 0) {
                    contentModel = contentModel.Substring(0, contentModel.Length - 2) + ")";
                    dtdElement.Value = contentModel;
                }

            }

            // The element is added before its attribute list and before its children so the
            // declarations come out parent first.
            dtd.Children.Add(dtdElement);

            //If has attributes
            if (xml.Attributes.Count > 0) {
                // One ATTLIST per element. Every attribute becomes CDATA #REQUIRED regardless of
                // its value in the XML, and the same parent argument as the element is used.
                var dtdAttlist = new AttlistDTD(xml.Name, parent);
                foreach (AttributeXML item in xml.Attributes) {
                    dtdAttlist.Attributes.Add(new AttributeDTD(item.Name, DTDAttributeType.CDATA, "#REQUIRED", dtdAttlist));
                }
                dtd.Children.Add(dtdAttlist);
            }

            // Recursion passes the DTD document as parent, so nested declarations stay at the same
            // flat level as top-level ones.
            if (xml.Children.Count > 0) {
                foreach (var child in xml.Children) {
                    if (child is ElementXML) {
                        ConvertElement(ref dtd, child as ElementXML, dtd);
                    }
                    else if (child is FElementXML) {
                        ConvertFElement(ref dtd, child as FElementXML, dtd);
                    }
                }
            }
        }

        /// <summary>
        /// Ignores the fuzzy element's own content and always adds the same four entries: a fuzzy
        /// element holding one or more function elements with a required name attribute, and a
        /// function text element with required minValue and maxValue. Each fuzzy element found adds
        /// these four again.
        /// </summary>
        private void ConvertFElement(ref DocumentDTD dtd, FElementXML xml, object parent) {

            dtd.Children.Add(new ElementDTD("fuzzy", "(function+)", parent));
            var attrFuzzy = new AttlistDTD("fuzzy", parent);
            attrFuzzy.Attributes.Add(new AttributeDTD("name", DTDAttributeType.CDATA, "#REQUIRED", attrFuzzy));
            dtd.Children.Add(attrFuzzy);

            dtd.Children.Add(new ElementDTD("function", "(#PCDATA)", parent));
            var attrFunction = new AttlistDTD("function", parent);
            attrFunction.Attributes.Add(new AttributeDTD("minValue", DTDAttributeType.CDATA, "#REQUIRED", attrFunction));
            attrFunction.Attributes.Add(new AttributeDTD("maxValue", DTDAttributeType.CDATA, "#REQUIRED", attrFunction));
            dtd.Children.Add(attrFunction);
        }


        /// <summary>
        /// The XML item handlers pass an item kind and the current selection; where the new item
        /// goes, and what happens with no selection, is decided inside Command.
        /// </summary>
        private void AddAttribute_Click(object sender, RoutedEventArgs e) {
            Command.Instance.CreateXMLItem(XMLItemType.Attribute, ActivObject);
        }
        private void AddComment_Click(object sender, RoutedEventArgs e) {
            Command.Instance.CreateXMLItem(XMLItemType.Comment, ActivObject);
        }
        private void AddDeclaration_Click(object sender, RoutedEventArgs e) {
            Command.Instance.CreateXMLItem(XMLItemType.Declaration, ActivObject);
        }
        private void AddDTDSchema_Click(object sender, RoutedEventArgs e) {
            Command.Instance.CreateXMLItem(XMLItemType.DTDSchema, ActivObject);
        }
        private void AddXSDSchema_Click(object sender, RoutedEventArgs e) {
            Command.Instance.CreateXMLItem(XMLItemType.XSDSchema, ActivObject);
        }
        private void AddElement_Click(object sender, RoutedEventArgs e) {
            Command.Instance.CreateXMLItem(XMLItemType.Element, ActivObject);
        }
        private void AddFElement_Click(object sender, RoutedEventArgs e) {
            Command.Instance.CreateXMLItem(XMLItemType.FElement, ActivObject);
        }
        private void AddFFunction_Click(object sender, RoutedEventArgs e) {
            Command.Instance.CreateXMLItem(XMLItemType.FFunction, ActivObject);
        }
        private void AddFGroup_Click(object sender, RoutedEventArgs e) {
            Command.Instance.CreateXMLItem(XMLItemType.FGroup, ActivObject);
        }
        /// <summary>
        /// Shows the dialog modally; a confirmed result triggers no further work here.
        /// </summary>
        private void LinguisticLabel_Click(object sender, RoutedEventArgs e) {
            var dialog = new LinguisticLabelDialog();
            if (dialog.ShowDialog() == true && dialog.DialogResult.HasValue) {

            }
        }
        /// <summary>
        /// Deletes whatever ActivObject refers to through Command.
        /// </summary>
        private void DeleteItem_Click(object sender, RoutedEventArgs e) {
            Command.Instance.DeleteXMLItem(ActivObject);
        }



        /// <summary>
        /// Shows the query dialog modally; nothing is read back from it in this handler.
        /// </summary>
        private void XQuery_Click(object sender, RoutedEventArgs e) {
            var dialog = new XQueryDialog();
            if (dialog.ShowDialog() == true && dialog.DialogResult.HasValue) {

            }
        }


        /// <summary>
        /// The DTD item handlers follow the XML pattern, selecting the item kind through
        /// DTDItemType.
        /// </summary>
        private void AddDTDAttribute_Click(object sender, RoutedEventArgs e) {
            Command.Instance.CreateDTDItem(DTDItemType.Attribute, ActivObject);
        }
        private void AddDTDAttlist_Click(object sender, RoutedEventArgs e) {
            Command.Instance.CreateDTDItem(DTDItemType.Attlist, ActivObject);
        }
        private void AddDTDDeclaration_Click(object sender, RoutedEventArgs e) {
            Command.Instance.CreateDTDItem(DTDItemType.Declaration, ActivObject);
        }
        private void AddDTDElement_Click(object sender, RoutedEventArgs e) {
            Command.Instance.CreateDTDItem(DTDItemType.Element, ActivObject);
        }
        private void AddDTDEntity_Click(object sender, RoutedEventArgs e) {
            Command.Instance.CreateDTDItem(DTDItemType.Entity, ActivObject);
        }
        private void AddDTDFElement_Click(object sender, RoutedEventArgs e) {
            Command.Instance.CreateDTDItem(DTDItemType.FElement, ActivObject);
        }
        /// <summary>
        /// Deletion of DTD nodes likewise acts on the current ActivObject.
        /// </summary>
        private void DeleteDTDItem_Click(object sender, RoutedEventArgs e) {
            Command.Instance.DeleteDTDItem(ActivObject);
        }



        /// <summary>
        /// The XSD item handlers follow the same pattern with XSDItemType; each passes the current
        /// selection to Command.
        /// </summary>
        private void AddXSDAttributeElement_Click(object sender, RoutedEventArgs e) {
            Command.Instance.CreateXSDItem(XSDItemType.AttributeElement, ActivObject);
        }
        private void AddXSDAttribute_Click(object sender, RoutedEventArgs e) {
            Command.Instance.CreateXSDItem(XSDItemType.Attribute, ActivObject);
        }
        private void AddXSDComplexType_Click(object sender, RoutedEventArgs e) {
            Command.Instance.CreateXSDItem(XSDItemType.ComplexType, ActivObject);
        }
        private void AddXSDDeclaration_Click(object sender, RoutedEventArgs e) {
            Command.Instance.CreateXSDItem(XSDItemType.Declaration, ActivObject);
        }
        private void AddXSDElement_Click(object sender, RoutedEventArgs e) {
            Command.Instance.CreateXSDItem(XSDItemType.Element, ActivObject);
        }
        private void AddXSDExtension_Click(object sender, RoutedEventArgs e) {
            Command.Instance.CreateXSDItem(XSDItemType.Extension, ActivObject);
        }
        private void AddXSDInclude_Click(object sender, RoutedEventArgs e) {
            Command.Instance.CreateXSDItem(XSDItemType.Include, ActivObject);
        }
        private void AddXSDOrderIndicators_Click(object sender, RoutedEventArgs e) {
            Command.Instance.CreateXSDItem(XSDItemType.OrderIndicators, ActivObject);
        }
        private void AddXSDPattern_Click(object sender, RoutedEventArgs e) {
            Command.Instance.CreateXSDItem(XSDItemType.Pattern, ActivObject);
        }
        private void AddXSDRestriction_Click(object sender, RoutedEventArgs e) {
            Command.Instance.CreateXSDItem(XSDItemType.Restriction, ActivObject);
        }
        private void AddXSDSchemaItem_Click(object sender, RoutedEventArgs e) {
            Command.Instance.CreateXSDItem(XSDItemType.Schema, ActivObject);
        }
        private void AddXSDSimpleContent_Click(object sender, RoutedEventArgs e) {
            Command.Instance.CreateXSDItem(XSDItemType.SimpleContent, ActivObject);
        }
        private void AddXSDSimpleType_Click(object sender, RoutedEventArgs e) {
            Command.Instance.CreateXSDItem(XSDItemType.SimpleType, ActivObject);
        }
        private void AddXSDFElement_Click(object sender, RoutedEventArgs e) {
            Command.Instance.CreateXSDItem(XSDItemType.FElement, ActivObject);
        }
        /// <summary>
        /// Removes the selected XSD node through Command, as the XML and DTD delete handlers do for
        /// their types.
        /// </summary>
        private void DeleteXSDItem_Click(object sender, RoutedEventArgs e) {
            Command.Instance.DeleteXSDItem(ActivObject);
        }

        /// <summary>
        /// Starts a MATLAB automation server through the MLApp COM class and runs two statements
        /// separated by the line break: one builds a 3x3 matrix b and the other reads row 1, column
        /// 2, which is -2.
        /// </summary>
        private void Test_Click(object sender, RoutedEventArgs e) {
            MLApp.MLAppClass matlab = new MLApp.MLAppClass();
            string input = "b=[2,-2,3 ; 1,1,0 ; 3,2,1] \n b(1,2)";
            matlab.Execute(input);
        }

        /// <summary>
        /// Shows the About dialog modally; its result is not checked.
        /// </summary>
        private void About_Click(object sender, RoutedEventArgs e) {
            AboutDialog dialog = new AboutDialog();
            dialog.ShowDialog();
        }





    }
}
