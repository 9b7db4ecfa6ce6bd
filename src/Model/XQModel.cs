/*
 * Stores and runs XQueries against XML documents kept in database tables, and rewrites fuzzy
 * conditions in a query into plain comparisons before it runs. Named queries are listed, read,
 * saved and deleted through DataBaseModel, with each string value quote-escaped by EscapeSql.
 * RunQuery passes the query to ParseValue, which finds each '#label' condition after "where" and
 * hands it to Defuzzification. Defuzzification looks the label up among the stored linguistic
 * labels and turns each of its membership-function pieces into range comparisons, evaluating their
 * numeric parts in MATLAB through RunMatlab. The rewritten query is then applied to the chosen XML
 * rows with the xml column's query method.
 */
using System;
using System.Linq;
using System.Windows;
using System.Data;
using System.Globalization;
using System.Collections.ObjectModel;
using FuzzyDALREBEX.Model.Storage;
using FuzzyDALREBEX.ViewModel;
using FuzzyDALREBEX.DTO.XML;
using FuzzyDALREBEX.View;
using MLApp;


namespace FuzzyDALREBEX.Model
{
    public static class XQModel
    {
        /// <summary>
        /// Emptied at the start of each query rewrite and filled on its first Defuzzification call,
        /// so each query sees the labels as they are stored then.
        /// </summary>
        static ObservableCollection<FElementXML> labelList { get; set; }

        public static ObservableCollection<string> GetXMLList()
        {
            ObservableCollection<string> list = new ObservableCollection<string>();
            // At most 100 names come back, in whatever order the database returns them, since the
            // query has no ORDER BY.
            DataTable t = DataBaseModel.Instance.Execute("SELECT TOP 100 NAME FROM XML");
            foreach (DataRow r in t.Rows)
            {
                list.Add(r[0].ToString());
            }                        

            return list;
        }

        public static ObservableCollection<string> GetXQList()
        {
            ObservableCollection<string> list = new ObservableCollection<string>();
            DataTable t = DataBaseModel.Instance.Execute("SELECT TOP 100 NAME FROM XQuery");
            foreach (DataRow r in t.Rows)
            {
                list.Add(r[0].ToString());
            }

            return list;
        }

        public static string GetXQ(string name)
        {
            string doc = "";
            // Only the first matching row is read, and when none matches the result stays "".
            // SaveXQ uses that empty result to tell a new name from an existing one.
            DataTable t = DataBaseModel.Instance.Execute("SELECT TOP 100 [Document] FROM XQuery WHERE Name='"+EscapeSql(name)+"'");
            foreach (DataRow r in t.Rows)
            {
                doc = r[0].ToString();
                break;
            }

            return doc;
        }

        public static void SaveXQ(string name, string query)
        {
            if (GetXQ(name) == "")
            {
                // VALUES has no column list, so the name and the query go into the table's first
                // two columns in that order.
                DataBaseModel.Instance.Execute("INSERT INTO [XQuery] VALUES ('"+EscapeSql(name)+"','"+EscapeSql(query)+"')");
            }
            else
            {
                DataBaseModel.Instance.Execute("UPDATE [XQuery] SET [Document] = '" + EscapeSql(query) + "' WHERE Name='" + EscapeSql(name) + "'");
            }
        }

        public static void DeleteXQ(string name)
        {
            DataBaseModel.Instance.Execute("DELETE FROM [XQuery] WHERE Name = '" + EscapeSql(name) + "'");
        }

        /// <summary>
        /// Doubles each single quote so the value stays within the surrounding quoted SQL literal;
        /// null passes through as null.
        /// </summary>
        static string EscapeSql(string value)
        {
            if (value == null)
                return null;

            return value.Replace("'", "''");
        }

        public static string RunQuery(ObservableCollection<string> documents, string query)
        {
            try
            {
               // A failed rewrite, such as an unknown label or a p or t number that does not
               // parse, is shown to the user and yields an empty result without running the query.
               query = ParseValue(query);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Error", MessageBoxButton.OK, MessageBoxImage.Error);
                return "";
            }            

            // The rewritten query becomes the argument of the xml column's query method, and each
            // selected document name adds an OR'ed Name test; for documents a and b the text ends
            // WHERE Name = 'a' OR Name = 'b'.
            query = "SELECT Document.query('" + EscapeSql(query) + "') FROM XML WHERE";
            bool afterFirst = false;
            foreach (string name in documents)
            {
                if (afterFirst)
                {
                    query += " OR";
                }
                query += " Name = '" + EscapeSql(name) + "'";
                afterFirst = true;
            }

            DataTable t = DataBaseModel.Instance.Execute(query);
            string result = "";
            foreach (DataRow r in t.Rows)
            {
                // Each matching document's result goes on its own line.
                result += r[0].ToString()+"\n";                
            }
            

            return result;
        }

