// Stand-in for Microsoft SQL Server, which can't be had here: a TDS 7.4 server on a loopback port that keeps its data
// in an SQLite file (Mono.Data.Sqlite). It covers what Mono's SqlClient sends for this service: PRELOGIN (no encryption),
// LOGIN7, SQL batches, RPC calls of stored procedures, and SqlBulkCopy. It runs plain T-SQL through a few rewrites
// (dbo. and (nolock) dropped, INFORMATION_SCHEMA.TABLES, GETDATE(), (MAX), 0x binary, BIGINT IDENTITY(1,1)), keeps each
// CREATE PROCEDURE in a catalog table and shreds XML parameters read with .nodes()/.value().
// On an empty data file it runs seed.sql beside it: the PayTime desktop program's own tables and sample rows.
// Usage: mono PayTimeSqlServer.exe <port> <data file>
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Xml.Linq;
using Mono.Data.Sqlite;

namespace PayTimeSqlServer
{
    // One result set: column names, CLR types, the declared scale of decimals, and the rows.
    class ResultSet
    {
        public List<string> Names = new List<string>();
        public List<Type> Types = new List<Type>();
        public List<int> Scales = new List<int>();
        public List<bool> Identity = new List<bool>();
        public List<object[]> Rows = new List<object[]>();
    }

    class SqlException : Exception
    {
        public SqlException(string message) : base(message) { }
    }

    static class Program
    {
        static SqliteConnection Db;
        static readonly object DbLock = new object();
        static readonly CultureInfo Inv = CultureInfo.InvariantCulture;

        static void Main(string[] args)
        {
            bool fresh = !File.Exists(args[1]) || new FileInfo(args[1]).Length == 0;
            Db = new SqliteConnection("Data Source=" + args[1]);
            Db.Open();
            Exec("CREATE TABLE IF NOT EXISTS __procs (name TEXT PRIMARY KEY COLLATE NOCASE, params TEXT, body TEXT)");
            if (fresh)
            {
                string seed = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "seed.sql");
                foreach (string batch in Regex.Split(File.ReadAllText(seed), @"^\s*GO\s*$", RegexOptions.Multiline | RegexOptions.IgnoreCase))
                {
                    if (batch.Trim() != "") RunBatch(batch);
                }
            }
            // The listener binds to loopback only, whereas SQL Server listens on whatever
            // addresses it is configured for.
            TcpListener listener = new TcpListener(IPAddress.Loopback, int.Parse(args[0]));
            listener.Start();
            Console.WriteLine("PayTime SQL Server stand-in listening on 127.0.0.1:" + args[0] + ", data in " + args[1]);
            while (true)
            {
                TcpClient client = listener.AcceptTcpClient();
                new Thread(() => Serve(client)) { IsBackground = true }.Start();
            }
        }

        static void Exec(string sql)
        {
            using (SqliteCommand cmd = new SqliteCommand(sql, Db)) cmd.ExecuteNonQuery();
        }

        // ---------------------------------------------------------------- TDS packets

        static void Serve(TcpClient client)
        {
            string bulkTable = null;
            using (client)
            using (NetworkStream stream = client.GetStream())
            {
                try
                {
                    while (true)
                    {
                        byte type;
                        byte[] msg = ReadMessage(stream, out type);
                        if (msg == null) return;
                        TdsWriter w = new TdsWriter();
                        switch (type)
                        {
                            case 0x12: PreLogin(w); break;
                            // Login ignores the LOGIN7 message, so any user, password and database
                            // are accepted, and the reply always switches to the database PayTime.
                            // SQL Server checks the credentials and opens the requested database.
                            case 0x10: Login(w); break;
                            case 0x06: w.Done(0xFD, 0x20, 0); break;
                            case 0x01:
                                string sql = Encoding.Unicode.GetString(msg, HeadersLength(msg), msg.Length - HeadersLength(msg));
                                Match bulk = Regex.Match(sql, @"^\s*insert\s+bulk\s+(\S+)", RegexOptions.IgnoreCase);
                                if (bulk.Success)
                                {
                                    // Only the table name is kept from INSERT BULK. The
                                    // statement's column list and WITH options are ignored,
                                    // whereas SQL Server applies options such as CHECK_CONSTRAINTS
                                    // or FIRE_TRIGGERS.
                                    bulkTable = TableName(bulk.Groups[1].Value);
                                    w.Done(0xFD, 0, 0);
                                }
                                else Answer(w, 0xFD, () => Batch(sql));
                                break;
                            case 0x03: Answer(w, 0xFF, () => Rpc(msg)); break;
                            case 0x07:
                                string table = bulkTable;
                                Answer(w, 0xFD, () => BulkLoad(msg, table));
                                break;
                            default: Answer(w, 0xFD, () => { throw new SqlException("Unsupported TDS packet type " + type); }); break;
                        }
                        WriteMessage(stream, w.ToArray());
                    }
                }
                catch (IOException) { }
            }
        }

