// Stand-in for SQL Server: a TCP server on 127.0.0.1 that speaks just enough TDS for Mono's SqlClient and runs
// the SQL that it gets on the site's SQLite database. Usage: mono SqlServer.exe DATABASE PORT
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Mono.Data.Sqlite;

class SqlServer
{
	static string database;
	static byte[] collation = { 9, 4, 0xD0, 0, 0x34 };
	static Encoding ansi = Encoding.GetEncoding(1252);

	static void Main(string[] args)
	{
		database = args[0];
		TcpListener listener = new TcpListener(IPAddress.Loopback, int.Parse(args[1]));
		listener.Start();
		while (true)
		{
			TcpClient client = listener.AcceptTcpClient();
			new Thread(() => Serve(client)).Start();
		}
	}

	static void Serve(TcpClient client)
	{
		using (client)
		using (Stream stream = client.GetStream())
		{
			byte type;
			byte[] message;
			while ((message = Read(stream, out type)) != null)
			{
				MemoryStream answer = new MemoryStream();
				Answer(new BinaryWriter(answer, Encoding.Unicode), type, message);
				Send(stream, answer.ToArray());
			}
		}
	}

	/// <summary>
	/// One message: the packets up to the end-of-message bit; null when the client has gone.
	/// </summary>
	static byte[] Read(Stream stream, out byte type)
	{
		MemoryStream message = new MemoryStream();
		byte[] header = new byte[8];
		do
		{
			if (!Fill(stream, header))
			{
				type = 0;
				return null;
			}
			byte[] data = new byte[(header[2] << 8 | header[3]) - 8];
			Fill(stream, data);
			message.Write(data, 0, data.Length);
		}
		while ((header[1] & 1) == 0);
		type = header[0];
		return message.ToArray();
	}

	static bool Fill(Stream stream, byte[] buffer)
	{
		for (int done = 0, read; done < buffer.Length; done += read)
			if ((read = stream.Read(buffer, done, buffer.Length - done)) == 0)
				return false;
		return true;
	}

	static void Send(Stream stream, byte[] answer)
	{
		int offset = 0;
		for (byte packet = 1; offset < answer.Length || packet == 1; packet++)
		{
			int length = Math.Min(4088, answer.Length - offset);
			bool last = offset + length == answer.Length;
			stream.Write(new byte[] { 4, (byte) (last ? 1 : 0), (byte) ((length + 8) >> 8), (byte) (length + 8), 0, 0, packet, 0 }, 0, 8);
			stream.Write(answer, offset, length);
			offset += length;
		}
	}

	static void Answer(BinaryWriter output, byte type, byte[] message)
	{
		if (type == 0x12)
		{
			// PRELOGIN: version, no encryption, no MARS
			output.Write(new byte[] { 0, 0, 16, 0, 6, 1, 0, 22, 0, 1, 4, 0, 23, 0, 1, 0xFF, 15, 0, 7, 0xD0, 0, 0, 2, 0 });
		}
		else if (type == 0x10)
		{
			// LOGIN7: LOGINACK for TDS 7.4, the collation, DONE
			string name = "SqlServer";
			// The login is acknowledged whatever name and password it carries, whereas SQL Server
			// checks them.
			output.Write((byte) 0xAD);
			output.Write((short) (10 + name.Length * 2));
			output.Write(new byte[] { 1, 0x74, 0, 0, 4, (byte) name.Length });
			output.Write(name.ToCharArray());
			output.Write(new byte[] { 15, 0, 7, 0xD0, 0xE3, 8, 0, 7, 5 });
			output.Write(collation);
			output.Write((byte) 0);
			Done(output, 0, 0);
		}
		else if (type == 0x01)
		{
			int start = BitConverter.ToInt32(message, 0);
			Run(output, Encoding.Unicode.GetString(message, start, message.Length - start), new List<SqliteParameter>());
		}
		else if (type == 0x03)
		{
			// RPC sp_executesql: the statement, the parameter list, then the named parameters
			List<SqliteParameter> parameters = new List<SqliteParameter>();
			// Every RPC is run as sp_executesql here: the procedure name or id and the option
			// flags after the headers are skipped unread, while SQL Server runs the procedure the
			// request names.
			for (int at = BitConverter.ToInt32(message, 0) + 6; at < message.Length; )
			{
				string name = Encoding.Unicode.GetString(message, at + 1, message[at] * 2);
				at += message[at] * 2 + 2;
				parameters.Add(new SqliteParameter(name, Value(message, ref at)));
			}
			Run(output, (string) parameters[0].Value, parameters.GetRange(2, parameters.Count - 2));
		}
	}

