// Part of the SQL Server stand-in: one client connection, speaking TDS 7.4 over its socket and
// running its requests on its own SQLite connection.
using System.Data;
using System.Globalization;
using System.Net.Sockets;
using System.Text;
using Microsoft.Data.Sqlite;

namespace SqlServerStandIn;

public class Session
{
    private const byte PreLogin = 0x12, Login7 = 0x10, SqlBatch = 0x01, Rpc = 0x03, Attention = 0x06, TransactionManager = 0x0E;
    private static readonly DateTime SqlEpoch = new(1900, 1, 1);
    private static readonly byte[] Collation = { 0x09, 0x04, 0xD0, 0x00, 0x34 };

    private readonly object gate = new();
    private readonly TcpClient client;
    private readonly NetworkStream stream;
    private readonly string connectionString;
    private readonly string password;
    private SqliteConnection db;
    private SqliteTransaction transaction;
    private long transactionId;
    private int packetSize = 4096;

    public Session(TcpClient client, string connectionString, string password)
    {
        this.client = client;
        stream = client.GetStream();
        this.connectionString = connectionString;
        this.password = password;
    }

    public static SqliteConnection Open(string connectionString)
    {
        SqliteConnection db = new(connectionString);
        db.Open();
        db.CreateFunction("newid", () => Guid.NewGuid().ToString(), false);
        new SqliteCommand("PRAGMA foreign_keys=ON; PRAGMA busy_timeout=10000", db).ExecuteNonQuery();
        return db;
    }

    public void Run()
    {
        try
        {
            db = Open(connectionString);
            while (true)
            {
                byte type;
                bool reset;
                byte[] message = ReadMessage(out type, out reset);
                if (message == null)
                    break;
                TokenWriter output = new();
                if (reset)
                {
                    Rollback();
                    output.EnvChange(18, Array.Empty<byte>(), Array.Empty<byte>());
                }
                switch (type)
                {
                    case PreLogin: AnswerPreLogin(output); break;
                    case Login7: if (!AnswerLogin(message, output)) { Send(output); return; } break;
                    case SqlBatch: RunBatch(message, output); break;
                    case Rpc: RunRpc(message, output); break;
                    case TransactionManager: RunTransactionRequest(message, output); break;
                    // Requests on this connection run one at a time and each finishes before the
                    // next message is read, so an attention only gets a DONE with the
                    // attention-acknowledged bit. SQL Server instead stops the query that is still
                    // running.
                    case Attention: output.Done(0xFD, 0x20, 0, 0); break;
                    default: output.Error("Request type " + type + " is not supported."); output.Done(0xFD, 0x02, 0, 0); break;
                }
                Send(output);
            }
        }
        catch (IOException)
        {
        }
        catch (SocketException)
        {
        }
        finally
        {
            Rollback();
            db?.Dispose();
            client.Close();
        }
    }

    private void Rollback()
    {
        lock (gate)
        {
            transaction?.Rollback();
            transaction = null;
        }
    }

    // ---------------------------------------------------------------- packets

    private byte[] ReadMessage(out byte type, out bool reset)
    {
        MemoryStream message = new();
        type = 0;
        reset = false;
        byte[] header = new byte[8];
        while (true)
        {
            if (!ReadFully(header))
                return null;
            type = header[0];
            reset |= (header[1] & 0x18) != 0;
            int length = (header[2] << 8) | header[3];
            byte[] body = new byte[length - 8];
            if (!ReadFully(body))
                return null;
            message.Write(body);
            if ((header[1] & 0x01) != 0)
                return message.ToArray();
        }
    }

    private bool ReadFully(byte[] buffer)
    {
        int read = 0;
        while (read < buffer.Length)
        {
            int n = stream.Read(buffer, read, buffer.Length - read);
            if (n == 0)
                return false;
            read += n;
        }
        return true;
    }

    private void Send(TokenWriter output)
    {
        byte[] data = output.ToArray();
        int chunk = packetSize - 8;
        int offset = 0;
        byte packetId = 1;
        do
        {
            int length = Math.Min(chunk, data.Length - offset);
            bool last = offset + length >= data.Length;
            byte[] packet = new byte[length + 8];
            packet[0] = 0x04;
            packet[1] = (byte)(last ? 0x01 : 0x00);
            packet[2] = (byte)((length + 8) >> 8);
            packet[3] = (byte)(length + 8);
            packet[6] = packetId++;
            Array.Copy(data, offset, packet, 8, length);
            stream.Write(packet);
            offset += length;
        } while (offset < data.Length);
    }