        static byte[] ReadMessage(Stream s, out byte type)
        {
            MemoryStream msg = new MemoryStream();
            byte[] head = new byte[8];
            type = 0;
            while (true)
            {
                if (!ReadFull(s, head, 8)) return null;
                type = head[0];
                int length = (head[2] << 8) | head[3];
                byte[] body = new byte[length - 8];
                if (!ReadFull(s, body, body.Length)) return null;
                msg.Write(body, 0, body.Length);
                if ((head[1] & 0x01) != 0) return msg.ToArray();
            }
        }

        static bool ReadFull(Stream s, byte[] buf, int count)
        {
            int read = 0;
            while (read < count)
            {
                int n = s.Read(buf, read, count - read);
                if (n <= 0) return false;
                read += n;
            }
            return true;
        }

        static void WriteMessage(Stream s, byte[] payload)
        {
            const int size = 4096 - 8;
            byte packetId = 1;
            for (int offset = 0; offset < payload.Length || offset == 0; offset += size)
            {
                int n = Math.Min(size, payload.Length - offset);
                bool last = offset + n >= payload.Length;
                byte[] head = { 0x04, (byte)(last ? 1 : 0), (byte)((n + 8) >> 8), (byte)(n + 8), 0, 0, packetId++, 0 };
                s.Write(head, 0, 8);
                s.Write(payload, offset, n);
                if (last) break;
            }
            s.Flush();
        }

        static int HeadersLength(byte[] msg)
        {
            return BitConverter.ToInt32(msg, 0);
        }

        static void PreLogin(TdsWriter w)
        {
            // VERSION, ENCRYPTION (2: not supported), INSTOPT, MARS, terminator; then their data
            byte[] options = { 0, 0, 21, 0, 6, 1, 0, 27, 0, 1, 2, 0, 28, 0, 1, 4, 0, 29, 0, 1, 0xFF };
            w.Bytes(options);
            w.Bytes(new byte[] { 16, 0, 0x07, 0xD0, 0, 0, 2, 0, 0 });
        }

        static void Login(TdsWriter w)
        {
            EnvChange(w, 1, "PayTime", "master");
            w.Byte(0xE3); w.UShort(8); w.Byte(7); w.Byte(5); w.Bytes(new byte[] { 0x09, 0x04, 0xD0, 0x00, 0x34 }); w.Byte(0);
            string prog = "Microsoft SQL Server";
            w.Byte(0xAD); w.UShort(1 + 4 + 1 + prog.Length * 2 + 4);
            w.Byte(1); w.Bytes(new byte[] { 0x74, 0, 0, 0x04 }); w.BVarChar(prog); w.Bytes(new byte[] { 16, 0, 0x07, 0xD0 });
            w.Done(0xFD, 0, 0);
        }

        static void EnvChange(TdsWriter w, byte type, string value, string old)
        {
            w.Byte(0xE3); w.UShort(3 + value.Length * 2 + old.Length * 2); w.Byte(type); w.BVarChar(value); w.BVarChar(old);
        }

