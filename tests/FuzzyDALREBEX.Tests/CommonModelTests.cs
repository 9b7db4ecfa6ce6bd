/*
 * Checks the string-to-enum mappings of CommonModel and the declaration markup of DeclarationDTO.
 * Declarations are built and compared with their exact text. Each enum value's written string is
 * mapped back to the same value. Single inputs then probe case handling and the value each mapping
 * falls back to for text it does not recognise.
 */
using System;
using FuzzyDALREBEX.DTO;
using FuzzyDALREBEX.Model;
using Xunit;

namespace FuzzyDALREBEX.Tests
{
    public class CommonModelTests
    {
        [Fact]
        public void DeclarationWritesEncodingAndStandaloneAndLeavesOutNothing()
        {
            // With all three parts given, version, encoding and standalone are written in that
            // order, each quoted, with a space before the closing ?>.
            Assert.Equal("<?xml version=\"1.0\" encoding=\"Shift_JIS\" standalone=\"no\" ?>",
                new DeclarationDTO(null, "1.0", DeclarationEncoding.Shift_JIS, DeclarationStandalone.No).GetText());
            // With only a version, encoding and standalone are left out entirely rather than
            // written empty.
            Assert.Equal("<?xml version=\"1.1\" ?>", new DeclarationDTO(null, "1.1").GetText());
        }

        [Fact]
        public void EveryWrittenEncodingAndDependenceIsReadBack()
        {
            foreach (DeclarationEncoding encoding in Enum.GetValues(typeof(DeclarationEncoding)))
            {
                // Nothing is skipped because it is the value unknown names fall back to, as the
                // next test expects, so it is not asserted to round-trip.
                if (encoding != DeclarationEncoding.Nothing)
                {
                    Assert.Equal(encoding, CommonModel.GetDeclarationEncoding(StringEnum.GetStringValue(encoding)));
                }
            }
            // Unlike the encodings, every dependence type must round-trip with no exception.
            foreach (DependenceType dependence in Enum.GetValues(typeof(DependenceType)))
            {
                Assert.Equal(dependence, CommonModel.GetDependenceType(StringEnum.GetStringValue(dependence)));
            }
        }

        [Fact]
        public void MappingsFoldCaseWhereMeantAndFallBack()
        {
            // Mixed case still gives NOTOR, so dependence names are matched without regard to
            // case, and an empty string falls back to OR.
            Assert.Equal(DependenceType.NOTOR, CommonModel.GetDependenceType("NotOr"));
            Assert.Equal(DependenceType.OR, CommonModel.GetDependenceType(""));
            // Encoding names also fold case, while a name outside the enum and null both give
            // Nothing.
            Assert.Equal(DeclarationEncoding.ISO_8859_1, CommonModel.GetDeclarationEncoding("iso-8859-1"));
            Assert.Equal(DeclarationEncoding.Nothing, CommonModel.GetDeclarationEncoding("KOI8-R"));
            Assert.Equal(DeclarationEncoding.Nothing, CommonModel.GetDeclarationEncoding(null));
            Assert.Equal(DeclarationStandalone.Yes, CommonModel.GetDeclarationStandalone("yes"));
            Assert.Equal(DeclarationStandalone.Nothing, CommonModel.GetDeclarationStandalone(null));
            Assert.Equal(DTDAttributeType.NMTOKENS, CommonModel.GetDTDAttributeType("NMTOKENS"));
            // NMTOKENS matches but lower-case id gives CDATA rather than ID, so the DTD type
            // mapping does not fold case and falls back to CDATA.
            Assert.Equal(DTDAttributeType.CDATA, CommonModel.GetDTDAttributeType("id"));
            Assert.Equal(XSDValueType.Decimal, CommonModel.GetXSDValueType("xs:decimal"));
            // XSD types are recognised with or without the xs: prefix, and float is read as
            // String, the fallback.
            Assert.Equal(XSDValueType.Boolean, CommonModel.GetXSDValueType("boolean"));
            Assert.Equal(XSDValueType.String, CommonModel.GetXSDValueType("float"));
        }
    }
}
