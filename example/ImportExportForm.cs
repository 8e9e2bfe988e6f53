/*
 * Shows one check row per ImportExportItemTyp and, on the button's click, imports the file of each
 * checked row through one shared Import. Each file is read whole and its lines are counted. The
 * row's counters are then cleared, and the import thread is polled with Application.DoEvents until
 * it ends. Only after that is the per-type exception list read, turned into one success or failure
 * update per line, and passed to ImportLinesDialog when it is not empty.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using DAL.ImportExport;
using DAL.ImportExport.Forms;

namespace DAL.ImportExport.Example
{
	/// <summary>
	/// The library's example: an import/export screen with one ImportExportInfo row for each
	/// ImportExportItemTyp; "Importieren" imports the files of the checked rows and shows what was
	/// rejected in ImportLinesDialog.
	/// </summary>
	public class ImportExportForm : System.Windows.Forms.Form
	{
		#region Felder
		private ArrayList Rows = new ArrayList();
		private System.Windows.Forms.Button ButtonImport = new System.Windows.Forms.Button();
		// One Import for the whole form, so that keys imported earlier stay known.
		private Import _Import = new Import();
		#endregion Felder

		#region Konstruktoren
		public ImportExportForm()
		{
			// Rows are stacked in enum order, each one Row.Height below the one before.
			foreach( ImportExportItemTyp ItemTyp in Enum.GetValues( typeof( ImportExportItemTyp ) ) )
			{
				ImportExportInfo Row = new ImportExportInfo();
				Row.ItemTyp = ItemTyp;
				Row.Location = new Point( 0, Rows.Count * Row.Height );
				Controls.Add( Row );
				Rows.Add( Row );
			}
			ButtonImport.Text = "Importieren";
			ButtonImport.Location = new Point( 8, Rows.Count * 24 + 8 );
			ButtonImport.Size = new Size( 160, 24 );
			ButtonImport.Click += new System.EventHandler( this.ButtonImport_Click );
			Controls.Add( ButtonImport );
			ClientSize = new Size( 800, ButtonImport.Bottom + 8 );
			Text = "Import/Export";
		}
		#endregion Konstruktoren

		[STAThread]
		static void Main()
		{
			Application.Run( new ImportExportForm() );
		}

		#region Ereignismethoden
		private void ButtonImport_Click(object sender, System.EventArgs e)
		{
			foreach( ImportExportInfo Row in Rows )
			{
				if( !Row.Checked )
					continue;
				string Text;
				try
				{
					Text = System.IO.File.ReadAllText( Row.File, System.Text.Encoding.Default );
				}
				catch( Exception ex )
				{
					MessageBox.Show( this, ex.Message, "Fehler", MessageBoxButtons.OK, MessageBoxIcon.Warning );
					// An unreadable file skips only its own row; the other checked rows still
					// import.
					continue;
				}
				// Lines are counted with the same StringReader.ReadLine loop that Import uses, so
				// Count equals the last line number Import assigns.
				int Count = 0;
				System.IO.StringReader r = new System.IO.StringReader( Text );
				while( r.ReadLine() != null )
					++Count;
				// ResetSuccessNumber comes first because Reset alone keeps adding to the successes
				// of earlier files.
				Row.ResetSuccessNumber();
				Row.Reset( Count );
				System.Threading.Thread th = _Import.ImportItems( Row.ItemTyp, Text );
				// The thread fills the exception list, so the list is read only after IsAlive
				// turns false; DoEvents keeps the form responsive in the meantime.
				while( th.IsAlive )
					Application.DoEvents();
				ArrayList Exceptions = (ArrayList)_Import.ImportExceptions[Row.ItemTyp];
				Hashtable Rejected = new Hashtable();
				foreach( ImportException ie in Exceptions )
					Rejected[ie.ImportLine.LineNumber] = ie;
				for( int LineNumber = 1; LineNumber <= Count; ++LineNumber )
					Row.Update( !Rejected.Contains( LineNumber ) );
				if( Exceptions.Count > 0 )
					new ImportLinesDialog( _Import, Row.ItemTyp ).ShowDialog( this );
			}
		}
		#endregion Ereignismethoden
	}
}