        // Runs one request; its result sets go out with DONE (batch) or DONEINPROC (procedure); errors as an ERROR token.
        static void Answer(TdsWriter w, byte doneToken, Func<List<object>> work)
        {
            try
            {
                List<object> results;
                // Requests from every connection run one at a time under this lock on a single
                // SQLite connection. SQL Server runs sessions concurrently, each with its own
                // transactions and locks.
                lock (DbLock) results = work();
                foreach (object r in results)
                {
                    ResultSet rs = r as ResultSet;
                    if (rs != null) w.Result(rs);
                    w.Done(doneToken, 0x11, rs != null ? rs.Rows.Count : (int)r);
                }
                if (doneToken == 0xFF)
                {
                    // RETURNSTATUS always carries 0 and no output parameter values are sent. A
                    // RETURN value or OUTPUT parameter in a procedure never reaches the caller, as
                    // it would from SQL Server.
                    w.Byte(0x79); w.Int(0);
                    w.Done(0xFE, 0, 0);
                }
                else w.Done(0xFD, 0, 0);
            }
            catch (Exception ex)
            {
                string message = ex.Message.Replace("\r", " ").Replace("\n", " ");
                Console.WriteLine("error: " + message);
                // Every failure is reported as error 50000, severity 16, state 1, carrying only
                // the exception's message. SQL Server sends the specific error number and
                // severity.
                w.Byte(0xAA); w.UShort(4 + 1 + 1 + 2 + message.Length * 2 + 1 + 1 + 4);
                w.Int(50000); w.Byte(1); w.Byte(16); w.UShort(message.Length); w.Bytes(Encoding.Unicode.GetBytes(message));
                w.Byte(0); w.Byte(0); w.Int(1);
                w.Done(doneToken == 0xFF ? (byte)0xFE : (byte)0xFD, 0x02, 0);
            }
        }

        // ---------------------------------------------------------------- requests

        static List<object> Batch(string sql)
        {
            Match fmt = Regex.Match(sql, @"SET\s+FMTONLY\s+ON\s+select\s+\*\s+from\s+(\S+)\s+SET\s+FMTONLY\s+OFF", RegexOptions.IgnoreCase);
            if (fmt.Success) return BulkMetadata(TableName(fmt.Groups[1].Value));
            return RunBatch(sql);
        }

        static string TableName(string name)
        {
            return name.Split('.').Last().Trim('[', ']');
        }

        static List<object> RunBatch(string sql)
        {
            // A procedure is stored without parsing its body, so syntax errors show only when it
            // is called. SQL Server reports them at CREATE PROCEDURE.
            Match proc = Regex.Match(sql, @"^\s*CREATE\s+PROC(?:EDURE)?\s+(?:\[?dbo\]?\.)?\[?(\w+)\]?(.*?)\bAS\s+BEGIN\b(.*)\bEND\s*;?\s*$", RegexOptions.IgnoreCase | RegexOptions.Singleline);
            if (proc.Success)
            {
                using (SqliteCommand cmd = new SqliteCommand("INSERT INTO __procs (name, params, body) VALUES (@n, @p, @b)", Db))
                {
                    cmd.Parameters.AddWithValue("@n", proc.Groups[1].Value);
                    cmd.Parameters.AddWithValue("@p", proc.Groups[2].Value);
                    cmd.Parameters.AddWithValue("@b", proc.Groups[3].Value);
                    cmd.ExecuteNonQuery();
                }
                return new List<object>();
            }
            using (SqliteCommand cmd = new SqliteCommand(Translate(sql), Db))
            {
                return Run(cmd);
            }
        }

