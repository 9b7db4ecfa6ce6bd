// Stand-in for SQL Server: the TDS side. It answers PRELOGIN without encryption, accepts any
// LOGIN7, and runs each SQL batch on the in-memory SqlEngine, answering with result sets, row
// counts or errors as SQL Server does.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace SqlServer
{
    public class TdsServer
    {
        const int MaxPacket = 4096;
        static readonly byte[] Collation = { 0x09, 0x04, 0xD0, 0x00, 0x34 };

        readonly SqlEngine engine;
        readonly TcpListener listener;

        public int Port { get; private set; }

        TdsServer(SqlEngine pEngine, TcpListener pListener)
        {
            engine = pEngine;
            listener = pListener;
            Port = ((IPEndPoint)listener.LocalEndpoint).Port;
        }

        /// <summary>
        /// Runs the schema script, then listens on 127.0.0.1 at the port (0 takes a free one).
        /// </summary>
        public static TdsServer Start(string schema, int port)
        {
            SqlEngine engine = new SqlEngine();
            engine.Execute(schema);
            TcpListener listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            TdsServer server = new TdsServer(engine, listener);
            new Thread(server.Accept) { IsBackground = true }.Start();
            return server;
        }

        void Accept()
        {
            while (true)
            {
                TcpClient client = listener.AcceptTcpClient();
                new Thread(() => Serve(client)) { IsBackground = true }.Start();
            }
        }

        void Serve(TcpClient client)
        {
            using (client)
            using (NetworkStream stream = client.GetStream())
            {
                try
                {
                    while (true)
                    {
                        int type;
                        byte[] body = ReadMessage(stream, out type);
                        if (body == null)
                            return;
                        if (type == 0x12)
                            Send(stream, PreLogin());
                        else if (type == 0x10)
                            Send(stream, LoginAck());
                        else if (type == 0x01)
                        {
                            int headers = BitConverter.ToInt32(body, 0);
                            Send(stream, Batch(Encoding.Unicode.GetString(body, headers, body.Length - headers)));
                        }
                    }
                }
                catch (IOException)
                {
                }
            }
        }

        /// <summary>
        /// Reads the packets of one message until the one whose status marks it last; null at the
        /// end of the stream.
        /// </summary>
        static byte[] ReadMessage(Stream stream, out int type)
        {
            MemoryStream body = new MemoryStream();
            byte[] header = new byte[8];
            type = 0;
            while (true)
            {
                if (!ReadFully(stream, header, 8))
                    return null;
                type = header[0];
                int length = (header[2] << 8) | header[3];
                byte[] data = new byte[length - 8];
                if (!ReadFully(stream, data, data.Length))
                    return null;
                body.Write(data, 0, data.Length);
                if ((header[1] & 0x01) != 0)
                    return body.ToArray();
            }
        }

        static bool ReadFully(Stream stream, byte[] buffer, int count)
        {
            int read = 0;
            while (read < count)
            {
                int n = stream.Read(buffer, read, count - read);
                if (n == 0)
                    return false;
                read += n;
            }
            return true;
        }

        /// <summary>
        /// Sends a tabular result (type 0x04) in packets of 4096 bytes at most.
        /// </summary>
        static void Send(Stream stream, byte[] message)
        {
            int offset = 0;
            byte id = 1;
            do
            {
                int size = Math.Min(MaxPacket - 8, message.Length - offset);
                bool last = offset + size == message.Length;
                int length = size + 8;
                byte[] packet = new byte[length];
                packet[0] = 0x04;
                packet[1] = (byte)(last ? 0x01 : 0x00);
                packet[2] = (byte)(length >> 8);
                packet[3] = (byte)length;
                packet[6] = id++;
                Array.Copy(message, offset, packet, 8, size);
                stream.Write(packet, 0, length);
                offset += size;
            }
            while (offset < message.Length);
            stream.Flush();
        }

        static byte[] PreLogin()
        {
            // Option headers: token, offset and length (big-endian), then 0xFF and the data.
            byte[][] options =
            {
                new byte[] { 16, 0, 0, 0, 0, 0 },   // VERSION
                new byte[] { 0x02 },                // ENCRYPTION: not supported
                new byte[] { 0 },                   // INSTOPT
                new byte[] { 0, 0, 0, 0 },          // THREADID
                new byte[] { 0 }                    // MARS
            };
            MemoryStream head = new MemoryStream();
            MemoryStream data = new MemoryStream();
            int offset = options.Length * 5 + 1;
            for (int i = 0; i < options.Length; i++)
            {
                head.WriteByte((byte)i);
                head.WriteByte((byte)((offset + data.Length) >> 8));
                head.WriteByte((byte)(offset + data.Length));
                head.WriteByte(0);
                head.WriteByte((byte)options[i].Length);
                data.Write(options[i], 0, options[i].Length);
            }
            head.WriteByte(0xFF);
            data.WriteTo(head);
            return head.ToArray();
        }

        static byte[] LoginAck()
        {
            BinaryWriter w = new BinaryWriter(new MemoryStream());
            // ENVCHANGE: the SQL collation.
            w.Write((byte)0xE3);
            w.Write((ushort)8);
            w.Write((byte)7);
            w.Write((byte)5);
            w.Write(Collation);
            w.Write((byte)0);
            // LOGINACK: interface, TDS version 7.4, program name and version.
            byte[] program = Encoding.Unicode.GetBytes("SqlServer");
            w.Write((byte)0xAD);
            w.Write((ushort)(1 + 4 + 1 + program.Length + 4));
            w.Write((byte)1);
            w.Write(new byte[] { 0x74, 0x00, 0x00, 0x04 });
            w.Write((byte)(program.Length / 2));
            w.Write(program);
            w.Write(new byte[] { 16, 0, 0, 0 });
            Done(w, 0, 0);
            return ((MemoryStream)w.BaseStream).ToArray();
        }

        byte[] Batch(string sql)
        {
            BinaryWriter w = new BinaryWriter(new MemoryStream());
            try
            {
                List<SqlResult> results;
                lock (engine)
                {
                    results = engine.Execute(sql);
                }
                for (int i = 0; i < results.Count; i++)
                {
                    // Every DONE but the batch's last carries DONE_MORE (0x0001).
                    int more = i < results.Count - 1 ? 0x0001 : 0;
                    if (results[i].Columns != null)
                        Rows(w, results[i], more);
                    else
                        Done(w, 0x0010 | more, results[i].Count);
                }
                if (results.Count == 0)
                    Done(w, 0, 0);
            }
            catch (Exception ex)
            {
                // A fault in the engine's own work, such as a document that is not XML, comes
                // back as a SQL error too.
                SqlError error = ex as SqlError ?? new SqlError(50000, ex.Message);
                w.BaseStream.SetLength(0);
                Error(w, error);
                Done(w, 0x0002, 0);
            }
            return ((MemoryStream)w.BaseStream).ToArray();
        }

        /// <summary>
        /// COLMETADATA with every column NVARCHAR(MAX), the ROWs as PLP streams, then DONE.
        /// </summary>
        static void Rows(BinaryWriter w, SqlResult result, int more)
        {
            w.Write((byte)0x81);
            w.Write((ushort)result.Columns.Length);
            foreach (string column in result.Columns)
            {
                w.Write(0);
                w.Write((ushort)0x0001);
                w.Write((byte)0xE7);
                w.Write((ushort)0xFFFF);
                w.Write(Collation);
                w.Write((byte)column.Length);
                w.Write(Encoding.Unicode.GetBytes(column));
            }
            foreach (string[] row in result.Rows)
            {
                w.Write((byte)0xD1);
                foreach (string value in row)
                {
                    if (value == null)
                    {
                        w.Write(ulong.MaxValue);
                        continue;
                    }
                    byte[] bytes = Encoding.Unicode.GetBytes(value);
                    w.Write((ulong)bytes.Length);
                    if (bytes.Length > 0)
                    {
                        w.Write(bytes.Length);
                        w.Write(bytes);
                    }
                    w.Write(0);
                }
            }
            Done(w, 0x0010 | more, result.Rows.Count);
        }

        static void Error(BinaryWriter w, SqlError error)
        {
            byte[] message = Encoding.Unicode.GetBytes(error.Message);
            byte[] server = Encoding.Unicode.GetBytes("SqlServer");
            w.Write((byte)0xAA);
            w.Write((ushort)(4 + 1 + 1 + 2 + message.Length + 1 + server.Length + 1 + 4));
            w.Write(error.Number);
            w.Write((byte)1);
            w.Write((byte)16);
            w.Write((ushort)(message.Length / 2));
            w.Write(message);
            w.Write((byte)(server.Length / 2));
            w.Write(server);
            w.Write((byte)0);
            w.Write(1);
        }

        static void Done(BinaryWriter w, int status, long count)
        {
            w.Write((byte)0xFD);
            w.Write((ushort)status);
            w.Write((ushort)0);
            w.Write(count);
        }
    }
}
