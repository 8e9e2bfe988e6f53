using System;
using System.Collections;

namespace DAL.ImportExport
{
	/// <summary>
	/// One record line of an import text, split into its ';'-separated fields.
	/// </summary>
	public class ImportLine
	{
		#region Felder
		private int _LineNumber;
		private string _Line;
		private ArrayList _Items = new ArrayList();
		#endregion Felder

		#region Konstruktoren
		/// <summary>
		/// Each item keeps its own trailing ';', so the items written one after another give the
		/// line back.
		/// </summary>
		public ImportLine( int LineNumber, string Line )
		{
			_LineNumber = LineNumber;
			_Line = Line;
			int start = 0;
			while( start < Line.Length )
			{
				int end = Line.IndexOf( ';', start );
				end = end == -1 ? Line.Length : end + 1;
				_Items.Add( Line.Substring( start, end - start ) );
				start = end;
			}
		}
		#endregion Konstruktoren

		#region Eigenschaften
		/// <summary>
		/// The line's number in the text it came from, counted from 1.
		/// </summary>
		public int LineNumber
		{
			get
			{
				return _LineNumber;
			}
		}

		public string Line
		{
			get
			{
				return _Line;
			}
		}

		/// <summary>
		/// The fields as strings, each with its trailing ';'.
		/// </summary>
		public ArrayList Items
		{
			get
			{
				return _Items;
			}
		}
		#endregion Eigenschaften
	}
}
