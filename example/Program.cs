using System;
using SAP.Connector;
using SAPReader;

namespace Example
{
	/// <summary>
	/// Reads a table and prints it: a line of field names, then a line per row.
	///
	///   mono Example.exe <SAP Logon name> <client> <user> <password> <table> <field,field...> [where clause]
	/// </summary>
	public class Program
	{
		public static void Main(string[] args)
		{
			Destination dest = new Logon().getDestinationByName(args[0]);
			dest.Client = Int16.Parse(args[1]);
			dest.Username = args[2];
			dest.Password = args[3];

			TableReader reader = new TableReader(dest);
			reader.QueryTable = args[4];
			// Left at its default, the reader fetches only the field layout and no rows.
			reader.NoData = false;
			string[] fieldNames = args[5].Split(',');

			foreach (string fieldName in fieldNames)
			{
				reader.addQueryField(fieldName);
			}
			if (args.Length > 6)
			{
				reader.addWhereClause(args[6]);
			}

			// read gives null on success, otherwise an error code or "No data found.", which is
			// printed in place of the table.
			string message = reader.read();

			if (message != null)
			{
				Console.WriteLine(message);
				return;
			}

			ResultSet results = reader.getResultSet();
			Console.WriteLine(String.Join("\t", fieldNames));

			for (int row = 0; row < results.LineCount; ++row)
			{
				string[] line = new string[fieldNames.Length];

				for (int i = 0; i < fieldNames.Length; ++i)
				{
					line[i] = results.getEntryAt(fieldNames[i], row);
				}
				Console.WriteLine(String.Join("\t", line));
			}
		}
	}
}
