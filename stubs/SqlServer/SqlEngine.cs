// Stand-in for SQL Server: the SQL side. It keeps tables in memory and executes only the statement
// shapes that FuzzyDALREBEX sends:
//   CREATE TABLE t (column type, ...)
//   SELECT [TOP n] column | column.query('xquery'), ... FROM t [WHERE c = 'x' [OR c = 'y' ...]]
//   INSERT INTO t [(column, ...)] VALUES ('...', ...)
//   UPDATE t SET c = '...' WHERE c = '...' [OR ...]
//   DELETE FROM t WHERE c = '...' [OR ...]
// Names may stand in [brackets] and match without regard to case, as string comparisons do under
// SQL Server's default collation. Anything else is answered with a SQL error.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace SqlServer
{
    /// <summary>
    /// A statement's result: Columns and Rows for a SELECT, otherwise the count of rows affected.
    /// </summary>
    public class SqlResult
    {
        public string[] Columns;
        public List<string[]> Rows;
        public int Count;
    }

    public class SqlError : Exception
    {
        public int Number { get; private set; }

        public SqlError(int pNumber, string pMessage) : base(pMessage)
        {
            Number = pNumber;
        }
    }

    public class SqlEngine
    {
        class Table
        {
            public List<string> Columns = new List<string>();
            public List<string[]> Rows = new List<string[]>();
        }

        static readonly Regex TokenPattern = new Regex(@"\s*(?:(\[[^\]]*\])|('(?:[^']|'')*')|(--[^\n]*)|([A-Za-z_@#][\w@#$]*)|(\d+)|(\S))");

        readonly Dictionary<string, Table> tables = new Dictionary<string, Table>(StringComparer.OrdinalIgnoreCase);
        List<string> tokens;
        int pos;

        public List<SqlResult> Execute(string sql)
        {
            tokens = Tokenize(sql);
            pos = 0;
            List<SqlResult> results = new List<SqlResult>();
            while (pos < tokens.Count)
            {
                if (Accept(";"))
                    continue;
                string keyword = Next().ToUpperInvariant();
                if (keyword == "CREATE")
                    CreateTable();
                else if (keyword == "SELECT")
                    results.Add(Select());
                else if (keyword == "INSERT")
                    results.Add(Insert());
                else if (keyword == "UPDATE")
                    results.Add(Update());
                else if (keyword == "DELETE")
                    results.Add(Delete());
                else
                    throw Syntax(keyword);
            }
            return results;
        }

        static List<string> Tokenize(string sql)
        {
            List<string> list = new List<string>();
            int at = 0;
            while (at < sql.Length && sql.Substring(at).Trim().Length > 0)
            {
                Match m = TokenPattern.Match(sql, at);
                if (!m.Success || m.Index != at)
                    throw new SqlError(102, "Incorrect syntax near '" + sql.Substring(at).Trim() + "'.");
                // Comments are read over.
                if (!m.Groups[3].Success)
                    list.Add(m.Value.Trim());
                at += m.Length;
            }
            return list;
        }

        string Next()
        {
            if (pos >= tokens.Count)
                throw new SqlError(102, "Incorrect syntax near the end of the statement.");
            return tokens[pos++];
        }

        bool Accept(string token)
        {
            if (pos < tokens.Count && string.Equals(tokens[pos], token, StringComparison.OrdinalIgnoreCase))
            {
                pos++;
                return true;
            }
            return false;
        }

        void Expect(string token)
        {
            if (!Accept(token))
                throw Syntax(pos < tokens.Count ? tokens[pos] : token);
        }

        static SqlError Syntax(string near)
        {
            return new SqlError(102, "Incorrect syntax near '" + near + "'.");
        }

        string Name()
        {
            string token = Next();
            if (token.StartsWith("["))
                return token.Substring(1, token.Length - 2);
            if (!char.IsLetter(token[0]) && token[0] != '_')
                throw Syntax(token);
            return token;
        }

        string Literal()
        {
            string token = Next();
            if (!token.StartsWith("'"))
                throw Syntax(token);
            return token.Substring(1, token.Length - 2).Replace("''", "'");
        }

        Table GetTable(string name)
        {
            Table table;
            if (!tables.TryGetValue(name, out table))
                throw new SqlError(208, "Invalid object name '" + name + "'.");
            return table;
        }

        static int Column(Table table, string name)
        {
            int index = table.Columns.FindIndex(c => c.Equals(name, StringComparison.OrdinalIgnoreCase));
            if (index < 0)
                throw new SqlError(207, "Invalid column name '" + name + "'.");
            return index;
        }

        void CreateTable()
        {
            Expect("TABLE");
            string name = Name();
            if (tables.ContainsKey(name))
                throw new SqlError(2714, "There is already an object named '" + name + "' in the database.");
            Table table = new Table();
            Expect("(");
            do
            {
                table.Columns.Add(Name());
                // The type and its options are read over up to the next comma outside parentheses.
                int depth = 0;
                while (depth > 0 || (tokens[pos] != "," && tokens[pos] != ")"))
                {
                    string token = Next();
                    depth += token == "(" ? 1 : token == ")" ? -1 : 0;
                }
            }
            while (Accept(","));
            Expect(")");
            tables.Add(name, table);
        }

        /// <summary>
        /// WHERE c = 'x' [OR c = 'y' ...]; no WHERE selects every row.
        /// </summary>
        Func<string[], bool> Where(Table table)
        {
            if (!Accept("WHERE"))
                return row => true;
            List<KeyValuePair<int, string>> terms = new List<KeyValuePair<int, string>>();
            do
            {
                int column = Column(table, Name());
                Expect("=");
                terms.Add(new KeyValuePair<int, string>(column, Literal()));
            }
            while (Accept("OR"));
            return row => terms.Any(t => string.Equals(row[t.Key], t.Value, StringComparison.OrdinalIgnoreCase));
        }

        SqlResult Select()
        {
            int top = int.MaxValue;
            if (Accept("TOP"))
                top = int.Parse(Next());
            // Each item is a column name, or column.query('...') with its XQuery.
            List<KeyValuePair<string, string>> items = new List<KeyValuePair<string, string>>();
            do
            {
                string column = Name();
                string query = null;
                if (Accept("."))
                {
                    if (!Name().Equals("query", StringComparison.OrdinalIgnoreCase))
                        throw Syntax(tokens[pos - 1]);
                    Expect("(");
                    query = Literal();
                    Expect(")");
                }
                items.Add(new KeyValuePair<string, string>(column, query));
            }
            while (Accept(","));
            Expect("FROM");
            Table table = GetTable(Name());
            int[] indexes = items.Select(i => Column(table, i.Key)).ToArray();
            Func<string[], bool> where = Where(table);

            SqlResult result = new SqlResult();
            // A query column has no name, as on SQL Server.
            result.Columns = items.Select(i => i.Value == null ? i.Key : "").ToArray();
            result.Rows = new List<string[]>();
            foreach (string[] row in table.Rows.Where(where).Take(top))
            {
                string[] values = new string[items.Count];
                for (int i = 0; i < items.Count; i++)
                {
                    values[i] = items[i].Value == null ? row[indexes[i]] : XQuery.Evaluate(row[indexes[i]], items[i].Value);
                }
                result.Rows.Add(values);
            }
            return result;
        }

        SqlResult Insert()
        {
            Expect("INTO");
            Table table = GetTable(Name());
            List<int> columns = new List<int>();
            if (Accept("("))
            {
                do
                    columns.Add(Column(table, Name()));
                while (Accept(","));
                Expect(")");
            }
            else
            {
                columns.AddRange(Enumerable.Range(0, table.Columns.Count));
            }
            Expect("VALUES");
            Expect("(");
            List<string> values = new List<string>();
            do
                values.Add(Literal());
            while (Accept(","));
            Expect(")");
            if (values.Count != columns.Count)
                throw new SqlError(110, "There are fewer columns in the INSERT statement than values specified in the VALUES clause.");
            string[] row = new string[table.Columns.Count];
            for (int i = 0; i < columns.Count; i++)
                row[columns[i]] = values[i];
            table.Rows.Add(row);
            return new SqlResult { Count = 1 };
        }

        SqlResult Update()
        {
            Table table = GetTable(Name());
            Expect("SET");
            int column = Column(table, Name());
            Expect("=");
            string value = Literal();
            List<string[]> rows = table.Rows.Where(Where(table)).ToList();
            foreach (string[] row in rows)
                row[column] = value;
            return new SqlResult { Count = rows.Count };
        }

        SqlResult Delete()
        {
            Expect("FROM");
            Table table = GetTable(Name());
            Func<string[], bool> where = Where(table);
            return new SqlResult { Count = table.Rows.RemoveAll(row => where(row)) };
        }
    }
}