        // T-SQL -> SQLite: the few rewrites this service's scripts need.
        static string Translate(string sql)
        {
            sql = Regex.Replace(sql, @"\[?\bdbo\]?\.", "", RegexOptions.IgnoreCase);
            sql = Regex.Replace(sql, @"(\bWITH\s*)?\(\s*nolock\s*\)", "", RegexOptions.IgnoreCase);
            sql = Regex.Replace(sql, @"\bINFORMATION_SCHEMA\.TABLES\b", "(SELECT 'dbo' AS TABLE_SCHEMA, name AS TABLE_NAME FROM sqlite_master WHERE type = 'table')", RegexOptions.IgnoreCase);
            sql = Regex.Replace(sql, @"\bCAST\s*\(\s*GETDATE\s*\(\s*\)\s+AS\s+DATE\s*\)", "(date('now', 'localtime'))", RegexOptions.IgnoreCase);
            // GETDATE() becomes local time as text at whole-second precision. SQL Server returns a
            // datetime with fractional seconds.
            sql = Regex.Replace(sql, @"\bGETDATE\s*\(\s*\)", "(datetime('now', 'localtime'))", RegexOptions.IgnoreCase);
            sql = Regex.Replace(sql, @"\(\s*MAX\s*\)", "", RegexOptions.IgnoreCase);
            sql = Regex.Replace(sql, @"\b0x([0-9A-Fa-f]+)\b", "X'$1'");
            sql = Regex.Replace(sql, @"\bBIGINT\s+IDENTITY\s*\(\s*1\s*,\s*1\s*\)", "INTEGER PRIMARY KEY AUTOINCREMENT", RegexOptions.IgnoreCase);
            sql = Regex.Replace(sql, @"@(\w+)\.nodes\s*\(\s*'[^']*'\s*\)\s*(?:AS\s+)?(\w+)\s*\(\s*\w+\s*\)", "[xml_$1] $2", RegexOptions.IgnoreCase);
            return Regex.Replace(sql, @"\b(\w+)\.\w+\.value\s*\(\s*'(\w+)\[1\]'\s*,\s*'(\w+)[^']*'\s*\)", m =>
            {
                string col = m.Groups[1].Value + ".[" + m.Groups[2].Value + "]";
                string type = m.Groups[3].Value.ToUpperInvariant();
                if (type == "BIT") return "(CASE WHEN lower(" + col + ") IN ('true', '1') THEN 1 ELSE 0 END)";
                if (type.Contains("INT")) return "CAST(" + col + " AS INTEGER)";
                if (type == "DECIMAL" || type == "NUMERIC" || type == "FLOAT") return "CAST(" + col + " AS REAL)";
                if (type.StartsWith("DATE")) return "replace(substr(" + col + ", 1, 19), 'T', ' ')";
                return col;
            }, RegexOptions.IgnoreCase);
        }

        // Runs every statement of the command; each one with columns is a result set, the rest give their counts.
        static List<object> Run(SqliteCommand cmd)
        {
            List<object> results = new List<object>();
            try
            {
                using (SqliteDataReader reader = cmd.ExecuteReader())
                {
                    do
                    {
                        if (reader.FieldCount == 0) continue;
                        ResultSet rs = new ResultSet();
                        for (int i = 0; i < reader.FieldCount; i++)
                        {
                            int scale;
                            rs.Names.Add(reader.GetName(i));
                            rs.Types.Add(DeclaredType(reader.GetDataTypeName(i), out scale));
                            rs.Scales.Add(scale);
                            rs.Identity.Add(false);
                        }
                        while (reader.Read())
                        {
                            object[] row = new object[reader.FieldCount];
                            for (int i = 0; i < row.Length; i++)
                            {
                                row[i] = reader.IsDBNull(i) ? null : reader.GetValue(i);
                                // A column with no declared type, such as an expression, takes its
                                // type from its first non-null value. Without such a value it goes
                                // out as a string. SQL Server derives the type from the expression
                                // itself.
                                if (rs.Types[i] == null && row[i] != null) rs.Types[i] = row[i] is int ? typeof(long) : row[i].GetType();
                                else if (rs.Types[i] == typeof(long) && row[i] is double && DeclaredType(reader.GetDataTypeName(i), out _) == null) rs.Types[i] = typeof(double);
                            }
                            rs.Rows.Add(row);
                        }
                        for (int i = 0; i < rs.Types.Count; i++)
                        {
                            if (rs.Types[i] == null) rs.Types[i] = typeof(string);
                            foreach (object[] row in rs.Rows) row[i] = Coerce(row[i], rs.Types[i]);
                        }
                        results.Add(rs);
                    } while (reader.NextResult());
                    if (results.Count == 0) results.Add(Math.Max(reader.RecordsAffected, 0));
                }
            }
            catch (SqliteException ex)
            {
                throw new SqlException(ex.Message);
            }
            return results;
        }

        static Type DeclaredType(string decl, out int scale)
        {
            decl = (decl ?? "").ToUpperInvariant();
            Match m = Regex.Match(decl, @"\(\s*\d+\s*,\s*(\d+)\s*\)");
            scale = m.Success ? int.Parse(m.Groups[1].Value) : 0;
            if (decl.Contains("BIGINT") || decl == "INTEGER") return typeof(long);
            if (decl.Contains("INT")) return typeof(int);
            if (decl == "BIT") return typeof(bool);
            if (decl.StartsWith("DECIMAL") || decl.StartsWith("NUMERIC")) return typeof(decimal);
            if (decl == "FLOAT" || decl == "REAL") return typeof(double);
            if (decl.StartsWith("DATE")) return typeof(DateTime);
            if (decl.Contains("BINARY") || decl == "IMAGE") return typeof(byte[]);
            if (decl.Contains("CHAR") || decl.Contains("TEXT")) return typeof(string);
            return null;
        }

