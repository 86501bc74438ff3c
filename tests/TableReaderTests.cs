using System;
using SAPReader;
using SAPReader.SAPKernel;
using SAP.Connector;
using Xunit;

namespace SAPReader.Tests
{
	public class TableReaderTests
	{
		/// <summary>
		/// Start does not join the accept thread it returns, so the listener keeps running in the
		/// background for every test in the class.
		/// </summary>
		static TableReaderTests()
		{
			// the stand-in SAP system, system number 00, on 127.0.0.1:3300
			SapSystem.Program.Start(new string[] { "00", "TESTER", "secret", "tables" });
			// SAPLogonDestination's constructor reads the file named here, resolved against the
			// working directory.
			Environment.SetEnvironmentVariable("SAPLOGON_INI_FILE", "saplogon.ini");
		}

		private static ConnectionInfo conInfo()
		{
			ConnectionInfo conInfo = new ConnectionInfo();
			conInfo.SAPServer = "127.0.0.1";
			conInfo.SystemNumber = 0;
			conInfo.Client = 100;
			conInfo.Username = "TESTER";
			conInfo.Password = "secret";
			conInfo.Language = "EN";
			return conInfo;
		}

		/// <summary>
		/// Without NoData = false the reader gets only the field list, as NoDataReadsTheFieldList
		/// shows.
		/// </summary>
		private static TableReader t001Reader()
		{
			TableReader reader = new TableReader(conInfo());
			reader.QueryTable = "T001";
			reader.NoData = false;
			return reader;
		}

		[Fact]
		public void ProxyConnectsAndDisconnects()
		{
			Proxy proxy = new Proxy(conInfo());
			proxy.connectSAP();
			Assert.True(proxy.connected());
			proxy.disConnectSAP();
			Assert.False(proxy.connected());
			proxy.toggleConnection();
			Assert.True(proxy.connected());
			proxy.toggleConnection();
			Assert.False(proxy.connected());
		}

		[Fact]
		public void ReadsChosenFieldsWhereClauseHolds()
		{
			TableReader reader = t001Reader();
			reader.addQueryField("BUKRS");
			reader.addQueryField("ORT01");
			reader.addWhereClause("LAND1 = 'DE'");

			Assert.Null(reader.read());
			ResultSet results = reader.getResultSet();
			// RowCount counts the fields returned (the two chosen here), and LineCount counts the
			// data lines.
			Assert.Equal(2, results.RowCount);
			Assert.Equal(2, results.LineCount);
			Assert.Equal("2000", results.getEntryAt("BUKRS", 0));
			Assert.Equal("Hamburg", results.getEntryAt("ORT01", 0));
			Assert.Equal("5000", results.getEntryAt("BUKRS", 1));
			Assert.Equal("Cologne", results.getEntryAt("ORT01", 1));
			// read leaves the proxy disconnected afterwards.
			Assert.False(reader.Proxy.connected());
		}

		[Fact]
		public void UnequalColumnsThrow()
		{
			TableReader reader = t001Reader();
			reader.addQueryField("BUKRS");
			// Naming BUKRS twice makes the server return it twice in FIELDS.
			reader.addQueryField("BUKRS");
			reader.addQueryField("LAND1");

			Assert.Null(reader.read());
			Exception e = Assert.Throws<Exception>(() => reader.getResultSet().LineCount);
			Assert.Equal("The ResultSet contains unequal rows.", e.Message);
		}

		[Fact]
		public void RowCountRowSkipAndDelimiterShapeTheRows()
		{
			TableReader reader = t001Reader();
			reader.RowSkip = 1;
			reader.RowCount = 2;
			reader.Delimiter = "|";

			Assert.Null(reader.read());
			ResultSet results = reader.getResultSet();
			// With no fields chosen, the server returns all of T001's fields, five of them.
			// RowSkip 1 drops the first data row.
			Assert.Equal(5, results.RowCount);
			Assert.Equal(2, results.LineCount);
			Assert.Equal("2000", results.getEntryAt("BUKRS", 0));
			Assert.Equal("3000", results.getEntryAt("BUKRS", 1));
			// Offsets count the delimiter, so BUTXT's 000005 is the width in front of it plus the
			// one-character '|'.
			Assert.Equal("000005", results["BUTXT"].Field.Offset);
			Assert.Equal("GBP", results.getEntryAt("WAERS", 1));
		}

