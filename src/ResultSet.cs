using System;
using System.Collections;
using SAP.Connector;
using SAPReader.SAPKernel;

namespace SAPReader
{
	public class ResultSet
	{
		protected Hashtable cols = null;
		
		public ResultSet()
		{
			cols = new Hashtable();
		}
		
		/// <summary>
		/// Columns are keyed by field name. The first entry for a name creates its column. Later
		/// fields with the same name append to that column and keep the first RFC_DB_FLD. A null
		/// Fieldname makes the Hashtable throw.
		/// </summary>
		public void addEntry(RFC_DB_FLD field, string entry)
		{
			ResultColumn rc = null;
		
			if (cols.Contains(field.Fieldname))
			{
				rc = (ResultColumn)cols[field.Fieldname];
			}
			
			if (rc == null)
			{
				rc = new ResultColumn(field);
				cols.Add(field.Fieldname, rc);
			}
			
			rc.addEntry(entry);
		}
		
		/// <summary>
		/// The number of columns returned.
		/// </summary>
		public int RowCount
		{
			get
            {
				return cols.Count;
			}
		}

		/// <summary>
		/// The number of records per column.
		/// </summary>
		public int LineCount
		{
			get
			{
				int maxLines = this.MaxLineCount;
				int minLines = this.MinLineCount;
				
				// Throws whenever columns differ in length, for example counts 3 and 2. An empty
				// set gives 0, because both bounds are 0.
				if (maxLines != minLines)
				{
					throw new Exception("The ResultSet contains unequal rows.");
				}
				
				return minLines;
			}
		}
		
		/// <summary>
		/// Gets the longest column record count.
		/// </summary>
		public int MaxLineCount
		{
			get
            {
				int max = 0;
				
				foreach (string colName in cols.Keys)
                {
					ResultColumn rc = (ResultColumn)cols[colName];
					
					if (rc.Count > max)
					{	
						max = rc.Count;
					}
				}
				
				return max;
			}
		}
		
		/// <summary>
		/// Gets the shortest column record count
		/// 
		/// The LineCount for a ResultSet should be equal to the MaxLineCount and MinLineCount
		/// such that:
		///		int max = this.MaxLineCount;
		///     int min = this.MinLineCount;
		///     int line = this.LineCount;
		///     
		///     max == min == line
		///     
		/// True
		/// </summary>
		public int MinLineCount
		{
			get
            {
				// Starting at Int32.MaxValue lets the first column set the minimum. An empty set
				// returns 0 rather than that starting value.
				int min = (cols.Count == 0) ? 0 : Int32.MaxValue;
				
				foreach (string colName in cols.Keys)
                {
					ResultColumn rc = (ResultColumn)cols[colName];
					
					if (rc.Count < min)
					{	
						min = rc.Count;
					}
				}
				
				return min;
			}
		}
		
		/// <summary>
		/// Clears out the results stored in the ResultSet.
		/// </summary>
		public void Clear()
        {
			this.cols.Clear();
		}
		
		/// <summary>
		/// Gets the ResultColumn for the passed in column (field) name.
		/// </summary>
		public ResultColumn this[string fieldName]
		{
			get
            {
				// An unknown name returns null, since the Hashtable indexer does not throw.
				return (ResultColumn)cols[fieldName];
			}
		}

		/// <summary>
		/// Gets a single record for the passed-in locations.
		/// </summary>
		/// <param name="fieldName">The column (field) name of the record.</param>
		/// <param name="row">The row number of the record.</param>
		/// <returns>The record requested, null otherwise.</returns>
		public string getEntryAt(string fieldName, int row)
		{
			if (cols.Contains(fieldName))
			{
				ResultColumn rc = (ResultColumn)cols[fieldName];
				return rc.getEntryAt(row);
			}
			else
			{
				return null;
			}
		}
	}
}
