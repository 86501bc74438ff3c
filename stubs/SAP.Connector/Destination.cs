// Stand-in for SAP's .NET Connector (no registry serves it): the logon data of a SAP system,
// and SAP Logon's list of systems, read from the saplogon.ini named by SAPLOGON_INI_FILE.
using System;
using System.Collections;
using System.Collections.Specialized;
using System.IO;

namespace SAP.Connector
{
	public class Destination
	{
		public string AppServerHost { get; set; }
		public short SystemNumber { get; set; }
		public short Client { get; set; }
		public string Username { get; set; }
		public string Password { get; set; }
		public string Language { get; set; }
	}

	/// <summary>
	/// saplogon.ini: [Description] holds each system's print name, [Server] its host and
	/// [Database] its system number, all under the same key (Item1, Item2...), its destination name.
	/// </summary>
	public class SAPLogonDestination : Destination
	{
		private Hashtable entries = new Hashtable();
		private IDictionary availableDestinations = new OrderedDictionary();
		private string destinationName;

		public SAPLogonDestination()
		{
			string section = "";

			foreach (string line in File.ReadAllLines(Environment.GetEnvironmentVariable("SAPLOGON_INI_FILE")))
			{
				string[] entry = line.Trim().Split(new char[] { '=' }, 2);

				if (line.StartsWith("["))
				{
					section = line.Trim().Trim('[', ']');
				}
				else if (entry.Length == 2)
				{
					entries[section + "." + entry[0]] = entry[1];

					if (section == "Description")
					{
						availableDestinations.Add(entry[0], entry[1]);
					}
				}
			}
		}

		public IDictionary AvailableDestinations
		{
			get
			{
				return availableDestinations;
			}
		}

		public string DestinationName
		{
			get
			{
				return destinationName;
			}

			set
			{
				destinationName = value;
				AppServerHost = (string)entries["Server." + value];
				SystemNumber = short.Parse((string)entries["Database." + value]);
			}
		}

		public string GetDestinationNameFromPrintName(string printName)
		{
			foreach (DictionaryEntry de in availableDestinations)
			{
				if ((string)de.Value == printName)
				{
					return (string)de.Key;
				}
			}

			return null;
		}
	}
}
