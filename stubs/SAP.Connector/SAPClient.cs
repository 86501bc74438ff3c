// Stand-in for SAP's .NET Connector (no registry serves it): a connection to a SAP system's
// gateway port (3300 + system number) and the calls of RFC function modules over it.
// The exchange is a line-based text one of this stand-in's own: a head line, then
// "P NAME value" for each input, "T NAME count" followed by that many rows for each table,
// then END. The system answers OK with the tables, ABAP with an exception's name,
// or another code with a message.
using System;
using System.Collections;
using System.IO;
using System.Net.Sockets;
using System.Reflection;
using System.Runtime.Remoting.Messaging;
using System.Text;

namespace SAP.Connector
{
	public class RfcAbapException : Exception
	{
		public RfcAbapException(string errorCode) : base(errorCode)
		{
			ErrorCode = errorCode;
		}

		public string ErrorCode { get; private set; }
	}

	public class RfcSystemException : Exception
	{
		public RfcSystemException(string errorCode, string message) : base(message)
		{
			ErrorCode = errorCode;
		}

		public string ErrorCode { get; private set; }
	}

	public class SAPConnection
	{
		private Destination destination;
		private TcpClient client;
		private StreamReader reader;
		private StreamWriter writer;

		public SAPConnection(Destination destination)
		{
			this.destination = destination;
		}

		public void Open()
		{
			client = new TcpClient(destination.AppServerHost, 3300 + destination.SystemNumber);
			reader = new StreamReader(client.GetStream());
			writer = new StreamWriter(client.GetStream());
			Call("LOGON\nP CLIENT " + destination.Client + "\nP USER " + destination.Username
				+ "\nP PASSWD " + destination.Password + "\nP LANG " + destination.Language + "\nEND");
		}

		public void Close()
		{
			client.Close();
		}

		internal Hashtable Call(string request)
		{
			try
			{
				writer.WriteLine(request);
				writer.Flush();

				string[] head = ReadLine().Split(new char[] { ' ' }, 2);

				if (head[0] == "ABAP")
				{
					throw new RfcAbapException(head[1]);
				}
				if (head[0] != "OK")
				{
					throw new RfcSystemException(head[0], head[1]);
				}

				Hashtable tables = new Hashtable();

				for (string line = ReadLine(); line != "END"; line = ReadLine())
				{
					string[] table = line.Split(' ');
					ArrayList rows = new ArrayList();

					for (int i = Int32.Parse(table[2]); i > 0; --i)
					{
						rows.Add(ReadLine());
					}
					tables[table[1]] = rows;
				}

				return tables;
			}
			catch (IOException e)
			{
				throw new RfcSystemException("COMMUNICATION_FAILURE", e.Message);
			}
		}

		private string ReadLine()
		{
			return reader.ReadLine() ?? throw new RfcSystemException("COMMUNICATION_FAILURE", "Connection closed by the partner.");
		}
	}

	public class SAPClient
	{
		public SAPClient()
		{
		}

		/// <summary>
		/// Takes RFC's usual keys: ASHOST=host SYSNR=00 CLIENT=000 USER=name PASSWD=secret LANG=EN
		/// </summary>
		public SAPClient(string connectionString)
		{
			Destination destination = new Destination();

			foreach (string pair in connectionString.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries))
			{
				string[] entry = pair.Split(new char[] { '=' }, 2);

				// Keys other than these six are ignored here, so message-server logon (MSHOST,
				// GROUP) can't be set up in this stub, unlike SAP's connector, which supports it.
				switch (entry[0].ToUpper())
				{
					case "ASHOST": destination.AppServerHost = entry[1]; break;
					case "SYSNR": destination.SystemNumber = Int16.Parse(entry[1]); break;
					case "CLIENT": destination.Client = Int16.Parse(entry[1]); break;
					case "USER": destination.Username = entry[1]; break;
					case "PASSWD": destination.Password = entry[1]; break;
					case "LANG": destination.Language = entry[1]; break;
				}
			}

			Connection = new SAPConnection(destination);
		}

		public SAPConnection Connection { get; set; }

		/// <summary>
		/// Calls the function module named by the RfcMethodAttribute of this proxy's method,
		/// and gives back its INOUT tables, in parameter order.
		/// </summary>
		protected object[] SAPInvoke(string method, object[] args)
		{
			MethodInfo function = GetType().GetMethod(method);
			ParameterInfo[] parameters = function.GetParameters();
			StringBuilder request = new StringBuilder("CALL " + ((RfcMethodAttribute)function.GetCustomAttributes(typeof(RfcMethodAttribute), false)[0]).AbapName);
			RfcParameterAttribute[] rfcParameters = new RfcParameterAttribute[parameters.Length];

			for (int i = 0; i < parameters.Length; ++i)
			{
				rfcParameters[i] = (RfcParameterAttribute)parameters[i].GetCustomAttributes(typeof(RfcParameterAttribute), false)[0];

				if (rfcParameters[i].RfcType == RFCTYPE.RFCTYPE_ITAB)
				{
					SAPTable table = (SAPTable)args[i];
					request.Append("\nT " + rfcParameters[i].AbapName + " " + table.Count);

					foreach (SAPStructure row in table)
					{
						request.Append("\n" + row.Pack());
					}
				}
				else
				{
					request.Append("\nP " + rfcParameters[i].AbapName + " " + args[i]);
				}
			}

			Hashtable tables = Connection.Call(request + "\nEND");
			ArrayList results = new ArrayList();

			for (int i = 0; i < parameters.Length; ++i)
			{
				if (rfcParameters[i].Direction == RFCINOUT.INOUT)
				{
					SAPTable table = (SAPTable)Activator.CreateInstance(parameters[i].ParameterType.GetElementType());

					foreach (string line in (ArrayList)tables[rfcParameters[i].AbapName])
					{
						((IList)table).Add(((SAPStructure)table.CreateNewRow()).Unpack(line));
					}
					results.Add(table);
				}
			}

			return results.ToArray();
		}

		protected IAsyncResult BeginSAPInvoke(string method, object[] args, AsyncCallback callback, object asyncState)
		{
			return new Func<string, object[], object[]>(SAPInvoke).BeginInvoke(method, args, callback, asyncState);
		}

		protected object[] EndSAPInvoke(IAsyncResult asyncResult)
		{
			return ((Func<string, object[], object[]>)((AsyncResult)asyncResult).AsyncDelegate).EndInvoke(asyncResult);
		}
	}
}