        /// <summary>
        /// Only text after the first "where" is rewritten. Each condition runs from the last '$'
        /// before a '#' to the next space or the end, so the bracket part must not contain
        /// spaces. A typical form is $x/price is #cheap[p0.8,t0.5].
        /// </summary>
        static string ParseValue(string text)
        {
            if (text.IndexOf("#") == -1)
            {
                return text;
            }

            labelList = null;

            // "where" is found in any case; the query itself keeps its case, so paths and
            // literals still match the documents.
            int pos = text.ToLower().IndexOf("where");
            if (pos == -1)
                return text;

            while (text.Substring(pos).IndexOf("#") >= 0)
            {
                int index = text.IndexOf("#", pos);
                // The condition must begin with a '$' path: in $x/price is #cheap it starts at
                // $x/price. A '#' with no '$' before it gives -1, Substring throws, and RunQuery
                // reports the error.
                int start = text.Substring(0, index).LastIndexOf("$");
                int end = text.IndexOf(" ", index);
                // A condition at the very end of the query runs to its end. The search goes on
                // from the rewritten condition, which holds no '#'.
                if (end == -1)
                    end = text.Length;
                pos = start;
                // The whole span, from the '$' to the end of the bracket part, is replaced by the
                // generated comparisons.
                string tmp = Defuzzification(text.Substring(start, end - start));
                
                text = text.Substring(0, start) + tmp + text.Substring(end);                
            }


            return text;
        }