		[Fact]
		public void NoDataReadsTheFieldList()
		{
			TableReader reader = new TableReader(conInfo());
			reader.QueryTable = "TCURT";

			Assert.Null(reader.read());
			ResultSet results = reader.getResultSet();
			Assert.Equal(4, results.RowCount);
			Assert.Equal("NoData", results.getEntryAt("KTEXT", 0));
			RFC_DB_FLD field = results["KTEXT"].Field;
			// In the comma-delimited row below, the first two columns are 1 and 5 wide, which sums
			// to 6 with no delimiter.
			Assert.Equal("000006", field.Offset);
			Assert.Equal("000015", field.Length);
			Assert.Equal("C", field.Type);
			Assert.Equal("Short text", field.Fieldtext);
		}

		[Fact]
		public void LogonPicksTheSystemByPrintName()
		{
			Destination dest = new Logon().getDestinationByName("SAPReader stand-in system");
			dest.Client = 100;
			dest.Username = "TESTER";
			dest.Password = "secret";
			TableReader reader = new TableReader(dest);
			reader.QueryTable = "T001";
			reader.NoData = false;
			reader.addQueryField("BUTXT");

			Assert.Null(reader.read());
			Assert.Equal("Alpenland Handel AG", reader.getResultSet().getEntryAt("BUTXT", 0));
			Assert.Equal(5, reader.getResultSet().LineCount);
		}

		[Fact]
		public void SAPProxyCallsFromAConnectionString()
		{
			SAPProxy proxy = new SAPProxy("ASHOST=127.0.0.1 SYSNR=00 CLIENT=100 USER=TESTER PASSWD=secret LANG=EN");
			proxy.Connection.Open();
			TAB512Table data = new TAB512Table();
			RFC_DB_FLDTable fields = new RFC_DB_FLDTable();
			RFC_DB_OPTTable options = new RFC_DB_OPTTable();

			proxy.Rfc_Read_Table("", "", "TCURT", 0, 0, ref data, ref fields, ref options);
			Assert.Equal(4, data.Count);
			Assert.Equal(4, fields.Count);

			RFC_DB_OPT option = new RFC_DB_OPT();
			option.Text = "WAERS = 'USD'";
			options.Add(option);
			// BeginSAPInvoke runs SAPInvoke through a delegate, and End waits for it. The server
			// echoes OPTIONS back, so options keeps its row.
			IAsyncResult call = proxy.BeginRfc_Read_Table(",", "", "TCURT", 0, 0, ref data, ref fields, ref options, null, null);
			proxy.EndRfc_Read_Table(call, ref data, ref fields, ref options);
			Assert.Single(data);
			// Each column is padded to its field length, and only the line's trailing spaces are
			// trimmed.
			Assert.Equal("E,USD  ,American Dollar,American Dollar", data[0].Wa);
			proxy.Connection.Close();
		}

		[Fact]
		public void ReadReturnsTheErrorCodes()
		{
			TableReader reader = new TableReader(conInfo());
			reader.QueryTable = "NOSUCHTABLE";
			// The server's "ABAP TABLE_NOT_AVAILABLE" becomes an RfcAbapException carrying that
			// code, which read returns.
			Assert.Equal("TABLE_NOT_AVAILABLE", reader.read());

			reader.reset();
			reader.QueryTable = "T001";
			reader.addQueryField("NOSUCHFIELD");
			Assert.Equal("FIELD_NOT_VALID", reader.read());

			reader.clear();
			// The incomplete expression makes DataTable.Select throw, so the server answers
			// OPTION_NOT_VALID.
			reader.addWhereClause("LAND1 = ");
			Assert.Equal("OPTION_NOT_VALID", reader.read());

			reader.clear();
			reader.addWhereClause("LAND1 = 'FR'");
			Assert.Equal("No data found.", reader.read());
			Assert.Equal(0, reader.getResultSet().LineCount);
		}
	}
}
