/*
 * Builds an in-memory tree of DTO objects from an XML Schema file and wraps it as a solution item.
 * Load checks the path, parses the file with LINQ to XML and wraps what Parse returns. Parse adds
 * a document node holding the optional declaration and a schema node. The schema node takes the
 * root's attributes through LoadAttributes, include nodes for top-level include elements, and
 * whatever LoadChildren builds from all other top-level elements. LoadChildren recurses down the
 * element tree, mapping each recognised XML Schema element to a DTO that is given its parent at
 * construction. Parse and LoadChildren catch their own exceptions, but an exception from
 * XDocument.Load reaches the caller of Load.
 */
using FuzzyDALREBEX.DTO;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Text;
using System.Xml.Linq;
using System.Windows.Controls;
using System.Windows;
using FuzzyDALREBEX.DTO.XSD;
using System.IO;

namespace FuzzyDALREBEX.Model
{
    /// <summary>
    /// Stateless: every member is static and no fields are shared, so calls can run in any order.
    /// </summary>
    internal static class XSDModel
    {
        /// <summary>
        /// Returns null, after an error box, only when the path doesn't exist; otherwise it returns
        /// an item whose children are empty when Parse rejects or fails on the file.
        /// </summary>
        public static SolutionItemDTO Load(string fileName)
        {
            if (!File.Exists(fileName))
            {
                MessageBox.Show("File doesn't exist", "Error", MessageBoxButton.OK, MessageBoxImage.Error);
                return null;
            }

            SolutionItemDTO solutionItem = null;

            // Malformed XML throws here, outside any try, so the exception propagates to whoever
            // called Load.
            XDocument xdoc = XDocument.Load(fileName);

            // Keeps the text after the last backslash, e.g. C:\schemas\order.xsd gives order.xsd;
            // with no backslash LastIndexOf returns -1, the start becomes 0 and the whole path is
            // kept. Forward slashes are not split on.
            string docName = fileName.Substring(fileName.LastIndexOf("\\") + 1);
            ObservableCollection<object> children = Parse(xdoc, docName);

            // The item records both the short name and the full path, with the parsed tree as its
            // children.
            solutionItem = new SolutionItemDTO(StorageType.File, docName, fileName, children);

            return solutionItem;
        }

        /// <summary>
        /// Returns a collection holding at most one DocumentXSD. It stays empty when the root isn't
        /// an XML Schema schema element or when any step throws, because the document is added only
        /// as the very last step.
        /// </summary>
        private static ObservableCollection<object> Parse(XDocument xdoc, string name)
        {
            ObservableCollection<object> result = new ObservableCollection<object>();

            try
            {
                DocumentXSD doc = new DocumentXSD(name);

                // When a declaration is written it becomes the document's first child, ahead of
                // the schema; its encoding and standalone strings are converted by CommonModel.
                if (xdoc.Declaration != null)
                {
                    doc.Children.Add(new DeclarationDTO(
                        doc,
                        xdoc.Declaration.Version,
                        CommonModel.GetDeclarationEncoding(xdoc.Declaration.Encoding),
                        CommonModel.GetDeclarationStandalone(xdoc.Declaration.Standalone)));
                }

                SchemaXSD schema;
                // The root must be named schema and be in the XML Schema namespace. A schema
                // element under any other namespace, or any other root, ends parsing with no
                // message and an empty result.
                if (xdoc.Root != null && xdoc.Root.Name.LocalName == "schema" && xdoc.Root.Name.NamespaceName == "http://www.w3.org/2001/XMLSchema")
                {
                    schema = new SchemaXSD(xdoc.Root.Name.LocalName, doc);
                    // The root's attributes, such as targetNamespace, elementFormDefault and the
                    // xmlns declarations, go on the schema node itself rather than among its
                    // children.
                    foreach (var attr in LoadAttributes(xdoc.Root.Attributes(), schema))
                    {
                        schema.Attributes.Add(attr);
                    }
                    doc.Children.Add(schema);
                }
                else
                    return result;

                // Include is matched by local name only, so an include in any namespace counts.
                // Includes are added before all other children, so they come first in the schema
                // node whatever their place in the file.
                IEnumerable<XElement> includes = xdoc.Root.Elements().Where(item => item.Name.LocalName == "include");
                foreach (var include in includes)
                {
                    // The value of the element's first attribute, whatever its name, becomes the
                    // include's argument. With no attribute, FirstAttribute is null, the resulting
                    // exception goes to the catch below and the whole result is empty.
                    schema.Children.Add(new IncludeXSD(include.FirstAttribute.Value, schema));
                }

                // Everything that is not an include goes on, including elements from other
                // namespaces, because LoadChildren filters by namespace itself.
                IEnumerable<XElement> list = xdoc.Root.Elements().Where(item => item.Name.LocalName != "include");
                foreach (var items in LoadChildren(list, schema))
                {
                    schema.Children.Add(items);
                }

                result.Add(doc);
            }
            catch (Exception ex)
            {
                // After the message the empty collection is returned, since the document had not
                // yet been added.
                MessageBox.Show(ex.Message, "Error", MessageBoxButton.OK, MessageBoxImage.Error);
            }

            return result;
        }

