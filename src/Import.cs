using System;
using System.Collections;
using System.IO;
using System.Threading;

namespace DAL.ImportExport
{
	/// <summary>
	/// Imports the record lines of an import text, one ImportExportItemTyp at a time, and keeps the
	/// imported records by type and key so that later runs see them.
	/// </summary>
	public class Import
	{
		#region Felder
		/// <summary>
		/// Maps each ImportExportItemTyp to an ArrayList of ImportException: what the last run of
		/// that type rejected.
		/// </summary>
		public Hashtable ImportExceptions = new Hashtable();
		// Maps each ImportExportItemTyp to a Hashtable of the imported ImportLines by key.
		private Hashtable Records = new Hashtable();
		#endregion Felder

		#region Öffentliche Methoden
		/// <summary>
		/// Replaces the exception list of ItemTyp with an empty one, then imports each line of Text
		/// as one record of ItemTyp on a new thread, which is returned started. A record's key is
		/// its first field; a record without a key or with a key already imported is rejected.
		/// </summary>
		public Thread ImportItems( ImportExportItemTyp ItemTyp, string Text )
		{
			ArrayList Exceptions = new ArrayList();
			ImportExceptions[ItemTyp] = Exceptions;
			if( Records[ItemTyp] == null )
				Records[ItemTyp] = new Hashtable();
			Hashtable Imported = (Hashtable)Records[ItemTyp];
			Thread th = new Thread( delegate()
			{
				StringReader r = new StringReader( Text );
				string s;
				int LineNumber = 0;
				while( ( s = r.ReadLine() ) != null )
				{
					ImportLine Line = new ImportLine( ++LineNumber, s );
					string Key = Line.Items.Count == 0 ? "" : ( (string)Line.Items[0] ).TrimEnd( ';' );
					if( Key.Length == 0 )
						Exceptions.Add( new ImportException( Line, "Datensatz ohne Schlüssel" ) );
					else if( Imported.Contains( Key ) )
						Exceptions.Add( new ImportException( Line, "Schlüssel \"" + Key + "\" ist bereits importiert" ) );
					else
						Imported[Key] = Line;
				}
			} );
			th.Start();
			return th;
		}
		#endregion Öffentliche Methoden
	}
}
