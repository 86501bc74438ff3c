/*
 * Client for the RFC_READ_TABLE function module, offered as one blocking call and as a Begin/End
 * pair. Both forms pack the eight arguments into an array in parameter order and hand it to the
 * SAPClient invoke methods under the method name. The three table arguments come back in the
 * result array and are written through the ref parameters, so the caller's variables end up
 * pointing at the tables filled by the server. The connection it runs on is set from outside, as
 * Proxy.connectSAP does.
 */
using System;
using SAP.Connector;
using System.Xml.Serialization;
using System.Web.Services;
using System.Xml;

namespace SAPReader.SAPKernel
{
/// <remarks/>
[System.Web.Services.WebServiceBindingAttribute(Name="", Namespace="urn:sap-com:document:sap:rfc:functions")]
public class SAPProxy : SAPClient {
    /// <summary>
    /// Names of the exceptions RFC_READ_TABLE declares, kept as plain string constants.
    /// </summary>
    public const string Data_Buffer_Exceeded = "DATA_BUFFER_EXCEEDED";
    public const string Field_Not_Valid = "FIELD_NOT_VALID";
    public const string Not_Authorized = "NOT_AUTHORIZED";
    public const string Option_Not_Valid = "OPTION_NOT_VALID";
    public const string Table_Not_Available = "TABLE_NOT_AVAILABLE";
    public const string Table_Without_Data = "TABLE_WITHOUT_DATA";
    /// <summary>
    /// Builds a client with no connection; Proxy.connectSAP assigns one through the Connection
    /// property before any call.
    /// </summary>
    public SAPProxy() {
    }
    
    public SAPProxy(string ConnectionString): 
        base(ConnectionString) {
    }

