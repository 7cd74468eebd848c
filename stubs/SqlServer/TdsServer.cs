// Stand-in for SQL Server: answers the program's SqlClient over TDS on a loopback port. Sign-in is
// not rebuilt: it takes LOGIN7 with an NTLM negotiate token (Windows authentication over SPNEGO),
// answers with an NTLM challenge and accepts the authenticate message without checking any password.
// It runs only statements of the form SELECT <column> FROM <table> against data read at run time:
// a folder of the data folder is a database, a tab-separated file in it is a table (a header row of
// column names, then rows). A column whose values are all whole numbers is an int, else nvarchar.
//
// Usage: mono SqlServer.exe PORT DATAFOLDER
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;

namespace nstmanager.stubs
{
    public class TdsServer
    {
        private const byte SqlBatch = 0x01, Reply = 0x04, Login7 = 0x10, Sspi = 0x11, PreLogin = 0x12;
        private static readonly byte[] NtlmOid = { 0x06, 0x0A, 0x2B, 0x06, 0x01, 0x04, 0x01, 0x82, 0x37, 0x02, 0x02, 0x0A };
        private static readonly Regex Select = new Regex(@"^\s*SELECT\s+(\[[^\]]+\]|[\w$]+)\s+FROM\s+(\[[^\]]+\]|[\w$]+)\s*;?\s*$", RegexOptions.IgnoreCase);

        private readonly TcpListener _listener;
        private readonly string _dataFolder;

        public TdsServer(int port, string dataFolder)
        {
            _listener = new TcpListener(IPAddress.Loopback, port);
            _dataFolder = dataFolder;
        }

        public int Port { get { return ((IPEndPoint)_listener.LocalEndpoint).Port; } }

        public static void Main(string[] args)
        {
            TdsServer server = new TdsServer(int.Parse(args[0]), args[1]);
            server.Start();
            Console.WriteLine("SQL Server stand-in on 127.0.0.1,{0} serving {1}", server.Port, Path.GetFullPath(args[1]));
            Thread.Sleep(Timeout.Infinite);
        }

        public void Start()
        {
            _listener.Start();
            new Thread(() =>
            {
                try
                {
                    while (true)
                    {
                        TcpClient client = _listener.AcceptTcpClient();
                        new Thread(() => Serve(client)) { IsBackground = true }.Start();
                    }
                }
                catch (SocketException) { }
            }) { IsBackground = true }.Start();
        }

        private void Serve(TcpClient client)
        {
            string database = null;
            using (client)
            using (NetworkStream stream = client.GetStream())
            {
                try
                {
                    byte type;
                    byte[] message;
                    while (ReadMessage(stream, out type, out message))
                    {
                        // Message types other than these four get no reply at all in this stub. An
                        // RPC request, such as a parameterized command, or an attention to cancel
                        // leaves the client waiting; SQL Server answers both.
                        switch (type)
                        {
                            case PreLogin:
                                Send(stream, PreLoginReply());
                                break;
                            case Login7:
                                database = Utf16(message, ReadUShort(message, 68), ReadUShort(message, 70));
                                if (DatabaseFolder(database) == null)
                                {
                                    Send(stream, Error(4060, 11, string.Format("Cannot open database \"{0}\" requested by the login. The login failed.", database)), Done(0x02, 0));
                                    return;
                                }
                                byte[] sspi = message.Skip(ReadUShort(message, 78)).Take(ReadUShort(message, 80)).ToArray();
                                Send(stream, Token(0xED, NegTokenResp(Challenge(sspi))));
                                break;
                            case Sspi:
                                Send(stream, LoginAck(database), Done(0, 0));
                                break;
                            case SqlBatch:
                                int headers = (int)ReadUInt(message, 0);
                                Send(stream, Run(database, Utf16(message, headers, (message.Length - headers) / 2)));
                                break;
                        }
                    }
                }
                catch (IOException) { }
            }
        }