	static object Value(byte[] message, ref int at)
	{
		byte type = message[at];
		if (type == 0xE7 || type == 0xA7)
		{
			int size = BitConverter.ToUInt16(message, at + 8);
			at += 10 + (size == 0xFFFF ? 0 : size);
			return size == 0xFFFF ? null : (type == 0xE7 ? Encoding.Unicode : ansi).GetString(message, at - size, size);
		}
		int length = message[at + 2];
		at += 3 + length;
		// A parameter of any other type than these and the string types is passed as null in this
		// stub, unlike SQL Server.
		switch (length == 0 ? 0 : type)
		{
			case 0x6F:
				return new DateTime(1900, 1, 1).AddDays(BitConverter.ToInt32(message, at - 8)).AddMilliseconds(BitConverter.ToUInt32(message, at - 4) / 0.3);
			case 0x26:
				return length == 8 ? BitConverter.ToInt64(message, at - 8) : length == 4 ? BitConverter.ToInt32(message, at - 4) : length == 2 ? BitConverter.ToInt16(message, at - 2) : message[at - 1];
			case 0x6D:
				return length == 8 ? BitConverter.ToDouble(message, at - 8) : BitConverter.ToSingle(message, at - 4);
		}
		return null;
	}

	/// <summary>
	/// Runs the SQL: its rows as COLMETADATA and ROW, then DONE with the count; an SQLite error as ERROR.
	/// </summary>
	static void Run(BinaryWriter output, string sql, List<SqliteParameter> parameters)
	{
		try
		{
			using (SqliteConnection connection = new SqliteConnection("Data Source=" + database))
			{
				connection.Open();
				SqliteCommand command = new SqliteCommand(sql, connection);
				command.Parameters.AddRange(parameters.ToArray());
				using (SqliteDataReader reader = command.ExecuteReader())
				{
					int rows = 0;
					char[] types = new char[reader.FieldCount];
					if (reader.FieldCount > 0)
					{
						output.Write((byte) 0x81);
						output.Write((short) reader.FieldCount);
						for (int i = 0; i < reader.FieldCount; i++)
						{
							Type field = reader.GetFieldType(i);
							types[i] = field == typeof(DateTime) ? 'D' : field == typeof(long) || field == typeof(int) ? 'I' : field == typeof(double) ? 'F' : 'S';
							output.Write(0);
							output.Write((short) 1);
							// Each column is described as nvarchar, datetime, bigint or float from
							// the type SQLite reports, not by a declared SQL Server type, and
							// strings are cut to 8000 bytes.
							output.Write(types[i] == 'S' ? new byte[] { 0xE7, 0x40, 0x1F } : new byte[] { (byte) (types[i] == 'D' ? 0x6F : types[i] == 'I' ? 0x26 : 0x6D), 8 });
							if (types[i] == 'S')
								output.Write(collation);
							output.Write((byte) reader.GetName(i).Length);
							output.Write(reader.GetName(i).ToCharArray());
						}
					}
					for (; reader.Read(); rows++)
					{
						output.Write((byte) 0xD1);
						for (int i = 0; i < types.Length; i++)
							Write(output, types[i], reader.IsDBNull(i) ? null : reader.GetValue(i));
					}
					reader.Close();
					Done(output, 0x10, reader.RecordsAffected > 0 ? reader.RecordsAffected : rows);
				}
			}
		}
		catch (SqliteException e)
		{
			output.BaseStream.SetLength(0);
			output.Write((byte) 0xAA);
			output.Write((short) (14 + e.Message.Length * 2));
			// Every SQLite error goes out as number 50000, state 1, severity 16, not with SQL
			// Server's own error numbers.
			output.Write(50000);
			output.Write(new byte[] { 1, 16 });
			output.Write((short) e.Message.Length);
			output.Write(e.Message.ToCharArray());
			output.Write(new byte[] { 0, 0, 0, 0, 0, 0 });
			Done(output, 2, 0);
		}
	}

	static void Write(BinaryWriter output, char type, object value)
	{
		if (type == 'S')
		{
			byte[] text = value == null ? null : Encoding.Unicode.GetBytes(Convert.ToString(value));
			output.Write((ushort) (text == null ? 0xFFFF : Math.Min(text.Length, 8000)));
			if (text != null)
				output.Write(text, 0, Math.Min(text.Length, 8000));
			return;
		}
		output.Write((byte) (value == null ? 0 : 8));
		if (value == null)
			return;
		if (type == 'D')
		{
			DateTime time = Convert.ToDateTime(value);
			output.Write((int) (time.Date - new DateTime(1900, 1, 1)).TotalDays);
			output.Write((uint) Math.Round(time.TimeOfDay.TotalMilliseconds * 0.3));
		}
		else if (type == 'I')
			output.Write(Convert.ToInt64(value));
		else
			output.Write(Convert.ToDouble(value));
	}

	static void Done(BinaryWriter output, short status, long count)
	{
		output.Write((byte) 0xFD);
		output.Write(status);
		output.Write((short) 0);
		output.Write(count);
	}
}
