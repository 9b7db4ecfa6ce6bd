/*
 * Checks the text that the XML, DTD and XSD document trees write through GetText. The XML test
 * builds a tree with a declaration, a DOCTYPE, and plain and fuzzy elements. It compares the whole
 * text under a culture whose decimal separator is a comma. The DTD test builds each declaration
 * from its own markup through the tag-reading constructors and expects the original text back. The
 * XSD test parses the written schema with LINQ to XML and checks single attributes instead of the
 * whole text.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Xml.Linq;
using FuzzyDALREBEX.DTO;
using FuzzyDALREBEX.DTO.DTD;
using FuzzyDALREBEX.DTO.XML;
using FuzzyDALREBEX.DTO.XSD;
using FuzzyDALREBEX.Model;
using Xunit;

namespace FuzzyDALREBEX.Tests
{
    public class DocumentTextTests
    {
        [Fact]
        public void XmlTreeBuiltAsXmlModelBuildsItGivesItsDiagramText()
        {
            DocumentXML document = new DocumentXML("shop.xml");
            // The expected text shows the document's children written in the order they were
            // added, so the declaration comes first.
            document.Children.Add(new DeclarationDTO(document, "1.0", DeclarationEncoding.UTF_8, DeclarationStandalone.Yes));
            // DTDSchemaXML is written as a DOCTYPE line naming the root and the SYSTEM file, as
            // the second expected line shows.
            document.Children.Add(new DTDSchemaXML("shop", "shop.dtd", document));
            ElementXML root = new ElementXML("shop", document);
            ElementXML book = new ElementXML("book", root);
            // The attribute goes in book.Attributes with book as parent, and Value becomes the
            // element's text content.
            book.Attributes.Add(new AttributeXML("id", "7", book));
            book.Value = "Dune";
            root.Children.Add(book);
            // The dependence is read from the lower-case name and is written back upper case as
            // AND.
            FGroupXML group = new FGroupXML(CommonModel.GetDependenceType("and"), root);
            FElementXML cheap = new FElementXML("cheap", group);
            // With both bounds given, 0 and 10.5 become the minValue and maxValue attributes of
            // the function.
            cheap.FFunctions.Add(new FFunctionXML("1", cheap, 0, 10.5));
            group.FElements.Add(cheap);
            root.Children.Add(group);
            // The third argument is written as the possibility attribute; cheap, built without it,
            // gets none.
            FElementXML fast = new FElementXML("fast", root, 1);
            // With only the minimum given, the function is written with minValue and no maxValue.
            fast.FFunctions.Add(new FFunctionXML("1/(Max-Min)*x", fast, 2));
            root.Children.Add(fast);
            document.Children.Add(root);

            // The lines are joined with Environment.NewLine and end with an empty string, so the
            // text must end in a line break.
            string expected = string.Join(Environment.NewLine,
                "<?xml version=\"1.0\" encoding=\"UTF-8\" standalone=\"yes\" ?>",
                "<!DOCTYPE shop SYSTEM \"shop.dtd\">",
                "<shop>",
                "<book id=\"7\">Dune</book>",
                "<group dependence=\"AND\">",
                "<fuzzy name=\"cheap\">",
                "<function minValue=\"0\" maxValue=\"10.5\">1</function>",
                "</fuzzy>",
                "</group>",
                "<fuzzy name=\"fast\" possibility=\"1\">",
                "<function minValue=\"2\">1/(Max-Min)*x</function>",
                "</fuzzy>",
                "</shop>",
                "");
            // Numbers are written the same on a machine whose decimal separator is a comma.
            CultureInfo culture = CultureInfo.CurrentCulture;
            // de-DE formats 10.5 as 10,5 by default, so a comma in the output would show that
            // numbers followed the current culture.
            CultureInfo.CurrentCulture = new CultureInfo("de-DE");
            try
            {
                Assert.Equal(expected, document.GetText());
                // MatxValue puts the bounds in place of Min and Max in the function text, so
                // trap(Min,Max) with 0 and 10.5 gives trap(0,10.5), still with a point.
                Assert.Equal("trap(0,10.5)", new FFunctionXML("trap(Min,Max)", cheap, 0, 10.5).MatxValue);
            }
            finally
            {
                // It is restored in finally so that a failing assertion does not leave the culture
                // changed for later tests on this thread.
                CultureInfo.CurrentCulture = culture;
            }
        }

        [Fact]
        public void DtdReadWithTagConstructorsIsWrittenBackUnchanged()
        {
            // The expected text is a version-only declaration, then one line per declaration.
            // Attlist attributes go on tab-indented lines, with the closing > on its own line.
            string text = string.Join(Environment.NewLine,
                "<?xml version=\"1.0\" ?>",
                "<!ELEMENT book (title, (author | editor)+)>",
                "<!ELEMENT title (#PCDATA)>",
                "<!ELEMENT cover EMPTY>",
                "<!ATTLIST book",
                "\tid ID #REQUIRED",
                "\tlang CDATA #IMPLIED",
                ">",
                "<!ENTITY writer \"Donald Duck.\">",
                "");
            DocumentDTD document = new DocumentDTD("book.dtd");
            // A declaration built from the document alone writes only version 1.0, the first
            // expected line.
            document.Children.Add(new DeclarationDTO(document));
            document.Children.Add(new ElementDTD(document, "<!ELEMENT book (title, (author | editor)+)>"));
            document.Children.Add(new ElementDTD(document, "<!ELEMENT title (#PCDATA)>"));
            document.Children.Add(new ElementDTD(document, "<!ELEMENT cover EMPTY>"));
            // DTDModel joins the lines of a declaration with a line break, each line trimmed.
            document.Children.Add(new AttlistDTD(document, "<!ATTLIST book\nid ID #REQUIRED\nlang CDATA #IMPLIED\n>"));
            document.Children.Add(new EntityDTD(document, "<!ENTITY writer \"Donald Duck.\">"));

            // Index 4 is the attlist, after the declaration and the three elements.
            AttlistDTD attlist = (AttlistDTD)document.Children[4];
            Assert.Equal("book", attlist.Name);
            // The type is parsed from the ID token, and writing indents each attribute line with a
            // tab although the input lines had none.
            Assert.Equal(DTDAttributeType.ID, attlist.Attributes[0].Type);
            // The round trip also covers a nested content model and the EMPTY keyword unchanged.
            Assert.Equal(text, document.GetText());
        }

        [Fact]
        public void XsdTreeWithPatternIncludeAndAttributeDefaultIsWrittenAsXml()
        {
            DocumentXSD document = new DocumentXSD("shop.xsd");
            SchemaXSD schema = new SchemaXSD("schema", document);
            // The xs prefix is declared on the schema so that the written text parses and the
            // lookups below can use that namespace.
            schema.Attributes.Add(new AttributeXSD("xmlns:xs", "http://www.w3.org/2001/XMLSchema", schema));
            document.Children.Add(schema);
            schema.Children.Add(new IncludeXSD("common.xsd", schema));
            ElementXSD price = new ElementXSD(schema);
            price.ElementName = "price";
            // An empty Ref is expected to leave the ref attribute out of the written element, as
            // checked below.
            price.Ref = "";
            schema.Children.Add(price);
            ComplexTypeXSD complexType = new ComplexTypeXSD(price);
            price.Children.Add(complexType);
            SimpleContentXSD simpleContent = new SimpleContentXSD(complexType);
            complexType.Children.Add(simpleContent);
            // The restriction's base type is Decimal, and the pattern nests inside it, under the
            // simpleContent of price's complex type.
            RestrictionXSD restriction = new RestrictionXSD(XSDValueType.Decimal, simpleContent);
            restriction.Children.Add(new PatternXSD("[0-9]+", restriction));
            simpleContent.Children.Add(restriction);
            AttributeElementXSD currency = new AttributeElementXSD("currency", XSDValueType.String, complexType);
            // Default is written as a default attribute, and currency comes first among the
            // xs:attribute elements in document order, which First() below relies on.
            currency.Default = "EUR";
            complexType.Children.Add(currency);
            // weightType is built from the bottom up and added to the schema last, with its
            // extension holding the unit attribute.
            ComplexTypeXSD weightType = new ComplexTypeXSD(schema);
            SimpleContentXSD weightContent = new SimpleContentXSD(weightType);
            ExtensionXSD extension = new ExtensionXSD(XSDValueType.Decimal, weightContent);
            extension.Children.Add(new AttributeElementXSD("unit", XSDValueType.String, extension));
            weightContent.Children.Add(extension);
            weightType.Children.Add(weightContent);
            schema.Children.Add(weightType);

            XNamespace xs = "http://www.w3.org/2001/XMLSchema";
            // The text is parsed rather than compared whole, so the checks do not depend on line
            // breaks or attribute order.
            XDocument written = XDocument.Parse(document.GetText());
            Assert.Equal("common.xsd", written.Root.Element(xs + "include").Attribute("schemaLocation").Value);
            Assert.Null(written.Root.Element(xs + "element").Attribute("ref"));
            Assert.Equal("[0-9]+", written.Descendants(xs + "pattern").Single().Attribute("value").Value);
            Assert.Equal("EUR", written.Descendants(xs + "attribute").First().Attribute("default").Value);
            Assert.Equal("unit", written.Descendants(xs + "extension").Single().Element(xs + "attribute").Attribute("name").Value);
        }
    }
}
