using System;

namespace DAL.ImportExport
{
	/// <summary>
	/// One record that an import rejected, with the line and why.
	/// </summary>
	public class ImportException : System.Exception
	{
		#region Felder
		private ImportLine _ImportLine;
		#endregion Felder

		#region Konstruktoren
		public ImportException( ImportLine ImportLine, string Description ) : base( Description )
		{
			_ImportLine = ImportLine;
		}
		#endregion Konstruktoren

		#region Eigenschaften
		public ImportLine ImportLine
		{
			get
			{
				return _ImportLine;
			}
		}

		/// <summary>
		/// The German text that tells the user why the record was rejected.
		/// </summary>
		public string Description
		{
			get
			{
				return Message;
			}
		}
		#endregion Eigenschaften
	}
}
