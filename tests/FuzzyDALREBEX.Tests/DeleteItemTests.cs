/*
 * Checks that the delete methods of Command.Instance take an item out of the collection it sits
 * in, for the XML, DTD and XSD trees. Each test builds a small tree by hand: it passes each item's
 * parent to the item's constructor and separately adds the item to that parent's collection. Each
 * test also deletes one misplaced item and expects it to stay. These are an XML element given a
 * DTD document as parent, a DTD element given an XML document, and a pattern placed directly under
 * a schema.
 */
using FuzzyDALREBEX.DTO;
using FuzzyDALREBEX.DTO.DTD;
using FuzzyDALREBEX.DTO.XML;
using FuzzyDALREBEX.DTO.XSD;
using FuzzyDALREBEX.ViewModel;
using Xunit;

namespace FuzzyDALREBEX.Tests
{
    public class DeleteItemTests
    {
        [Fact]
        public void DeleteXMLItemRemovesFromTheCollectionItSitsIn()
        {
            DocumentXML document = new DocumentXML("a.xml");
            ElementXML root = new ElementXML("root", document);
            document.Children.Add(root);
            // The group hangs off the root element, and the fuzzy element goes in the group's
            // FElements rather than in a Children collection.
            FGroupXML group = new FGroupXML(DependenceType.OR, root);
            root.Children.Add(group);
            FElementXML inGroup = new FElementXML("low", group);
            group.FElements.Add(inGroup);
            // A function's parent is the fuzzy element, and the function is held in FFunctions.
            FFunctionXML function = new FFunctionXML("1", inGroup);
            inGroup.FFunctions.Add(function);
            // orphan names a DTD document as its parent but is put in root.Children, so its
            // recorded parent and the collection holding it disagree.
            ElementXML orphan = new ElementXML("orphan", new DocumentDTD("a.dtd"));
            root.Children.Add(orphan);

            Command.Instance.DeleteXMLItem(function);
            Command.Instance.DeleteXMLItem(inGroup);
            // The assertions expect orphan to remain in root.Children even though it was added
            // there.
            Command.Instance.DeleteXMLItem(orphan);
            Assert.Empty(inGroup.FFunctions);
            Assert.Empty(group.FElements);
            Assert.Contains(orphan, root.Children);

            // The root's parent is the document itself, so deleting it clears document.Children;
            // its own children need not be deleted first.
            Command.Instance.DeleteXMLItem(root);
            Assert.Empty(document.Children);
        }

        [Fact]
        public void DeleteDTDItemRemovesFromTheCollectionItSitsIn()
        {
            DocumentDTD document = new DocumentDTD("a.dtd");
            AttlistDTD attlist = new AttlistDTD("book", document);
            AttributeDTD attribute = new AttributeDTD("id", DTDAttributeType.ID, "#REQUIRED", attlist);
            attlist.Attributes.Add(attribute);
            // entity is added directly to the document's Children with the document as parent, and
            // of the three top-level items only it is expected to go.
            EntityDTD entity = new EntityDTD("writer", "Donald", document);
            // misplaced names an XML document as its parent while it sits in the DTD document's
            // Children.
            ElementDTD misplaced = new ElementDTD("book", "(#PCDATA)", new DocumentXML("a.xml"));
            document.Children.Add(attlist);
            document.Children.Add(entity);
            document.Children.Add(misplaced);

            Command.Instance.DeleteDTDItem(attribute);
            Command.Instance.DeleteDTDItem(entity);
            Command.Instance.DeleteDTDItem(misplaced);

            Assert.Empty(attlist.Attributes);
            // The comparison is ordered, so attlist and misplaced must keep their positions with
            // entity removed from between them.
            Assert.Equal(new object[] { attlist, misplaced }, document.Children);
        }

        [Fact]
        public void DeleteXSDItemRemovesFromTheCollectionItSitsIn()
        {
            DocumentXSD document = new DocumentXSD("a.xsd");
            SchemaXSD schema = new SchemaXSD("schema", document);
            document.Children.Add(schema);
            ComplexTypeXSD complexType = new ComplexTypeXSD(schema);
            schema.Children.Add(complexType);
            // An XSD attribute of a complex type lives in its Attributes collection, not in
            // Children.
            AttributeXSD attribute = new AttributeXSD("mixed", "true", complexType);
            complexType.Attributes.Add(attribute);
            // The sequence indicator sits in complexType.Children and holds the element in its own
            // Children.
            OrderIndicatorsXSD sequence = new OrderIndicatorsXSD(XSDOrderIndicatorsType.Sequence, complexType);
            complexType.Children.Add(sequence);
            ElementXSD element = new ElementXSD(sequence);
            sequence.Children.Add(element);
            // The pattern is given the schema as parent and added to its Children, yet it is
            // expected to survive deletion below.
            PatternXSD misplaced = new PatternXSD("[a-z]", schema);
            schema.Children.Add(misplaced);

            Command.Instance.DeleteXSDItem(attribute);
            Command.Instance.DeleteXSDItem(element);
            Command.Instance.DeleteXSDItem(misplaced);
            Assert.Empty(complexType.Attributes);
            Assert.Empty(sequence.Children);
            Assert.Contains(misplaced, schema.Children);

            // Deleting the schema clears document.Children while its descendants are still
            // attached to it.
            Command.Instance.DeleteXSDItem(schema);
            Assert.Empty(document.Children);
        }
    }
}