    // ---------------------------------------------------------------- login

    private static void AnswerPreLogin(TokenWriter output)
    {
        // VERSION, ENCRYPTION (not supported), INSTOPT, THREADID, MARS, terminator.
        byte[][] values = { new byte[] { 16, 0, 0, 0, 0, 0 }, new byte[] { 0x02 }, new byte[] { 0 }, new byte[4], new byte[] { 0 } };
        int offset = values.Length * 5 + 1;
        for (int i = 0; i < values.Length; i++)
        {
            output.Byte((byte)i);
            output.BigEndian16(offset);
            output.BigEndian16(values[i].Length);
            offset += values[i].Length;
        }
        output.Byte(0xFF);
        foreach (byte[] value in values)
            output.Bytes(value);
    }

    private bool AnswerLogin(byte[] login, TokenWriter output)
    {
        packetSize = BitConverter.ToInt32(login, 8);
        if (packetSize < 512 || packetSize > 32767)
            packetSize = 4096;
        string database = LoginText(login, 68, false);
        // Only the password is compared. The login name appears only in the error text, unlike SQL
        // Server, which authenticates the login name and password together.
        if (LoginText(login, 44, true) != password)
        {
            output.Error("Login failed for user '" + LoginText(login, 40, false) + "'.", 18456, 14);
            output.Done(0xFD, 0x02, 0, 0);
            return false;
        }
        // Whatever database name the client sends is accepted and reported as the new database.
        // SQL Server refuses a login to a database that does not exist.
        output.EnvChange(1, output.Text8(database), output.Text8("master"));
        output.EnvChange(7, Collation, Array.Empty<byte>());
        output.EnvChange(2, output.Text8("us_english"), output.Text8(""));
        output.EnvChange(4, output.Text8(packetSize.ToString(CultureInfo.InvariantCulture)), output.Text8("4096"));
        TokenWriter ack = new();
        ack.Byte(1);
        ack.Bytes(new byte[] { 0x74, 0x00, 0x00, 0x04 });
        ack.Bytes(ack.Text8("Microsoft SQL Server"));
        ack.Bytes(new byte[] { 11, 0, 0, 0 });
        output.Byte(0xAD);
        output.Int16(ack.Length);
        output.Bytes(ack.ToArray());
        output.Done(0xFD, 0, 0, 0);
        return true;
    }

    /// <summary>
    /// A LOGIN7 text field from its offset and length at position; a password is unscrambled.
    /// </summary>
    private static string LoginText(byte[] login, int position, bool isPassword)
    {
        int offset = BitConverter.ToUInt16(login, position);
        int length = BitConverter.ToUInt16(login, position + 2) * 2;
        byte[] bytes = new byte[length];
        Array.Copy(login, offset, bytes, 0, length);
        if (isPassword)
        {
            for (int i = 0; i < bytes.Length; i++)
            {
                int b = bytes[i] ^ 0xA5;
                bytes[i] = (byte)(((b << 4) & 0xF0) | (b >> 4));
            }
        }
        return Encoding.Unicode.GetString(bytes);
    }

    // ---------------------------------------------------------------- requests

    private static int SkipHeaders(byte[] message)
    {
        return BitConverter.ToInt32(message, 0);
    }

    private void RunBatch(byte[] message, TokenWriter output)
    {
        int start = SkipHeaders(message);
        string sql = Encoding.Unicode.GetString(message, start, message.Length - start);
        Execute(sql, new List<SqliteParameter>(), output, false);
    }

