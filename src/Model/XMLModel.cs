/*
 * Turns an XDocument into a tree of DTO nodes wrapped in a SolutionItemDTO, either from a file
 * path or from a document already loaded. Both Load overloads go through Parse, which builds one
 * DocumentXML node holding the declaration, the DTD and the root element. Each element's children
 * are split by name into three kinds: plain elements recurse through LoadChildren, "group"
 * elements are read by LoadFGroups, and "fuzzy" elements are read by LoadFChildren. Fuzzy elements
 * hold functions from LoadFFunctions. Every node is constructed with its parent, so the tree links
 * upward as it is built.
 */
using FuzzyDALREBEX.DTO;
using FuzzyDALREBEX.DTO.XML;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Xml.Linq;

namespace FuzzyDALREBEX.Model
{
    /// <summary>
    /// XML object model
    /// </summary>
    static class XMLModel
    {
        /// <summary>
        /// Load XML-file to a database
        /// </summary>
        /// <param name="xdoc">XDocument that is loaded from a file</param>
        /// <param name="name">Name of XML-file</param>
        /// <returns>SolutionItemDTO element</returns>
        public static SolutionItemDTO Load(XDocument xdoc, string name)
        {
            SolutionItemDTO solutionItemDTO = null;

            // Parse reports its own errors, so on failure children is an empty collection and a
            // SolutionItemDTO is still returned.
            ObservableCollection<Object> children = Parse(xdoc, name);

            // create a solutionItem element
            solutionItemDTO = new SolutionItemDTO(StorageType.DB, name, "XML", children);

            return solutionItemDTO;
        }

        /// <summary>
        /// Load XML-file to a memory
        /// </summary>
        /// <param name="fileName">XML-file name</param>
        /// <returns>SolutionItemDTO element</returns>
        public static SolutionItemDTO Load(string fileName)
        {

            // A missing file is reported to the user and yields null rather than an exception, so
            // callers must check the result for null.
            if (!System.IO.File.Exists(fileName))
            {
                MessageBox.Show("File doesn't exist", "Error", MessageBoxButton.OK, MessageBoxImage.Error);
                return null;
            }

            SolutionItemDTO solutionItemDTO = null;

            // XDocument.Load runs outside Parse's try block, so a malformed or unreadable file
            // throws to the caller instead of being shown in a message box.
            XDocument xdoc = XDocument.Load(fileName);

            // get name
            string name = fileName.Substring(fileName.LastIndexOf("\\") + 1);

            // The name keeps only the text after the last backslash. With no backslash,
            // LastIndexOf gives -1 and the whole string is kept, so "C:\data\a.xml" gives "a.xml"
            // and "a.xml" stays "a.xml".
            ObservableCollection<Object> children = Parse(xdoc, name);

            // create a solutionItem element
            solutionItemDTO = new SolutionItemDTO(StorageType.File, name, fileName, children);

            return solutionItemDTO;
        }

        // Parse XML-file
        private static ObservableCollection<Object> Parse(XDocument xdoc, string name)
        {

            // The tree stays empty unless the whole parse succeeds, because the document is added
            // only as the last step of the try block.
            ObservableCollection<Object> tree = new ObservableCollection<Object>();

            // Any exception inside is shown in a message box and swallowed. Examples are a
            // document with no root element, a group without a dependence attribute, a fuzzy
            // element without a name, or a possibility that is not a valid XML number.
            try
            {

                // the XDocument code

                DocumentXML document = new DocumentXML(name);

                // check DecalrationXML element
                if (xdoc.Declaration != null)
                {
                    document.Children.Add(
                        new DeclarationDTO(
                        document,
                        xdoc.Declaration.Version,
                        CommonModel.GetDeclarationEncoding(xdoc.Declaration.Encoding),
                        CommonModel.GetDeclarationStandalone(xdoc.Declaration.Standalone)
                    ));
                }

                // check the DTDelement element
                if (xdoc.DocumentType != null)
                {
                    document.Children.Add(new DTDSchemaXML(xdoc.DocumentType.Name, xdoc.DocumentType.SystemId, document));
                }


                // the ElementXML code

                // the root element
                ElementXML root = new ElementXML(xdoc.Root.Name.ToString(), document);
                // Root attributes are loaded before any children. The children are then added in
                // three passes, so plain elements come before groups and groups come before fuzzy
                // elements, whatever their order in the file.
                root.Attributes = LoadAttributes(xdoc.Root.Attributes(), root);

                // get all non-f elements
                var elements = from item in xdoc.Root.Elements()
                               where item.Name.ToString().ToLower() != "group" && item.Name.ToString().ToLower() != "fuzzy"
                               select item;

                // Matching lowercases the full XName, so "Group" and "FUZZY" also count as
                // special. A name in a namespace renders as {uri}group and stays a plain element.
                foreach (Object child in LoadChildren(elements, root))
                {
                    root.Children.Add(child);
                }

                // get all the FGroups
                var fGroups = from item in xdoc.Root.Elements()
                              where item.Name.ToString().ToLower() == "group"
                              select item;

                foreach (Object fGroup in LoadFGroups(fGroups, root))
                {
                    root.Children.Add(fGroup);
                }

                // get all the FChildren
                var fChildren = from item in xdoc.Root.Elements()
                                where item.Name.ToString().ToLower() == "fuzzy"
                                select item;

                foreach (Object child in LoadFChildren(fChildren, root))
                {
                    root.Children.Add(child);
                }

                document.Children.Add(root);

                // Text is kept only for a root with no child nodes, since XElement.Value is the
                // concatenated text of all descendants.
                if (root.Children.Count == 0)
                {
                    root.Value = xdoc.Root.Value;
                }

                tree.Add(document);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Error", MessageBoxButton.OK, MessageBoxImage.Error);
            }

            return tree;
        }