        static object Coerce(object value, Type type)
        {
            if (value == null || value.GetType() == type) return value;
            if (type == typeof(DateTime)) return DateTime.Parse(Convert.ToString(value, Inv), Inv);
            if (type == typeof(string)) return value is DateTime ? ((DateTime)value).ToString("yyyy-MM-dd HH:mm:ss", Inv) : Convert.ToString(value, Inv);
            if (type == typeof(byte[])) return value as byte[] ?? Encoding.UTF8.GetBytes(Convert.ToString(value, Inv));
            return Convert.ChangeType(value, type, Inv);
        }

        // What SQLite stores for a value that came over TDS.
        static object Store(object value)
        {
            if (value is DateTime) return ((DateTime)value).ToString("yyyy-MM-dd HH:mm:ss", Inv);
            if (value is bool) return (bool)value ? 1 : 0;
            if (value is decimal) return (double)(decimal)value;
            return value ?? DBNull.Value;
        }

        static List<object> Rpc(byte[] msg)
        {
            TdsReader r = new TdsReader(msg, HeadersLength(msg));
            int nameLength = r.UShort();
            // SQL Server accepts RPC calls that name a system procedure by numeric id; here they
            // raise an error.
            if (nameLength == 0xFFFF) throw new SqlException("Procedure ids are not supported");
            string name = r.Text(nameLength);
            r.UShort();
            Dictionary<string, object> args = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
            while (r.More)
            {
                string param = r.Text(r.Byte()).TrimStart('@');
                r.Byte();
                args[param] = r.Value(r.TypeInfo());
            }

            string procName = TableName(name);
            string paramText, body;
            using (SqliteCommand find = new SqliteCommand("SELECT params, body FROM __procs WHERE name = @n", Db))
            {
                find.Parameters.AddWithValue("@n", procName);
                using (SqliteDataReader found = find.ExecuteReader())
                {
                    if (!found.Read()) throw new SqlException("Could not find stored procedure '" + procName + "'.");
                    paramText = found.GetString(0);
                    body = found.GetString(1);
                }
            }

            List<string> xmlTables = new List<string>();
            try
            {
                using (SqliteCommand cmd = new SqliteCommand(Translate(body), Db))
                {
                    // Only the name and type of each declared parameter are used. A parameter the
                    // call leaves out is bound as NULL and declared defaults are ignored. SQL
                    // Server would apply the default or reject the call.
                    foreach (Match p in Regex.Matches(paramText, @"@(\w+)\s+(\w+)"))
                    {
                        object value;
                        args.TryGetValue(p.Groups[1].Value, out value);
                        if (p.Groups[2].Value.ToUpperInvariant() == "XML" && Regex.IsMatch(body, "@" + p.Groups[1].Value + @"\.nodes", RegexOptions.IgnoreCase))
                        {
                            xmlTables.Add(ShredXml(p.Groups[1].Value, value as string, body));
                        }
                        cmd.Parameters.AddWithValue("@" + p.Groups[1].Value, Store(value));
                    }
                    return Run(cmd);
                }
            }
            finally
            {
                foreach (string table in xmlTables) Exec("DROP TABLE IF EXISTS temp.[" + table + "]");
            }
        }

