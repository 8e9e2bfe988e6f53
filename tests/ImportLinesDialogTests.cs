/*
 * Drives ImportLinesDialog over a finished Import. Each rejected record appears as "Zeile ", a
 * five-digit line number and the line, and the status bar's two panels show the rejection text and
 * the column under the caret. Open joins the import thread before it builds the dialog, and Status
 * moves the caret and reads both panels. WhenShown lets a test answer a modal window that blocks
 * the click that opened it.
 */
using System;
using System.Windows.Forms;
using DAL.ImportExport;
using DAL.ImportExport.Forms;
using Xunit;

namespace DAL.ImportExport.Tests
{
	public class ImportLinesDialogTests
	{
		// Line 1 is imported; line 2 repeats its key and line 3 has none.
		private const string Lines = "K1;Muster;\nK1;Doppelt;\n;Leer;";

		private static ImportLinesDialog Open( string Text )
		{
			Import Import = new Import();
			// The thread fills the exception list, so Join makes sure the list is complete before
			// the dialog reads it.
			Import.ImportItems( ImportExportItemTyp.Adresse, Text ).Join();
			ImportLinesDialog Dialog = new ImportLinesDialog( Import, ImportExportItemTyp.Adresse );
			Dialog.Show();
			return Dialog;
		}

		private static string Status( ImportLinesDialog Dialog, int Caret )
		{
			Dialog.TextBox.Select( Caret, 0 );
			StatusBar Bar = (StatusBar)Dialog.Controls["StatusBar"];
			return Bar.Panels[0].Text + " | " + Bar.Panels[1].Text;
		}

		[Fact]
		public void ShowsTheRejectedRowsAndTheErrorUnderTheCaret()
		{
			using( ImportLinesDialog Dialog = Open( Lines ) )
			{
				Assert.Equal( "Fehler beim Import von Adressen", Dialog.Text );
				// Row 1 is 11 prefix characters, 11 line characters and '\n', so row 2 begins at
				// offset 23.
				Assert.Equal( "Zeile 00002K1;Doppelt;\nZeile 00003;Leer;\n", Dialog.Controls["TextBox"].Text );
				// Offset 11 is the first character after row 1's prefix, which gives column 1.
				Assert.Equal( "Schlüssel \"K1\" ist bereits importiert | Spalte 1", Status( Dialog, 11 ) );
				// Offset 23+13 is two characters into row 2's line, so the column is 3.
				Assert.Equal( "Datensatz ohne Schlüssel | Spalte 3", Status( Dialog, 23 + 13 ) );
				// Offset 23+4 lies inside the prefix, so the column panel is left empty but the
				// row's error still shows.
				Assert.Equal( "Datensatz ohne Schlüssel | ", Status( Dialog, 23 + 4 ) );
			}
		}

		[Fact]
		public void CaretAtTheEndOfARowBelongsToThatRow()
		{
			using( ImportLinesDialog Dialog = Open( Lines ) )
			{
				// Offset 22 follows the last of row 1's 11 line characters, which gives column 12,
				// and it still names row 1's error; offset 0 lies in the prefix.
				Assert.Equal( "Schlüssel \"K1\" ist bereits importiert | Spalte 12", Status( Dialog, 22 ) );
				Assert.Equal( "Schlüssel \"K1\" ist bereits importiert | ", Status( Dialog, 0 ) );
			}
		}

		// Runs Action on the form opened last, once the modal dialog that the caller opens next is up.
		private static Timer WhenShown( Action<Form> Action )
		{
			Timer Timer = new Timer();
			// A Windows Forms timer ticks through the message loop, and the modal dialog's own
			// loop keeps that running, so Tick fires while the dialog is open.
			Timer.Tick += delegate
			{
				// The timer is stopped first so the action runs only once, even if it outlasts an
				// interval.
				Timer.Stop();
				Action( Application.OpenForms[Application.OpenForms.Count - 1] );
			};
			Timer.Start();
			return Timer;
		}

		[Fact]
		public void BackslashesAndBracesShowAsTheLineHasThem()
		{
			using( ImportLinesDialog Dialog = Open( ";C:\\Bilder\\neu\\x.jpg;{Name};" ) )
				Assert.Equal( "Zeile 00001;C:\\Bilder\\neu\\x.jpg;{Name};\n", Dialog.Controls["TextBox"].Text );
		}

		[Fact]
		public void ReimportLeavesOnlyTheRowsThatStillFail()
		{
			using( ImportLinesDialog Dialog = Open( Lines ) )
			{
				Control Box = Dialog.Controls["TextBox"];
				Box.Text = "Zeile 00002K2;Doppelt;\nZeile 00003;Leer;\n";
				( (Button)Dialog.Controls["Panel"].Controls["ButtonImport"] ).PerformClick();
				// The edited K2 row now imports; ;Leer; fails again and is numbered 2, its place
				// in the reimported text.
				Assert.Equal( "Zeile 00002;Leer;\n", Box.Text );
				// A row cut into its prefix is not imported; a warning says so.
				string Caption = null;
				// This is ten characters, one short of the 11-character prefix.
				Box.Text = "Zeile 0000";
				using( WhenShown( delegate( Form Warning ) { Caption = Warning.Text; Warning.Close(); } ) )
					( (Button)Dialog.Controls["Panel"].Controls["ButtonImport"] ).PerformClick();
				Assert.Equal( "Fehler beim Datenimport", Caption );
			}
		}

		[Fact]
		public void SaveWritesTheRejectedLines()
		{
			// A fresh GUID name keeps separate runs from touching one another's file.
			string Path = System.IO.Path.Combine( System.IO.Path.GetTempPath(), Guid.NewGuid() + ".mls" );
			using( ImportLinesDialog Dialog = Open( Lines ) )
			// Once the save dialog is up, types the file name into its focused box and accepts.
			using( WhenShown( delegate( Form SaveDialog ) { SaveDialog.ActiveControl.Text = Path; SaveDialog.AcceptButton.PerformClick(); } ) )
				( (Button)Dialog.Controls["Panel"].Controls["Save"] ).PerformClick();
			// The saved file holds the rejected lines without their "Zeile" prefixes.
			Assert.Equal( new string[] { "K1;Doppelt;", ";Leer;" }, System.IO.File.ReadAllLines( Path ) );
			System.IO.File.Delete( Path );
		}
	}
}
