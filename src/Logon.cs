/*
 * Resolves a logon print name to a destination and points this object at it, returning itself as
 * the Destination. On an unknown name it lists the available entries on the console and ends the
 * process.
 */
using System;
using System.Collections;
using System.IO;
using SAP.Connector;

namespace SAPReader
{
	public class Logon : SAPLogonDestination
	{
		public Logon()
		{
		}

		public Destination getDestinationByName(string name)
		{
			string DestinationName = GetDestinationNameFromPrintName(name);
			
			if (DestinationName == null || DestinationName == "")
			{
				Console.WriteLine(GetType().ToString() + ".getDestinationByName: Destination " + name + " does not exist.");
				Console.WriteLine("Available Destinations are: ");
				this.printAvailableDestinations(Console.Out);
				System.Environment.Exit(0);
			}
			
			this.DestinationName = DestinationName;
			return this;
		}
		
		
		public void printAvailableDestinations(TextWriter txtWriter)
		{
			foreach (DictionaryEntry de in AvailableDestinations)
			{
				txtWriter.WriteLine(de.Value.ToString());
			}
		}


	}
}