        /// <summary>
        /// Returns the DTOs in document order. Elements outside the XML Schema namespace, and XML
        /// Schema elements with no case here (for example annotation, enumeration or import), are
        /// dropped together with their whole subtree.
        /// </summary>
        private static ObservableCollection<object> LoadChildren(IEnumerable<XElement> list, object parent)
        {
            ObservableCollection<object> children = new ObservableCollection<object>();

            // An exception ends the loop at this level only: nodes already added are still
            // returned and the error is silently dropped. Each nested call has its own catch, so a
            // failure deep in the tree truncates just that branch.
            try
            {
                foreach (var item in list)
                {
                    if (item.Name.NamespaceName == "http://www.w3.org/2001/XMLSchema")
                    {
                        switch (item.Name.LocalName)
                        {
                            case "attribute":
                                // A missing type (an inline simple type) gives String, and a
                                // missing name (a reference) leaves the name null.
                                XSDValueType xsd = CommonModel.GetXSDValueType(item.Attributes().Where(i => i.Name == "type").FirstOrDefault()?.Value);
                                // Each lookup compares against an XName with no namespace, so only
                                // unprefixed attributes match. Attributes other than type, name,
                                // default, fixed and use are not kept for an attribute element.
                                AttributeElementXSD element = new AttributeElementXSD(item.Attributes().Where(i => i.Name == "name").FirstOrDefault()?.Value, xsd, parent);
                                // Default, Fixed and Use are kept as raw strings and stay null
                                // when absent; values such as required are not checked.
                                element.Default = item.Attributes().Where(i => i.Name == "default").FirstOrDefault()?.Value;
                                element.Fixed = item.Attributes().Where(i => i.Name == "fixed").FirstOrDefault()?.Value;
                                element.Use = item.Attributes().Where(i => i.Name == "use").FirstOrDefault()?.Value;
                                children.Add(element);
                                break;

                            case "complexType":
                                ComplexTypeXSD complexType = new ComplexTypeXSD(parent);
                                // Attributes() and Elements() return empty sequences rather than
                                // null, so an element without attributes or children simply adds
                                // none. Unlike attribute and element nodes, a complexType keeps
                                // every attribute, such as name or mixed, as a generic
                                // AttributeXSD.
                                if (item.Attributes() != null)
                                {
                                    foreach (var attr in LoadAttributes(item.Attributes(), complexType))
                                    {
                                        complexType.Attributes.Add(attr);
                                    }
                                }
                                if (item.Elements() != null)
                                {
                                    foreach (var childItems in LoadChildren(item.Elements(), complexType))
                                    {
                                        complexType.Children.Add(childItems);
                                    }
                                }
                                children.Add(complexType);
                                break;

                            case "element":
                                // Only the seven attributes checked below are copied, each one
                                // only when present, so an absent one leaves the property as the
                                // ElementXSD constructor set it.
                                ElementXSD elementXSD = new ElementXSD(parent);

                                if (item.Attributes().Where(i => i.Name == "name").FirstOrDefault() != null)
                                {
                                    elementXSD.ElementName = item.Attributes().Where(i => i.Name == "name").FirstOrDefault().Value;
                                }
                                if (item.Attributes().Where(i => i.Name == "type").FirstOrDefault() != null)
                                {
                                    // Type is the only attribute converted to an XSDValueType;
                                    // minOccurs, maxOccurs (such as unbounded), default and fixed
                                    // stay as text.
                                    elementXSD.Type = CommonModel.GetXSDValueType(item.Attributes().Where(i => i.Name == "type").FirstOrDefault().Value);
                                }
                                if (item.Attributes().Where(i => i.Name == "ref").FirstOrDefault() != null)
                                {
                                    elementXSD.Ref = item.Attributes().Where(i => i.Name == "ref").FirstOrDefault().Value;
                                }
                                if (item.Attributes().Where(i => i.Name == "minOccurs").FirstOrDefault() != null)
                                {
                                    elementXSD.MinOccurs = item.Attributes().Where(i => i.Name == "minOccurs").FirstOrDefault().Value;
                                }
                                if (item.Attributes().Where(i => i.Name == "maxOccurs").FirstOrDefault() != null)
                                {
                                    elementXSD.MaxOccurs = item.Attributes().Where(i => i.Name == "maxOccurs").FirstOrDefault().Value;
                                }
                                if (item.Attributes().Where(i => i.Name == "default").FirstOrDefault() != null)
                                {
                                    elementXSD.Default = item.Attributes().Where(i => i.Name == "default").FirstOrDefault().Value;
                                }
                                if (item.Attributes().Where(i => i.Name == "fixed").FirstOrDefault() != null)
                                {
                                    elementXSD.Fixed = item.Attributes().Where(i => i.Name == "fixed").FirstOrDefault().Value;
                                }

                                // Inline complexType or simpleType definitions under the element
                                // become its children.
                                if (item.Elements() != null)
                                {
                                    foreach (var childItem in LoadChildren(item.Elements(), elementXSD))
                                    {
                                        elementXSD.Children.Add(childItem);
                                    }
                                }

                                children.Add(elementXSD);
                                break;

                            case "extension":
                                // A missing base attribute gives String.
                                XSDValueType xsdExt = CommonModel.GetXSDValueType(item.Attributes().Where(i => i.Name == "base").FirstOrDefault()?.Value);
                                // Its children, such as attributes or a sequence, are nested under
                                // the extension; attributes other than base are not kept.
                                ExtensionXSD extension = new ExtensionXSD(xsdExt, parent);
                                if (item.Elements() != null)
                                    foreach (var childItems in LoadChildren(item.Elements(), extension))
                                    {
                                        extension.Children.Add(childItems);
                                    }

                                children.Add(extension);
                                break;

                            case "all":
                                // All, choice and sequence share one DTO type, told apart only by
                                // the XSDOrderIndicatorsType value; minOccurs and maxOccurs on
                                // these compositors are not read.
                                OrderIndicatorsXSD all = new OrderIndicatorsXSD(XSDOrderIndicatorsType.All, parent);
                                if (item.Elements() != null)
                                {
                                    foreach (var childItems in LoadChildren(item.Elements(), all))
                                    {
                                        all.Children.Add(childItems);
                                    }
                                }

                                children.Add(all);
                                break;

                            case "choice":
                                OrderIndicatorsXSD choice = new OrderIndicatorsXSD(XSDOrderIndicatorsType.Choice, parent);
                                if (item.Elements() != null)
                                {
                                    foreach (var childItems in LoadChildren(item.Elements(), choice))
                                    {
                                        choice.Children.Add(childItems);
                                    }
                                }

                                children.Add(choice);
                                break;

                            case "sequence":
                                OrderIndicatorsXSD sequence = new OrderIndicatorsXSD(XSDOrderIndicatorsType.Sequence, parent);
                                if (item.Elements() != null)
                                {
                                    foreach (var childItems in LoadChildren(item.Elements(), sequence))
                                    {
                                        sequence.Children.Add(childItems);
                                    }
                                }

                                children.Add(sequence);
                                break;

                            case "pattern":
                                // A missing value attribute leaves the pattern's value null.
                                children.Add(new PatternXSD(item.Attributes().Where(i => i.Name == "value").FirstOrDefault()?.Value, parent));
                                break;

                            case "restriction":
                                // Base is read as for extension. Of the facets beneath a
                                // restriction only pattern has a case, so enumeration, length and
                                // other facets are dropped.
                                XSDValueType xsdRest = CommonModel.GetXSDValueType(item.Attributes().Where(i => i.Name == "base").FirstOrDefault()?.Value);
                                RestrictionXSD restriction = new RestrictionXSD(xsdRest, parent);
                                if (item.Elements() != null)
                                    foreach (var childItems in LoadChildren(item.Elements(), restriction))
                                    {
                                        restriction.Children.Add(childItems);
                                    }

                                children.Add(restriction);
                                break;

                            case "simpleContent":
                                // Like complexType, simpleContent keeps its attributes generically
                                // and nests its extension or restriction as children.
                                SimpleContentXSD simpleContent = new SimpleContentXSD(parent);
                                if (item.Attributes() != null)
                                {
                                    foreach (var attr in LoadAttributes(item.Attributes(), simpleContent))
                                    {
                                        simpleContent.Attributes.Add(attr);
                                    }
                                }

                                if (item.Elements() != null)
                                {
                                    foreach (var childItems in LoadChildren(item.Elements(), simpleContent))
                                    {
                                        simpleContent.Children.Add(childItems);
                                    }
                                }

                                children.Add(simpleContent);
                                break;

                            case "simpleType":
                                // A named simpleType keeps its name only as a generic attribute;
                                // its restriction, with any pattern facets, is nested beneath it.
                                SimpleTypeXSD simpleType = new SimpleTypeXSD(parent);
                                if (item.Attributes() != null)
                                {
                                    foreach (var attr in LoadAttributes(item.Attributes(), simpleType))
                                    {
                                        simpleType.Attributes.Add(attr);
                                    }
                                }
                                if (item.Elements() != null)
                                {
                                    foreach (var childItems in LoadChildren(item.Elements(), simpleType))
                                    {
                                        simpleType.Children.Add(childItems);
                                    }
                                }

                                children.Add(simpleType);
                                break;
                        }
                    }
                }
            }
            catch (Exception)
            {
            }

            return children;
        }

        /// <summary>
        /// Copies every attribute in document order, including namespace declarations, and gives
        /// each copy the given parent. A namespace declaration keeps its written name (xmlns:xs,
        /// or xmlns for a default namespace).
        /// </summary>
        private static ObservableCollection<AttributeXSD> LoadAttributes(IEnumerable<XAttribute> list, object parent)
        {
            ObservableCollection<AttributeXSD> attributes = new ObservableCollection<AttributeXSD>();

            foreach (var item in list)
            {
                // For xmlns:xs the name's namespace is the xmlns namespace, not None, so the
                // result is "xmlns:" + "xs". A default xmlns has no namespace and ToString gives
                // xmlns. Any other attribute in a namespace gives the expanded form {uri}local,
                // and a plain attribute gives just its local name.
                string attrName = item.IsNamespaceDeclaration && item.Name.Namespace != XNamespace.None ? "xmlns:" + item.Name.LocalName : item.Name.ToString();
                // Values are copied as text with no parsing, so the parent node holds exactly what
                // was written.
                AttributeXSD attribute = new AttributeXSD(attrName, item.Value, parent);
                attributes.Add(attribute);
            }

            return attributes;
        }
    }
}