        /// <summary>
        /// Splits a condition at its first space and at its '#'. The part before the space is the
        /// path that gets compared, the part from '#' on holds the label and its optional p and t
        /// numbers, and the words between are not used. For $x/price is #cheap[p0.8,t0.5] this
        /// gives path $x/price, label cheap, p 0.8 and t 0.5.
        /// </summary>
        static string Defuzzification(string text)
        {
            int pos = text.IndexOf(" ");
            int pos2 = text.IndexOf("#");

            string start = text.Substring(0, pos);
            string middle = text.Substring(pos, pos2 - pos).Trim();
            // The label and its bracket part are lowercased, so the label name looked up is
            // lowercase and the p and t markers may be written in either case.
            string end = text.Substring(pos2).ToLower();

            string valueName = "";
            string pValue = "";
            string tValue = "";

            int index = end.IndexOf("[");
            if (index == -1)
                valueName = end.Substring(1);
            else
            {
                valueName = end.Substring(1, index - 1);
                end = end.Substring(index);
                // Offsets are counted within the bracket part. For [p0.8,t0.5], posP is 1, the
                // comma is at 5 and posT is 6, so p is the text from 2 up to the comma and t the
                // text from 7 up to ']'. Without a comma, p runs to ']'.
                int posP = end.IndexOf("p");
                int posComa = end.IndexOf(",");
                int posT = end.IndexOf("t");

                if (posP > -1)
                {
                    if (posComa > -1)
                        pValue = end.Substring(posP + 1, posComa - posP - 1).Trim();
                    else
                        pValue = end.Substring(posP + 1, end.IndexOf("]") - posP - 1).Trim();
                }
                
                if(posT > -1)
                    tValue = end.Substring(posT + 1, end.IndexOf("]") - posT - 1).Trim();
            }

            if (labelList == null)
                labelList = Command.Instance.LoadFuzzyLingValue(StorageType.DB);

            // Matching against the stored Value is exact and case-sensitive, while valueName is
            // already lowercase.
            FElementXML fXML = labelList.Where(w => w.Value == valueName).FirstOrDefault();
            if (fXML == null)
                throw new Exception("Linguistic Label #"+valueName+" not exist!");


            string operations = "";
            string subOperation;
            // Each piece of the label's membership function yields one parenthesized group, and
            // the groups are joined with or, so a value that satisfies any piece passes.
            foreach (FFunctionXML fx in fXML.FFunctions)
            {
                if (operations != "")
                    operations += " or ";
                
                subOperation = "";
                string eql = fx.Value;                
                // Min and Max in the expression text are replaced by the piece's bounds in
                // invariant format; a null bound replaces them with nothing.
                eql = eql.Replace("Min", fx.MinValue?.ToString(CultureInfo.InvariantCulture));
                eql = eql.Replace("Max", fx.MaxValue?.ToString(CultureInfo.InvariantCulture));

                // A piece written as a*x + b, such as 1/(Max-Min)*x - Min/(Max-Min), is split at
                // *x. MATLAB then evaluates the coefficient a and the remainder b, and b keeps its
                // sign.
                int pos3 = eql.IndexOf("*x");
                if (pos3 > -1)
                {
                    string a = eql.Substring(0, pos3).Trim();
                    string b = eql.Substring(pos3 + 2).Trim();

                    a = RunMatlab(a);
                    b = RunMatlab(b);

                    double dA = Convert.ToDouble(a, CultureInfo.InvariantCulture);
                    double dB = Convert.ToDouble(b, CultureInfo.InvariantCulture);
                    double dP = 1;
                    double dT = 0;
                    if (pValue != "")
                        dP = Convert.ToDouble(pValue, CultureInfo.InvariantCulture);
                    if (tValue != "")
                        dT = Convert.ToDouble(tValue, CultureInfo.InvariantCulture);

                    if (subOperation != "")
                        subOperation += " or ";

                    // The required membership degree is c = t + (1 - p) - t(1 - p), with p
                    // defaulting to 1 and t to 0, so c defaults to 0. Solving a*x + b >= c gives x
                    // >= (c - b)/a for a rising piece and x <= (c - b)/a for a falling one, and
                    // the piece's bounds are added as further tests. Example: p 0.8 and t 0.5 give
                    // c = 0.5 + 0.2 - 0.1 = 0.6; with Min 0 and Max 10, a = 0.1 and b = 0, so x >=
                    // 6.
                    if (dA >= 0)
                    {
                        if (fx.MinValue != null)
                            subOperation += "" + start + " >= " + fx.MinValue.Value.ToString(CultureInfo.InvariantCulture) + " and ";
                        if (fx.MaxValue != null)
                            subOperation += "" + start + " <= " + fx.MaxValue.Value.ToString(CultureInfo.InvariantCulture) + " and ";
                        subOperation += "" + start + " >= " + ((dT + (1 - dP) - dT * (1 - dP) - dB) / dA).ToString(CultureInfo.InvariantCulture);
                    }
                    else
                    {
                        if (fx.MinValue != null)
                            subOperation += "" + start + " >= " + fx.MinValue.Value.ToString(CultureInfo.InvariantCulture) + " and ";
                        if (fx.MaxValue != null)
                            subOperation += "" + start + " <= " + fx.MaxValue.Value.ToString(CultureInfo.InvariantCulture) + " and ";
                        subOperation += "" + start + " <= " + ((dT + (1 - dP) - dT * (1 - dP) - dB) / dA).ToString(CultureInfo.InvariantCulture);
                    }

                }
                else
                {
                    double dP = 1;
                    double dT = 0;
                    if (pValue != "")
                        dP = Convert.ToDouble(pValue, CultureInfo.InvariantCulture);
                    if (tValue != "")
                        dT = Convert.ToDouble(tValue, CultureInfo.InvariantCulture);

                    
                    // A piece without *x is a constant such as 1. Its tests are added only when
                    // the constant reaches t, and then they use a strict upper bound and compare
                    // the path with c itself.
                    string a = RunMatlab(fx.Value);

                    if (Convert.ToDouble(a, CultureInfo.InvariantCulture) >= dT)
                    {
                        if (fx.MinValue != null)
                            subOperation += "" + start + " >= " + fx.MinValue.Value.ToString(CultureInfo.InvariantCulture) + " and ";
                        if (fx.MaxValue != null)
                            subOperation += "" + start + " < " + fx.MaxValue.Value.ToString(CultureInfo.InvariantCulture) + " and ";
                        subOperation += "" + start + " >= " + (dT + (1 - dP) - dT * (1 - dP)).ToString(CultureInfo.InvariantCulture);
                    }
                }

                operations += "(" + subOperation + ")";
            }

            return operations;
        }


        /// <summary>
        /// Creates a MATLAB automation object on each call, runs the expression and returns the
        /// console text after "ans =". The expression must therefore print an unassigned result for
        /// a number to come back.
        /// </summary>
        static string RunMatlab(string expression)
        {
            
                MLApp.MLAppClass matlab = new MLApp.MLAppClass();
                string result = matlab.Execute(expression);
                result = result.Substring(result.IndexOf("ans =") + 5).Trim();
               
                return result; 
        }

        public static string Fuzzification(string text)
        {
            return text;
        }
    }
}
