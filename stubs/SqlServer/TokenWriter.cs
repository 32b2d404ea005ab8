// Part of the SQL Server stand-in: builds the TDS tokens of one response.
using System.Text;

namespace SqlServerStandIn;

public class TokenWriter
{
    private readonly MemoryStream data = new();

    public int Length => (int)data.Length;

    public byte[] ToArray() => data.ToArray();

    public void Byte(byte value) => data.WriteByte(value);

    public void Bytes(byte[] value) => data.Write(value);

    public void Int16(int value) => Bytes(BitConverter.GetBytes((ushort)value));

    public void Int32(int value) => Bytes(BitConverter.GetBytes(value));

    public void BigEndian16(int value)
    {
        Byte((byte)(value >> 8));
        Byte((byte)value);
    }

    /// <summary>
    /// B_VARCHAR: a length in characters (one byte) and UCS-2 text.
    /// </summary>
    public byte[] Text8(string text)
    {
        byte[] bytes = Encoding.Unicode.GetBytes(text);
        byte[] result = new byte[bytes.Length + 1];
        result[0] = (byte)text.Length;
        bytes.CopyTo(result, 1);
        return result;
    }

    /// <summary>
    /// ENVCHANGE; binary values (collation, transaction descriptor) get their one-byte length here,
    /// text values come from Text8.
    /// </summary>
    public void EnvChange(byte type, byte[] newValue, byte[] oldValue)
    {
        bool isText = type == 1 || type == 2 || type == 4;
        byte[] body = isText ? Concat(newValue, oldValue) : Concat(new[] { (byte)newValue.Length }, newValue, new[] { (byte)oldValue.Length }, oldValue);
        Byte(0xE3);
        Int16(body.Length + 1);
        Byte(type);
        Bytes(body);
    }

    private static byte[] Concat(params byte[][] parts) => parts.SelectMany(p => p).ToArray();

    public void Done(byte token, int status, int command, long rows)
    {
        Byte(token);
        Int16(status);
        Int16(command);
        Bytes(BitConverter.GetBytes(rows));
    }

    public void Error(string message, int number = 50000, byte severity = 16)
    {
        TokenWriter body = new();
        body.Int32(number);
        body.Byte(1);
        body.Byte(severity);
        body.Int16(message.Length);
        body.Bytes(Encoding.Unicode.GetBytes(message));
        body.Bytes(Text8("localhost"));
        body.Byte(0);
        body.Int32(1);
        Byte(0xAA);
        Int16(body.Length);
        Bytes(body.ToArray());
    }
}
