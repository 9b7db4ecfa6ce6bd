namespace FuzzyDALREBEX
{
    /// <summary>
    /// Where a document is kept: a file on disk or a row in the database.
    /// </summary>
    public enum StorageType
    {
        File,
        DB
    }

    public enum FileType
    {
        XML,
        DTD,
        XSD,
        XQuery
    }

    public enum XMLItemType
    {
        Attribute,
        Comment,
        Declaration,
        DTDSchema,
        XSDSchema,
        Element,
        FGroup,
        FElement,
        FFunction
    }

    public enum DTDItemType
    {
        Attlist,
        Attribute,
        Declaration,
        Element,
        Entity,
        FElement
    }

    public enum XSDItemType
    {
        AttributeElement,
        Attribute,
        ComplexType,
        Declaration,
        Element,
        Extension,
        Include,
        OrderIndicators,
        Pattern,
        Restriction,
        Schema,
        SimpleContent,
        SimpleType,
        FElement
    }

    /// <summary>
    /// The string values are written into the dependence attribute of a fuzzy group and read back
    /// by CommonModel.GetDependenceType.
    /// </summary>
    public enum DependenceType
    {
        [StringValue("AND")]
        AND,
        [StringValue("OR")]
        OR,
        [StringValue("NOTAND")]
        NOTAND,
        [StringValue("NOTOR")]
        NOTOR
    }

    /// <summary>
    /// The string values are the encoding names written into an XML declaration. Nothing leaves the
    /// encoding out.
    /// </summary>
    public enum DeclarationEncoding
    {
        Nothing,
        [StringValue("UTF-8")]
        UTF_8,
        [StringValue("UTF-16")]
        UTF_16,
        [StringValue("ISO-10646-UCS-2")]
        ISO_10646_UCS_2,
        [StringValue("ISO-10646-UCS-4")]
        ISO_10646_UCS_4,
        [StringValue("ISO-8859-1")]
        ISO_8859_1,
        [StringValue("ISO-8859-2")]
        ISO_8859_2,
        [StringValue("ISO-8859-3")]
        ISO_8859_3,
        [StringValue("ISO-8859-4")]
        ISO_8859_4,
        [StringValue("ISO-8859-5")]
        ISO_8859_5,
        [StringValue("ISO-8859-6")]
        ISO_8859_6,
        [StringValue("ISO-8859-7")]
        ISO_8859_7,
        [StringValue("ISO-8859-8")]
        ISO_8859_8,
        [StringValue("ISO-8859-9")]
        ISO_8859_9,
        [StringValue("ISO-2022-JP")]
        ISO_2022_JP,
        [StringValue("Shift_JIS")]
        Shift_JIS,
        [StringValue("EUC-JP")]
        EUC_JP
    }

    /// <summary>
    /// The string values are the only two that XML allows for standalone. Nothing leaves it out.
    /// </summary>
    public enum DeclarationStandalone
    {
        Nothing,
        [StringValue("yes")]
        Yes,
        [StringValue("no")]
        No
    }

    public enum DTDAttributeType
    {
        CDATA,
        ELIST,
        ID,
        IDREF,
        IDREFS,
        NMTOKEN,
        NMTOKENS,
        ENTITY,
        ENTITIES,
        NOTATION
    }

    /// <summary>
    /// The writers put the member name in lower case after "xs:", so String becomes xs:string.
    /// </summary>
    public enum XSDValueType
    {
        String,
        Decimal,
        Integer,
        Boolean,
        Date,
        Time,
        Fuzzy
    }

    public enum XSDOrderIndicatorsType
    {
        All,
        Choice,
        Sequence
    }
}