        // An XML parameter read with @X.nodes('/A/B') becomes the temporary table xml_X: a row for each B under A,
        // a text column for each element that the body reads with .value('Col[1]', ...) or that the rows hold.
        static string ShredXml(string param, string xml, string body)
        {
            string table = "xml_" + param;
            string path = Regex.Match(body, "@" + param + @"\.nodes\s*\(\s*'([^']*)'", RegexOptions.IgnoreCase).Groups[1].Value;
            string[] steps = path.Trim('/').Split('/');
            List<XElement> rows = new List<XElement>();
            if (!string.IsNullOrEmpty(xml))
            {
                XElement root = XElement.Parse(xml.TrimStart('\uFEFF'));
                if (root.Name.LocalName == steps[0]) rows = root.Elements(steps[steps.Length - 1]).ToList();
            }
            List<string> columns = Regex.Matches(body, @"\.value\s*\(\s*'(\w+)\[1\]'", RegexOptions.IgnoreCase).Cast<Match>().Select(m => m.Groups[1].Value)
                .Concat(rows.SelectMany(e => e.Elements()).Select(e => e.Name.LocalName)).Distinct(StringComparer.OrdinalIgnoreCase).ToList();
            Exec("DROP TABLE IF EXISTS temp.[" + table + "]");
            Exec("CREATE TEMP TABLE [" + table + "] (" + string.Join(", ", columns.Select(c => "[" + c + "] TEXT")) + ")");
            foreach (XElement row in rows)
            {
                using (SqliteCommand insert = new SqliteCommand("INSERT INTO temp.[" + table + "] VALUES (" + string.Join(", ", columns.Select((c, i) => "@c" + i)) + ")", Db))
                {
                    for (int i = 0; i < columns.Count; i++)
                    {
                        XElement cell = row.Elements().FirstOrDefault(e => string.Equals(e.Name.LocalName, columns[i], StringComparison.OrdinalIgnoreCase));
                        insert.Parameters.AddWithValue("@c" + i, cell == null ? (object)DBNull.Value : cell.Value);
                    }
                    insert.ExecuteNonQuery();
                }
            }
            return table;
        }

        // SqlBulkCopy's first batch: @@trancount, the table's columns (no rows), and a collation row for each column.
        static List<object> BulkMetadata(string table)
        {
            // @@trancount is always reported as 0 because no transactions are kept, unlike SQL
            // Server, which reports the session's real count.
            ResultSet tran = new ResultSet();
            tran.Names.Add(""); tran.Types.Add(typeof(int)); tran.Scales.Add(0); tran.Identity.Add(false);
            tran.Rows.Add(new object[] { 0 });

            ResultSet meta = new ResultSet();
            ResultSet collations = new ResultSet();
            foreach (string c in new[] { "colid", "name", "tds_collation_100", "collation_name" })
            {
                collations.Names.Add(c); collations.Scales.Add(0); collations.Identity.Add(false);
            }
            collations.Types.AddRange(new[] { typeof(int), typeof(string), typeof(byte[]), typeof(string) });
            using (SqliteCommand cmd = new SqliteCommand("PRAGMA table_info([" + table + "])", Db))
            using (SqliteDataReader reader = cmd.ExecuteReader())
            {
                while (reader.Read())
                {
                    int scale;
                    string decl = reader.GetString(2);
                    Type type = DeclaredType(decl, out scale) ?? typeof(string);
                    meta.Names.Add(reader.GetString(1)); meta.Types.Add(type); meta.Scales.Add(scale);
                    meta.Identity.Add(Convert.ToInt32(reader.GetValue(5)) > 0 && decl.ToUpperInvariant() == "INTEGER");
                    bool text = type == typeof(string);
                    collations.Rows.Add(new object[] { meta.Names.Count, reader.GetString(1), text ? new byte[] { 0x09, 0x04, 0xD0, 0x00, 0x34 } : null, text ? "SQL_Latin1_General_CP1_CI_AS" : null });
                }
            }
            if (meta.Names.Count == 0) throw new SqlException("Invalid object name '" + table + "'.");
            return new List<object> { tran, meta, collations };
        }