        //load all the root children
        private static ObservableCollection<Object> LoadChildren(IEnumerable<XElement> list, ElementXML parent)
        {
            // Each element is built the same way as the root in Parse, recursing into its plain
            // child elements, so recursion depth follows the nesting of ordinary elements.
            ObservableCollection<Object> children = new ObservableCollection<Object>();

            foreach (XElement item in list)
            {
                ElementXML element = new ElementXML(item.Name.ToString(), parent);
                element.Attributes = LoadAttributes(item.Attributes(), element);

                var elements = from e in item.Elements()
                               where e.Name.ToString().ToLower() != "group" && e.Name.ToString().ToLower() != "fuzzy"
                               select e;
                foreach (Object child in LoadChildren(elements, element))
                {
                    element.Children.Add(child);
                }

                // get all the FGroup
                var fGroups = from e in item.Elements()
                              where e.Name.ToString().ToLower() == "group"
                              select e;
                foreach (Object fGroup in LoadFGroups(fGroups, element))
                {
                    element.Children.Add(fGroup);
                }

                // get all the FChildren
                var fChildren = from e in item.Elements()
                                where e.Name.ToString().ToLower() == "fuzzy"
                                select e;
                foreach (Object fChild in LoadFChildren(fChildren, element))
                {
                    element.Children.Add(fChild);
                }

                // The text value is stored only when none of the three counted collections holds
                // anything, so descendant text is not copied into an element that has nested
                // nodes.
                if (element.Children.Count + element.FGroups.Count + element.FChildren.Count == 0)
                {
                    element.Value = item.Value;
                }

                children.Add(element);
            }

            return children;
        }

        //load attributes
        private static ObservableCollection<AttributeXML> LoadAttributes(IEnumerable<XAttribute> list, ElementXML parent)
        {
            ObservableCollection<AttributeXML> attributes = new ObservableCollection<AttributeXML>();

            foreach (var item in list)
            {
                // Attribute names come from XName.ToString, so a namespaced attribute is stored as
                // {uri}local; the value is the raw string.
                var attribute = new AttributeXML(item.Name.ToString(), item.Value, parent);
                attributes.Add(attribute);
            }

            return attributes;
        }


        // load FGroups
        private static ObservableCollection<FGroupXML> LoadFGroups(IEnumerable<XElement> list, ElementXML parent)
        {
            ObservableCollection<FGroupXML> fGroups = new ObservableCollection<FGroupXML>();

            foreach (var item in list)
            {
                // The dependence attribute is required: without it, Value is read from null and
                // the exception aborts the whole parse in Parse.
                FGroupXML fGroup = new FGroupXML(CommonModel.GetDependenceType(item.Attribute("dependence").Value), parent);
                // Every child of a group is read as a fuzzy element whatever its tag name, so each
                // one must carry a name attribute.
                fGroup.FElements = LoadFChildren(item.Elements(), fGroup);

                fGroups.Add(fGroup);
            }

            return fGroups;
        }

        //load FChildren
        private static ObservableCollection<FElementXML> LoadFChildren(IEnumerable<XElement> list, object parent)
        {
            ObservableCollection<FElementXML> fChildren = new ObservableCollection<FElementXML>();

            foreach (var item in list)
            {
                // A fuzzy element without a name attribute throws and aborts the whole parse. The
                // possibility, when written, is read as an XML number.
                FElementXML fChild = new FElementXML(item.Attribute("name").Value, parent, (double?)item.Attribute("possibility"));
                fChild.FFunctions = LoadFFunctions(item.Elements(), fChild);
                fChildren.Add(fChild);
            }

            return fChildren;
        }

        // load FFunctions
        public static ObservableCollection<FFunctionXML> LoadFFunctions(IEnumerable<XElement> list, FElementXML parent)
        {
            // Every child element of a fuzzy element becomes a function named after its tag. The
            // method is public, so an FElementXML built elsewhere can be filled the same way.
            ObservableCollection<FFunctionXML> fFunctions = new ObservableCollection<FFunctionXML>();

            foreach (var item in list)
            {
                FFunctionXML fFunction = new FFunctionXML(item.Name.ToString(), parent, null, null);

                // parse MinValue and MaxValue to double
                double dec;
                // A bound that is absent or not a number is left as the constructor set it;
                // TryParse uses the invariant culture, the one GetText writes, so "0.5" is read
                // whatever the machine's decimal separator.
                if (item.Attribute("minValue") != null && double.TryParse(item.Attribute("minValue").Value, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out dec))
                {
                    // Float with AllowThousands accepts group separators and exponents, so
                    // "1,000.5" is read as 1000.5 and "1e3" as 1000.
                    fFunction.MinValue = dec;
                }

                if (item.Attribute("maxValue") != null && double.TryParse(item.Attribute("maxValue").Value, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out dec))
                {
                    fFunction.MaxValue = dec;
                }

                // Value is the concatenated text of all descendants of the function element.
                fFunction.Value = item.Value;
                fFunctions.Add(fFunction);
            }

            return fFunctions;
        }
    }
}