        private string DatabaseFolder(string database)
        {
            return Directory.GetDirectories(_dataFolder).FirstOrDefault(d => string.Equals(Path.GetFileName(d), database, StringComparison.OrdinalIgnoreCase));
        }

        private static string Unquote(string name)
        {
            return name.StartsWith("[") ? name.Substring(1, name.Length - 2) : name;
        }

        /// <summary>
        /// Runs one SELECT: COLMETADATA, a ROW a row and DONE, or SQL Server's ERROR and DONE.
        /// </summary>
        private byte[][] Run(string database, string sql)
        {
            Match select = Select.Match(sql);
            if (!select.Success)
            {
                // Any statement outside the single SELECT shape, such as SET, USE or a query with
                // a WHERE clause, gets error 102 here, where SQL Server would run it.
                return new[] { Error(102, 15, string.Format("Incorrect syntax near '{0}'.", sql.Trim())), Done(0x02, 0) };
            }
            string column = Unquote(select.Groups[1].Value), table = Unquote(select.Groups[2].Value);
            string file = Directory.GetFiles(DatabaseFolder(database)).FirstOrDefault(f => string.Equals(Path.GetFileName(f), table, StringComparison.OrdinalIgnoreCase));
            if (file == null)
            {
                return new[] { Error(208, 16, string.Format("Invalid object name '{0}'.", table)), Done(0x02, 0) };
            }
            string[][] rows = File.ReadAllLines(file).Where(l => l.Length > 0).Select(l => l.Split('\t')).ToArray();
            int index = Array.FindIndex(rows[0], c => string.Equals(c, column, StringComparison.OrdinalIgnoreCase));
            if (index < 0)
            {
                return new[] { Error(207, 16, string.Format("Invalid column name '{0}'.", column)), Done(0x02, 0) };
            }
            string[] values = rows.Skip(1).Select(r => r[index]).ToArray();
            int number;
            // The type comes from the data, not a declared schema. A table with no rows gives an
            // int column, since All is true on an empty sequence. One empty or non-numeric value
            // makes the whole column nvarchar.
            bool isInt = values.All(v => int.TryParse(v, out number));

            List<byte[]> reply = new List<byte[]>();
            MemoryStream meta = new MemoryStream();
            meta.WriteByte(0x81);
            Write(meta, (ushort)1);
            Write(meta, 0u);
            Write(meta, (ushort)0x0001);
            if (isInt)
            {
                meta.Write(new byte[] { 0x26, 4 }, 0, 2);
            }
            else
            {
                meta.WriteByte(0xE7);
                Write(meta, (ushort)8000);
                meta.Write(new byte[] { 0x09, 0x04, 0xD0, 0x00, 0x34 }, 0, 5);
            }
            WriteBVarChar(meta, rows[0][index]);
            reply.Add(meta.ToArray());
            foreach (string value in values)
            {
                MemoryStream row = new MemoryStream();
                row.WriteByte(0xD1);
                if (isInt)
                {
                    row.WriteByte(4);
                    Write(row, (uint)int.Parse(value));
                }
                else
                {
                    byte[] text = Encoding.Unicode.GetBytes(value);
                    Write(row, (ushort)text.Length);
                    row.Write(text, 0, text.Length);
                }
                reply.Add(row.ToArray());
            }
            reply.Add(Done(0x10, values.Length));
            return reply.ToArray();
        }

        private static byte[] PreLoginReply()
        {
            // Options VERSION, ENCRYPTION (not supported), INSTOPT, THREADID and MARS, then their data.
            byte[][] data = { new byte[] { 15, 0, 0x07, 0xD0, 0, 0 }, new byte[] { 0x02 }, new byte[] { 0 }, new byte[0], new byte[] { 0 } };
            MemoryStream reply = new MemoryStream();
            ushort offset = (ushort)(data.Length * 5 + 1);
            for (int option = 0; option < data.Length; option++)
            {
                reply.WriteByte((byte)option);
                WriteBigEndian(reply, offset);
                WriteBigEndian(reply, (ushort)data[option].Length);
                offset += (ushort)data[option].Length;
            }
            reply.WriteByte(0xFF);
            foreach (byte[] d in data)
            {
                reply.Write(d, 0, d.Length);
            }
            return reply.ToArray();
        }

