/*
 * Wraps a generated SAPProxy client around one Destination and tracks, in its own flag, whether it
 * has opened a connection. connectSAP builds the client on first use and opens a fresh
 * SAPConnection from the stored destination; disConnectSAP closes it. Any failure while opening or
 * closing prints the exception and ends the process.
 */
using System;
using SAP.Connector;
using SAPReader.SAPKernel;
using System.Web.Services;

namespace SAPReader
{	
	public class Proxy
	{
		private SAPProxy proxy = null;
		private Destination dest = null;
		/// <summary>
		/// Set only by connectSAP and disConnectSAP; replacing the client through the SAPProxy
		/// property does not change it.
		/// </summary>
		private bool isConnected = false;
		
		public Proxy(Destination dest)
		{
			this.dest = dest;
		}
		
		public Proxy(ConnectionInfo conInfo)
		{
			this.dest = new Destination();
			this.updateDestination(conInfo);
		}


		public SAPProxy SAPProxy
		{
			get
			{
				return proxy;
			}
			set
			{
				proxy = value;
			}
		}
		
			/// <summary>
			/// Only a later connectSAP uses these values, since it creates a new SAPConnection from
			/// dest.
			/// </summary>
			public void updateDestination(ConnectionInfo conInfo)
		{
			dest.AppServerHost = conInfo.SAPServer;
			dest.Client = conInfo.Client;
			dest.Language = conInfo.Language;
			dest.Password = conInfo.Password;
			dest.SystemNumber = conInfo.SystemNumber;
			dest.Username = conInfo.Username;
		}

		
		public bool connected()
		{
			return isConnected;
		}
		
		public void connectSAP()
		{
			if (proxy == null)
			{
				proxy = new SAPProxy();
			}

			if (!isConnected)
			{
				proxy.Connection = new SAPConnection(dest);
				
				try
				{
					proxy.Connection.Open();
					isConnected = true;
				}
				catch (Exception rfce)
				{
					Console.WriteLine(rfce.ToString());
					System.Environment.Exit(0);
				}
			}	
		}

		public void disConnectSAP()
		{
			if (isConnected)
			{
				try
				{
					proxy.Connection.Close();
					isConnected = false;
				}
				catch(Exception rfce)
				{
					Console.WriteLine(rfce.ToString());
					System.Environment.Exit(0);
				}
			}
		}
		
		public void toggleConnection()
		{
			if (isConnected)
			{
				disConnectSAP();
			}
			else
			{
				connectSAP();
			}
		}
		
	}
}
