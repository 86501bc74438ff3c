/*
 * Runs one RFC_READ_TABLE query and turns the reply into a column-keyed ResultSet. Callers set the
 * table name, add field names and condition lines, then call read, which connects through Proxy if
 * needed, runs the call, and slices each returned data line into one entry per field. Results,
 * fields and options accumulate across reads until clear or reset empties them.
 */
using System;
using System.Text;
using SAP.Connector;
using SAPReader.SAPKernel;

namespace SAPReader
{
	public class TableReader
	{
		/// <summary>
		/// Flag value sent as NO_DATA; the NoData property compares against it, so reassigning this
		/// static changes what counts as set.
		/// </summary>
		public static string NO_DATA = "X";
		
		protected Proxy proxy = null;
		protected string qTable = "";
		protected string delim = "";
		protected string noData = NO_DATA;
		
		protected int rowCount = 0;
		protected int rowSkip = 0;
		
		protected TAB512Table data = null;
		protected RFC_DB_FLDTable fields = null;
		protected RFC_DB_OPTTable options = null;
		protected ResultSet results = null;
		
		public TableReader(ConnectionInfo conInfo)
		{
			proxy = new Proxy(conInfo);
			init();
		}
		
		public TableReader(Destination dest)
		{
			proxy = new Proxy(dest);
			init();
		}

		public TableReader(Proxy proxy)
		{
			this.proxy = proxy;
			init();
		}
		
		private void init()
		{
			data = new TAB512Table();
			fields = new RFC_DB_FLDTable();
			options = new RFC_DB_OPTTable();
			results = new ResultSet();
		}
		
		public ResultSet getResultSet()
		{
			return results;
		}

		public string Delimiter
		{
			get
            {
				return delim;
			}
			
			set
            {
				delim = value;
			}
		}
		
		public int RowCount
		{
			get
            {
				return rowCount;
			}
			
			set
            {
				rowCount = value;
			}
		}

		public int RowSkip
		{
			get
            {
				return rowSkip;
			}
		
			set
            {
				rowSkip = value;
			}
		}
        		
		public Proxy Proxy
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
		
		public bool NoData
        {
			get
            {
				return noData == NO_DATA;
			}
			
			set
            {
				if (value)
                {
					noData = NO_DATA;
				}
				else
                {
					noData = "";
				}
			}
		}
		
		public string QueryTable
        {
			get
            {
				return qTable;
			}
			
			set
            {
				qTable = value;
			}
		}

		public RFC_DB_FLDTable Fields
		{
			get
			{
				return fields;
			}
		}
		
		public RFC_DB_FLD addQueryField(string fieldName)
		{
			RFC_DB_FLD field = new RFC_DB_FLD();
			field.Fieldname = fieldName;
			
			fields.Add(field);
			return field;
		}

		public void addWhereClause(string clauseText)
		{
			RFC_DB_OPT option = new RFC_DB_OPT();
			option.Text = clauseText;

			options.Add(option);			
		}

		/// <summary>
		/// Besides emptying the tables, this sets noData to "", so NoData reads false afterwards,
		/// unlike a new reader where it starts true.
		/// </summary>
		public void reset()
        {
			qTable = "";
			delim = "";
			noData = "";
			rowCount = 0;
			rowSkip = 0;
			
			this.clear();
		}

		public void clear()
        {
			data.Clear();
			fields.Clear();
			options.Clear();		
			results.Clear();	
		}
		
		/// <summary>
		/// Returns null on success, "No data found." when rows were requested and none arrived, or
		/// the error code of an RFC system or ABAP exception.
		/// </summary>
		public string read()
        {
			// connect to saprfc if not
			if (!proxy.connected())
			{
				proxy.connectSAP();
			}
						
			try
			{
				// fields and options go out as built by addQueryField and addWhereClause and are
				// replaced by the returned tables, whose rows carry the Offset and Length
				// parseTableRow needs.
				proxy.SAPProxy.Rfc_Read_Table(delim, noData, qTable, rowCount, rowSkip, ref data, ref fields, ref options);
				
				// if data was requested but none came back we can stop here
				if (this.NoData == false)
                {
					if (data.Count == 0)
					{
						return "No data found.";
					}
				}
				
				// With NoData set, each returned field gets a single "NoData" entry, so every
				// column has count 1.
				if (this.NoData)
                {
					for (int i=0; i<fields.Count; ++i)
                    {
						results.addEntry(fields[i], "NoData");
					}
				}
				else if (data.Count > 0)
                {
					// load resultSet with data
					for (int i=0; i<data.Count; ++i)
                    {
						// Fields are looped inside rows, so every column gains one entry per row;
						// with 3 rows and 2 fields each column ends at count 3, which keeps
						// ResultSet.LineCount from throwing.
						for (int j=0; j<fields.Count; ++j)
                        {
							string rEntry = this.parseTableRow(fields[j], data[i]);
							results.addEntry(fields[j], rEntry);
						}
					}
				}
			}
			catch (RfcSystemException se)
			{
				StringBuilder sb = new StringBuilder();
				sb.Append("Table: " + this.qTable);

				foreach (RFC_DB_FLD field in fields)
				{
					sb.Append("\nFields: " + field.Fieldname);
				}

				foreach (RFC_DB_OPT option in options)
				{	
					sb.Append("\nOptions: " + option.Text);
				}

				Console.WriteLine(sb + "\nError calling SAP RFC \n" + se.ToString() + "\n" + se.ErrorCode, "Problem with SAP");

				return se.ErrorCode;
			}
			catch (RfcAbapException ab)
			{
				return ab.ErrorCode;
			}
			
			// Reached only when the try block finishes without returning or throwing; the other
			// exits leave the connection open.
			proxy.disConnectSAP();
			
			return null;
		}

		/// <summary>
		/// Example: offset 10, length 5 on a 13-character Wa gives the 3 characters from position
		/// 10 to the end; offset 13 or more gives "".
		/// </summary>
		public string parseTableRow(RFC_DB_FLD field, TAB512 dataRow)
		{
			int length = Int32.Parse(field.Length);
			int offset = Int32.Parse(field.Offset);

			string wa = dataRow.Wa;
			
			string str = "";
			
			try
			{
				if (offset < wa.Length)
				{
					if ( (offset+length) > wa.Length)
						str = dataRow.Wa.Substring(offset);

					else
						str = dataRow.Wa.Substring(offset, length);
				}
			}
			catch(ArgumentOutOfRangeException ae)
			{
				Console.WriteLine(ae.ToString());
				System.Environment.Exit(0);
			}
			
			return str;
		}
	}
}