    // <param name="Delimiter" optional="true"></param>
    // <param name="No_Data" optional="true"></param>
    // <param name="Query_Table"></param>
    // <param name="Rowcount" optional="true"></param>
    // <param name="Rowskips" optional="true"></param>
    // <param name="Data"></param>
    // <param name="Fields"></param>
    // <param name="Options"></param>
    /// <remarks/>
    [SAP.Connector.RfcMethodAttribute(AbapName="RFC_READ_TABLE")]
    [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/RFC_READ_TABLE", RequestNamespace="urn:sap-com:document:sap:rfc:functions", RequestElementName="RFC_READ_TABLE", ResponseNamespace="urn:sap-com:document:sap:rfc:functions", ResponseElementName="RFC_READ_TABLE.Response")]
    public void Rfc_Read_Table([SAP.Connector.RfcParameterAttribute(AbapName="DELIMITER", RfcType=SAP.Connector.RFCTYPE.RFCTYPE_CHAR, Optional=true, Direction=SAP.Connector.RFCINOUT.INPUT, Length=1)] [System.Xml.Serialization.XmlElementAttribute("DELIMITER", IsNullable=false)] string Delimiter, [SAP.Connector.RfcParameterAttribute(AbapName="NO_DATA", RfcType=SAP.Connector.RFCTYPE.RFCTYPE_CHAR, Optional=true, Direction=SAP.Connector.RFCINOUT.INPUT, Length=1)] [System.Xml.Serialization.XmlElementAttribute("NO_DATA", IsNullable=false)] string No_Data, [SAP.Connector.RfcParameterAttribute(AbapName="QUERY_TABLE", RfcType=SAP.Connector.RFCTYPE.RFCTYPE_CHAR, Optional=false, Direction=SAP.Connector.RFCINOUT.INPUT, Length=30)] [System.Xml.Serialization.XmlElementAttribute("QUERY_TABLE", IsNullable=false)] string Query_Table, [SAP.Connector.RfcParameterAttribute(AbapName="ROWCOUNT", RfcType=SAP.Connector.RFCTYPE.RFCTYPE_INT, Optional=true, Direction=SAP.Connector.RFCINOUT.INPUT, Length=4)] [System.Xml.Serialization.XmlElementAttribute("ROWCOUNT", IsNullable=false)] int Rowcount, [SAP.Connector.RfcParameterAttribute(AbapName="ROWSKIPS", RfcType=SAP.Connector.RFCTYPE.RFCTYPE_INT, Optional=true, Direction=SAP.Connector.RFCINOUT.INPUT, Length=4)] [System.Xml.Serialization.XmlElementAttribute("ROWSKIPS", IsNullable=false)] int Rowskips, [SAP.Connector.RfcParameterAttribute(AbapName="DATA", RfcType=SAP.Connector.RFCTYPE.RFCTYPE_ITAB, Optional=false, Direction=SAP.Connector.RFCINOUT.INOUT)] [System.Xml.Serialization.XmlArrayItemAttribute("TAB512", IsNullable=false)] [System.Xml.Serialization.XmlArrayAttribute("DATA", IsNullable=false)] ref TAB512Table Data, [SAP.Connector.RfcParameterAttribute(AbapName="FIELDS", RfcType=SAP.Connector.RFCTYPE.RFCTYPE_ITAB, Optional=false, Direction=SAP.Connector.RFCINOUT.INOUT)] [System.Xml.Serialization.XmlArrayItemAttribute("RFC_DB_FLD", IsNullable=false)] [System.Xml.Serialization.XmlArrayAttribute("FIELDS", IsNullable=false)] ref RFC_DB_FLDTable Fields, [SAP.Connector.RfcParameterAttribute(AbapName="OPTIONS", RfcType=SAP.Connector.RFCTYPE.RFCTYPE_ITAB, Optional=false, Direction=SAP.Connector.RFCINOUT.INOUT)] [System.Xml.Serialization.XmlArrayItemAttribute("RFC_DB_OPT", IsNullable=false)] [System.Xml.Serialization.XmlArrayAttribute("OPTIONS", IsNullable=false)] ref RFC_DB_OPTTable Options) {
        // Query_Table is the only required scalar; Delimiter, No_Data, Rowcount and Rowskips are
        // optional inputs, while Data, Fields and Options are INOUT tables the caller must pass in
        // even when empty.
        object[] results = this.SAPInvoke("Rfc_Read_Table", new object[] {
                    Delimiter,
                    No_Data,
                    Query_Table,
                    Rowcount,
                    Rowskips,
                    Data,
                    Fields,
                    Options});
        // Indices 0 to 2 of the result are read as Data, Fields and Options, the order in which
        // the three INOUT tables are declared, and overwrite the caller's references.
        Data = ((TAB512Table)(results[0]));
        Fields = ((RFC_DB_FLDTable)(results[1]));
        Options = ((RFC_DB_OPTTable)(results[2]));
    }

    /// <summary>
    /// Takes the same arguments as the blocking call plus a completion callback and a state object,
    /// both passed through to BeginSAPInvoke.
    /// </summary>
    public System.IAsyncResult BeginRfc_Read_Table(string Delimiter, string No_Data, string Query_Table, int Rowcount, int Rowskips, ref TAB512Table Data, ref RFC_DB_FLDTable Fields, ref RFC_DB_OPTTable Options, System.AsyncCallback callback, object asyncState) {
        // Starts the same invocation without waiting; the ref tables are only read here, and their
        // refreshed contents arrive through EndRfc_Read_Table.
        return this.BeginSAPInvoke("Rfc_Read_Table", new object[] {
                    Delimiter,
                    No_Data,
                    Query_Table,
                    Rowcount,
                    Rowskips,
                    Data,
                    Fields,
                    Options}, callback, asyncState);
    }
    
    /// <summary>
    /// Completes a call started by BeginRfc_Read_Table and writes the three returned tables to the
    /// ref arguments in the same index order as the blocking call; it needs the IAsyncResult that
    /// Begin returned.
    /// </summary>
    public void EndRfc_Read_Table(System.IAsyncResult asyncResult, ref TAB512Table Data, ref RFC_DB_FLDTable Fields, ref RFC_DB_OPTTable Options) {
        object[] results = this.EndSAPInvoke(asyncResult);
        Data = ((TAB512Table)(results[0]));
        Fields = ((RFC_DB_FLDTable)(results[1]));
        Options = ((RFC_DB_OPTTable)(results[2]));
    }
}
}