    private void RunRpc(byte[] message, TokenWriter output)
    {
        RequestReader reader = new(message, SkipHeaders(message));
        int nameLength = reader.UInt16();
        string procedure = nameLength == 0xFFFF ? "#" + reader.UInt16() : reader.Text(nameLength);
        reader.UInt16();
        List<KeyValuePair<string, object>> parameters = new();
        while (!reader.AtEnd)
        {
            string name = reader.Text(reader.Byte());
            reader.Byte();
            parameters.Add(new KeyValuePair<string, object>(name, reader.TypedValue()));
        }
        // Only sp_executesql, by name or by procedure id 10, is run. Any other procedure gets
        // error 2812, whereas SQL Server runs whatever stored procedure exists.
        if (procedure != "#10" && !procedure.Equals("sp_executesql", StringComparison.OrdinalIgnoreCase))
        {
            output.Error("Could not find stored procedure '" + procedure + "'.", 2812, 16);
            output.Done(0xFE, 0x02, 0, 0);
            return;
        }
        List<SqliteParameter> sqliteParameters = new();
        // The second parameter, the parameter declaration string, is skipped, and the rest are
        // bound by name as they arrive. SQL Server parses that declaration and converts the values
        // to the declared types.
        foreach (KeyValuePair<string, object> p in parameters.Skip(2))
            sqliteParameters.Add(new SqliteParameter(p.Key, ToSqlite(p.Value)));
        Execute((string)parameters[0].Value, sqliteParameters, output, true);
    }

    private static object ToSqlite(object value)
    {
        switch (value)
        {
            case null: return DBNull.Value;
            case Guid g: return g.ToString();
            case DateTime d: return d.ToString("yyyy-MM-dd HH:mm:ss.fff", CultureInfo.InvariantCulture);
            case bool b: return b ? 1L : 0L;
            // Decimal parameters become doubles, so they lose exact decimal precision. SQL Server
            // keeps them as decimal.
            case decimal m: return (double)m;
            default: return value;
        }
    }

    private void Execute(string sql, List<SqliteParameter> parameters, TokenWriter output, bool inProcedure)
    {
        byte doneToken = inProcedure ? (byte)0xFF : (byte)0xFD;
        bool failed = false;
        foreach (string statement in SqlText.Split(sql))
        {
            try
            {
                lock (gate)
                {
                    using SqliteCommand command = new(SqlText.Translate(statement), db, transaction);
                    foreach (SqliteParameter p in parameters)
                        command.Parameters.Add(new SqliteParameter(p.ParameterName, p.Value));
                    using SqliteDataReader reader = command.ExecuteReader();
                    if (reader.FieldCount > 0)
                    {
                        long rows = WriteResult(reader, output);
                        output.Done(doneToken, 0x11, 0xC1, rows);
                    }
                    else
                    {
                        output.Done(doneToken, 0x11, 0xC5, reader.RecordsAffected);
                    }
                }
            }
            catch (Exception e) when (e is SqliteException || e is FormatException || e is InvalidOperationException)
            {
                // Only a SQLite constraint failure (code 19) is mapped, to 547. Every other
                // failure is reported as 50000 with severity 16 and the SQLite or .NET message
                // text, unlike SQL Server's specific error numbers and messages.
                output.Error(e.Message, e is SqliteException s && s.SqliteErrorCode == 19 ? 547 : 50000, 16);
                output.Done(doneToken, 0x03, 0, 0);
                failed = true;
                break;
            }
        }
        if (inProcedure)
        {
            output.Byte(0x79);
            output.Int32(failed ? -6 : 0);
            output.Done(0xFE, 0, 0, 0);
        }
        else
        {
            output.Done(0xFD, 0, 0, 0);
        }
    }

    private void RunTransactionRequest(byte[] message, TokenWriter output)
    {
        int requestType = BitConverter.ToUInt16(message, SkipHeaders(message));
        byte[] descriptor = BitConverter.GetBytes(transactionId);
        switch (requestType)
        {
            case 5:
                Rollback();
                lock (gate)
                    transaction = db.BeginTransaction(IsolationLevel.Serializable);
                descriptor = BitConverter.GetBytes(++transactionId);
                output.EnvChange(8, descriptor, Array.Empty<byte>());
                break;
            case 7:
                lock (gate)
                {
                    transaction?.Commit();
                    transaction = null;
                }
                output.EnvChange(9, Array.Empty<byte>(), descriptor);
                break;
            case 8:
                Rollback();
                output.EnvChange(10, Array.Empty<byte>(), descriptor);
                break;
            default:
                output.Error("Transaction request " + requestType + " is not supported.");
                output.Done(0xFD, 0x02, 0, 0);
                return;
        }
        output.Done(0xFD, 0, 0, 0);
    }

    // ---------------------------------------------------------------- results

    private enum ColumnType { Guid, Int, Bit, DateTime, Float, Text }