        // The BulkLoad message: COLMETADATA, ROW tokens, DONE; the rows go into the table of the last 'insert bulk'.
        static List<object> BulkLoad(byte[] msg, string table)
        {
            TdsReader r = new TdsReader(msg, 0);
            if (r.Byte() != 0x81) throw new SqlException("Bulk load data without column metadata");
            int count = r.UShort();
            List<string> names = new List<string>();
            List<byte[]> types = new List<byte[]>();
            for (int i = 0; i < count; i++)
            {
                r.Int(); r.UShort();
                types.Add(r.TypeInfo());
                names.Add(r.Text(r.Byte()));
            }
            int rows = 0;
            string insert = "INSERT INTO [" + table + "] (" + string.Join(", ", names.Select(n => "[" + n + "]")) + ") VALUES (" + string.Join(", ", names.Select((n, i) => "@c" + i)) + ")";
            while (r.More && r.Byte() == 0xD1)
            {
                using (SqliteCommand cmd = new SqliteCommand(insert, Db))
                {
                    for (int i = 0; i < count; i++) cmd.Parameters.AddWithValue("@c" + i, Store(r.Value(types[i])));
                    cmd.ExecuteNonQuery();
                }
                rows++;
            }
            return new List<object> { rows };
        }
    }

    // Reads TDS values: TYPE_INFO and the value that follows it.
    class TdsReader
    {
        readonly byte[] b;
        int pos;

        public TdsReader(byte[] buffer, int offset) { b = buffer; pos = offset; }

        public bool More { get { return pos < b.Length; } }
        public byte Byte() { return b[pos++]; }
        public int UShort() { pos += 2; return BitConverter.ToUInt16(b, pos - 2); }
        public int Int() { pos += 4; return BitConverter.ToInt32(b, pos - 4); }
        public string Text(int chars) { pos += chars * 2; return Encoding.Unicode.GetString(b, pos - chars * 2, chars * 2); }

        byte[] Take(int n)
        {
            byte[] r = new byte[n];
            Array.Copy(b, pos, r, 0, n);
            pos += n;
            return r;
        }

        // TYPE_INFO as [type, max length (2 bytes, 0xFFFF for PLP), precision, scale]
        public byte[] TypeInfo()
        {
            byte type = Byte();
            switch (type)
            {
                case 0x26: case 0x68: case 0x6D: case 0x6F: return new byte[] { type, Byte(), 0, 0, 0 };
                case 0x6A: case 0x6C: byte len = Byte(); return new byte[] { type, len, 0, Byte(), Byte() };
                case 0xE7: case 0xA7: case 0xEF: case 0xAF: case 0xA5: case 0xAD:
                    int max = UShort();
                    if (type != 0xA5 && type != 0xAD) pos += 5;
                    return new byte[] { type, (byte)max, (byte)(max >> 8), 0, 0 };
                case 0xF1:
                    if (Byte() == 1) { Text(Byte()); Text(Byte()); Text(UShort()); }
                    return new byte[] { type, 0xFF, 0xFF, 0, 0 };
                // Only the TDS types this reader handles are read. Any other parameter type raises
                // an error, though SQL Server would accept it.
                default: throw new SqlException("Unsupported TDS type 0x" + type.ToString("X2"));
            }
        }

        public object Value(byte[] info)
        {
            byte type = info[0];
            bool plp = info[1] == 0xFF && info[2] == 0xFF;
            bool unicode = type == 0xE7 || type == 0xEF || type == 0xF1;
            if (plp)
            {
                ulong total = BitConverter.ToUInt64(b, pos); pos += 8;
                if (total == ulong.MaxValue) return null;
                MemoryStream data = new MemoryStream();
                for (int chunk = Int(); chunk > 0; chunk = Int()) data.Write(Take(chunk), 0, chunk);
                if (type == 0xA5) return data.ToArray();
                return unicode ? Encoding.Unicode.GetString(data.ToArray()) : Encoding.ASCII.GetString(data.ToArray());
            }
            if (type == 0xE7 || type == 0xA7 || type == 0xEF || type == 0xAF || type == 0xA5 || type == 0xAD)
            {
                int n = UShort();
                if (n == 0xFFFF) return null;
                byte[] raw = Take(n);
                if (type == 0xA5 || type == 0xAD) return raw;
                return unicode ? Encoding.Unicode.GetString(raw) : Encoding.ASCII.GetString(raw);
            }
            int length = Byte();
            if (length == 0) return null;
            byte[] v = Take(length);
            switch (type)
            {
                case 0x26: return length == 8 ? BitConverter.ToInt64(v, 0) : length == 4 ? BitConverter.ToInt32(v, 0) : length == 2 ? BitConverter.ToInt16(v, 0) : (object)(int)v[0];
                case 0x68: return v[0] != 0;
                case 0x6D: return length == 8 ? BitConverter.ToDouble(v, 0) : BitConverter.ToSingle(v, 0);
                case 0x6F:
                    if (length == 4) return new DateTime(1900, 1, 1).AddDays(BitConverter.ToUInt16(v, 0)).AddMinutes(BitConverter.ToUInt16(v, 2));
                    return new DateTime(1900, 1, 1).AddDays(BitConverter.ToInt32(v, 0)).AddMilliseconds(Math.Round(BitConverter.ToUInt32(v, 4) * 10 / 3.0));
                default:
                    decimal magnitude = 0;
                    for (int i = length - 1; i >= 1; i--) magnitude = magnitude * 256 + v[i];
                    for (int i = 0; i < info[4]; i++) magnitude /= 10;
                    return v[0] == 1 ? magnitude : -magnitude;
            }
        }
    }

    // Writes TDS tokens: COLMETADATA and ROW for a result set, DONE, and the small pieces they are made of.
    class TdsWriter
    {
        readonly MemoryStream s = new MemoryStream();

        public byte[] ToArray() { return s.ToArray(); }
        public void Byte(byte v) { s.WriteByte(v); }
        public void Bytes(byte[] v) { s.Write(v, 0, v.Length); }
        public void UShort(int v) { Bytes(BitConverter.GetBytes((ushort)v)); }
        public void Int(int v) { Bytes(BitConverter.GetBytes(v)); }
        public void Long(long v) { Bytes(BitConverter.GetBytes(v)); }
        public void BVarChar(string v) { Byte((byte)v.Length); Bytes(Encoding.Unicode.GetBytes(v)); }

        public void Done(byte token, int status, long count)
        {
            Byte(token); UShort(status); UShort(0xC1); Long(count);
        }

        public void Result(ResultSet rs)
        {
            Byte(0x81); UShort(rs.Names.Count);
            for (int i = 0; i < rs.Names.Count; i++)
            {
                Type t = rs.Types[i];
                Int(0); UShort(rs.Identity[i] ? 0x10 : 0x09);
                // Types are simplified. Every integer goes out as INTN, every decimal with
                // precision 38, every date as 8-byte DATETIME and every string as NVARCHAR(MAX)
                // with one fixed collation. SQL Server describes each column by its declared type,
                // length and precision.
                if (t == typeof(long) || t == typeof(int)) { Byte(0x26); Byte((byte)(t == typeof(long) ? 8 : 4)); }
                else if (t == typeof(bool)) { Byte(0x68); Byte(1); }
                else if (t == typeof(decimal)) { Byte(0x6A); Byte(17); Byte(38); Byte((byte)rs.Scales[i]); }
                else if (t == typeof(double)) { Byte(0x6D); Byte(8); }
                else if (t == typeof(DateTime)) { Byte(0x6F); Byte(8); }
                else if (t == typeof(byte[])) { Byte(0xA5); UShort(0xFFFF); }
                else { Byte(0xE7); UShort(0xFFFF); Bytes(new byte[] { 0x09, 0x04, 0xD0, 0x00, 0x34 }); }
                BVarChar(rs.Names[i]);
            }
            foreach (object[] row in rs.Rows)
            {
                Byte(0xD1);
                for (int i = 0; i < row.Length; i++) Value(row[i], rs.Types[i], rs.Scales[i]);
            }
        }

        void Value(object v, Type t, int scale)
        {
            if (t == typeof(string) || t == typeof(byte[]))
            {
                if (v == null) { Long(-1); return; }
                byte[] data = v as byte[] ?? Encoding.Unicode.GetBytes((string)v);
                Long(data.Length);
                if (data.Length > 0) { Int(data.Length); Bytes(data); }
                Int(0);
                return;
            }
            if (v == null) { Byte(0); return; }
            if (t == typeof(long)) { Byte(8); Long((long)v); }
            else if (t == typeof(int)) { Byte(4); Int((int)v); }
            else if (t == typeof(bool)) { Byte(1); Byte((byte)((bool)v ? 1 : 0)); }
            else if (t == typeof(double)) { Byte(8); Bytes(BitConverter.GetBytes((double)v)); }
            else if (t == typeof(DateTime))
            {
                DateTime d = (DateTime)v;
                TimeSpan time = d - d.Date;
                Byte(8); Int((d.Date - new DateTime(1900, 1, 1)).Days); Int((int)Math.Round(time.TotalMilliseconds * 3 / 10));
            }
            else
            {
                decimal d = Math.Round((decimal)v, scale);
                for (int i = 0; i < scale; i++) d *= 10;
                int[] bits = decimal.GetBits(decimal.Truncate(Math.Abs(d)));
                Byte(17); Byte((byte)(d < 0 ? 0 : 1));
                Int(bits[0]); Int(bits[1]); Int(bits[2]); Int(0);
            }
        }
    }
}
