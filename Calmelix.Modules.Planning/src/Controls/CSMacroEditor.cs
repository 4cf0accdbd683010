/*
 * A RichTextBox subclass that colors SQL and PL/SQL words as text is entered or assigned. A table
 * maps upper-case keywords to four categories, and Lookup turns each category into a color. Typing
 * raises TextChanged, which recolors only the caret's line; assigning Text recolors the whole text
 * and holds the populating flag so the per-line handler stays idle meanwhile. Both paths split
 * text with ParseLine into the shared token buffer, then select each token and set its color.
 * While they move the selection around, the paint flag makes WndProc drop paint messages so the
 * steps are not drawn.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Text.RegularExpressions;
using System.Windows.Forms;



namespace Calmelix.Modules.Planning.Controls
{
	public class CSMacroEditor : System.Windows.Forms.RichTextBox
	{
        /// <summary>
        /// Win32 message id for a repaint request; WndProc compares incoming messages with it to
        /// decide whether drawing may go ahead.
        /// </summary>
        private const short WM_PAINT = 0x0F;

        /// <summary>
        /// Category of a keyword in the table. Lookup maps SqlReserved and PlSqlReserved to blue
        /// and SqlFunction and SqlData to red, so the categories differ only in which color field
        /// they read.
        /// </summary>
        public enum Type
        {
            SqlReserved,
            SqlData,
            SqlFunction,
            PlSqlReserved
        }

        // Define the four type colors used.
        private Color commentColor = Color.Green;
        private Color constantColor = Color.Navy;
        /// <summary>
        /// Color that Lookup returns for words stored as Type.SqlReserved.
        /// </summary>
        private Color sqlReversedColor = Color.Blue;
        private Color plSqlReservedColor = Color.Blue;
        private Color sqlFunctionColor = Color.Red;
        private Color sqlDataColor = Color.Red;

        // The hashtable of keyword type pairs.
        private Hashtable keywords = new Hashtable();

        /// <summary>
        /// Cleared by the recoloring methods while they select and color tokens, and set again when
        /// they finish; while it is false, WndProc discards paint messages.
        /// </summary>
        private bool paint = true;

        /// <summary>
        /// Holds a 1-based column (X) and line (Y). The Text setter resets it to 1,1 and the
        /// CursorPosition getter overwrites it; because Point is a struct, callers receive a copy.
        /// </summary>
        private Point cursorPosition = new Point(1, 1);

        /// <summary>
        /// Shared token buffer that ParseLine refills on every call. It starts with room for 20000
        /// tokens, and ParseLine enlarges it when a text holds more tokens than that.
        /// Entries after the count returned by ParseLine are left over from earlier calls and must
        /// not be read.
        /// </summary>
        private WordAndPosition[] theBuffer = new WordAndPosition[20000];

        /// <summary>
        /// One token found by ParseLine: its text, its offset within the string that was parsed,
        /// and its character count. For the line text "AB cd", the second entry holds Word "cd",
        /// Position 3, Length 2.
        /// </summary>
        private struct WordAndPosition
        {
            public string Word;
            public int Position;
            public int Length;

            /// <summary>
            /// Formats the three fields on one line ending in a newline, for example "Word = AB,
            /// Position = 0, Length = 2".
            /// </summary>
            public override string ToString()
            {
                return ("Word = " + Word + ", Position = " + Position + ", Length = " + Length + "\n");
            }   
        }

		/// <summary>
		/// Builds the keyword table with every key in upper case, because Lookup upper-cases a
		/// token before searching. Hashtable.Add throws ArgumentException on a duplicate key, so a
		/// word added twice makes construction fail.
		/// </summary>
		public CSMacroEditor()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

            // Populate the hashtable.
            keywords.Add("ACCESS", Type.SqlReserved);
            keywords.Add("ADD", Type.SqlReserved);
            keywords.Add("ALL", Type.SqlReserved);
            keywords.Add("ALTER", Type.SqlReserved);
            keywords.Add("AND", Type.SqlReserved);
            keywords.Add("ANY", Type.SqlReserved);
            keywords.Add("AS", Type.SqlReserved);
            keywords.Add("ASC", Type.SqlReserved);
            keywords.Add("AUDIT", Type.SqlReserved);
            keywords.Add("BETWEEN", Type.SqlReserved);
            keywords.Add("BY", Type.SqlReserved);
            keywords.Add("CHECK", Type.SqlReserved);
            keywords.Add("CLUSTER", Type.SqlReserved);
            keywords.Add("COLUMN", Type.SqlReserved);
            keywords.Add("COMMENT", Type.SqlReserved);
            keywords.Add("COMPRESS", Type.SqlReserved);
            keywords.Add("CONNECT", Type.SqlReserved);
            keywords.Add("CREATE", Type.SqlReserved);
            keywords.Add("CURRENT", Type.SqlReserved);
            keywords.Add("DEFAULT", Type.SqlReserved);
            keywords.Add("DELETE", Type.SqlReserved);
            keywords.Add("DESC", Type.SqlReserved);
            keywords.Add("DISTINCT", Type.SqlReserved);
            keywords.Add("DROP", Type.SqlReserved);
            keywords.Add("ELSE", Type.SqlReserved);
            keywords.Add("EXCLUSIVE", Type.SqlReserved);
            keywords.Add("EXISTS", Type.SqlReserved);
            keywords.Add("FILE", Type.SqlReserved);
            keywords.Add("FOR", Type.SqlReserved);
            keywords.Add("FROM", Type.SqlReserved);
            keywords.Add("GRANT", Type.SqlReserved);
            keywords.Add("GROUP", Type.SqlReserved);
            keywords.Add("HAVING", Type.SqlReserved);
            keywords.Add("IDENTIFIED", Type.SqlReserved);
            keywords.Add("IMMEDIATE", Type.SqlReserved);
            keywords.Add("IN", Type.SqlReserved);
            keywords.Add("INCREMENT", Type.SqlReserved);
            keywords.Add("INDEX", Type.SqlReserved);
            keywords.Add("INITIAL", Type.SqlReserved);
            keywords.Add("INSERT", Type.SqlReserved);
            keywords.Add("INTERSECT", Type.SqlReserved);
            keywords.Add("INTO", Type.SqlReserved);
            keywords.Add("IS", Type.SqlReserved);
            keywords.Add("LEVEL", Type.SqlReserved);
            keywords.Add("LIKE", Type.SqlReserved);
            keywords.Add("LOCK", Type.SqlReserved);
            keywords.Add("MAXEXTENTS", Type.SqlReserved);
            keywords.Add("MINUS", Type.SqlReserved);
            keywords.Add("MODE", Type.SqlReserved);
            keywords.Add("MODIFY", Type.SqlReserved);
            keywords.Add("NOAUDIT", Type.SqlReserved);
            keywords.Add("NOCOMPRESS", Type.SqlReserved);
            keywords.Add("NOT", Type.SqlReserved);
            keywords.Add("NOTFOUND", Type.SqlReserved);
            keywords.Add("NOWAIT", Type.SqlReserved);
            keywords.Add("NULL", Type.SqlReserved);
            keywords.Add("OF", Type.SqlReserved);
            keywords.Add("OFFLINE", Type.SqlReserved);
            keywords.Add("ON", Type.SqlReserved);
            keywords.Add("ONLINE", Type.SqlReserved);
            keywords.Add("OPTION", Type.SqlReserved);
            keywords.Add("OR", Type.SqlReserved);
            keywords.Add("ORDER", Type.SqlReserved);
            keywords.Add("PCTFREE", Type.SqlReserved);
            keywords.Add("PRIOR", Type.SqlReserved);
            keywords.Add("PRIVILEGES", Type.SqlReserved);
            keywords.Add("PUBLIC", Type.SqlReserved);
            keywords.Add("RENAME", Type.SqlReserved);
            keywords.Add("REPLACE", Type.SqlReserved);
            keywords.Add("RESOURCE", Type.SqlReserved);
            keywords.Add("REVOKE", Type.SqlReserved);
            keywords.Add("ROW", Type.SqlReserved);
            keywords.Add("ROWID", Type.SqlReserved);
            keywords.Add("ROWLABEL", Type.SqlReserved);
            keywords.Add("ROWNUM", Type.SqlReserved);
            keywords.Add("ROWS", Type.SqlReserved);
            keywords.Add("SELECT", Type.SqlReserved);
            keywords.Add("SESSION", Type.SqlReserved);
            keywords.Add("SET", Type.SqlReserved);
            keywords.Add("SHARE", Type.SqlReserved);
            keywords.Add("SIZE", Type.SqlReserved);
            keywords.Add("SQLBUF", Type.SqlReserved);
            keywords.Add("START", Type.SqlReserved);
            keywords.Add("SUCCESSFUL", Type.SqlReserved);
            keywords.Add("SYNONYM", Type.SqlReserved);
            keywords.Add("TABLE", Type.SqlReserved);
            keywords.Add("TO", Type.SqlReserved);
            keywords.Add("UNION", Type.SqlReserved);
            keywords.Add("UNIQUE", Type.SqlReserved);
            keywords.Add("UPDATE", Type.SqlReserved);
            keywords.Add("USER", Type.SqlReserved);
            keywords.Add("VALIDATE", Type.SqlReserved);
            keywords.Add("VALUES", Type.SqlReserved);
            keywords.Add("VIEW", Type.SqlReserved);
            keywords.Add("WHENEVER", Type.SqlReserved);
            keywords.Add("WHERE", Type.SqlReserved);
            keywords.Add("WITH", Type.SqlReserved);
            // Entries from here on are stored as SqlFunction, so Lookup colors them with
            // sqlFunctionColor.
            keywords.Add("ABS", Type.SqlFunction);
            keywords.Add("ACOS", Type.SqlFunction);
            keywords.Add("ADD_MONTHS", Type.SqlFunction);
            keywords.Add("ASCII", Type.SqlFunction);
            keywords.Add("ASIN", Type.SqlFunction);
            keywords.Add("ATAN", Type.SqlFunction);
            keywords.Add("ATAN2", Type.SqlFunction);
            keywords.Add("AVG", Type.SqlFunction);
            keywords.Add("BFILENAME", Type.SqlFunction);
            keywords.Add("CEIL", Type.SqlFunction);
            keywords.Add("CHARTOROWID", Type.SqlFunction);
            keywords.Add("CHR", Type.SqlFunction);
            keywords.Add("CONCAT", Type.SqlFunction);
            keywords.Add("CONVERT", Type.SqlFunction);
            keywords.Add("COS", Type.SqlFunction);
            keywords.Add("COSH", Type.SqlFunction);
            keywords.Add("COUNT", Type.SqlFunction);
            keywords.Add("DECODE", Type.SqlFunction);
            keywords.Add("DEREF", Type.SqlFunction);
            keywords.Add("DUMP", Type.SqlFunction);
            keywords.Add("EMPTY_BLOB", Type.SqlFunction);
            keywords.Add("EMPTY_CLOB", Type.SqlFunction);
            keywords.Add("EXP", Type.SqlFunction);
            keywords.Add("FLOOR", Type.SqlFunction);
            keywords.Add("GREATEST", Type.SqlFunction);
            keywords.Add("HEXTORAW", Type.SqlFunction);
            keywords.Add("INITCAP", Type.SqlFunction);
            keywords.Add("INSTR", Type.SqlFunction);
            keywords.Add("INSTRB", Type.SqlFunction);
            keywords.Add("LAST_DAY", Type.SqlFunction);
            keywords.Add("LEAST", Type.SqlFunction);
            keywords.Add("LENGTH", Type.SqlFunction);
            keywords.Add("LENGTHB", Type.SqlFunction);
            keywords.Add("LN", Type.SqlFunction);
            keywords.Add("LOG", Type.SqlFunction);
            keywords.Add("LOWER", Type.SqlFunction);
            keywords.Add("LPAD", Type.SqlFunction);
            keywords.Add("LTRIM", Type.SqlFunction);
            keywords.Add("MAKE_REF", Type.SqlFunction);
            keywords.Add("MAX", Type.SqlFunction);
            keywords.Add("MIN", Type.SqlFunction);
            keywords.Add("MOD", Type.SqlFunction);
            keywords.Add("MONTHS_BETWEEN", Type.SqlFunction);
            keywords.Add("NEW_TIME", Type.SqlFunction);
            keywords.Add("NEXT_DAY", Type.SqlFunction);
            keywords.Add("NLS_CHARSET_DECL_LEN", Type.SqlFunction);
            keywords.Add("NLS_CHARSET_ID", Type.SqlFunction);
            keywords.Add("NLS_CHARSET_NAME", Type.SqlFunction);
            keywords.Add("NLS_INITCAP", Type.SqlFunction);
            keywords.Add("NLS_LOWER", Type.SqlFunction);
            keywords.Add("NLS_UPPER", Type.SqlFunction);
            keywords.Add("NLSSORT", Type.SqlFunction);
            keywords.Add("NVL", Type.SqlFunction);
            keywords.Add("POWER", Type.SqlFunction);
            keywords.Add("RAWTOHEX", Type.SqlFunction);
            keywords.Add("REFTOHEX", Type.SqlFunction);
            keywords.Add("ROUND", Type.SqlFunction);
            keywords.Add("ROWIDTOCHAR", Type.SqlFunction);
            keywords.Add("RPAD", Type.SqlFunction);
            keywords.Add("RTRIM", Type.SqlFunction);
            keywords.Add("SIGN", Type.SqlFunction);
            keywords.Add("SIN", Type.SqlFunction);
            keywords.Add("SINH", Type.SqlFunction);
            keywords.Add("SOUNDEX", Type.SqlFunction);
            keywords.Add("SQRT", Type.SqlFunction);
            keywords.Add("STDDEV", Type.SqlFunction);
            keywords.Add("SUBSTR", Type.SqlFunction);
            keywords.Add("SUBSTRB", Type.SqlFunction);
            keywords.Add("SUM", Type.SqlFunction);
            keywords.Add("SYSDATE", Type.SqlFunction);
            keywords.Add("TAN", Type.SqlFunction);
            keywords.Add("TANH", Type.SqlFunction);
            keywords.Add("TO_CHAR", Type.SqlFunction);
            keywords.Add("TO_DATE", Type.SqlFunction);
            keywords.Add("TO_MULTI_BYTE", Type.SqlFunction);
            keywords.Add("TO_NUMBER", Type.SqlFunction);
            keywords.Add("TO_SINGLE_BYTE", Type.SqlFunction);
            keywords.Add("TRANSLATE", Type.SqlFunction);
            keywords.Add("TRUNC", Type.SqlFunction);
            keywords.Add("UID", Type.SqlFunction);
            keywords.Add("UPPER", Type.SqlFunction);
            keywords.Add("USERENV", Type.SqlFunction);
            keywords.Add("USING", Type.SqlFunction);
            keywords.Add("VARIANCE", Type.SqlFunction);
            keywords.Add("VSIZE", Type.SqlFunction);
            // Data type names, stored as SqlData and colored with sqlDataColor.
            keywords.Add("CHAR", Type.SqlData);
            keywords.Add("CHARACTER", Type.SqlData);
            keywords.Add("CLOB", Type.SqlData);
            keywords.Add("DATE", Type.SqlData);
            keywords.Add("DECIMAL", Type.SqlData);
            keywords.Add("DOUBLE", Type.SqlData);
            keywords.Add("FLOAT", Type.SqlData);
            keywords.Add("INT", Type.SqlData);
            keywords.Add("INTEGER", Type.SqlData);
            keywords.Add("LONG", Type.SqlData);
            keywords.Add("MLSLABEL", Type.SqlData);
            keywords.Add("NATIONAL", Type.SqlData);
            keywords.Add("NCHAR", Type.SqlData);
            keywords.Add("NCLOB", Type.SqlData);
            keywords.Add("NUMBER", Type.SqlData);
            keywords.Add("NUMERIC", Type.SqlData);
            keywords.Add("NVARCHAR", Type.SqlData);
            keywords.Add("NVARCHAR2", Type.SqlData);
            keywords.Add("RAW", Type.SqlData);
            keywords.Add("REAL", Type.SqlData);
            keywords.Add("SMALLINT", Type.SqlData);
            keywords.Add("TIMESTAMP", Type.SqlData);
            keywords.Add("UROWID", Type.SqlData);
            keywords.Add("VARCHAR", Type.SqlData);
            keywords.Add("VARCHAR2", Type.SqlData);
            keywords.Add("VARYING", Type.SqlData);
            // Remaining words are stored as PlSqlReserved and take plSqlReservedColor.
            keywords.Add("ACCEPT", Type.PlSqlReserved);
            keywords.Add("ARRAY", Type.PlSqlReserved);
            keywords.Add("ARRAYLEN", Type.PlSqlReserved);
            keywords.Add("ASSERT", Type.PlSqlReserved);
            keywords.Add("ASSIGN", Type.PlSqlReserved);
            keywords.Add("AT", Type.PlSqlReserved);
            keywords.Add("AUTHID", Type.PlSqlReserved);
            keywords.Add("AUTHORIZATION", Type.PlSqlReserved);
            keywords.Add("BASE_TABLE", Type.PlSqlReserved);
            keywords.Add("BEGIN", Type.PlSqlReserved);
            keywords.Add("BINARY_INTEGER", Type.PlSqlReserved);
            keywords.Add("BOOLEAN", Type.PlSqlReserved);
            keywords.Add("BULK", Type.PlSqlReserved);
            keywords.Add("CASE", Type.PlSqlReserved);
            keywords.Add("CHAR_BASE", Type.PlSqlReserved);
            keywords.Add("CLOSE", Type.PlSqlReserved);
            keywords.Add("CLUSTERS", Type.PlSqlReserved);
            keywords.Add("COALESCE", Type.PlSqlReserved);
            keywords.Add("COLAUTH", Type.PlSqlReserved);
            keywords.Add("COLLECT", Type.PlSqlReserved);
            keywords.Add("COMMIT", Type.PlSqlReserved);
            keywords.Add("CONSTANT", Type.PlSqlReserved);
            keywords.Add("CRASH", Type.PlSqlReserved);
            keywords.Add("CURRVAL", Type.PlSqlReserved);
            keywords.Add("CURSOR", Type.PlSqlReserved);
            keywords.Add("DATA_BASE", Type.PlSqlReserved);
            keywords.Add("DAY", Type.PlSqlReserved);
            keywords.Add("DEBUGOFF", Type.PlSqlReserved);
            keywords.Add("DEBUGON", Type.PlSqlReserved);
            keywords.Add("DECLARE", Type.PlSqlReserved);
            keywords.Add("DEFINITION", Type.PlSqlReserved);
            keywords.Add("DELTA", Type.PlSqlReserved);
            keywords.Add("DIGITS", Type.PlSqlReserved);
            keywords.Add("DISPOSE", Type.PlSqlReserved);
            keywords.Add("DO", Type.PlSqlReserved);
            keywords.Add("ELSIF", Type.PlSqlReserved);
            keywords.Add("END", Type.PlSqlReserved);
            keywords.Add("EXCEPTION", Type.PlSqlReserved);
            keywords.Add("EXCEPTION_INIT", Type.PlSqlReserved);
            keywords.Add("EXECUTE", Type.PlSqlReserved);
            keywords.Add("EXIT", Type.PlSqlReserved);
            keywords.Add("EXTENDS", Type.PlSqlReserved);
            keywords.Add("EXTRACT", Type.PlSqlReserved);
            keywords.Add("FALSE", Type.PlSqlReserved);
            keywords.Add("FETCH", Type.PlSqlReserved);
            keywords.Add("FORALL", Type.PlSqlReserved);
            keywords.Add("FORM", Type.PlSqlReserved);
            keywords.Add("GENERIC", Type.PlSqlReserved);
            keywords.Add("GOTO", Type.PlSqlReserved);
            keywords.Add("HEAP", Type.PlSqlReserved);
            keywords.Add("HOUR", Type.PlSqlReserved);
            keywords.Add("IF", Type.PlSqlReserved);
            keywords.Add("INDICATOR", Type.PlSqlReserved);
            keywords.Add("INTERFACE", Type.PlSqlReserved);
            keywords.Add("INTERVAL", Type.PlSqlReserved);
            keywords.Add("ISOLATION", Type.PlSqlReserved);
            keywords.Add("JAVA", Type.PlSqlReserved);
            keywords.Add("LIMITED", Type.PlSqlReserved);
            keywords.Add("LOOP", Type.PlSqlReserved);
            keywords.Add("MINUTE", Type.PlSqlReserved);
            keywords.Add("MONTH", Type.PlSqlReserved);
            keywords.Add("NATURAL", Type.PlSqlReserved);
            keywords.Add("NATURALN", Type.PlSqlReserved);
            keywords.Add("NEW", Type.PlSqlReserved);
            keywords.Add("NEXTVAL", Type.PlSqlReserved);
            keywords.Add("NOCOPY", Type.PlSqlReserved);
            keywords.Add("NULLIF", Type.PlSqlReserved);
            keywords.Add("NUMBER_BASE", Type.PlSqlReserved);
            keywords.Add("OCIROWID", Type.PlSqlReserved);
            keywords.Add("OPAQUE", Type.PlSqlReserved);
            keywords.Add("OPEN", Type.PlSqlReserved);
            keywords.Add("OPERATOR", Type.PlSqlReserved);
            keywords.Add("ORGANIZATION", Type.PlSqlReserved);
            keywords.Add("OTHERS", Type.PlSqlReserved);
            keywords.Add("OUT", Type.PlSqlReserved);
            keywords.Add("PARTITION", Type.PlSqlReserved);
            keywords.Add("PLS_INTEGER", Type.PlSqlReserved);
            keywords.Add("POSITIVE", Type.PlSqlReserved);
            keywords.Add("POSITIVEN", Type.PlSqlReserved);
            keywords.Add("PRAGMA", Type.PlSqlReserved);
            keywords.Add("PRIVATE", Type.PlSqlReserved);
            keywords.Add("RAISE", Type.PlSqlReserved);
            keywords.Add("RANGE", Type.PlSqlReserved);
            keywords.Add("RECORD", Type.PlSqlReserved);
            keywords.Add("REF", Type.PlSqlReserved);
            keywords.Add("RELEASE", Type.PlSqlReserved);
            keywords.Add("RESTRICT_REFERENCES", Type.PlSqlReserved);
            keywords.Add("RETURN", Type.PlSqlReserved);
            keywords.Add("REVERSE", Type.PlSqlReserved);
            keywords.Add("ROLLBACK", Type.PlSqlReserved);
            keywords.Add("ROWTYPE", Type.PlSqlReserved);
            keywords.Add("RUN", Type.PlSqlReserved);
            keywords.Add("SAVEPOINT", Type.PlSqlReserved);
            keywords.Add("SECOND", Type.PlSqlReserved);
            keywords.Add("SEPARATE", Type.PlSqlReserved);
            keywords.Add("SPACE", Type.PlSqlReserved);
            keywords.Add("SQL", Type.PlSqlReserved);
            keywords.Add("SQLCODE", Type.PlSqlReserved);
            keywords.Add("SQLERRM", Type.PlSqlReserved);
            keywords.Add("STATEMENT", Type.PlSqlReserved);
            keywords.Add("SUBTYPE", Type.PlSqlReserved);
            keywords.Add("TABAUTH", Type.PlSqlReserved);
            keywords.Add("TASK", Type.PlSqlReserved);
            keywords.Add("THEN", Type.PlSqlReserved);
            keywords.Add("TERMINATE", Type.PlSqlReserved);
            keywords.Add("TIME", Type.PlSqlReserved);
            keywords.Add("TIMEZONE_ABBR", Type.PlSqlReserved);
            keywords.Add("TIMEZONE_HOUR", Type.PlSqlReserved);
            keywords.Add("TIMEZONE_MINUTE", Type.PlSqlReserved);
            keywords.Add("TIMEZONE_REGION", Type.PlSqlReserved);
            keywords.Add("TRUE", Type.PlSqlReserved);
            keywords.Add("UI", Type.PlSqlReserved);
            keywords.Add("VIEWS", Type.PlSqlReserved);
            keywords.Add("WHILE", Type.PlSqlReserved);
            keywords.Add("WHEN", Type.PlSqlReserved);
            keywords.Add("XOR", Type.PlSqlReserved);
		}


        //...............................................................................................
        // Private methods.
        //...............................................................................................

        private void InitializeComponent()
        {
            this.TextChanged += new System.EventHandler(this.CSMacroEditor_TextChanged);

        }

        // Private method TestComment.
        private bool TestComment(string s)
        {
            // Test for a comment ignoring surrounding white space.
            string trimmedLine = s.Trim();

            // A comment marker needs two characters, so an empty or one-character line is never a
            // comment.
            if (trimmedLine.Length < 2)
                return false;
            else
            {
                // The test runs on the trimmed text, so "   -- note" counts as a comment while "a
                // -- note" does not.
                if (trimmedLine[0] == '-' && trimmedLine[1] == '-')
                    return true;
                else
                    return false;
            }
        }

        private bool TestConstant(string s)
        {
            return (true);
        }

        /// <summary>
        /// Splits a string into tokens, writes them to theBuffer from index 0 and returns how many
        /// it wrote. The pattern yields each run of word characters as one token and every other
        /// character except space, form feed, tab and vertical tab as a one-character token, so a
        /// newline or a carriage return becomes its own token. For "x:=1\n" the tokens are "x",
        /// ":", "=", "1" and "\n", at positions 0 to 4.
        /// </summary>
        private int ParseLine(string s)
        {
            Regex r = new Regex(@"\w+|[^A-Za-z0-9_ \f\t\v]",
                                RegexOptions.Compiled | RegexOptions.IgnoreCase);

            theBuffer.Initialize();

            int bufferUsed = 0;

            for (Match m = r.Match(s); m.Success; m = m.NextMatch())
            {
                // When the buffer is full it doubles before the write, so 20000 entries grow to
                // 40000 on the 20001st token and no token is dropped.
                if (bufferUsed == theBuffer.Length)
                    Array.Resize(ref theBuffer, theBuffer.Length * 2);
                theBuffer[bufferUsed].Word = m.Value;
                theBuffer[bufferUsed].Position = m.Index;
                theBuffer[bufferUsed].Length = m.Length;
                bufferUsed++;
            }

            // Callers must read only the first bufferUsed entries, since later slots keep tokens
            // from earlier calls.
            return (bufferUsed);
        }

        /// <summary>
        /// Returns the color for a token by looking up its upper-cased text in the keyword table,
        /// so "select", "Select" and "SELECT" all get the same color. Anything not in the table,
        /// including punctuation and numbers, comes back black.
        /// </summary>
        private Color Lookup(string token)
        {
            token = token.ToUpper();

            // The Hashtable indexer returns null for a missing key instead of throwing, which is
            // what lets unknown words fall through to black.
            if (keywords[token] != null)
            {
                // Selection of keyword color.
                if (keywords[token].Equals(Type.SqlData))
                {
                    return (sqlDataColor);
                }
                else if (keywords[token].Equals(Type.SqlFunction))
                {
                    return (sqlFunctionColor);
                }
                else if (keywords[token].Equals(Type.SqlReserved))
                {
                    return (sqlReversedColor);
                }
                else if (keywords[token].Equals(Type.PlSqlReserved))
                {
                    return (plSqlReservedColor);
                }
            }

            // Not a keyword.
            return (Color.Black);
        }

        /// <summary>
        /// Recolors only the line that holds SelectionStart and is called from the TextChanged
        /// handler after each edit. It finds the line bounds in Text, parses just that line, colors
        /// each token at the line offset plus the token position, and then puts the user's
        /// selection back.
        /// </summary>
        private void MakeColorSyntaxForCurrentLine()
        {
            paint = false;
            // The selection is saved first because every Select call below moves it; it is
            // restored at the end so the caret stays where the user typed.
            int savedSelectionStart = this.SelectionStart;
            int savedSelectionLength = this.SelectionLength;

            Color wordColor;

            // Find begining of line.
            int beginningOfLineIndex;

            // Steps back until the previous character is a newline or the start of text. For Text
            // "ab\ncd" with SelectionStart 4, the loop stops at 3, the first character after the
            // newline.
            for (beginningOfLineIndex = SelectionStart; 
                beginningOfLineIndex > 0 && Text[beginningOfLineIndex -1] != '\n';
                beginningOfLineIndex--);                

            // Find ending of line.
            int endOfLineIndex;

            // Steps forward to the next newline or the end of text; with the same example it stops
            // at 5, so the line runs from 3 to 5.
            for (endOfLineIndex = SelectionStart; 
                endOfLineIndex < Text.Length && Text[endOfLineIndex] != '\n'; 
                endOfLineIndex++);

            // The newline itself is left out, so none of the line's tokens is "\n" and every token
            // position is relative to beginningOfLineIndex.
            string text = Text.Substring(beginningOfLineIndex, endOfLineIndex - beginningOfLineIndex);

            // Test for a comment.
            if (TestComment(text))
            {               
                // A line whose trimmed text starts with "--" is colored green from its first
                // character to its end, leading spaces included, and no keyword coloring is done
                // on it.
                this.Select(beginningOfLineIndex, endOfLineIndex - beginningOfLineIndex);
                this.SelectionColor = Color.Green;
            }
            else
            {
                // Where to start lexical analysis.
                int count = ParseLine(text);

                // Holds the text of the previous token so two consecutive "/" tokens can be
                // spotted as the start of a comment.
                string tempWord = "";

                // Loop through the tokens.
                for (int i = 0; i < count; i++)
                {
                    WordAndPosition wordAndPosition = theBuffer[i];

                    // Indicating PL/Macro comment?
                    if (wordAndPosition.Word == "/" && tempWord == "/")
                    {
                        // PL/Macro comment.
                        int l = wordAndPosition.Position - 1;
                        // j is the absolute end of the current line; the comment coloring always
                        // runs to there.
                        int j = endOfLineIndex;

                        // Since the line holds no newline token, this loop walks i through the
                        // rest of the tokens until it equals count. The i-- that follows leaves i
                        // at count - 1, so the for loop ends after this pass and no later token
                        // gets a keyword color over the green.
                        while (wordAndPosition.Word != "\n" && i < count)
                        {
                            wordAndPosition = theBuffer[i];
                            i++;
                        }

                        i--;

                        j = endOfLineIndex;

                        // l is the line offset of the first slash, so for line text "x // y"
                        // starting at absolute 10, the second slash is at 3, l is 2, and the green
                        // span is Select(12, 4), which covers "// y".
                        Select(l + beginningOfLineIndex, j - (l + beginningOfLineIndex));
                        SelectionColor = Color.Green;
                    }
                    else
                    {               
                        // Every token that is not part of a comment is recolored, and words not in
                        // the table are set to black. This also clears an earlier keyword or
                        // comment color after an edit changes a word.
                        wordColor = Lookup(wordAndPosition.Word);

                        // Token positions are relative to the line string, so the line start is
                        // added to get the index within the whole text.
                        Select(wordAndPosition.Position + beginningOfLineIndex, wordAndPosition.Length);
                        SelectionColor = wordColor;
                    }

                    tempWord = wordAndPosition.Word;
                }
            }

            // Restores the selection saved on entry.
            if (savedSelectionStart >= 0)
            {
                Select(savedSelectionStart, savedSelectionLength);
            }

            paint = true;
        }

        /// <summary>
        /// Recolors the whole text after it is assigned through the Text setter. Tokens come from
        /// the full text, so their positions are already absolute and newline characters appear as
        /// "\n" tokens that bound each "--" comment. Unlike the per-line path, the selection is not
        /// restored and stays on the last colored span.
        /// </summary>
        private void MakeColorSyntaxForAllText()
        {
            // Parent.Focus() is called only when the control already has a parent.
            if (this.Parent != null)
                this.Parent.Focus();
            paint = false;

            // While populating is true, the TextChanged handler skips its per-line recoloring, so
            // the selection and color changes made here do not also run
            // MakeColorSyntaxForCurrentLine.
            populating = true;
            int count = ParseLine(Text);

            string tempWord = "";

            // Loop through the tokens.
            for (int i = 0; i < count; i++)
            {
                WordAndPosition wordAndPosition = theBuffer[i];

                // Indicating PL/Macro comment?
                if (wordAndPosition.Word == "-" && tempWord == "-")
                {
                    // PL/Macro comment.
                    int l = wordAndPosition.Position - 1;
                    // j is set below to the position of the token that ends the comment.
                    int j = 0;

                    // For "a -- b\nc" the tokens are a(0), -(2), -(3), b(5), \n(6) and c(7). At
                    // the second "-", l is 2; the loop reads up to the "\n" token and leaves i one
                    // past it, and i-- brings i back to the "\n" token's index.
                    while (wordAndPosition.Word != "\n" && i < count)
                    {
                        wordAndPosition = theBuffer[i];
                        i++;
                    }

                    i--;

                    // j is the newline's position, 6 in that example, so Select(2, 4) colors "--
                    // b" green and leaves the newline and the next line alone. Processing
                    // continues with "c" on the next pass.
                    j = wordAndPosition.Position;
                    Select(l, j - l);
                    SelectionColor = Color.Green;
                }
                else
                {               
                    Color wordColor = Lookup(wordAndPosition.Word);

                    // Positions are already absolute here, so no line offset is added.
                    Select(wordAndPosition.Position, wordAndPosition.Length);
                    SelectionColor = wordColor;
                }

                tempWord = wordAndPosition.Word;
            }

            // Both flags are restored at the end, so painting resumes and typed edits go back to
            // per-line recoloring.
            paint = true;
            populating = false;
        }



        //-----------------------------------------------------------------------------------------------
        // Public methods.
        //-----------------------------------------------------------------------------------------------

        public override string Text
        {
            // Reads straight from the RichTextBox; only assignment adds behavior.
            get{return base.Text;}
            set
            {
                base.Text = value;
                cursorPosition.X = 1;
                cursorPosition.Y = 1;
                MakeColorSyntaxForAllText();
            }
        }

        /// <summary>
        /// True only while MakeColorSyntaxForAllText is running; callers can read it to tell a full
        /// recolor from a user edit.
        /// </summary>
        public bool Populating
        {
            get {return populating;}
        }

        public Point CursorPosition
        {
            // Works out the 1-based column and line of SelectionStart and stores them in
            // cursorPosition before returning it.
            get
            {

                int selPos = SelectionStart;
                // GetLineFromCharIndex counts lines from zero, which is why it is incremented
                // before being returned.
                int selLine = GetLineFromCharIndex(selPos);
                Point thePos = GetPositionFromCharIndex(selPos);

                // With X set to 0, the point lies at the left edge of the caret's line, so
                // GetCharIndexFromPosition gives the index of a character at the start of that
                // line.
                thePos.X = 0;
         
                // The difference is a zero-based column. A caret at index 12 on a line starting at
                // index 8 gives 4, so the getter returns X 5 and Y 2 for the second line.
                int column = selPos - GetCharIndexFromPosition(thePos);

                cursorPosition.X = ++column;
                cursorPosition.Y = ++selLine;

                return cursorPosition;
            }
        }

        /// <summary>
        /// Selects the whole of a 1-based line and focuses the control. The line must be between 1
        /// and Lines.Length; 0 or a larger number indexes Lines outside its range and throws.
        /// </summary>
        public void ErrorLine(int errorLine)
        {
            // Get the specified line number as given by the 1 based argument.
            int indexStart = 0;
            // Each earlier line adds its length plus one for the newline that ends it. With Lines
            // "ab" and "cde", errorLine 2 gives indexStart 3.
            for (int i = 0; i < errorLine - 1; i++)
                indexStart += this.Lines[i].Length + 1;

            // The end is the start plus that line's length, 6 in the example, so the selection is
            // "cde" without its newline.
            int indexEnd = indexStart + this.Lines[errorLine-1].Length;

            // Focus comes before Select so the selected line shows once the control is active.
            this.Focus();
           
            this.Select(indexStart, indexEnd - indexStart);
        }

		/// <summary> Paint control.</summary>
		protected override void WndProc(ref Message m)
		{
			// Paint messages are the only ones filtered; all other messages always go to the base
			// control.
			if (m.Msg == WM_PAINT)
			{
                // When painting is held off, the message is answered with a zero result without
                // drawing, so the token-by-token Select calls are not shown while coloring is in
                // progress.
                if (paint)
                    base.WndProc(ref m);
                else
                    m.Result = IntPtr.Zero;
			}
			else
			{
				base.WndProc (ref m);
			}
		}

        /// <summary>
        /// Runs on every text change and recolors only the caret's line, unless a full recolor is
        /// already running.
        /// </summary>
        private void CSMacroEditor_TextChanged(object sender, System.EventArgs e)
        {
            if (!populating)
            {
                MakeColorSyntaxForCurrentLine();
            }
        }
        /// <summary>
        /// Set only by MakeColorSyntaxForAllText and read by the TextChanged handler and the
        /// Populating property.
        /// </summary>
        private bool populating = false;

        /// <summary>
        /// Inserts the clicked menu item's caption at the caret. The sender must be a MenuItem, or
        /// the cast throws InvalidCastException.
        /// </summary>
        private void CSMacroEditor_menuItemClicked(object sender, System.EventArgs e)
        {
            // The selection is saved before the Text assignment, because assigning Text recolors
            // the whole text and moves the selection.
            int startPosition = SelectionStart;
            int selectionLength = this.SelectionLength;

            paint = false;
            // Inserts at SelectionStart; any selected text stays in place rather than being
            // replaced. The assignment goes through the overridden Text setter, so the whole text
            // is recolored.
            this.Text = Text.Insert(SelectionStart, ((MenuItem) sender).Text);
            // The caret moves past the inserted caption and keeps the old selection length:
            // inserting "SUM" at index 10 with nothing selected gives Select(13, 0).
            Select(startPosition + ((MenuItem) sender).Text.Length, selectionLength);
            this.Focus();
            paint = true;
        }

    }
}
