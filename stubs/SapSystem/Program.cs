// Stand-in for a SAP system (none can be had here): listens on 127.0.0.1 at the gateway port
// 3300 + system number, logs on one user, and serves the function module RFC_READ_TABLE
// from one tab-separated file per table (its fields: name, type, length, text; a blank line;
// then its rows), in the line-based exchange of the SAP.Connector stand-in.
//
//   mono SapSystem.exe <system number> <user> <password> <tables folder>
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace SapSystem
{
	public class Program
	{
		public static void Main(string[] args)
		{
			Start(args).Join();
		}

		/// <summary>
		/// Listens, and serves each connection on a thread of its own.
		/// </summary>
		public static Thread Start(string[] args)
		{
			TcpListener listener = new TcpListener(IPAddress.Loopback, 3300 + Int32.Parse(args[0]));
			listener.Start();

			Thread accept = new Thread(() =>
			{
				while (true)
				{
					TcpClient client = listener.AcceptTcpClient();
					new Thread(() => Serve(client, args)) { IsBackground = true }.Start();
				}
			});
			accept.IsBackground = true;
			accept.Start();

			return accept;
		}

		private static void Serve(TcpClient client, string[] args)
		{
			using (client)
			{
				StreamReader reader = new StreamReader(client.GetStream());
				StreamWriter writer = new StreamWriter(client.GetStream());

				for (string head = reader.ReadLine(); head != null; head = reader.ReadLine())
				{
					Hashtable request = ReadRequest(reader);

					// Only user and password are checked; client and language are ignored, whereas
					// a SAP system rejects an unknown client.
					if (head == "LOGON" && ((string)request["USER"] != args[1] || (string)request["PASSWD"] != args[2]))
					{
						writer.WriteLine("RFC_LOGON_FAILURE Name or password is incorrect.");
						writer.Flush();
						return;
					}

					writer.WriteLine(head == "LOGON" ? "OK\nEND"
						: head == "CALL RFC_READ_TABLE" ? ReadTable(request, args[3])
						: "SYSTEM_FAILURE Function module " + head.Substring(5) + " not found.");
					writer.Flush();
				}
			}
		}

		private static Hashtable ReadRequest(StreamReader reader)
		{
			Hashtable request = new Hashtable();

			for (string line = reader.ReadLine(); line != "END"; line = reader.ReadLine())
			{
				string[] parts = line.Split(new char[] { ' ' }, 3);

				if (parts[0] == "P")
				{
					request[parts[1]] = parts[2];
				}
				else
				{
					List<string> rows = new List<string>();

					for (int i = Int32.Parse(parts[2]); i > 0; --i)
					{
						rows.Add(reader.ReadLine());
					}
					request[parts[1]] = rows;
				}
			}

			return request;
		}

		private static string ReadTable(Hashtable request, string folder)
		{
			string file = Path.Combine(folder, ((string)request["QUERY_TABLE"]).Trim() + ".tsv");

			if (!File.Exists(file))
			{
				return "ABAP TABLE_NOT_AVAILABLE";
			}

			// the table's fields, each: name, type, length, text
			string[] lines = File.ReadAllLines(file);
			List<string[]> fields = lines.TakeWhile(line => line != "").Select(line => line.Split('\t')).ToList();
			DataTable table = new DataTable();

			foreach (string[] field in fields)
			{
				table.Columns.Add(field[0]);
			}
			foreach (string line in lines.Skip(fields.Count + 1))
			{
				table.Rows.Add(line.Split('\t'));
			}

			// FIELDS empty: all fields
			List<string[]> chosen = new List<string[]>();

			foreach (string row in (List<string>)request["FIELDS"])
			{
				string name = row.PadRight(30).Substring(0, 30).Trim();
				string[] field = fields.Find(f => f[0] == name);

				if (field == null)
				{
					return "ABAP FIELD_NOT_VALID";
				}
				chosen.Add(field);
			}
			if (chosen.Count == 0)
			{
				chosen = fields;
			}

			List<string> options = (List<string>)request["OPTIONS"];
			DataRow[] rows;

			try
			{
				// OPTIONS is read as a DataTable filter, not ABAP Open SQL, so a condition like
				// LAND1 EQ 'DE' fails here though SAP accepts it.
				rows = table.Select(String.Join(" ", options));
			}
			catch (Exception)
			{
				return "ABAP OPTION_NOT_VALID";
			}

			// FIELDS comes back with OFFSET and LENGTH; offsets count the delimiter between fields
			string delimiter = (string)request["DELIMITER"];
			List<string> layout = new List<string>();
			int offset = 0;

			foreach (string[] field in chosen)
			{
				layout.Add(String.Format("{0,-30}{1:D6}{2:D6}{3,-1}{4}", field[0], offset, Int32.Parse(field[2]), field[1], field[3]));
				offset += Int32.Parse(field[2]) + delimiter.Length;
			}
			if (offset - delimiter.Length > 512)
			{
				return "ABAP DATA_BUFFER_EXCEEDED";
			}

			// NO_DATA not blank: the fields only; else ROWSKIPS rows skipped, then at most ROWCOUNT rows (0: all)
			int rowCount = Int32.Parse((string)request["ROWCOUNT"]);
			IEnumerable<DataRow> selected = ((string)request["NO_DATA"]).Trim() != "" ? new DataRow[0]
				: rows.Skip(Int32.Parse((string)request["ROWSKIPS"])).Take(rowCount == 0 ? rows.Length : rowCount);
			List<string> data = selected.Select(row => String.Join(delimiter,
				chosen.Select(field => ((string)row[field[0]]).PadRight(Int32.Parse(field[2])))).TrimEnd(' ')).ToList();

			return "OK" + Table("DATA", data) + Table("FIELDS", layout) + Table("OPTIONS", options) + "\nEND";
		}

		private static string Table(string name, List<string> rows)
		{
			return "\nT " + name + " " + rows.Count + String.Concat(rows.Select(row => "\n" + row));
		}
	}
}
