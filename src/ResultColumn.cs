using System;
using System.Collections;
using SAP.Connector;
using SAPReader.SAPKernel;

namespace SAPReader
{
	/// <summary>
	/// A container for a series of once record returned per SAP table column.
	/// </summary>
	public class ResultColumn
	{
		protected RFC_DB_FLD field = null;
		protected ArrayList col = null;

		public ResultColumn(RFC_DB_FLD field)
		{
			this.field = field;
			col = new ArrayList(89);
		}
		
		/// <summary>
		/// Entries are appended in call order, so a row index is the position of that addEntry call
		/// for this column.
		/// </summary>
		public void addEntry(string entry)
		{
			col.Add(entry);
		}

		public RFC_DB_FLD Field
		{
			get
			{
				return field;
			}
		}
		
		public int Count
		{
			get
			{
				return this.col.Count;
			}
		}
		
		/// <summary>
		/// Gets the record at the passed in row number, null otherwise.
		/// 
		/// Row numbers are positive integers starting from 0.
		/// </summary>
		/// <param name="row">the row desired</param>
		/// <returns>The record desired.</returns>
		public string getEntryAt(int row)
		{
			// Negative and past-the-end rows yield null instead of throwing.
			if ((row >= 0) && ( row < col.Count))
			{
				return (string)col[row];
			}
			else
			{
				return null;
			}
		}
	}
}