        /// <summary>
        /// The NTLM challenge to the negotiate message inside the client's SPNEGO token.
        /// </summary>
        private static byte[] Challenge(byte[] token)
        {
            int start = IndexOf(token, Encoding.ASCII.GetBytes("NTLMSSP\0"));
            uint flags = ReadUInt(token, start + 12) & 0xE2888235u | 0x00810000u;
            // Every name in the challenge, the target name and all four AV pairs, is the fixed
            // text STANDIN. A real SQL Server host gives its own computer and domain names.
            byte[] target = Encoding.Unicode.GetBytes("STANDIN");
            MemoryStream info = new MemoryStream();
            foreach (ushort avId in new ushort[] { 2, 1, 4, 3 })
            {
                Write(info, avId);
                Write(info, (ushort)target.Length);
                info.Write(target, 0, target.Length);
            }
            Write(info, (ushort)7);
            Write(info, (ushort)8);
            Write(info, (uint)(DateTime.UtcNow.ToFileTimeUtc() & 0xFFFFFFFF));
            Write(info, (uint)(DateTime.UtcNow.ToFileTimeUtc() >> 32));
            Write(info, 0u);

            MemoryStream challenge = new MemoryStream();
            challenge.Write(Encoding.ASCII.GetBytes("NTLMSSP\0"), 0, 8);
            Write(challenge, 2u);
            Write(challenge, (ushort)target.Length);
            Write(challenge, (ushort)target.Length);
            Write(challenge, 56u);
            Write(challenge, flags);
            byte[] serverChallenge = new byte[8];
            new Random().NextBytes(serverChallenge);
            challenge.Write(serverChallenge, 0, 8);
            challenge.Write(new byte[8], 0, 8);
            Write(challenge, (ushort)info.Length);
            Write(challenge, (ushort)info.Length);
            Write(challenge, (uint)(56 + target.Length));
            challenge.Write(new byte[] { 10, 0, 0x63, 0x45, 0, 0, 0, 15 }, 0, 8);
            challenge.Write(target, 0, target.Length);
            info.WriteTo(challenge);
            return challenge.ToArray();
        }

        /// <summary>
        /// SPNEGO NegTokenResp: accept-incomplete, the NTLM mechanism and the response token.
        /// </summary>
        private static byte[] NegTokenResp(byte[] ntlm)
        {
            byte[] fields = Concat(Der(0xA0, new byte[] { 0x0A, 0x01, 0x01 }), Der(0xA1, NtlmOid), Der(0xA2, Der(0x04, ntlm)));
            return Der(0xA1, Der(0x30, fields));
        }

        private static byte[] LoginAck(string database)
        {
            MemoryStream env = new MemoryStream();
            env.WriteByte(1);
            WriteBVarChar(env, database);
            WriteBVarChar(env, "master");
            MemoryStream ack = new MemoryStream();
            ack.WriteByte(1);
            ack.Write(new byte[] { 0x74, 0, 0, 0x04 }, 0, 4);
            WriteBVarChar(ack, "Microsoft SQL Server");
            ack.Write(new byte[] { 15, 0, 0x07, 0xD0 }, 0, 4);
            return Concat(Token(0xE3, env.ToArray()), Token(0xAD, ack.ToArray()));
        }

        private static byte[] Error(int number, byte severity, string text)
        {
            MemoryStream error = new MemoryStream();
            Write(error, (uint)number);
            error.WriteByte(1);
            error.WriteByte(severity);
            byte[] message = Encoding.Unicode.GetBytes(text);
            Write(error, (ushort)text.Length);
            error.Write(message, 0, message.Length);
            // The server name is always STANDIN and the line number always 1. SQL Server reports
            // its instance name and the line of the batch that failed.
            WriteBVarChar(error, "STANDIN");
            WriteBVarChar(error, "");
            Write(error, 1u);
            return Token(0xAA, error.ToArray());
        }

