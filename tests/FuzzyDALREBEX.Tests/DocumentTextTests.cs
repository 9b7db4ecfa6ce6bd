using System;
using FuzzyDALREBEX.DTO;
using FuzzyDALREBEX.DTO.DTD;
using FuzzyDALREBEX.DTO.XML;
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
            document.Children.Add(new DeclarationDTO(document, "1.0", DeclarationEncoding.UTF_8, DeclarationStandalone.Yes));
            document.Children.Add(new DTDSchemaXML("shop", "shop.dtd", document));
            ElementXML root = new ElementXML("shop", document);
            ElementXML book = new ElementXML("book", root);
            book.Attributes.Add(new AttributeXML("id", "7", book));
            book.Value = "Dune";
            root.Children.Add(book);
            FGroupXML group = new FGroupXML(CommonModel.GetDependenceType("and"), root);
            FElementXML cheap = new FElementXML("cheap", group);
            cheap.FFunctions.Add(new FFunctionXML("1", cheap, 0, 10));
            group.FElements.Add(cheap);
            root.Children.Add(group);
            FElementXML fast = new FElementXML("fast", root, 1);
            fast.FFunctions.Add(new FFunctionXML("1/(Max-Min)*x", fast, 2));
            root.Children.Add(fast);
            document.Children.Add(root);

            string expected = string.Join(Environment.NewLine,
                "<?xml version=\"1.0\" encoding=\"UTF-8\" standalone=\"yes\" ?>",
                "<!DOCTYPE shop SYSTEM \"shop.dtd\">",
                "<shop>",
                "<book id=\"7\">Dune</book>",
                "<group dependence=\"AND\">",
                "<fuzzy name=\"cheap\">",
                "<function minValue=\"0\" maxValue=\"10\">1</function>",
                "</fuzzy>",
                "</group>",
                "<fuzzy name=\"fast\" possibility=\"1\">",
                "<function minValue=\"2\">1/(Max-Min)*x</function>",
                "</fuzzy>",
                "</shop>",
                "");
            Assert.Equal(expected, document.GetText());
        }

        [Fact]
        public void DtdReadWithTagConstructorsIsWrittenBack()
        {
            DocumentDTD document = new DocumentDTD("note.dtd");
            document.Children.Add(new DeclarationDTO(document));
            document.Children.Add(new ElementDTD(document, "<!ELEMENT note (to,from)>"));
            document.Children.Add(new AttlistDTD(document, "<!ATTLIST note id ID #REQUIRED>"));
            document.Children.Add(new EntityDTD(document, "<!ENTITY writer \"Donald Duck.\">"));

            AttributeDTD id = ((AttlistDTD)document.Children[2]).Attributes[0];
            Assert.Equal(DTDAttributeType.ID, id.Type);
            string expected = string.Join(Environment.NewLine,
                "<?xml version=\"1.0\" ?>",
                "<!ELEMENT note (to,from)>",
                "<!ATTLIST note",
                "\tid ID #REQUIRED",
                ">",
                "<!ENTITY writer \"Donald Duck.\">",
                "");
            Assert.Equal(expected, document.GetText());
        }
    }
}
