/*
 * Holds the logon parameters for one SAP system as plain settable properties with no validation;
 * Proxy.updateDestination copies each of them onto a Destination before connecting.
 */
using SAP.Connector;

namespace SAPReader
{
	public class ConnectionInfo
    {
        protected short sysNo;
		protected string sapServer;
		protected string lang;
		protected short client;
		protected string password;
		protected string user;

		/// <summary>
		/// Every field starts at its default, null strings and zero numbers, and is copied
		/// unchanged if never set.
		/// </summary>
		public ConnectionInfo()
        {

        }
		public string SAPServer 
		{
			get 
			{
				return sapServer;
			}
			
			set 
			{
				sapServer = value;
			}
		}
       
		public short Client 
		{
			get
			{
				return client;
			}

			set
			{
				client = value;
			}
		}

		public string Password 
		{
			get
			{
				return password;
			}

			set
			{
				password = value;
			}
		}
		
		public short SystemNumber
		{
			get 
			{
				return sysNo;
			}

			set 
			{
				sysNo = value;
			}
		}

		public string Username
		{
			get
			{
				return user;
			}

			set
			{
				user = value;
			}
		}

		public string Language
		{
			get
            {
				return lang;
			}

			set
            {
				lang = value;
			}
		}
    }
}
