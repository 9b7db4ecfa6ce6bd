/*
 * Acts as the single command object the views call to create, open, save, delete and print
 * documents of four kinds (XML, DTD, XSD, XQuery) and to add or remove nodes in their trees. A
 * SolutionItemDTO links these steps: CreateDocument and OpenDocument return one whose Value is an
 * ObservableCollection<Object> holding the document object first, and SaveDocument and
 * PrintDocument read that first entry back. Each document operation branches on StorageType, using
 * file dialogs and the file system for files and DataBaseModel SQL for the database, where text
 * values are quote-escaped by EscapeSql. Tree edits change the selected node's parent or child
 * collections in place, while the fuzzy value and XQuery members pass their work to DataBaseModel
 * and XQModel.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using FuzzyDALREBEX.DTO.XML;
using System.Windows;
using Microsoft.Win32;
using System.IO;
using FuzzyDALREBEX.View;
using FuzzyDALREBEX.Model;
using FuzzyDALREBEX.Model.Storage;
using System.Data;
using System.Collections.ObjectModel;
using System.Xml.Linq;
using System.Windows.Documents;
using System.Windows.Xps.Packaging;
using System.Windows.Controls;
using FuzzyDALREBEX.DTO.DTD;
using FuzzyDALREBEX.DTO.XSD;
using FuzzyDALREBEX.DTO;
using FuzzyDALREBEX.DTO.XQuery;



namespace FuzzyDALREBEX.ViewModel
{
    /// <summary>
    /// Command with App
    /// </summary>
    public sealed class Command
    {
        #region Singleton

        /// <summary>
        /// Singleton instance
        /// </summary>
        public static readonly Command instance = new Command();

        // Class constructor
        static Command()
        {
        }

        /// <summary>
        /// Private instance type constructor
        /// </summary>
        private Command()
        {
        }

        /// <summary>
        /// Get instance of this class type
        /// </summary>
        public static Command Instance
        {
            // Returns the one instance set by the static field initializer. Under C# rules the
            // empty static constructor makes that field be set when the class is first used, not
            // at an earlier point the runtime might choose.
            get
            {
                return instance;
            }
        }
        #endregion

        /// <summary>
        /// Escape a value for use inside a quoted SQL string literal
        /// </summary>
        /// <param name="value">Value to escape</param>
        /// <returns>Escaped text</returns>
        private static string EscapeSql(Object value)
        {
            // Convert.ToString turns a null value into an empty string and any other value into
            // its string form, so names and document text of any type can be escaped.
            string text = Convert.ToString(value);
            // Doubling each single quote keeps the value inside the surrounding '...' literal. For
            // example, the text it's becomes it''s, which SQL reads back as it's. A null text
            // gives an empty literal.
            return text == null ? "" : text.Replace("'", "''");
        }
        
        /// <summary>
        /// Create a document 
        /// </summary>
        /// <param name="ft">File format type <see cref="FileType"/></param>
        /// <returns>Solution item <see cref="SolutionItemDTO"/></returns>
        public SolutionItemDTO CreateDocument(StorageType st, FileType ft)
        {
            // The dialog starts empty. The name typed there becomes both the document object's
            // name and the item's name, with the extension for the chosen type appended.
            TextInputDialog tid = new TextInputDialog("", "Enter document name", "");
            SolutionItemDTO item = null;
            // True means the user confirmed. On cancel, item stays null and the caller receives
            // null.
            if ((bool)tid.ShowDialog())
            { 
                string name = tid.InputText;
                // The item's Value is this collection, with the new document as its only entry.
                // SaveDocument and PrintDocument later read it back with FirstOrDefault.
                ObservableCollection<Object> oc = new ObservableCollection<Object>();
                switch (ft)
                {
                    // Example: the name report with FileType.XML gives an item and a DocumentXML
                    // both named report.xml, with an empty path since nothing is on disk yet.
                    case FileType.XML:
                        oc.Add(new DocumentXML(name + ".xml"));
                        item = new SolutionItemDTO(st, name + ".xml", "", oc);
                        break;
                    case FileType.DTD:
                        oc.Add(new DocumentDTD(name + ".dtd"));
                        item = new SolutionItemDTO(st, name + ".dtd", "", oc);
                        break;
                    case FileType.XSD:
                        oc.Add(new DocumentXSD(name + ".xsd"));
                        item = new SolutionItemDTO(st, name + ".xsd", "", oc);
                        break;
                    case FileType.XQuery:
                        oc.Add(new DocumentXQ(name + ".xquery"));
                        item = new SolutionItemDTO(st, name + ".xquery", "", oc);
                        break;
                    // An unlisted FileType leaves item null even after the user entered a name.
                    default:
                        break;
                }
                
            }
            return item;
        }

        /// <summary>
        /// Save active document 
        /// </summary>
        /// <param name="item">Solution item<see cref="SolutionItemDTO"/></param>
        public bool SaveDocument(SolutionItemDTO item, string textForSave = "")
        {
            // The cast requires Value to be an ObservableCollection<Object>, as CreateDocument and
            // the XQuery branch of OpenDocument build it. An empty collection gives null, and the
            // method returns false without showing any dialog.
            Object enDoc = ((ObservableCollection<Object>)(item.Value)).FirstOrDefault();
            if(enDoc == null)
            {
                return false;
            }
            // File storage asks where to write. Any other StorageType goes to the database branch
            // below.
            if(item.StorageType == StorageType.File)
            {
                SaveFileDialog dlg = new SaveFileDialog();

                // The dialog is preset with the item name, such as report.xml, so the user
                // normally only confirms.
                dlg.FileName = item.Name;

                // Stays empty if the first entry is none of the four document types, and that
                // empty text is what gets written.
                string document = "";
                if(enDoc is DocumentXML)
                {
                    // A non-empty textForSave replaces the text produced by GetText. The same rule
                    // holds in every branch below, for both storage modes.
                    if (textForSave == "")
                    {
                        document = ((DocumentXML)enDoc).GetText();
                    }
                    else
                    {
                        document = textForSave;
                    }
                    // Extension and filter match the document type, so the dialog lists only files
                    // of that kind.
                    dlg.DefaultExt = ".xml";
                    dlg.Filter = "Text documents (.xml)|*.xml";
                }
                else if(enDoc is DocumentDTD)
                {
                    if (textForSave == "")
                    {
                        document = ((DocumentDTD)enDoc).GetText();
                    }
                    else
                    {
                        document = textForSave;
                    }
                    dlg.DefaultExt = ".dtd";
                    dlg.Filter = "Text documents (.dtd)|*.dtd";
                }
                else if (enDoc is DocumentXSD)
                {
                    if (textForSave == "")
                    {
                        document = ((DocumentXSD)enDoc).GetText();
                    }
                    else
                    {
                        document = textForSave;
                    }
                    dlg.DefaultExt = ".xsd";
                    dlg.Filter = "Text documents (.xsd)|*.xsd";
                }
                else if (enDoc is DocumentXQ)
                {
                    if (textForSave == "")
                    {
                        document = ((DocumentXQ)enDoc).GetText();
                    }
                    else
                    {
                        document = textForSave;
                    }
                    dlg.DefaultExt = ".xquery";
                    dlg.Filter = "Text documents (.xquery)|*.xquery";
                }
                
                // ShowDialog returns true only when the user picked a path. The file at that path
                // is then created or overwritten with the document text.
                if ((bool)dlg.ShowDialog())
                {
                    string path = dlg.FileName;
                    // StreamWriter creates the file or truncates an existing one. Close flushes
                    // the text and releases the file.
                    TextWriter txtw = new StreamWriter(path);
                    txtw.Write(document);
                    txtw.Close();
                }
                else
                {
                    // A cancelled dialog writes nothing, so the document is not reported saved.
                    return false;
                }
            }
            else
            {
                // The database branch asks for no name: item.Name is stored as given, and the
                // document type chooses the table.
                string document = "";
                if (enDoc is DocumentXML)
                {
                    if (textForSave == "")
                    {
                        document = ((DocumentXML)enDoc).GetText();
                    }
                    else
                    {
                        document = textForSave;
                    }
                    // Both values pass through EscapeSql, so a quote in the name or text does not
                    // end the literal early. Each save is an INSERT, so whether a second save
                    // under the same name adds another row depends on the table's constraints.
                    // OpenDocument reads one row per name with TOP 1.
                    DataBaseModel.Instance.ExecuteNonQuery("INSERT INTO [XML] ([Name],[Document]) VALUES ('" + EscapeSql(item.Name) + "' , '" + EscapeSql(document) + "')"); 
                }
                else if (enDoc is DocumentDTD)
                {
                    if (textForSave == "")
                    {
                        document = ((DocumentDTD)enDoc).GetText();
                    }
                    else
                    {
                        document = textForSave;
                    }
                    // DTD, XSD and XQuery documents go to tables named after their type, with the
                    // same escaped Name and Document columns.
                    DataBaseModel.Instance.ExecuteNonQuery("INSERT INTO [DTD] ([Name],[Document]) VALUES ('" + EscapeSql(item.Name) + "' , '" + EscapeSql(document) + "')"); 
                }
                else if (enDoc is DocumentXSD)
                {
                    if (textForSave == "")
                    {
                        document = ((DocumentXSD)enDoc).GetText();
                    }
                    else
                    {
                        document = textForSave;
                    }
                    DataBaseModel.Instance.ExecuteNonQuery("INSERT INTO [XSD] ([Name],[Document]) VALUES ('" + EscapeSql(item.Name) + "' , '" + EscapeSql(document) + "')"); 
                }
                else if (enDoc is DocumentXQ)
                {
                    if (textForSave == "")
                    {
                        document = ((DocumentXQ)enDoc).GetText();
                    }
                    else
                    {
                        document = textForSave;
                    }
                    DataBaseModel.Instance.ExecuteNonQuery("INSERT INTO [XQuery] ([Name],[Document]) VALUES ('" + EscapeSql(item.Name) + "' , '" + EscapeSql(document) + "')"); 
                }
            }
            // Reached after a file was written or after any database branch. A cancelled file
            // dialog has already returned false.
            MessageBox.Show("Document is saved", "", MessageBoxButton.OK, MessageBoxImage.Asterisk);
            return true;
        }

        /// <summary>
        /// Open document 
        /// </summary>
        /// <param name="ft">File format type <see cref="FileType"/></param>
        /// <returns>Solution item <see cref="SolutionItemDTO"/></returns>
        public SolutionItemDTO OpenDocument(StorageType st, FileType ft)
        {
            // Stays null if the user cancels, if the type has no loading branch for the storage,
            // or if an IOException is caught.
            SolutionItemDTO item = null;
            // Only IOException is caught and shown. Other exceptions, such as an XmlException from
            // XDocument.Parse in the database branch, reach the caller.
            try
            {
                
                if (st == StorageType.File)
                {
                    // Create OpenFileDialog 
                    Microsoft.Win32.OpenFileDialog dlg = new Microsoft.Win32.OpenFileDialog();

                    // Set filter for file extension and default file extension 
                    switch (ft)
                    {
                        // XML, DTD and XSD files are handed to LoadXML, LoadDTD and LoadXSD, whose
                        // model classes build the solution item themselves.
                        case FileType.XML:
                            dlg.DefaultExt = ".xml";
                            dlg.Filter = "Text documents (.xml)|*.xml";
                            if ((bool)dlg.ShowDialog())
                            {
                                item = LoadXML(dlg.FileName);
                            }
                            break;
                        case FileType.DTD:
                            dlg.DefaultExt = ".dtd";
                            dlg.Filter = "Text documents (.dtd)|*.dtd";
                            if ((bool)dlg.ShowDialog())
                            {
                                item = LoadDTD(dlg.FileName);
                            }
                            break;
                            case FileType.XSD:
                            dlg.DefaultExt = ".xsd";
                            dlg.Filter = "Text documents (.xsd)|*.xsd";
                            if ((bool)dlg.ShowDialog())
                            {
                                item = LoadXSD(dlg.FileName);
                            }
                            break;
                        case FileType.XQuery:
                            dlg.DefaultExt = ".xquery";
                            dlg.Filter = "Text documents (.xquery)|*.xquery";
                            if ((bool)dlg.ShowDialog())
                            {
                                // For XQuery the item only wraps a new DocumentXQ named after the
                                // file, so a file ending in q.xquery gives a document named
                                // q.xquery. Path keeps the full file name. The file's text is not
                                // read here.
                                ObservableCollection<Object> oc = new ObservableCollection<Object>();
                                oc.Add(new DocumentXQ(Path.GetFileName(dlg.FileName)));
                                item = new SolutionItemDTO(st, Path.GetFileName(dlg.FileName), dlg.FileName, oc);
                            }
                            break;
                        default:
                            break;
                    }
                }
                else
                { 
                     // Only XML and DTD names are listed from the database. Any other type gets an
                     // empty table, so the list dialog shows nothing and no document is loaded.
                     DataTable dt = null; 
                     switch (ft)
                     { 
                          case FileType.XML: 
                              dt = DataBaseModel.Instance.Execute("SELECT NAME FROM XML"); 
                              break; 
                          case FileType.DTD: 
                              dt = DataBaseModel.Instance.Execute("SELECT NAME FROM DTD"); 
                              break;
                         default:
                              dt = new DataTable();
                              break;
                     }
                     ObservableCollection<string> oc = new ObservableCollection<string>();
                     // The first column of each row is the name, and the list dialog shows the
                     // names in query order.
                     foreach(DataRow dr in dt.Rows)
                     {
                          oc.Add(dr[0].ToString());
                     }
                     ItemListDialog ild = new ItemListDialog();
                     ild.documentList = oc;
                     // Selected holds the name chosen in the dialog. It is escaped and used as the
                     // key for the content query.
                     if ((bool)ild.ShowDialog())
                     {
                          switch (ft)
                          {
                               case FileType.XML:
                                   // TOP 1 limits the result to one row even if a name repeats.
                                   // Rows[0] needs the name to still exist; otherwise an
                                   // IndexOutOfRangeException reaches the caller, since only
                                   // IOException is caught.
                                   string sxml = DataBaseModel.Instance.Execute("SELECT TOP 1 DOCUMENT FROM XML WHERE NAME='" + EscapeSql(ild.Selected) + "'").Rows[0].ItemArray[0].ToString(); 
                                   // XML text is parsed here and passed to the XDocument overload
                                   // of XMLModel.Load. DTD text goes to DTDModel.Load without
                                   // parsing.
                                   XDocument xdoc = XDocument.Parse(sxml);
                                   item = XMLModel.Load(xdoc, ild.Selected);
                                   break;
                               case FileType.DTD:
                                   string sdtd = DataBaseModel.Instance.Execute("SELECT TOP 1 DOCUMENT FROM DTD WHERE NAME='" + EscapeSql(ild.Selected) + "'").Rows[0].ItemArray[0].ToString(); 
                                   item = DTDModel.Load(sdtd, ild.Selected);
                                   break;
                               default:
                                   break;
                          }
                     }
                }
            }
            catch (System.IO.IOException exc)
            {
                // The user sees the exception's message. item is returned as it stands, which is
                // still null when a load throws before the assignment.
                MessageBox.Show(exc.Message);
            }
            return item;
        }

        /// <summary>
        /// Delete Document
        /// </summary>
        /// <param name="ft">File format type <see cref="FileType"/></param>
        /// <returns>is document deleted</returns>
        public bool DeleteDocument(StorageType st, FileType ft)
        {
            // Every exception from either branch is caught below, shown as a generic error and
            // reported as false.
            try
            {
                // File deletion lets the user pick any file that matches the type's filter and
                // deletes it at once, with no further confirmation. A cancelled dialog returns
                // false.
                if (st == StorageType.File)
                {
                    // Create OpenFileDialog 
                    Microsoft.Win32.OpenFileDialog dlg = new Microsoft.Win32.OpenFileDialog();

                    // Set filter for file extension and default file extension 
                    switch (ft)
                    {
                        case FileType.XML:
                            dlg.DefaultExt = ".xml";
                            dlg.Filter = "Text documents (.xml)|*.xml";
                            if ((bool)dlg.ShowDialog())
                            {
                                // File.Delete does nothing if the file does not exist. It throws
                                // on a file that is in use or read-only, and the catch turns that
                                // into false.
                                System.IO.File.Delete(dlg.FileName);
                            }
                            else
                            {
                                return false;
                            }
                            break;
                        case FileType.DTD:
                            dlg.DefaultExt = ".dtd";
                            dlg.Filter = "Text documents (.dtd)|*.dtd";
                            if ((bool)dlg.ShowDialog())
                            {
                                System.IO.File.Delete(dlg.FileName);
                            }
                            else
                            {
                                return false;
                            }
                            break;
                        case FileType.XSD:
                            dlg.DefaultExt = ".xsd";
                            dlg.Filter = "Text documents (.xsd)|*.xsd";
                            if ((bool)dlg.ShowDialog())
                            {
                                System.IO.File.Delete(dlg.FileName);
                            }
                            else
                            {
                                return false;
                            }
                            break;
                        case FileType.XQuery:
                            dlg.DefaultExt = ".xquery";
                            dlg.Filter = "Text documents (.xquery)|*.xquery";
                            if ((bool)dlg.ShowDialog())
                            {
                                System.IO.File.Delete(dlg.FileName);
                            }
                            else
                            {
                                return false;
                            }
                            break;
                        default:
                            break;
                    }
                }
                else
                {
                    // Same listing as in OpenDocument: only XML and DTD names are read, and other
                    // types give an empty list.
                    DataTable dt = null;
                    switch (ft)
                    {
                        case FileType.XML:
                            dt = DataBaseModel.Instance.Execute("SELECT NAME FROM XML");
                            break;
                        case FileType.DTD:
                            dt = DataBaseModel.Instance.Execute("SELECT NAME FROM DTD");
                            break;
                        default:
                            dt = new DataTable();
                            break;
                    }
                    ObservableCollection<string> oc = new ObservableCollection<string>();
                    foreach (DataRow dr in dt.Rows)
                    {
                        oc.Add(dr[0].ToString());
                    }
                    ItemListDialog ild = new ItemListDialog();
                    ild.documentList = oc;
                    if ((bool)ild.ShowDialog())
                    {
                        switch (ft)
                        {
                            case FileType.XML:
                                // Removes every row with the chosen name, not only the single row
                                // OpenDocument would load.
                                DataBaseModel.Instance.ExecuteNonQuery("DELETE FROM XML WHERE NAME='" + EscapeSql(ild.Selected) + "'");
                                break;
                            case FileType.DTD:
                                DataBaseModel.Instance.ExecuteNonQuery("DELETE FROM DTD WHERE NAME='" + EscapeSql(ild.Selected) + "'");
                                break;
                            default:
                                break;
                        }
                    }
                    else
                    {
                        // Cancelling the list returns false before the success message.
                        return false;
                    }
                }
                // A cancelled dialog has returned false above, so only a deletion is reported.
                MessageBox.Show("Document is deleted", "", MessageBoxButton.OK, MessageBoxImage.Asterisk);
                return true;
            }
            catch (Exception)
            {
                // The exception's details are not shown; the user sees only this generic message.
                MessageBox.Show("Problem with file deleting", "Error", MessageBoxButton.OK, MessageBoxImage.Hand); 
                return false;
            }

        }

        /// <summary>
        /// Print document
        /// </summary>
        /// <param name="item">Solution item <see cref="SolutionItemDTO"/></param>
        /// <returns>is document printed</returns>
        public bool PrintDocument(SolutionItemDTO item)
        {
            // The try also covers the cast of item.Value. A null item, or a Value of another
            // collection type, therefore returns false instead of throwing.
            try
            {
                Object enDoc = ((ObservableCollection<Object>)(item.Value)).FirstOrDefault();
                if(enDoc == null)
                {
                    return false;
                }
                // The dialog starts on all pages but lets the user enter a page range.
                PrintDialog pd = new PrintDialog();
                pd.PageRangeSelection = PageRangeSelection.AllPages;
                pd.UserPageRangeEnabled = true;
                // Unlike SaveDocument, there is no override text here. The printed text comes from
                // GetText on the document object, or stays empty for an unknown type.
                string document = "";
                if (enDoc is DocumentXML)
                {
                    document = ((DocumentXML)enDoc).GetText();
                }
                else if (enDoc is DocumentDTD)
                {
                    document = ((DocumentDTD)enDoc).GetText();
                }
                else if (enDoc is DocumentXSD)
                {
                    document = ((DocumentXSD)enDoc).GetText();
                }
                else if (enDoc is DocumentXQ)
                {
                    document = ((DocumentXQ)enDoc).GetText();
                }
                // The text is written into an XPS file at item.Path plus ".xps", replacing an older
                // one, so "a.xml" is printed from "a.xml.xps". If that file cannot be written, the
                // catch below returns false.
                if ((bool)pd.ShowDialog())
                {
                    // File.Delete does nothing if no earlier XPS file exists. An item from
                    // CreateDocument has an empty Path, so its file is named .xps in the current
                    // directory.
                    File.Delete(item.Path + ".xps");
                    // Create XpsDocument with write access
                    XpsDocument xpsd = new XpsDocument(item.Path + ".xps", FileAccess.ReadWrite);
                    // The text becomes one paragraph of a FlowDocument. Its paginator is written
                    // into the XPS package, and the package is then read back as a fixed document
                    // sequence for the printer. This order is needed because
                    // GetFixedDocumentSequence returns only what the writer has already stored.
                    FlowDocument flow = new FlowDocument(new Paragraph(new Run(document)));
                    XpsDocument.CreateXpsDocumentWriter(xpsd).Write(((IDocumentPaginatorSource)flow).DocumentPaginator);
                    // Get a document paginator for the XpsDocument
                    FixedDocumentSequence fds = xpsd.GetFixedDocumentSequence();
                    // The job name in the print queue is fixed. The package is closed after
                    // printing, and the .xps file stays on disk until the next print of the same
                    // item replaces it.
                    pd.PrintDocument(fds.DocumentPaginator, "Test print job");
                    xpsd.Close();
                }
                else
                {
                    // A cancelled dialog prints nothing.
                    return false;
                }
            }
            catch (Exception)
            {
                // Any failure, from the cast to writing or printing, ends in false with no message
                // to the user.
                return false;
            }
            return true;
        }

        #region XML
        /// <summary>
        /// Load XML from file
        /// </summary>
        /// <param name="path">File path to XML</param>
        /// <returns>Solution item <see cref="SolutionItemDTO"/></returns>
        public SolutionItemDTO LoadXML(string path)
        {
            // Hands the path to XMLModel.Load, which builds the solution item. OpenDocument calls
            // this for XML files.
            return  XMLModel.Load(path);
        }

        /// <summary>
        /// Create element of XML document  
        /// </summary>
        /// <param name="it">XML element type<see cref="XMLItemType"/></param>
        /// <param name="ActivObject">Active document from TreeView</param>
        public void CreateXMLItem(XMLItemType it, Object ActivObject)
        {
            // Every node type needs a selected tree node as its parent. With none selected, the
            // user is told to select one and nothing changes.
            if (ActivObject == null)
            {
                MessageBox.Show("Select parent item in tree view", "", MessageBoxButton.OK, MessageBoxImage.Asterisk);
                return;
            }
            switch (it)
            {
                // A new element named Element can go under an element or directly under the
                // document. Other selections are ignored with no message.
                case XMLItemType.Element:
                    if (ActivObject is ElementXML)
                    {
                        ElementXML el = ActivObject as ElementXML;
                        if (el != null)
                        {
                            el.Children.Add(new ElementXML("Element", el));
                        }
                    }
                    else if (ActivObject is DocumentXML)
                    {
                        DocumentXML dc = ActivObject as DocumentXML;
                        if (dc != null)
                        {
                            dc.Children.Add(new ElementXML("Element", dc));
                        }
                    }
                    break;
                // Attributes and comments are added only under an element. The new attribute has
                // an empty value.
                case XMLItemType.Attribute:
                    if (ActivObject is ElementXML)
                    {
                        ElementXML el = ActivObject as ElementXML;
                        if (el != null)
                        {
                            el.Attributes.Add(new AttributeXML("Attribute","",el));
                        }
                    }
                    break;
                case XMLItemType.Comment:
                    if (ActivObject is ElementXML)
                    {
                        ElementXML el = ActivObject as ElementXML;
                        if (el != null)
                        {
                            el.Children.Add(new CommentXML("Comment", el));
                        }
                    }
                    break;
                // A document keeps at most one declaration, at index 0. An existing one there is
                // removed before the new one is inserted, so repeated use replaces it rather than
                // stacking copies. The new declaration has version 1.0 and the Nothing values for
                // encoding and standalone.
                case XMLItemType.Declaration:
                    if (ActivObject is DocumentXML)
                    {
                        DocumentXML dc = ActivObject as DocumentXML;
                        if (dc != null)
                        {
                            if (dc.Children.Count > 0 && dc.Children.FirstOrDefault() is DeclarationDTO)
                            {
                                dc.Children.RemoveAt(0);
                            }
                            dc.Children.Insert(0, new DeclarationDTO(dc, "1.0", DeclarationEncoding.Nothing, DeclarationStandalone.Nothing));
                        }
                    }
                    else
                    {
                        MessageBox.Show("Select parent document in tree view", "", MessageBoxButton.OK, MessageBoxImage.Asterisk);
                    }
                    break;
                // The DTD node goes right after the declaration, or first if there is none, and an
                // existing DTD node at index 0 or 1 is removed first. Example: [Declaration, DTD,
                // Element] loses index 1 and becomes [Declaration, Element], then the new node is
                // inserted at 1, giving [Declaration, DTD, Element].
                case XMLItemType.DTDSchema:
                    if (ActivObject is DocumentXML)
                    {
                        DocumentXML dc = ActivObject as DocumentXML;
                        if (dc != null)
                        {
                            if (dc.Children.Count > 0 && dc.Children.FirstOrDefault() is DTDSchemaXML)
                            {
                                dc.Children.RemoveAt(0);
                            }
                            else if (dc.Children.Count > 1 && dc.Children.ElementAt(1) is DTDSchemaXML)
                            {
                                dc.Children.RemoveAt(1);
                            }
                            if (dc.Children.Count > 0 && dc.Children.FirstOrDefault() is DeclarationDTO)
                            {
                                dc.Children.Insert(1, new DTDSchemaXML("DTD", "", dc));
                            }
                            else 
                            {
                                dc.Children.Insert(0, new DTDSchemaXML("DTD", "", dc));
                            }
                            
                        }
                    }
                    else
                    {
                        MessageBox.Show("Select parent document in tree view", "", MessageBoxButton.OK, MessageBoxImage.Asterisk);
                    }
                    break;
                // A fuzzy group is created with DependenceType.OR and added only under an element.
                case XMLItemType.FGroup:
                    if (ActivObject is ElementXML)
                    {
                        ElementXML el = ActivObject as ElementXML;
                        if (el != null)
                        {
                            el.Children.Add(new FGroupXML(DependenceType.OR,el));
                        }
                    }
                    break;
                // A fuzzy element named Fuzzy goes into an element's Children or into a group's
                // FElements. These are the two parent kinds DeleteXMLItem removes it from.
                case XMLItemType.FElement:
                    if (ActivObject is ElementXML)
                    {
                        ElementXML el = ActivObject as ElementXML;
                        if (el != null)
                        {
                            el.Children.Add(new FElementXML("Fuzzy", el));
                        }
                    }
                    else if (ActivObject is FGroupXML)
                    {
                        FGroupXML fg = ActivObject as FGroupXML;
                        if (fg != null)
                        {
                            fg.FElements.Add(new FElementXML("Fuzzy", fg));
                        }
                    }
                    break;
                // Functions attach only to a fuzzy element, in its FFunctions list.
                case XMLItemType.FFunction:
                    if (ActivObject is FElementXML)
                    {
                        FElementXML fel = ActivObject as FElementXML;
                        if (fel != null)
                        {
                            fel.FFunctions.Add(new FFunctionXML("Function", fel));
                        }
                    }
                    break;
                // XSDSchema is accepted here but adds nothing.
                case XMLItemType.XSDSchema:
                    break;
                // Only item types without a case reach this message.
                default:
                    MessageBox.Show("Active document isn't XML", "", MessageBoxButton.OK, MessageBoxImage.Asterisk);
                    break;
            }
        }

        /// <summary>
        /// Delete element of XML document
        /// </summary>
        /// <param name="ActivObject">Active document from TreeView</param>
        public void DeleteXMLItem(Object ActivObject)
        {
            // A null selection does nothing. Each branch removes the node from the collection its
            // parent type keeps it in. If the parent has another type, or the node's type has no
            // branch, nothing is removed.
            if (ActivObject != null)
            {
                if (ActivObject is ElementXML)
                {
                    ElementXML item = ActivObject as ElementXML;
                    // Top-level elements live in the document's Children, and nested ones in their
                    // parent element's Children.
                    if(item.Parent is DocumentXML)
                    {
                        ((DocumentXML)(item.Parent)).Children.Remove(item);
                    }
                    else if(item.Parent is ElementXML)
                    {
                        ((ElementXML)(item.Parent)).Children.Remove(item);
                    }
                }
                else if (ActivObject is DeclarationDTO)
                {
                    // This cast, and the one in the DTD schema branch below, requires the parent
                    // to be an XML document. Another parent type throws InvalidCastException.
                    DeclarationDTO item = ActivObject as DeclarationDTO;
                    ((DocumentXML)(item.Parent)).Children.Remove(item);
                }
                else if (ActivObject is DTDSchemaXML)
                {
                    DTDSchemaXML item = ActivObject as DTDSchemaXML;
                    ((DocumentXML)(item.Parent)).Children.Remove(item);
                }
                else if (ActivObject is FGroupXML)
                {
                    FGroupXML item = ActivObject as FGroupXML;
                    item.Parent.Children.Remove(item);
                }
                else if (ActivObject is FElementXML)
                {
                    // A fuzzy element is removed from a group's FElements or from an element's
                    // Children, matching where CreateXMLItem puts it.
                    FElementXML item = ActivObject as FElementXML;
                    if (item.Parent is FGroupXML)
                    {
                        ((FGroupXML)(item.Parent)).FElements.Remove(item);
                    }
                    else if (item.Parent is ElementXML)
                    {
                        ((ElementXML)(item.Parent)).Children.Remove(item);
                    }
                }
                else if (ActivObject is FFunctionXML)
                {
                    // Functions are removed from their fuzzy element's FFunctions list.
                    FFunctionXML item = ActivObject as FFunctionXML;
                    item.Parent.FFunctions.Remove(item);
                }
            }
        }
        #endregion

        #region DTD

        /// <summary>
        /// Load DTD from file
        /// </summary>
        /// <param name="path">File path to DTD</param>
        /// <returns>Solution item <see cref="SolutionItemDTO"/></returns>
        public SolutionItemDTO LoadDTD(string path)
        {
            // Hands the path to DTDModel.Load. The database branch of OpenDocument uses the
            // overload that takes text and a name.
            return DTDModel.Load(path);
        }

        /// <summary>
        /// Create element of DTD document
        /// </summary>
        /// <param name="it">DTD element type<see cref="DTDItemType"/></param>
        public void CreateDTDItem(DTDItemType it, Object ActivObject)
        {
            // As for XML, a selection is required. Most DTD nodes are added at document level, and
            // attributes only under an attribute list.
            if (ActivObject == null)
            {
                MessageBox.Show("Select parent item in tree view", "", MessageBoxButton.OK, MessageBoxImage.Asterisk);
                return;
            }
            switch (it)
            {
                // New nodes are appended to the end of the document's Children, so their order
                // follows the order of the commands.
                case DTDItemType.Attlist:
                    if (ActivObject is DocumentDTD)
                    {
                        DocumentDTD dc = ActivObject as DocumentDTD;
                        if (dc != null)
                        {
                            dc.Children.Add(new AttlistDTD("Attlist", dc));
                        }
                    }
                    break;
                case DTDItemType.Attribute:
                    if (ActivObject is AttlistDTD)
                    {
                        AttlistDTD al = ActivObject as AttlistDTD;
                        if (al != null)
                        {
                            // New attributes default to type CDATA with #REQUIRED.
                            al.Attributes.Add(new AttributeDTD("Attribute", DTDAttributeType.CDATA, "#REQUIRED", al));
                        }
                    }
                    break;
                // Same single-declaration rule as in CreateXMLItem: an existing declaration at
                // index 0 is replaced.
                case DTDItemType.Declaration:
                    if (ActivObject is DocumentDTD)
                    {
                        DocumentDTD dc = ActivObject as DocumentDTD;
                        if (dc != null)
                        {
                            if (dc.Children.Count > 0 && dc.Children.FirstOrDefault() is DeclarationDTO)
                            {
                                dc.Children.RemoveAt(0);
                            }
                            dc.Children.Insert(0, new DeclarationDTO(dc, "1.0", DeclarationEncoding.Nothing, DeclarationStandalone.Nothing));
                        }
                    }
                    break;
                case DTDItemType.Element:
                    if (ActivObject is DocumentDTD)
                    {
                        DocumentDTD dc = ActivObject as DocumentDTD;
                        if (dc != null)
                        {
                            dc.Children.Add(new ElementDTD("Element", "", dc));
                        }
                    }
                    break;
                case DTDItemType.Entity:
                    if (ActivObject is DocumentDTD)
                    {
                        DocumentDTD dc = ActivObject as DocumentDTD;
                        if (dc != null)
                        {
                            dc.Children.Add(new EntityDTD("Entity", "", dc));
                        }
                    }
                    break;
                // Appends four nodes in one step. They are an element fuzzy whose content model
                // (function+) needs one or more function elements, and a required CDATA name
                // attribute on fuzzy. Then come an element function with (#PCDATA) content, and
                // required CDATA attributes minValue and maxValue on function. Running it twice
                // appends all four again.
                case DTDItemType.FElement:
                    if (ActivObject is DocumentDTD)
                    {
                        DocumentDTD dc = ActivObject as DocumentDTD;
                        if (dc != null)
                        {
                            dc.Children.Add(new ElementDTD("fuzzy", "(function+)", dc));
                            AttlistDTD al1 = new AttlistDTD("fuzzy", dc);
                            al1.Attributes.Add(new AttributeDTD("name", DTDAttributeType.CDATA, "#REQUIRED", al1));
                            dc.Children.Add(al1);
                            dc.Children.Add(new ElementDTD("function", "(#PCDATA)", dc));
                            AttlistDTD al2 = new AttlistDTD("function", dc);
                            al2.Attributes.Add(new AttributeDTD("minValue", DTDAttributeType.CDATA, "#REQUIRED", al2));
                            al2.Attributes.Add(new AttributeDTD("maxValue", DTDAttributeType.CDATA, "#REQUIRED", al2));
                            dc.Children.Add(al2);
                        }
                    }
                    break;
                default:
                    // Only item types without a case reach this message; a matching type with an
                    // unsuitable selection is ignored silently.
                    MessageBox.Show("Active document isn't DTD", "", MessageBoxButton.OK, MessageBoxImage.Asterisk);
                    break;
            }
        }

        /// <summary>
        /// Delete element of DTD document
        /// </summary>
        /// <param name="ActivObject">Active document from TreeView</param>
        public void DeleteDTDItem(Object ActivObject)
        {
            // Each branch removes the node only when its parent has the expected type. Attribute
            // lists, declarations, elements and entities are removed from the document, and
            // attributes from their attribute list. Other selections do nothing.
            if (ActivObject != null)
            {
                if (ActivObject is AttlistDTD)
                {
                    AttlistDTD item = ActivObject as AttlistDTD;
                    if (item.Parent is DocumentDTD)
                    {
                        ((DocumentDTD)(item.Parent)).Children.Remove(item);
                    }
                }
                else if (ActivObject is AttributeDTD)
                {
                    AttributeDTD item = ActivObject as AttributeDTD;
                    if (item.Parent is AttlistDTD)
                    {
                        ((AttlistDTD)(item.Parent)).Attributes.Remove(item);
                    }
                }
                else if (ActivObject is DeclarationDTO)
                {
                    DeclarationDTO item = ActivObject as DeclarationDTO;
                    if (item.Parent is DocumentDTD)
                    {
                        ((DocumentDTD)(item.Parent)).Children.Remove(item);
                    }
                }
                else if (ActivObject is ElementDTD)
                {
                    ElementDTD item = ActivObject as ElementDTD;
                    if (item.Parent is DocumentDTD)
                    {
                        ((DocumentDTD)(item.Parent)).Children.Remove(item);
                    }
                }
                else if (ActivObject is EntityDTD)
                {
                    EntityDTD item = ActivObject as EntityDTD;
                    if (item.Parent is DocumentDTD)
                    {
                        ((DocumentDTD)(item.Parent)).Children.Remove(item);
                    }
                }
            }
        }
        #endregion

        #region XSD
        
        /// <summary>
        /// Load XSD from file
        /// </summary>
        /// <param name="path">File path to XSD</param>
        /// <returns>Solution item <see cref="SolutionItemDTO"/></returns>
        public SolutionItemDTO LoadXSD(string path)
        {
            // Hands the path to XSDModel.Load, which builds the solution item.
            return XSDModel.Load(path);
        }

        /// <summary>
        /// Create element of XSD document
        /// </summary>
        /// <param name="it">XSD element type<see cref="XSDItemType"/></param>
        /// <param name="ActivObject">Active document from TreeView</param>
        public void CreateXSDItem(XSDItemType it, Object ActivObject)
        {
            // As in the other Create methods, a selected parent is required. Each case decides
            // which node types may hold the new node, and other selections are ignored silently.
            if (ActivObject == null)
            {
                MessageBox.Show("Select parent item in tree view", "", MessageBoxButton.OK, MessageBoxImage.Asterisk);
                return;
            }
            switch (it)
            {
                // Attribute elements are created with XSDValueType.String and go only into a
                // complex type's Children.
                case XSDItemType.AttributeElement:
                    if (ActivObject is ComplexTypeXSD)
                    {
                        ComplexTypeXSD item = ActivObject as ComplexTypeXSD;
                        if (item != null)
                        {
                            item.Children.Add(new AttributeElementXSD("Attribute Element", XSDValueType.String, item));
                        }
                    }
                    break;
                // New attributes get an empty value and go into the Attributes list of a simple
                // type, a complex type or the schema. DeleteXSDItem can also remove them from a
                // simple content.
                case XSDItemType.Attribute:
                    if (ActivObject is SimpleTypeXSD)
                    {
                        SimpleTypeXSD item = ActivObject as SimpleTypeXSD;
                        if (item != null)
                        {
                            item.Attributes.Add(new AttributeXSD("Attribute", "", item));
                        }
                    }
                    else if (ActivObject is ComplexTypeXSD)
                    {
                        ComplexTypeXSD item = ActivObject as ComplexTypeXSD;
                        if (item != null)
                        {
                            item.Attributes.Add(new AttributeXSD("Attribute", "", item));
                        }
                    }
                    else if (ActivObject is SchemaXSD)
                    {
                        SchemaXSD item = ActivObject as SchemaXSD;
                        if (item != null)
                        {
                            item.Attributes.Add(new AttributeXSD("Attribute", "", item));
                        }
                    }
                    break;
                // A complex type can be nested in an element or defined at schema level.
                case XSDItemType.ComplexType:
                    if (ActivObject is ElementXSD)
                    {
                        ElementXSD item = ActivObject as ElementXSD;
                        if (item != null)
                        {
                            item.Children.Add(new ComplexTypeXSD(item));
                        }
                    }
                    else if (ActivObject is SchemaXSD)
                    {
                        SchemaXSD item = ActivObject as SchemaXSD;
                        if (item != null)
                        {
                            item.Children.Add(new ComplexTypeXSD(item));
                        }
                    }
                    break;
                case XSDItemType.Declaration:
                    if (ActivObject is DocumentXSD)
                    {
                        DocumentXSD dc = ActivObject as DocumentXSD;
                        if (dc != null)
                        {
                            // Same replace-at-front rule as for XML and DTD documents: at most
                            // one declaration, and it always comes first.
                            if (dc.Children.Count > 0 && dc.Children.FirstOrDefault() is DeclarationDTO)
                            {
                                dc.Children.RemoveAt(0);
                            }
                            dc.Children.Insert(0, new DeclarationDTO(dc, "1.0", DeclarationEncoding.Nothing, DeclarationStandalone.Nothing));
                        }
                    }
                    break;
                // Elements go into an order indicator or directly into the schema, the two places
                // DeleteXSDItem removes them from.
                case XSDItemType.Element:
                    if (ActivObject is OrderIndicatorsXSD)
                    {
                        OrderIndicatorsXSD item = ActivObject as OrderIndicatorsXSD;
                        if (item != null)
                        {
                            item.Children.Add(new ElementXSD(item));
                        }
                    }
                    else if (ActivObject is SchemaXSD)
                    {
                        SchemaXSD item = ActivObject as SchemaXSD;
                        if (item != null)
                        {
                            item.Children.Add(new ElementXSD(item));
                        }
                    }
                    break;
                // Extensions are created with base type String, and only inside a simple content.
                case XSDItemType.Extension:
                    if (ActivObject is SimpleContentXSD)
                    {
                        SimpleContentXSD item = ActivObject as SimpleContentXSD;
                        if (item != null)
                        {
                            item.Children.Add(new ExtensionXSD(XSDValueType.String, item));
                        }
                    }
                    break;
                // Includes are inserted at index 0, so the latest include comes before every other
                // schema child.
                case XSDItemType.Include:
                    if (ActivObject is SchemaXSD)
                    {
                        SchemaXSD item = ActivObject as SchemaXSD;
                        if (item != null)
                        {
                            item.Children.Insert(0, new IncludeXSD("", item));
                        }
                    }
                    break;
                // Under an order indicator, the fuzzy element is an ElementXSD preset to type
                // String, MinOccurs 1 and MaxOccurs 1. Under the schema it is a plain ElementXSD
                // with the constructor's defaults.
                case XSDItemType.FElement:
                    if (ActivObject is OrderIndicatorsXSD)
                    {
                        OrderIndicatorsXSD item = ActivObject as OrderIndicatorsXSD;
                        if (item != null)
                        {
                            ElementXSD el = new ElementXSD(item);
                            el.Type = XSDValueType.String;
                            el.MinOccurs = "1";
                            el.MaxOccurs = "1";
                            item.Children.Add(el);
                        }
                    }
                    else if (ActivObject is SchemaXSD)
                    {
                        SchemaXSD item = ActivObject as SchemaXSD;
                        if (item != null)
                        {
                            item.Children.Add(new ElementXSD(item));
                        }
                    }
                    break;
                // New order indicators start as Sequence and go only into a complex type.
                case XSDItemType.OrderIndicators:
                    if (ActivObject is ComplexTypeXSD)
                    {
                        ComplexTypeXSD item = ActivObject as ComplexTypeXSD;
                        if (item != null)
                        {
                            item.Children.Add(new OrderIndicatorsXSD(XSDOrderIndicatorsType.Sequence, item));
                        }
                    }
                    break;
                // Patterns belong to a restriction, and restrictions to a simple type. Patterns
                // start with empty text, and restrictions with base type String.
                case XSDItemType.Pattern:
                    if (ActivObject is RestrictionXSD)
                    {
                        RestrictionXSD item = ActivObject as RestrictionXSD;
                        if (item != null)
                        {
                            item.Children.Add(new PatternXSD("", item));
                        }
                    }
                    break;
                case XSDItemType.Restriction:
                    if (ActivObject is SimpleTypeXSD)
                    {
                        SimpleTypeXSD item = ActivObject as SimpleTypeXSD;
                        if (item != null)
                        {
                            item.Children.Add(new RestrictionXSD(XSDValueType.String, item));
                        }
                    }
                    break;
                // A schema named Schema is appended to the document's Children. Nothing here stops
                // a second one from being added.
                case XSDItemType.Schema:
                    if (ActivObject is DocumentXSD)
                    {
                        DocumentXSD item = ActivObject as DocumentXSD;
                        if (item != null)
                        {
                            item.Children.Add(new SchemaXSD("Schema", item));
                        }
                    }
                    break;
                // Simple content goes only into a complex type, where an extension can then be
                // added under it.
                case XSDItemType.SimpleContent:
                    if (ActivObject is ComplexTypeXSD)
                    {
                        ComplexTypeXSD item = ActivObject as ComplexTypeXSD;
                        if (item != null)
                        {
                            item.Children.Add(new SimpleContentXSD(item));
                        }
                    }
                    break;
                // A simple type can be added only under an element.
                case XSDItemType.SimpleType:
                    if (ActivObject is ElementXSD)
                    {
                        ElementXSD item = ActivObject as ElementXSD;
                        if (item != null)
                        {
                            item.Children.Add(new SimpleTypeXSD(item));
                        }
                    }
                    break;
                default:
                    MessageBox.Show("Active document isn't XSD", "", MessageBoxButton.OK, MessageBoxImage.Asterisk);
                    break;
            }
        }

        /// <summary>
        /// Delete element of XSD document
        /// </summary>
        /// <param name="ActivObject">Active document from TreeView</param>
        public void DeleteXSDItem(Object ActivObject)
        {
            // Each branch checks the parent type before removing. IncludeXSD and SchemaXSD instead
            // remove through Parent.Children after a null check.
            if (ActivObject != null)
            {
                if (ActivObject is AttributeElementXSD)
                {
                    AttributeElementXSD item = ActivObject as AttributeElementXSD;
                    if (item.Parent is ComplexTypeXSD)
                    {
                        ((ComplexTypeXSD)(item.Parent)).Children.Remove(item);
                    }
                }
                else if (ActivObject is AttributeXSD)
                {
                    // The attribute is removed from the Attributes list of whichever of the four
                    // parent types holds it.
                    AttributeXSD item = ActivObject as AttributeXSD;
                    if (item.Parent is SimpleTypeXSD)
                    {
                        ((SimpleTypeXSD)(item.Parent)).Attributes.Remove(item);
                    }
                    else if (item.Parent is SimpleContentXSD)
                    {
                        ((SimpleContentXSD)(item.Parent)).Attributes.Remove(item);
                    }
                    else if (item.Parent is ComplexTypeXSD)
                    {
                        ((ComplexTypeXSD)(item.Parent)).Attributes.Remove(item);
                    }
                    else if (item.Parent is SchemaXSD)
                    {
                        ((SchemaXSD)(item.Parent)).Attributes.Remove(item);
                    }
                }
                else if (ActivObject is ComplexTypeXSD)
                {
                    ComplexTypeXSD item = ActivObject as ComplexTypeXSD;
                    if (item.Parent is ElementXSD)
                    {
                        ((ElementXSD)(item.Parent)).Children.Remove(item);
                    }
                    else if(item.Parent is SchemaXSD)
                    {
                        ((SchemaXSD)(item.Parent)).Children.Remove(item);
                    }
                }
                else if (ActivObject is DeclarationDTO)
                {
                    DeclarationDTO item = ActivObject as DeclarationDTO;
                    if (item.Parent is DocumentXSD)
                    {
                        ((DocumentXSD)(item.Parent)).Children.Remove(item);
                    }
                }
                else if (ActivObject is ElementXSD)
                {
                    ElementXSD item = ActivObject as ElementXSD;
                    if (item.Parent is OrderIndicatorsXSD)
                    {
                        ((OrderIndicatorsXSD)(item.Parent)).Children.Remove(item);
                    }
                    else if (item.Parent is SchemaXSD)
                    {
                        ((SchemaXSD)(item.Parent)).Children.Remove(item);
                    }
                }
                else if (ActivObject is ExtensionXSD)
                {
                    ExtensionXSD item = ActivObject as ExtensionXSD;
                    if (item.Parent is SimpleContentXSD)
                    {
                        ((SimpleContentXSD)(item.Parent)).Children.Remove(item);
                    }
                }
                else if (ActivObject is IncludeXSD)
                {
                    IncludeXSD item = ActivObject as IncludeXSD;
                    if (item.Parent != null)
                    {
                        item.Parent.Children.Remove(item);
                    }
                }
                else if (ActivObject is OrderIndicatorsXSD)
                {
                    OrderIndicatorsXSD item = ActivObject as OrderIndicatorsXSD;
                    if (item.Parent is ComplexTypeXSD)
                    {
                        ((ComplexTypeXSD)(item.Parent)).Children.Remove(item);
                    }

                }
                else if (ActivObject is PatternXSD)
                {
                    PatternXSD item = ActivObject as PatternXSD;
                    if (item.Parent is RestrictionXSD)
                    {
                        ((RestrictionXSD)(item.Parent)).Children.Remove(item);

                    }
                }
                else if (ActivObject is RestrictionXSD)
                {
                    RestrictionXSD item = ActivObject as RestrictionXSD;
                    if (item.Parent is SimpleTypeXSD)
                    {
                        ((SimpleTypeXSD)(item.Parent)).Children.Remove(item);
                    }
                }
                else if (ActivObject is SchemaXSD)
                {
                    SchemaXSD item = ActivObject as SchemaXSD;
                    if (item.Parent != null)
                    {
                        item.Parent.Children.Remove(item);
                    }
                }
                else if (ActivObject is SimpleContentXSD)
                {
                    SimpleContentXSD item = ActivObject as SimpleContentXSD;
                    if (item.Parent is ComplexTypeXSD)
                    {
                        ((ComplexTypeXSD)(item.Parent)).Children.Remove(item);
                    }
                }
                else if (ActivObject is SimpleTypeXSD)
                {
                    SimpleTypeXSD item = ActivObject as SimpleTypeXSD;
                    if (item.Parent is ElementXSD)
                    {
                        ((ElementXSD)(item.Parent)).Children.Remove(item);
                    }
                }
            }
        }
        #endregion

        #region FuzzyLingValue
        /// <summary>
        /// Load fuzzy lingustic values
        /// </summary>
        /// <param name="st">Strage type <see cref="StorageType"/></param>
        /// <returns>List of fuzzy lingustic values</returns>
        public ObservableCollection<FElementXML> LoadFuzzyLingValue(StorageType st)
        {
            // Only the database is read. Any other storage type returns this empty collection.
            ObservableCollection<FElementXML> lFE = new ObservableCollection<FElementXML>();
            if (st == StorageType.DB)
            {
                // Each row pairs a value name with XML text whose root is fuzzy.
                // XMLModel.LoadFFunctions turns the root's child elements into the value's
                // functions.
                DataTable dt = DataBaseModel.Instance.Execute("SELECT [Name] ,[Document] FROM [FuzzyLabel]");
                foreach (DataRow dr in dt.Rows)
                {
                    String name = dr["Name"].ToString();
                    String str = dr["Document"].ToString();
                    // Malformed text makes Parse throw XmlException. A root other than fuzzy makes
                    // Element return null, so Elements() throws. Neither exception is caught here.
                    XDocument xd = XDocument.Parse(str);
                    // The value is built with a null parent because it is not attached to any
                    // document tree.
                    FElementXML fe = new FElementXML(name, null);
                    fe.FFunctions = XMLModel.LoadFFunctions(xd.Element("fuzzy").Elements(), fe);
                    lFE.Add(fe);
                }
            }
           return lFE;
        }

        /// <summary>
        /// Insert new fuzzy lingustic value in Load fuzzy lingustic values
        /// </summary>
        /// <param name="st">Strage type <see cref="StorageType"/></param>
        /// <param name="fe">Fuzzy lingustic value</param>
        public void InsertFuzzyLingValue(StorageType st, FElementXML fe)
        {
            if (st == StorageType.DB)
            {
                // The value's Value is stored as the name, and GetText supplies the XML text; both
                // are escaped. LoadFuzzyLingValue reads this pair back.
                DataBaseModel.Instance.ExecuteNonQuery("INSERT INTO FuzzyLabel ([Name], [Document]) VALUES ('" + EscapeSql(fe.Value) + "','" + EscapeSql(fe.GetText()) + "')");
            }
        }
        /// <summary>
        /// Update fuzzy lingustic value in Load fuzzy lingustic values
        /// </summary>
        /// <param name="st">Strage type <see cref="StorageType"/></param>
        /// <param name="fe">Fuzzy lingustic value</param>
        public void UpdateFuzzyLingValue(StorageType st, FElementXML fe)
        {
            if (st == StorageType.DB)
            {
                // Rows are matched by name, so if no row has this name the statement changes
                // nothing. Other storage types are ignored.
                DataBaseModel.Instance.ExecuteNonQuery("UPDATE FuzzyLabel SET [Document] = '"+ EscapeSql(fe.GetText()) +"' WHERE [Name] = '" + EscapeSql(fe.Value) + "'");
            }
        }
        /// <summary>
        /// Delete fuzzy lingustic value in Load fuzzy lingustic values
        /// </summary>
        /// <param name="st">Strage type <see cref="StorageType"/></param>
        /// <param name="fe">Fuzzy lingustic value</param>
        public void DeleteFuzzyLingValue(StorageType st, FElementXML fe)
        {
            if (st == StorageType.DB)
            {
                // Deletes every row with the value's name. Other storage types do nothing.
                DataBaseModel.Instance.ExecuteNonQuery("DELETE FROM FuzzyLabel WHERE [Name]='" + EscapeSql(fe.Value) + "'");
            }
        }
        #endregion

        #region XQuery
        
        /// <summary>
        /// Run xquery
        /// </summary>
        /// <param name="xmlTarget">XML list</param>
        /// <param name="query">XQuery</param>
        /// <returns>Text result</returns>
        public String RunQuery(ObservableCollection<String> xmlTarget, String query)
        {
            // Passes the chosen XML list and the query text to XQModel.RunQuery and returns its
            // text result as is.
            return XQModel.RunQuery(xmlTarget, query);
        }

        /// <summary>
        /// Get XML list
        /// </summary>
        /// <returns>XML list</returns>
        public ObservableCollection<string> GetXMLList()
        {
            // This member and the XQuery members below only forward to XQModel and add no logic of
            // their own.
            return XQModel.GetXMLList();
        }

        /// <summary>
        /// Get XQuery list
        /// </summary>
        /// <returns>XQuery list</returns>
        public ObservableCollection<string> GetXQList()
        {
            return XQModel.GetXQList();
        }

        /// <summary>
        /// Return XQuery
        /// </summary>
        /// <param name="name">XQuery name</param>
        /// <returns>XQuery</returns>
        public string GetXQ(string name)
        {
            return XQModel.GetXQ(name);
        }

        /// <summary>
        /// Save XQ
        /// </summary>
        /// <param name="name">XQuery name</param>
        /// <param name="query">XQuery</param>
        public void SaveXQ(string name, string query)
        {
            // Saving and deleting a query by name go straight to XQModel, with no dialog or
            // message here.
            XQModel.SaveXQ(name, query);
        }

        /// <summary>
        /// Delete XQuery 
        /// </summary>
        /// <param name="name">XQuery name</param>
        public void DeleteXQ(string name)
        {
            XQModel.DeleteXQ(name);
        }
        #endregion
    }
}
