// Stand-in for SQL Server: the xml type's query() method. It evaluates a path, or
// "for $v in PATH [where CONDITION] return EXPRESSION", where CONDITION and EXPRESSION are
// evaluated as XPath with $v bound to each node of PATH in turn. The result is the markup of the
// nodes returned, or the text of a value.
using System;
using System.Collections;
using System.Globalization;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml.Linq;
using System.Xml.XPath;

namespace SqlServer
{
    public static class XQuery
    {
        static readonly Regex Flwor = new Regex(@"^for\s+\$(\w+)\s+in\s+(.+?)(?:\s+where\s+(.+?))?\s+return\s+(.+)$", RegexOptions.Singleline);

        public static string Evaluate(string document, string query)
        {
            if (document == null)
                return null;
            XDocument xdoc = XDocument.Parse(document);
            Match m = Flwor.Match(query.Trim());
            if (!m.Success)
                return Text(xdoc.XPathEvaluate(query));

            StringBuilder result = new StringBuilder();
            foreach (XObject node in (IEnumerable)xdoc.XPathEvaluate(m.Groups[2].Value))
            {
                // $v becomes the context node ".", so "$v/price" is read as "./price".
                string where = Bind(m.Groups[3].Value, m.Groups[1].Value);
                if (where == "" || (bool)((XNode)node).XPathEvaluate("boolean(" + where + ")"))
                    result.Append(Text(((XNode)node).XPathEvaluate(Bind(m.Groups[4].Value, m.Groups[1].Value))));
            }
            return result.ToString();
        }

        static string Bind(string expression, string variable)
        {
            return Regex.Replace(expression, @"\$" + variable + @"\b", ".").Trim();
        }

        static string Text(object value)
        {
            if (!(value is IEnumerable) || value is string)
                return value is bool ? ((bool)value ? "true" : "false") : Convert.ToString(value, CultureInfo.InvariantCulture);
            StringBuilder text = new StringBuilder();
            foreach (object node in (IEnumerable)value)
                text.Append(node is XElement ? ((XElement)node).ToString(SaveOptions.DisableFormatting) : node is XAttribute ? ((XAttribute)node).Value : node.ToString());
            return text.ToString();
        }
    }
}