        private static byte[] Done(ushort status, long rows)
        {
            MemoryStream done = new MemoryStream();
            done.WriteByte(0xFD);
            Write(done, status);
            Write(done, (ushort)0xC1);
            Write(done, (uint)rows);
            Write(done, (uint)(rows >> 32));
            return done.ToArray();
        }

        private static byte[] Token(byte type, byte[] body)
        {
            MemoryStream token = new MemoryStream();
            token.WriteByte(type);
            Write(token, (ushort)body.Length);
            token.Write(body, 0, body.Length);
            return token.ToArray();
        }

        private static byte[] Der(byte tag, byte[] content)
        {
            byte[] length = content.Length < 0x80 ? new[] { (byte)content.Length }
                : content.Length < 0x100 ? new byte[] { 0x81, (byte)content.Length }
                : new byte[] { 0x82, (byte)(content.Length >> 8), (byte)content.Length };
            return Concat(new[] { tag }, length, content);
        }

        private static bool ReadMessage(Stream stream, out byte type, out byte[] message)
        {
            MemoryStream body = new MemoryStream();
            byte[] header = new byte[8];
            type = 0;
            message = null;
            do
            {
                if (!ReadExactly(stream, header, 8))
                {
                    return false;
                }
                byte[] part = new byte[((header[2] << 8) | header[3]) - 8];
                if (!ReadExactly(stream, part, part.Length))
                {
                    return false;
                }
                body.Write(part, 0, part.Length);
                type = header[0];
            } while ((header[1] & 0x01) == 0);
            message = body.ToArray();
            return true;
        }

        private static bool ReadExactly(Stream stream, byte[] buffer, int count)
        {
            for (int read = 0, n; read < count; read += n)
            {
                if ((n = stream.Read(buffer, read, count - read)) == 0)
                {
                    return false;
                }
            }
            return true;
        }

        private static void Send(Stream stream, params byte[][] tokens)
        {
            byte[] body = Concat(tokens);
            MemoryStream packet = new MemoryStream();
            packet.Write(new byte[] { Reply, 0x01 }, 0, 2);
            WriteBigEndian(packet, (ushort)(body.Length + 8));
            packet.Write(new byte[] { 0, 0, 1, 0 }, 0, 4);
            packet.Write(body, 0, body.Length);
            packet.WriteTo(stream);
            stream.Flush();
        }

        private static byte[] Concat(params byte[][] parts)
        {
            return parts.SelectMany(p => p).ToArray();
        }

        private static int IndexOf(byte[] data, byte[] pattern)
        {
            for (int i = 0; i + pattern.Length <= data.Length; i++)
            {
                if (data.Skip(i).Take(pattern.Length).SequenceEqual(pattern))
                {
                    return i;
                }
            }
            throw new InvalidDataException("No NTLM message in the SSPI token.");
        }

        private static string Utf16(byte[] data, int offset, int chars)
        {
            return Encoding.Unicode.GetString(data, offset, chars * 2);
        }

        private static ushort ReadUShort(byte[] data, int offset)
        {
            return (ushort)(data[offset] | (data[offset + 1] << 8));
        }

        private static uint ReadUInt(byte[] data, int offset)
        {
            return (uint)(ReadUShort(data, offset) | (ReadUShort(data, offset + 2) << 16));
        }

        private static void Write(Stream stream, ushort value)
        {
            stream.Write(BitConverter.GetBytes(value), 0, 2);
        }

        private static void Write(Stream stream, uint value)
        {
            stream.Write(BitConverter.GetBytes(value), 0, 4);
        }

        private static void WriteBigEndian(Stream stream, ushort value)
        {
            stream.WriteByte((byte)(value >> 8));
            stream.WriteByte((byte)value);
        }

        private static void WriteBVarChar(Stream stream, string value)
        {
            stream.WriteByte((byte)value.Length);
            byte[] text = Encoding.Unicode.GetBytes(value);
            stream.Write(text, 0, text.Length);
        }
    }
}
