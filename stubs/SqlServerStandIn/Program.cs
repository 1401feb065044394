// SQL Server stand-in. Microsoft SQL Server can't be had here, so this small server listens on
// 127.0.0.1, speaks the part of TDS 7.4 that SqlClient uses (PRELOGIN, LOGIN7, SQL batches and
// sp_executesql RPCs), rewrites the T-SQL it is sent and runs it on PostgreSQL through Npgsql,
// with the parameters kept as parameters. The database of the login is the PostgreSQL database
// of that name. It knows nothing of any project's tables.
//
// Settings: SQLSTANDIN_PORT (default 14330), SQLSTANDIN_PG (Npgsql connection string without the
// database, default Host=127.0.0.1;Port=5432;Username=fuelfunctions;Password=fuelfunctions).
using System.Net;
using System.Net.Sockets;
using System.Numerics;
using System.Text;
using System.Text.RegularExpressions;
using Npgsql;
using NpgsqlTypes;

namespace SqlServerStandIn
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            int port = int.Parse(args.Length > 0 ? args[0] : Environment.GetEnvironmentVariable("SQLSTANDIN_PORT") ?? "14330");
            string pg = Environment.GetEnvironmentVariable("SQLSTANDIN_PG")
                ?? "Host=127.0.0.1;Port=5432;Username=fuelfunctions;Password=fuelfunctions";
            var listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            Console.WriteLine("SQL Server stand-in listening on 127.0.0.1:" + port);
            while (true)
            {
                TcpClient client = listener.AcceptTcpClient();
                var thread = new Thread(() => new Session(client, pg).Run()) { IsBackground = true };
                thread.Start();
            }
        }
    }

    /// <summary>One client connection: its TDS messages and its PostgreSQL connection.</summary>
    class Session
    {
        const byte PktBatch = 0x01, PktRpc = 0x03, PktReply = 0x04, PktAttention = 0x06, PktLogin7 = 0x10, PktPrelogin = 0x12;
        const ushort DoneMore = 0x01, DoneError = 0x02, DoneCount = 0x10, DoneAttn = 0x20;

        readonly TcpClient client;
        readonly NetworkStream stream;
        readonly string pgBase;
        NpgsqlConnection pg;

        public Session(TcpClient client, string pgBase)
        {
            this.client = client;
            this.stream = client.GetStream();
            this.pgBase = pgBase;
        }

        public void Run()
        {
            try
            {
                while (true)
                {
                    byte type;
                    byte[] msg = ReadMessage(out type);
                    if (msg == null) break;
                    var w = new TdsWriter();
                    switch (type)
                    {
                        case PktPrelogin: Prelogin(w); break;
                        case PktLogin7: Login(new TdsReader(msg), w); break;
                        case PktBatch: Batch(new TdsReader(msg), w); break;
                        case PktRpc: Rpc(new TdsReader(msg), w); break;
                        case PktAttention: w.Done(0xFD, DoneAttn, 0, 0); break;
                        default: w.Error(50000, "The stand-in does not take TDS packets of type " + type); w.Done(0xFD, DoneError, 0, 0); break;
                    }
                    Send(w.ToArray());
                }
            }
            catch (IOException) { }
            catch (SocketException) { }
            finally
            {
                if (pg != null) pg.Dispose();
                client.Close();
            }
        }

        byte[] ReadMessage(out byte type)
        {
            type = 0;
            var body = new MemoryStream();
            var header = new byte[8];
            while (true)
            {
                if (!ReadFull(header)) return null;
                type = header[0];
                int length = (header[2] << 8) | header[3];
                var part = new byte[length - 8];
                if (!ReadFull(part)) return null;
                body.Write(part, 0, part.Length);
                if ((header[1] & 0x01) != 0) return body.ToArray();
            }
        }

        bool ReadFull(byte[] buffer)
        {
            int got = 0;
            while (got < buffer.Length)
            {
                int n = stream.Read(buffer, got, buffer.Length - got);
                if (n == 0) return false;
                got += n;
            }
            return true;
        }

        void Send(byte[] payload)
        {
            const int chunk = 4088;
            int offset = 0;
            byte packetId = 1;
            do
            {
                int n = Math.Min(chunk, payload.Length - offset);
                bool last = offset + n >= payload.Length;
                var packet = new byte[n + 8];
                packet[0] = PktReply;
                packet[1] = (byte)(last ? 0x01 : 0x00);
                packet[2] = (byte)((n + 8) >> 8);
                packet[3] = (byte)(n + 8);
                packet[6] = packetId++;
                Buffer.BlockCopy(payload, offset, packet, 8, n);
                stream.Write(packet, 0, packet.Length);
                offset += n;
            } while (offset < payload.Length);
            stream.Flush();
        }

        void Prelogin(TdsWriter w)
        {
            // VERSION (11.0) and ENCRYPTION = 2 (not supported), then the terminator.
            w.Byte(0x00); w.UShortBE(11); w.UShortBE(6);
            w.Byte(0x01); w.UShortBE(17); w.UShortBE(1);
            w.Byte(0xFF);
            w.Bytes(new byte[] { 11, 0, 0, 0, 0, 0 });
            w.Byte(0x02);
        }

        void Login(TdsReader r, TdsWriter w)
        {
            // SQL Server checks the user name and password sent in LOGIN7. Here only the database
            // name is read, the credentials are never checked, and with no database named the
            // PostgreSQL database postgres is opened rather than a default database of the login.
            r.Pos = 68;
            int dbOffset = r.UShort();
            int dbLength = r.UShort();
            r.Pos = dbOffset;
            string database = r.Ucs2(dbLength);
            if (database.Length == 0) database = "postgres";
            try
            {
                var builder = new NpgsqlConnectionStringBuilder(pgBase) { Database = database };
                pg = new NpgsqlConnection(builder.ConnectionString);
                pg.Open();
            }
            catch (Exception e)
            {
                w.Error(18456, "Login failed: " + e.Message, 14);
                w.Done(0xFD, DoneError, 0, 0);
                return;
            }
            w.EnvChange(1, database, "master");
            w.Byte(0xE3); w.UShort(1 + 1 + 5 + 1); w.Byte(7); w.Byte(5); w.Bytes(TdsWriter.Collation); w.Byte(0);
            string prog = "SQL Server stand-in";
            w.Byte(0xAD); w.UShort(1 + 4 + 1 + prog.Length * 2 + 4);
            w.Byte(1); w.Bytes(new byte[] { 0x74, 0x00, 0x00, 0x04 }); w.BVarChar(prog); w.Bytes(new byte[] { 11, 0, 0, 0 });
            w.Done(0xFD, 0, 0, 0);
        }

        static void SkipAllHeaders(TdsReader r)
        {
            int total = r.Int();
            r.Pos += total - 4;
        }

        void Batch(TdsReader r, TdsWriter w)
        {
            SkipAllHeaders(r);
            string sql = r.Ucs2((r.Length - r.Pos) / 2);
            Execute(sql, new List<NpgsqlParameter>(), w, false);
        }

        void Rpc(TdsReader r, TdsWriter w)
        {
            SkipAllHeaders(r);
            int nameLength = r.UShort();
            string proc = nameLength == 0xFFFF ? (r.UShort() == 10 ? "sp_executesql" : "?") : r.Ucs2(nameLength);
            r.UShort(); // option flags
            var values = new List<KeyValuePair<string, NpgsqlParameter>>();
            while (r.Pos < r.Length && r.Peek() != 0x80 && r.Peek() != 0xFF && r.Peek() != 0xFE)
            {
                string name = r.Ucs2(r.Byte());
                // These flags mark output parameters among other things. They are dropped and no
                // output values are written back, whereas SQL Server returns them.
                r.Byte(); // status flags
                values.Add(new KeyValuePair<string, NpgsqlParameter>(name, ParamReader.Read(r)));
            }
            // SQL Server runs any stored procedure named in an RPC. Here only sp_executesql is
            // taken, by name or by its ProcID 10, and anything else, or a call with no arguments,
            // gets error 2812.
            if (!proc.Equals("sp_executesql", StringComparison.OrdinalIgnoreCase) || values.Count == 0)
            {
                w.Error(2812, "Could not find stored procedure '" + proc + "'.");
                w.Done(0xFD, DoneError, 0, 0);
                return;
            }
            string sql = (string)values[0].Value.Value;
            var parameters = new List<NpgsqlParameter>();
            // Argument 0 is the statement and argument 1 its parameter declaration. The
            // declaration is never read, so each parameter keeps the type its TDS type info gave
            // it, while SQL Server types parameters by that declaration.
            for (int i = 2; i < values.Count; i++)
            {
                NpgsqlParameter p = values[i].Value;
                p.ParameterName = values[i].Key.TrimStart('@');
                parameters.Add(p);
            }
            Execute(sql, parameters, w, true);
        }

        void Execute(string tsql, List<NpgsqlParameter> parameters, TdsWriter w, bool rpc)
        {
            byte inner = rpc ? (byte)0xFF : (byte)0xFD;
            try
            {
                using (var cmd = new NpgsqlCommand(SqlRewriter.Rewrite(tsql), pg))
                {
                    cmd.Parameters.AddRange(parameters.ToArray());
                    using (var reader = cmd.ExecuteReader())
                    {
                        bool anyResult = false;
                        do
                        {
                            if (reader.FieldCount == 0) continue;
                            anyResult = true;
                            var rows = new List<object[]>();
                            while (reader.Read())
                            {
                                var row = new object[reader.FieldCount];
                                reader.GetValues(row);
                                rows.Add(row);
                            }
                            var columns = ResultColumn.Describe(reader, rows);
                            w.ColMetadata(columns);
                            foreach (var row in rows) w.Row(columns, row);
                            w.Done(inner, (ushort)(DoneCount | DoneMore), 0xC1, rows.Count);
                        } while (reader.NextResult());
                        if (!anyResult)
                            w.Done(inner, DoneCount, 0xC3, Math.Max(0, reader.RecordsAffected));
                        else if (!rpc)
                            w.Done(0xFD, 0, 0, 0);
                    }
                }
            }
            catch (Exception e) when (e is NpgsqlException || e is InvalidOperationException || e is NotSupportedException || e is InvalidCastException)
            {
                // Every PostgreSQL failure goes out as error 50000 with PostgreSQL's own message
                // text, where SQL Server would report its own error number.
                w.Error(50000, e.Message);
                w.Done(inner, DoneError, 0, 0);
            }
            if (rpc)
            {
                w.Byte(0x79); w.Int(0);
                w.Done(0xFE, 0, 0, 0);
            }
        }
    }

    /// <summary>Turns the T-SQL that SqlClient callers write into PostgreSQL.</summary>
    public static class SqlRewriter
    {
        static readonly Regex Top = new Regex(@"^(\s*SELECT\s+(?:DISTINCT\s+)?)TOP\s*\(?\s*(\d+|@\w+)\s*\)?\s*", RegexOptions.IgnoreCase);
        static readonly Regex Convert = new Regex(@"\bCONVERT\s*\(", RegexOptions.IgnoreCase);

        /// <summary>
        /// Only three things are rewritten: bracket quoting, CONVERT, and a TOP right after the
        /// first SELECT of the text, which becomes a LIMIT appended at the very end. Any other
        /// T-SQL that SQL Server accepts reaches PostgreSQL unchanged.
        /// </summary>
        public static string Rewrite(string sql)
        {
            sql = Brackets(sql);
            Match m;
            while ((m = Convert.Match(sql)).Success)
            {
                int comma = FindAtDepth(sql, m.Index + m.Length, ',');
                int close = FindAtDepth(sql, comma + 1, ')');
                string type = PgType(sql.Substring(m.Index + m.Length, comma - m.Index - m.Length).Trim());
                string expr = sql.Substring(comma + 1, close - comma - 1).Trim();
                sql = sql.Substring(0, m.Index) + "CAST(" + expr + " AS " + type + ")" + sql.Substring(close + 1);
            }
            m = Top.Match(sql);
            if (m.Success)
                sql = m.Groups[1].Value + sql.Substring(m.Length).TrimEnd().TrimEnd(';') + " LIMIT " + m.Groups[2].Value;
            return sql;
        }

        static string Brackets(string sql)
        {
            var sb = new StringBuilder(sql.Length);
            bool inString = false;
            foreach (char c in sql)
            {
                if (c == '\'') inString = !inString;
                if (!inString && (c == '[' || c == ']')) sb.Append('"');
                else sb.Append(c);
            }
            return sb.ToString();
        }

        static int FindAtDepth(string sql, int start, char wanted)
        {
            int depth = 0;
            bool inString = false;
            for (int i = start; i < sql.Length; i++)
            {
                char c = sql[i];
                if (c == '\'') inString = !inString;
                if (inString) continue;
                if (depth == 0 && c == wanted) return i;
                if (c == '(') depth++;
                else if (c == ')') depth--;
            }
            throw new NotSupportedException("Unbalanced CONVERT in: " + sql);
        }

        public static string PgType(string tsqlType)
        {
            string t = tsqlType.ToLowerInvariant();
            string name = t.Split('(')[0].Trim();
            string args = t.Length > name.Length ? t.Substring(name.Length) : "";
            switch (name)
            {
                case "int": return "integer";
                case "bigint": return "bigint";
                case "smallint": case "tinyint": return "smallint";
                case "bit": return "boolean";
                case "decimal": case "numeric": case "money": return "numeric" + args;
                case "float": case "real": return "double precision";
                case "datetime": case "datetime2": case "smalldatetime": return "timestamp";
                case "date": return "date";
                case "nvarchar": case "varchar": case "nchar": case "char":
                    return args.Contains("max") || args.Length == 0 ? "text" : "varchar" + args;
                case "uniqueidentifier": return "uuid";
                default: return tsqlType;
            }
        }
    }

    /// <summary>Reads one RPC parameter value (TYPE_INFO then the value) into an Npgsql parameter.</summary>
    static class ParamReader
    {
        static readonly DateTime Base1900 = new DateTime(1900, 1, 1);

        public static NpgsqlParameter Read(TdsReader r)
        {
            byte type = r.Byte();
            switch (type)
            {
                case 0x26: // INTN
                    {
                        r.Byte();
                        int len = r.Byte();
                        if (len == 0) return Param(NpgsqlDbType.Integer, DBNull.Value);
                        if (len == 8) return Param(NpgsqlDbType.Bigint, r.Long());
                        if (len == 4) return Param(NpgsqlDbType.Integer, r.Int());
                        if (len == 2) return Param(NpgsqlDbType.Smallint, (short)r.UShort());
                        return Param(NpgsqlDbType.Smallint, (short)r.Byte());
                    }
                case 0x38: return Param(NpgsqlDbType.Integer, r.Int());
                case 0x7F: return Param(NpgsqlDbType.Bigint, r.Long());
                case 0x68: // BITN
                    {
                        r.Byte();
                        int len = r.Byte();
                        return Param(NpgsqlDbType.Boolean, len == 0 ? (object)DBNull.Value : r.Byte() != 0);
                    }
                case 0x6A: case 0x6C: // DECIMALN, NUMERICN
                    {
                        r.Byte(); r.Byte();
                        byte scale = r.Byte();
                        int len = r.Byte();
                        if (len == 0) return Param(NpgsqlDbType.Numeric, DBNull.Value);
                        bool positive = r.Byte() == 1;
                        var magnitude = new BigInteger(r.Bytes(len - 1), isUnsigned: true);
                        decimal value = (decimal)magnitude / (decimal)BigInteger.Pow(10, scale);
                        return Param(NpgsqlDbType.Numeric, positive ? value : -value);
                    }
                case 0x6D: // FLTN
                    {
                        r.Byte();
                        int len = r.Byte();
                        if (len == 0) return Param(NpgsqlDbType.Double, DBNull.Value);
                        byte[] b = r.Bytes(len);
                        return Param(NpgsqlDbType.Double, len == 4 ? BitConverter.ToSingle(b, 0) : BitConverter.ToDouble(b, 0));
                    }
                case 0x6F: // DATETIMEN
                    {
                        r.Byte();
                        int len = r.Byte();
                        if (len == 0) return Param(NpgsqlDbType.Timestamp, DBNull.Value);
                        if (len == 4)
                        {
                            int days4 = r.UShort();
                            return Param(NpgsqlDbType.Timestamp, Base1900.AddDays(days4).AddMinutes(r.UShort()));
                        }
                        int days = r.Int();
                        long ticks300 = (uint)r.Int();
                        return Param(NpgsqlDbType.Timestamp, Base1900.AddDays(days).AddTicks((ticks300 * 10000000L + 150) / 300));
                    }
                case 0x28: // DATE
                    {
                        int len = r.Byte();
                        if (len == 0) return Param(NpgsqlDbType.Date, DBNull.Value);
                        return Param(NpgsqlDbType.Date, DateTime.MinValue.AddDays(r.UInt24()));
                    }
                case 0x2A: // DATETIME2
                    {
                        byte scale = r.Byte();
                        int len = r.Byte();
                        if (len == 0) return Param(NpgsqlDbType.Timestamp, DBNull.Value);
                        byte[] t = r.Bytes(len - 3);
                        long units = 0;
                        for (int i = t.Length - 1; i >= 0; i--) units = (units << 8) | t[i];
                        long ticks = units * (long)Math.Pow(10, 7 - scale);
                        return Param(NpgsqlDbType.Timestamp, DateTime.MinValue.AddDays(r.UInt24()).AddTicks(ticks));
                    }
                case 0xE7: case 0xEF: case 0xA7: case 0xAF: // NVARCHAR, NCHAR, VARCHAR, CHAR
                    {
                        int max = r.UShort();
                        r.Bytes(5);
                        byte[] b = max == 0xFFFF ? r.Plp() : r.UShortBytes();
                        // A null string is sent untyped, so PostgreSQL takes the type from where it goes.
                        if (b == null) return new NpgsqlParameter { Value = DBNull.Value };
                        bool unicode = type == 0xE7 || type == 0xEF;
                        return Param(NpgsqlDbType.Text, unicode ? Encoding.Unicode.GetString(b) : Encoding.Latin1.GetString(b));
                    }
                case 0xA5: case 0xAD: // BIGVARBINARY, BIGBINARY
                    {
                        int max = r.UShort();
                        byte[] b = max == 0xFFFF ? r.Plp() : r.UShortBytes();
                        return Param(NpgsqlDbType.Bytea, b == null ? (object)DBNull.Value : b);
                    }
                case 0x24: // GUID
                    {
                        r.Byte();
                        int len = r.Byte();
                        return Param(NpgsqlDbType.Uuid, len == 0 ? (object)DBNull.Value : new Guid(r.Bytes(16)));
                    }
                default:
                    // Parameters of types not handled above, such as time, datetimeoffset, money
                    // or xml, throw here, while SQL Server accepts them.
                    throw new NotSupportedException("The stand-in does not take parameters of TDS type 0x" + type.ToString("X2"));
            }
        }

        static NpgsqlParameter Param(NpgsqlDbType type, object value)
        {
            return new NpgsqlParameter { NpgsqlDbType = type, Value = value };
        }
    }

    /// <summary>The TDS type that one PostgreSQL result column is sent as.</summary>
    class ResultColumn
    {
        public string Name;
        public byte Type;   // 0x26 INTN, 0x6A DECIMALN, 0x6F DATETIMEN, 0x68 BITN, 0x6D FLTN, 0xE7 NVARCHAR
        public byte Length;
        public byte Scale;
        public bool Max;

        public static List<ResultColumn> Describe(NpgsqlDataReader reader, List<object[]> rows)
        {
            var schema = reader.GetColumnSchema();
            var result = new List<ResultColumn>();
            for (int i = 0; i < reader.FieldCount; i++)
            {
                Type t = reader.GetFieldType(i);
                var c = new ResultColumn { Name = reader.GetName(i) };
                // smallint and byte columns are sent as 4-byte integers, where SQL Server would
                // send a smallint column as a 2-byte one.
                if (t == typeof(int) || t == typeof(short) || t == typeof(byte)) { c.Type = 0x26; c.Length = 4; }
                else if (t == typeof(long)) { c.Type = 0x26; c.Length = 8; }
                else if (t == typeof(bool)) { c.Type = 0x68; c.Length = 1; }
                else if (t == typeof(double) || t == typeof(float)) { c.Type = 0x6D; c.Length = 8; }
                else if (t == typeof(DateTime)) { c.Type = 0x6F; c.Length = 8; }
                else if (t == typeof(decimal))
                {
                    c.Type = 0x6A; c.Length = 17;
                    int? scale = schema[i].NumericScale;
                    if (scale == null || scale < 0 || scale > 28)
                    {
                        scale = 0;
                        foreach (var row in rows)
                            if (row[i] is decimal d) scale = Math.Max(scale.Value, (decimal.GetBits(d)[3] >> 16) & 0xFF);
                    }
                    c.Scale = (byte)scale.Value;
                }
                else
                {
                    // Any other PostgreSQL type, uuid and bytea among them, is sent as NVARCHAR
                    // text. SQL Server would send uniqueidentifier and varbinary columns in their
                    // own types.
                    c.Type = 0xE7;
                    foreach (var row in rows)
                        if (!(row[i] is DBNull) && Text(row[i]).Length > 4000) c.Max = true;
                }
                result.Add(c);
            }
            return result;
        }

        public static string Text(object value)
        {
            if (value is DateTimeOffset dto) return dto.ToString("yyyy-MM-dd HH:mm:ss.fffzzz");
            return System.Convert.ToString(value, System.Globalization.CultureInfo.InvariantCulture);
        }
    }

    class TdsReader
    {
        readonly byte[] data;
        public int Pos;
        public TdsReader(byte[] data) { this.data = data; }
        public int Length { get { return data.Length; } }
        public byte Peek() { return data[Pos]; }
        public byte Byte() { return data[Pos++]; }
        public int UShort() { int v = data[Pos] | (data[Pos + 1] << 8); Pos += 2; return v; }
        public int UInt24() { int v = data[Pos] | (data[Pos + 1] << 8) | (data[Pos + 2] << 16); Pos += 3; return v; }
        public int Int() { int v = BitConverter.ToInt32(data, Pos); Pos += 4; return v; }
        public long Long() { long v = BitConverter.ToInt64(data, Pos); Pos += 8; return v; }
        public byte[] Bytes(int n) { var b = new byte[n]; Buffer.BlockCopy(data, Pos, b, 0, n); Pos += n; return b; }
        public string Ucs2(int chars) { string s = Encoding.Unicode.GetString(data, Pos, chars * 2); Pos += chars * 2; return s; }

        public byte[] UShortBytes()
        {
            int len = UShort();
            return len == 0xFFFF ? null : Bytes(len);
        }

        public byte[] Plp()
        {
            ulong total = (ulong)Long();
            if (total == ulong.MaxValue) return null;
            var ms = new MemoryStream();
            while (true)
            {
                int chunk = Int();
                if (chunk == 0) return ms.ToArray();
                ms.Write(data, Pos, chunk);
                Pos += chunk;
            }
        }
    }

    class TdsWriter
    {
        public static readonly byte[] Collation = { 0x09, 0x04, 0xD0, 0x00, 0x34 };
        static readonly DateTime Base1900 = new DateTime(1900, 1, 1);
        readonly MemoryStream ms = new MemoryStream();

        public byte[] ToArray() { return ms.ToArray(); }
        public void Byte(byte b) { ms.WriteByte(b); }
        public void Bytes(byte[] b) { ms.Write(b, 0, b.Length); }
        public void UShort(int v) { Byte((byte)v); Byte((byte)(v >> 8)); }
        public void UShortBE(int v) { Byte((byte)(v >> 8)); Byte((byte)v); }
        public void Int(int v) { Bytes(BitConverter.GetBytes(v)); }
        public void Long(long v) { Bytes(BitConverter.GetBytes(v)); }
        public void BVarChar(string s) { Byte((byte)s.Length); Bytes(Encoding.Unicode.GetBytes(s)); }
        public void UsVarChar(string s) { UShort(s.Length); Bytes(Encoding.Unicode.GetBytes(s)); }

        public void Done(byte token, ushort status, ushort curCmd, long rows)
        {
            Byte(token); UShort(status); UShort(curCmd); Long(rows);
        }

        public void EnvChange(byte type, string newValue, string oldValue)
        {
            Byte(0xE3); UShort(1 + 1 + newValue.Length * 2 + 1 + oldValue.Length * 2);
            Byte(type); BVarChar(newValue); BVarChar(oldValue);
        }

        public void Error(int number, string message, byte severity = 16)
        {
            if (message.Length > 4000) message = message.Substring(0, 4000);
            string server = "stand-in";
            Byte(0xAA);
            UShort(4 + 1 + 1 + 2 + message.Length * 2 + 1 + server.Length * 2 + 1 + 4);
            Int(number); Byte(1); Byte(severity); UsVarChar(message); BVarChar(server); BVarChar(""); Int(1);
        }

        public void ColMetadata(List<ResultColumn> columns)
        {
            Byte(0x81); UShort(columns.Count);
            foreach (var c in columns)
            {
                Int(0); UShort(0x0001); Byte(c.Type);
                switch (c.Type)
                {
                    // Every decimal column is described with precision 38, whatever its real
                    // precision, unlike SQL Server, which sends each column's declared precision.
                    case 0x6A: Byte(c.Length); Byte(38); Byte(c.Scale); break;
                    case 0xE7: UShort(c.Max ? 0xFFFF : 8000); Bytes(Collation); break;
                    default: Byte(c.Length); break;
                }
                BVarChar(c.Name);
            }
        }

        public void Row(List<ResultColumn> columns, object[] row)
        {
            Byte(0xD1);
            for (int i = 0; i < columns.Count; i++)
            {
                ResultColumn c = columns[i];
                object v = row[i];
                if (v is DBNull)
                {
                    if (c.Type != 0xE7) Byte(0);
                    else if (c.Max) Long(-1);
                    else UShort(0xFFFF);
                    continue;
                }
                switch (c.Type)
                {
                    case 0x26:
                        if (c.Length == 8) { Byte(8); Long(System.Convert.ToInt64(v)); }
                        else { Byte(4); Int(System.Convert.ToInt32(v)); }
                        break;
                    case 0x68: Byte(1); Byte((byte)((bool)v ? 1 : 0)); break;
                    case 0x6D: Byte(8); Bytes(BitConverter.GetBytes(System.Convert.ToDouble(v))); break;
                    case 0x6F:
                        {
                            DateTime d = (DateTime)v;
                            long ticks300 = (long)Math.Round(d.TimeOfDay.Ticks * 300.0 / 10000000.0);
                            int days = (int)Math.Floor((d.Date - Base1900).TotalDays);
                            if (ticks300 >= 300L * 86400) { ticks300 -= 300L * 86400; days++; }
                            Byte(8); Int(days); Int((int)ticks300);
                            break;
                        }
                    case 0x6A:
                        {
                            decimal d = Math.Round((decimal)v, c.Scale);
                            int ownScale = (decimal.GetBits(d)[3] >> 16) & 0xFF;
                            int[] bits = decimal.GetBits(d);
                            var mant = new BigInteger((uint)bits[0]) | (new BigInteger((uint)bits[1]) << 32) | (new BigInteger((uint)bits[2]) << 64);
                            mant *= BigInteger.Pow(10, c.Scale - ownScale);
                            var b = new byte[16];
                            byte[] m = mant.ToByteArray(isUnsigned: true);
                            Buffer.BlockCopy(m, 0, b, 0, Math.Min(16, m.Length));
                            Byte(17); Byte((byte)(d < 0 ? 0 : 1)); Bytes(b);
                            break;
                        }
                    default:
                        {
                            byte[] b = Encoding.Unicode.GetBytes(ResultColumn.Text(v));
                            if (c.Max)
                            {
                                Long(b.Length);
                                if (b.Length > 0) { Int(b.Length); Bytes(b); }
                                Int(0);
                            }
                            else { UShort(b.Length); Bytes(b); }
                            break;
                        }
                }
            }
        }
    }
}
