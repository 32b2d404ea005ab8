// Part of the SQL Server stand-in: splits batches into statements and rewrites the T-SQL that
// SQLite lacks.
using System.Text;
using System.Text.RegularExpressions;

namespace SqlServerStandIn;

public static class SqlText
{
    /// <summary>
    /// The statements of a batch, split at semicolons outside quotes and brackets.
    /// </summary>
    public static List<string> Split(string sql)
    {
        List<string> statements = new();
        StringBuilder current = new();
        char quote = '\0';
        foreach (char c in Regex.Replace(sql, @"^\s*--[^\n]*", "", RegexOptions.Multiline))
        {
            if (quote != '\0')
            {
                if (c == quote)
                    quote = '\0';
            }
            else if (c == '\'' || c == '"')
                quote = c;
            else if (c == '[')
                quote = ']';
            else if (c == ';')
            {
                Add(statements, current);
                continue;
            }
            current.Append(c);
        }
        Add(statements, current);
        return statements;
    }

    private static void Add(List<string> statements, StringBuilder current)
    {
        string statement = current.ToString().Trim();
        if (statement.Length > 0)
            statements.Add(statement);
        current.Clear();
    }

    private static readonly Regex Top = new(@"\bselect\s+top\s*\(?\s*(\d+)\s*\)?", RegexOptions.IgnoreCase);
    private static readonly Regex Identity = new(@"^\s*create\s+table\s+(\w+).*?\b(\w+)\s+int\s+identity\s*\(\s*\d+\s*,\s*\d+\s*\)", RegexOptions.IgnoreCase | RegexOptions.Singleline);

    /// <summary>
    /// One statement in SQLite's dialect: SELECT TOP n becomes LIMIT n at the end of that SELECT
    /// (also inside a derived table); an IDENTITY column becomes a plain int that a trigger
    /// numbers in insert order.
    /// </summary>
    public static string Translate(string statement)
    {
        Match identity = Identity.Match(statement);
        if (identity.Success)
        {
            string table = identity.Groups[1].Value, column = identity.Groups[2].Value;
            statement = Regex.Replace(statement, @"\s+identity\s*\(\s*\d+\s*,\s*\d+\s*\)", "", RegexOptions.IgnoreCase);
            return statement + ";\nCREATE TRIGGER " + table + "_" + column + " AFTER INSERT ON " + table +
                " WHEN NEW." + column + " IS NULL BEGIN UPDATE " + table + " SET " + column + "=(SELECT IFNULL(MAX(" + column + "),0)+1 FROM " + table +
                ") WHERE rowid=NEW.rowid; END";
        }
        Match top;
        while ((top = Top.Match(statement)).Success)
        {
            int end = ScopeEnd(statement, top.Index + top.Length);
            statement = statement.Substring(0, end) + " LIMIT " + top.Groups[1].Value + statement.Substring(end);
            statement = statement.Substring(0, top.Index) + "SELECT " + statement.Substring(top.Index + top.Length);
        }
        return statement;
    }

    /// <summary>
    /// Where the SELECT that starts before index ends: at the parenthesis that closes its scope,
    /// or at the end of the statement.
    /// </summary>
    private static int ScopeEnd(string sql, int index)
    {
        int depth = 0;
        char quote = '\0';
        for (int i = index; i < sql.Length; i++)
        {
            char c = sql[i];
            if (quote != '\0')
            {
                if (c == quote)
                    quote = '\0';
            }
            else if (c == '\'')
                quote = c;
            else if (c == '(')
                depth++;
            else if (c == ')' && depth-- == 0)
                return i;
        }
        return sql.Length;
    }
}