    private static ColumnType FromDeclared(string declared)
    {
        declared = declared.ToLowerInvariant();
        if (declared.Contains("uniqueidentifier")) return ColumnType.Guid;
        if (declared.Contains("datetime")) return ColumnType.DateTime;
        if (declared == "bit") return ColumnType.Bit;
        if (declared.Contains("int")) return ColumnType.Int;
        // Decimal and numeric columns are reported as float here, while SQL Server returns them as
        // decimal.
        if (declared.Contains("float") || declared.Contains("real") || declared.Contains("decimal") || declared.Contains("numeric")) return ColumnType.Float;
        return ColumnType.Text;
    }

    private static long WriteResult(SqliteDataReader reader, TokenWriter output)
    {
        int count = reader.FieldCount;
        ColumnType?[] types = new ColumnType?[count];
        for (int i = 0; i < count; i++)
        {
            string declared = null;
            try { declared = reader.GetDataTypeName(i); } catch (InvalidOperationException) { }
            if (!string.IsNullOrEmpty(declared) && declared != "INTEGER" && declared != "REAL" && declared != "TEXT" && declared != "BLOB")
                types[i] = FromDeclared(declared);
        }
        List<object[]> rows = new();
        while (reader.Read())
        {
            object[] row = new object[count];
            reader.GetValues(row);
            rows.Add(row);
            for (int i = 0; i < count; i++)
            {
                if (types[i] == null && row[i] is not DBNull)
                    types[i] = row[i] is long ? ColumnType.Int : row[i] is double ? ColumnType.Float : ColumnType.Text;
            }
        }

        output.Byte(0x81);
        output.Int16(count);
        for (int i = 0; i < count; i++)
        {
            output.Int32(0);
            output.Int16(0x09);
            switch (types[i] ?? ColumnType.Text)
            {
                case ColumnType.Guid: output.Byte(0x24); output.Byte(16); break;
                // Every integer column, bigint and tinyint included, is sent as a 4-byte int,
                // unlike SQL Server, which keeps the declared width.
                case ColumnType.Int: output.Byte(0x26); output.Byte(4); break;
                case ColumnType.Bit: output.Byte(0x68); output.Byte(1); break;
                case ColumnType.DateTime: output.Byte(0x6F); output.Byte(8); break;
                case ColumnType.Float: output.Byte(0x6D); output.Byte(8); break;
                // All text columns, and any column whose type cannot be told, are sent as
                // nvarchar(max) with one fixed collation, whatever their declared length.
                default: output.Byte(0xE7); output.Int16(0xFFFF); output.Bytes(Collation); break;
            }
            output.Bytes(output.Text8(reader.GetName(i)));
        }
        foreach (object[] row in rows)
        {
            output.Byte(0xD1);
            for (int i = 0; i < count; i++)
                WriteValue(output, types[i] ?? ColumnType.Text, row[i]);
        }
        return rows.Count;
    }

    private static void WriteValue(TokenWriter output, ColumnType type, object value)
    {
        bool isNull = value is DBNull;
        switch (type)
        {
            case ColumnType.Guid:
                if (isNull) { output.Byte(0); break; }
                output.Byte(16);
                output.Bytes(Guid.Parse(value.ToString()).ToByteArray());
                break;
            case ColumnType.Int:
                if (isNull) { output.Byte(0); break; }
                output.Byte(4);
                output.Int32(Convert.ToInt32(value, CultureInfo.InvariantCulture));
                break;
            case ColumnType.Bit:
                if (isNull) { output.Byte(0); break; }
                output.Byte(1);
                output.Byte(Convert.ToInt64(value, CultureInfo.InvariantCulture) != 0 ? (byte)1 : (byte)0);
                break;
            case ColumnType.DateTime:
                if (isNull) { output.Byte(0); break; }
                DateTime date = DateTime.Parse(value.ToString(), CultureInfo.InvariantCulture);
                output.Byte(8);
                output.Int32((date.Date - SqlEpoch).Days);
                output.Int32((int)Math.Round(date.TimeOfDay.TotalMilliseconds * 0.3));
                break;
            case ColumnType.Float:
                if (isNull) { output.Byte(0); break; }
                output.Byte(8);
                output.Bytes(BitConverter.GetBytes(Convert.ToDouble(value, CultureInfo.InvariantCulture)));
                break;
            default:
                if (isNull) { output.Bytes(BitConverter.GetBytes(ulong.MaxValue)); break; }
                byte[] text = Encoding.Unicode.GetBytes(Convert.ToString(value, CultureInfo.InvariantCulture));
                output.Bytes(BitConverter.GetBytes((ulong)text.Length));
                if (text.Length > 0)
                {
                    output.Int32(text.Length);
                    output.Bytes(text);
                }
                output.Int32(0);
                break;
        }
    }

