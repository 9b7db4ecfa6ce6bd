/*
 * Converts raw text from document declarations, DTD attribute declarations, XSD type names and
 * dependence type names into enum values. Each static method is an independent switch lookup with
 * no shared state, so call order does not matter. The matching rules differ by method: the
 * dependence and encoding lookups uppercase their input first, the others compare exact text, and
 * the XSD lookup strips a namespace prefix. For unrecognized text, each method returns a fallback
 * member rather than throwing, but the fallback differs between methods: OR, Nothing, CDATA or
 * String.
 */
namespace FuzzyDALREBEX.Model
{
    public static class CommonModel
    {
        /// <summary>依存性区分のEnum</summary>
        public static DependenceType GetDependenceType(string value)
        {
            // Uppercasing makes "and", "And" and "AND" equivalent. ToUpper is called directly on
            // value, so a null argument throws NullReferenceException here instead of reaching the
            // OR fallback used for other unknown text.
            value = value.ToUpper();
            switch(value)
            {
                case "AND":
                    return DependenceType.AND;
                case "OR":
                    return DependenceType.OR;
                case "NOTAND":
                    return DependenceType.NOTAND;
                case "NOTOR":
                    return DependenceType.NOTOR;
                // Empty text and any unlisted word such as "XOR" also map to OR, so the result
                // cannot distinguish an explicit "or" from unrecognized input.
                default:
                    return DependenceType.OR;
            }
        }

        /// <summary>ドキュメント符号化文字集合宣言のEnum</summary>
        public static DeclarationEncoding GetDeclarationEncoding(string value)
        {
            // Uppercasing lets lowercase names such as "shift_jis" match the upper-case labels
            // below. Null, as XDeclaration gives for a declaration without encoding, stays null.
            value = value?.ToUpper();

            switch(value)
            {
                // Labels are compared after uppercasing, so lowercase "utf-8" matches here. The
                // enum members use underscores in place of hyphens because C# identifiers cannot
                // contain hyphens.
                case "UTF-8":
                    return DeclarationEncoding.UTF_8;
                case "UTF-16":
                    return DeclarationEncoding.UTF_16;
                case "ISO-10646-UCS-2":
                    return DeclarationEncoding.ISO_10646_UCS_2;
                case "ISO-10646-UCS-4":
                    return DeclarationEncoding.ISO_10646_UCS_4;
                case "ISO-8859-1":
                    return DeclarationEncoding.ISO_8859_1;
                case "ISO-8859-2":
                    return DeclarationEncoding.ISO_8859_2;
                case "ISO-8859-3":
                    return DeclarationEncoding.ISO_8859_3;
                case "ISO-8859-4":
                    return DeclarationEncoding.ISO_8859_4;
                case "ISO-8859-5":
                    return DeclarationEncoding.ISO_8859_5;
                case "ISO-8859-6":
                    return DeclarationEncoding.ISO_8859_6;
                case "ISO-8859-7":
                    return DeclarationEncoding.ISO_8859_7;
                case "ISO-8859-8":
                    return DeclarationEncoding.ISO_8859_8;
                case "ISO-8859-9":
                    return DeclarationEncoding.ISO_8859_9;
                case "ISO-2022-JP":
                    return DeclarationEncoding.ISO_2022_JP;
                case "SHIFT_JIS":
                    return DeclarationEncoding.Shift_JIS;
                case "EUC-JP":
                    return DeclarationEncoding.EUC_JP;
                default:
                    // Any name not listed, including empty text and null, maps to Nothing.
                    return DeclarationEncoding.Nothing;
            }
        }

        /// <summary>ドキュメント独立宣言のEnum</summary>
        public static DeclarationStandalone GetDeclarationStandalone(string value)
        {
            // No case folding here: XML allows only "yes" and "no", so "Yes" or "YES" map to
            // Nothing. Null also reaches the default branch rather than throwing.
            switch(value)
            {
                case "yes":
                    return DeclarationStandalone.Yes;
                case "no":
                    return DeclarationStandalone.No;
                default:
                    return DeclarationStandalone.Nothing;
            }
        }

        /// <summary>DTD属性タイプのEnum</summary>
        public static DTDAttributeType GetDTDAttributeType(string value)
        {
            // Comparison is case-sensitive. A switch on a null string goes to the default branch,
            // so null and lowercase "cdata" both yield CDATA.
            switch(value)
            {
                case "CDATA":
                    return DTDAttributeType.CDATA;
                case "ELIST":
                    return DTDAttributeType.ELIST;
                case "ID":
                    return DTDAttributeType.ID;
                case "IDREF":
                    return DTDAttributeType.IDREF;
                case "IDREFS":
                    return DTDAttributeType.IDREFS;
                case "NMTOKEN":
                    return DTDAttributeType.NMTOKEN;
                case "NMTOKENS":
                    return DTDAttributeType.NMTOKENS;
                case "ENTITY":
                    return DTDAttributeType.ENTITY;
                case "ENTITIES":
                    return DTDAttributeType.ENTITIES;
                case "NOTATION":
                    return DTDAttributeType.NOTATION;
                // Unknown keywords also become CDATA, so the result alone cannot distinguish a
                // declared CDATA attribute from an unrecognized type.
                default:
                    return DTDAttributeType.CDATA;
            }
        }

        /// <summary>XSD属性タイプのEnum</summary>
        public static XSDValueType GetXSDValueType(string value)
        {
            // The namespace prefix is dropped, so "xs:decimal" and "decimal" both match. Only these
            // exact lowercase names match; "String", unknown text and null all fall back to String.
            switch(value?.Substring(value.IndexOf(':') + 1))
            {
                // For "xs:decimal", IndexOf gives 2, so Substring(3) yields "decimal". With no
                // colon, IndexOf gives -1 and Substring(0) keeps the whole text. Only the first
                // colon is stripped, so "a:b:date" becomes "b:date" and falls back to String.
                case "string":
                    return XSDValueType.String;
                case "decimal":
                    return XSDValueType.Decimal;
                case "integer":
                    return XSDValueType.Integer;
                case "boolean":
                    return XSDValueType.Boolean;
                case "date":
                    return XSDValueType.Date;
                case "time":
                    return XSDValueType.Time;
                case "fuzzy":
                    return XSDValueType.Fuzzy;
                default:
                    return XSDValueType.String;
            }
        }
    }
}