    /// <summary>
    /// Reads the parameters of an RPC request: names, TYPE_INFO and values.
    /// </summary>
    private class RequestReader
    {
        private readonly byte[] data;
        private int position;

        public RequestReader(byte[] data, int position)
        {
            this.data = data;
            this.position = position;
        }

        public bool AtEnd => position >= data.Length;

        public byte Byte() => data[position++];

        public int UInt16()
        {
            int value = BitConverter.ToUInt16(data, position);
            position += 2;
            return value;
        }

        private byte[] Take(int count)
        {
            byte[] bytes = new byte[count];
            Array.Copy(data, position, bytes, 0, count);
            position += count;
            return bytes;
        }

        public string Text(int chars) => Encoding.Unicode.GetString(Take(chars * 2));

        public object TypedValue()
        {
            byte type = Byte();
            switch (type)
            {
                case 0x24: case 0x26: case 0x68: case 0x6D: case 0x6F:
                    {
                        Byte();
                        int length = Byte();
                        return length == 0 ? null : Fixed(type, Take(length));
                    }
                case 0x6A: case 0x6C:
                    {
                        Byte();
                        Byte();
                        int scale = Byte();
                        int length = Byte();
                        if (length == 0)
                            return null;
                        bool positive = Byte() == 1;
                        byte[] digits = Take(length - 1);
                        System.Numerics.BigInteger number = new(digits, true);
                        decimal value = (decimal)number / (decimal)Math.Pow(10, scale);
                        return positive ? value : -value;
                    }
                case 0xE7: case 0xEF: case 0xA7: case 0xAF: case 0xA5: case 0xAD:
                    {
                        int max = UInt16();
                        bool isText = type != 0xA5 && type != 0xAD;
                        if (isText)
                            Take(5);
                        byte[] bytes;
                        if (max == 0xFFFF)
                        {
                            ulong total = BitConverter.ToUInt64(Take(8), 0);
                            if (total == ulong.MaxValue)
                                return null;
                            MemoryStream chunks = new();
                            int chunk;
                            while ((chunk = BitConverter.ToInt32(Take(4), 0)) != 0)
                                chunks.Write(Take(chunk));
                            bytes = chunks.ToArray();
                        }
                        else
                        {
                            int length = UInt16();
                            if (length == 0xFFFF)
                                return null;
                            bytes = Take(length);
                        }
                        if (!isText)
                            return bytes;
                        return type == 0xE7 || type == 0xEF ? Encoding.Unicode.GetString(bytes) : Encoding.Latin1.GetString(bytes);
                    }
                case 0x63: case 0x23:
                    {
                        Take(4);
                        Take(5);
                        int length = BitConverter.ToInt32(Take(4), 0);
                        if (length == -1)
                            return null;
                        byte[] bytes = Take(length);
                        return type == 0x63 ? Encoding.Unicode.GetString(bytes) : Encoding.Latin1.GetString(bytes);
                    }
                default:
                    throw new InvalidOperationException("Parameter type 0x" + type.ToString("X2") + " is not supported.");
            }
        }

        private static object Fixed(byte type, byte[] bytes)
        {
            switch (type)
            {
                case 0x24: return new Guid(bytes);
                case 0x68: return bytes[0] != 0;
                case 0x6D: return bytes.Length == 4 ? BitConverter.ToSingle(bytes, 0) : BitConverter.ToDouble(bytes, 0);
                case 0x6F:
                    if (bytes.Length == 4)
                        return SqlEpoch.AddDays(BitConverter.ToUInt16(bytes, 0)).AddMinutes(BitConverter.ToUInt16(bytes, 2));
                    return SqlEpoch.AddDays(BitConverter.ToInt32(bytes, 0)).AddMilliseconds(Math.Round(BitConverter.ToUInt32(bytes, 4) / 0.3));
                default:
                    switch (bytes.Length)
                    {
                        case 1: return (long)bytes[0];
                        case 2: return (long)BitConverter.ToInt16(bytes, 0);
                        case 4: return (long)BitConverter.ToInt32(bytes, 0);
                        default: return BitConverter.ToInt64(bytes, 0);
                    }
            }
        }
    }
}
