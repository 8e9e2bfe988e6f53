/*
 * Shows the lines of one item type that failed to import, lets the user edit and re-import them,
 * and saves the failed raw lines to a file. The constructor builds the title, then UpdateTextBox
 * renders each exception's line as RTF behind a "Zeile" prefix with a five-digit line number. That
 * 11-character prefix is the layout that the other code relies on. The selection handler and
 * ProcessDialogKey measure columns after it and read the line number from it, and the re-import
 * button strips it before calling ImportItems. After a re-import, the text is rebuilt from the
 * same exception list.
 */
using System;
using System.Drawing;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

namespace DAL.ImportExport.Forms
{
	public class ImportLinesDialog : System.Windows.Forms.Form
	{
		#region Felder
		private System.Windows.Forms.StatusBar StatusBar;
		private System.Windows.Forms.StatusBarPanel Fehlerbeschreibung;
		private System.Windows.Forms.StatusBarPanel Spalte;
		public System.Windows.Forms.RichTextBox TextBox;
		private System.Windows.Forms.Panel Panel;
		private System.Windows.Forms.Button ButtonImport;
		private System.Windows.Forms.Button Save;
		private ImportExportItemTyp ItemTyp;
		/// <summary>
		/// Source of the exception lists that every method reads; it stays null with the
		/// parameterless constructor, which never builds the text.
		/// </summary>
		private Import _Import = null;
		#endregion Felder

		#region Konstruktoren
		public ImportLinesDialog()
		{
			InitializeComponent();
		}

		public ImportLinesDialog( Import _Import, ImportExportItemTyp ItemTyp ) : this()
		{
			this.Text = "Fehler beim Import von ";
			// There is no default branch, so an unlisted type leaves the title ending in "von ".
			switch( ItemTyp )
			{
				case ImportExportItemTyp.Konstante:
					this.Text += "Konstanten";
					break;
				case ImportExportItemTyp.Adresse:
					this.Text += "Adressen";
					break;
				case ImportExportItemTyp.KundenZusatzDaten:
					this.Text += "Kundenzusatzdaten";
					break;
				case ImportExportItemTyp.LieferantenZusatzDaten:
					this.Text += "Lieferantenzusatzdaten";
					break;
				case ImportExportItemTyp.Rechnungsanschriften:
					this.Text += "Rechnungsanschriften";
					break;
				case ImportExportItemTyp.Kundeninfos:
					this.Text += "Kundeninfo";
					break;
				case ImportExportItemTyp.Artikel:
					this.Text += "Artikel";
					break;
				case ImportExportItemTyp.InternetArtikel:
					this.Text += "Internetartikel";
					break;
				case ImportExportItemTyp.ArtikelZusatzDaten:
					this.Text += "Artikelzusatzdaten";
					break;
				case ImportExportItemTyp.Einkaufpreise:
					this.Text += "Einkaufspreise";
					break;
				case ImportExportItemTyp.Preisliste:
					this.Text += "Preislisten";
					break;
				case ImportExportItemTyp.Einkaufskonditionen:
					this.Text += "Einkaufskonditionen";
					break;
				case ImportExportItemTyp.Verkaufskonditionen:
					this.Text += "Verkaufskonditionen";
					break;
				case ImportExportItemTyp.VertreterProvisionen:
					this.Text += "Vertreterprovisionen";
					break;
                case ImportExportItemTyp.ArtikelBatchnummern:
                    this.Text += "Artikelbatchnummern";
                    break;
                case ImportExportItemTyp.ArtikelStaffelpreise:
                    this.Text += "Artikelstaffelpreise";
                    break;
                case ImportExportItemTyp.ArtikelFremdsprachen:
                    this.Text += "Artikelfremdsprachen";
                    break;
                case ImportExportItemTyp.Textbausteine:
                    this.Text += "Textbausteine";
                    break;
                case ImportExportItemTyp.Activities:
                    this.Text += "Aktivitäten";
                    break;
            }
            this._Import = _Import;
			this.ItemTyp = ItemTyp;
			UpdateTextBox();
		}
		#endregion Konstruktoren

		#region Methoden
		private void UpdateTextBox()
		{
			System.IO.Stream s = new System.IO.MemoryStream();
			System.IO.StreamWriter w = new System.IO.StreamWriter( s, System.Text.Encoding.Default );
			// The header sets Courier as the only font and a three-entry color table; highlight1
			// to highlight3 below index into those entries.
			w.Write( "{\\rtf1\\ansi\\ansicpg1252\\deff0\\deflang1031{\\fonttbl{\\f0\\fswiss\\fcharset2 Courier}}{\\colortbl ;\\red204\\green255\\blue204;\\red204\\green204\\blue255;\\red255\\green204\\blue204;}" );
			// Exceptions without an ImportLine are skipped here, in the selection handler and when
			// saving, because they have no line to show or write.
			foreach( ImportException ie in (ArrayList)_Import.ImportExceptions[ItemTyp] )
			{
				if(ie.ImportLine==null)
				{
					continue;
				}
				w.Write( "\\fs16\\highlight3 Zeile " + ie.ImportLine.LineNumber.ToString("00000") );
				// Fields alternate between highlight2 and highlight1, starting with highlight2;
				// only the color change separates adjacent fields, since nothing else is written
				// between them.
				bool f = false;
				foreach( string s1 in ie.ImportLine.Items )
				{
					// Every backslash and brace is escaped so field text does not act as RTF control
					// words or groups.
					w.Write( (f?"\\highlight1 ":"\\highlight2 ") + s1.Replace( "\\", "\\\\" ).Replace( "{", "\\{" ).Replace( "}", "\\}" ) );
					f = !f;
				}
				w.Write( "\\par\n" );
			}
			w.Write( "}" );
			// The writer buffers its output, so it must be flushed before the stream is rewound
			// and loaded, or the box would receive incomplete RTF.
			w.Flush();
			s.Seek( 0, System.IO.SeekOrigin.Begin );
			TextBox.LoadFile( s, RichTextBoxStreamType.RichText );
			TextBox.Select( 0, 0 );
            w.Close();
		}
		#endregion Methoden

		#region InitializeComponent
		private void InitializeComponent()
		{
			this.StatusBar = new System.Windows.Forms.StatusBar();
			this.Fehlerbeschreibung = new System.Windows.Forms.StatusBarPanel();
			this.Spalte = new System.Windows.Forms.StatusBarPanel();
			this.TextBox = new System.Windows.Forms.RichTextBox();
			this.Panel = new System.Windows.Forms.Panel();
			this.Save = new System.Windows.Forms.Button();
			this.ButtonImport = new System.Windows.Forms.Button();
			((System.ComponentModel.ISupportInitialize)(this.Fehlerbeschreibung)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.Spalte)).BeginInit();
			this.Panel.SuspendLayout();
			this.SuspendLayout();
			// 
			// StatusBar
			// 
			this.StatusBar.Location = new System.Drawing.Point(0, 540);
			this.StatusBar.Name = "StatusBar";
			this.StatusBar.Panels.AddRange(new System.Windows.Forms.StatusBarPanel[] {
			this.Fehlerbeschreibung,
			this.Spalte});
			this.StatusBar.ShowPanels = true;
			this.StatusBar.Size = new System.Drawing.Size(848, 20);
			this.StatusBar.TabIndex = 1;
			// 
			// Fehlerbeschreibung
			// 
			this.Fehlerbeschreibung.AutoSize = System.Windows.Forms.StatusBarPanelAutoSize.Spring;
			this.Fehlerbeschreibung.BorderStyle = System.Windows.Forms.StatusBarPanelBorderStyle.None;
			this.Fehlerbeschreibung.Name = "Fehlerbeschreibung";
			this.Fehlerbeschreibung.Text = "StatusBarPanel";
			this.Fehlerbeschreibung.Width = 681;
			// 
			// Spalte
			// 
			this.Spalte.Alignment = System.Windows.Forms.HorizontalAlignment.Right;
			this.Spalte.BorderStyle = System.Windows.Forms.StatusBarPanelBorderStyle.None;
			this.Spalte.MinWidth = 150;
			this.Spalte.Name = "Spalte";
			this.Spalte.Text = "Spalte";
			this.Spalte.Width = 150;
			// 
			// TextBox
			// 
			this.TextBox.Dock = System.Windows.Forms.DockStyle.Fill;
			this.TextBox.Font = new System.Drawing.Font("Courier New", 7.8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.TextBox.Location = new System.Drawing.Point(0, 21);
			this.TextBox.Name = "TextBox";
			this.TextBox.Size = new System.Drawing.Size(848, 519);
			this.TextBox.TabIndex = 2;
			this.TextBox.Text = "";
			this.TextBox.WordWrap = false;
			this.TextBox.SelectionChanged += new System.EventHandler(this.TextBox_SelectionChanged);
			// 
			// Panel
			// 
			this.Panel.Controls.Add(this.Save);
			this.Panel.Controls.Add(this.ButtonImport);
			this.Panel.Dock = System.Windows.Forms.DockStyle.Top;
			this.Panel.Location = new System.Drawing.Point(0, 0);
			this.Panel.Name = "Panel";
			this.Panel.Size = new System.Drawing.Size(848, 21);
			this.Panel.TabIndex = 3;
			// 
			// Save
			// 
			this.Save.Dock = System.Windows.Forms.DockStyle.Right;
			this.Save.Location = new System.Drawing.Point(588, 0);
			this.Save.Name = "Save";
			this.Save.Size = new System.Drawing.Size(260, 21);
			this.Save.TabIndex = 1;
			this.Save.Text = "Fehlgeschlagene Datensätze speichern...";
			this.Save.Click += new System.EventHandler(this.Save_Click);
			// 
			// ButtonImport
			// 
			this.ButtonImport.Dock = System.Windows.Forms.DockStyle.Left;
			this.ButtonImport.Location = new System.Drawing.Point(0, 0);
			this.ButtonImport.Name = "ButtonImport";
			this.ButtonImport.Size = new System.Drawing.Size(333, 21);
			this.ButtonImport.TabIndex = 0;
			this.ButtonImport.Text = "Daten erneut importieren";
			this.ButtonImport.Click += new System.EventHandler(this.ButtonImport_Click);
			// 
			// ImportLinesDialog
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(848, 560);
			this.Controls.Add(this.TextBox);
			this.Controls.Add(this.Panel);
			this.Controls.Add(this.StatusBar);
			this.Name = "ImportLinesDialog";
			this.Text = "ImportLinesDialog";
			((System.ComponentModel.ISupportInitialize)(this.Fehlerbeschreibung)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.Spalte)).EndInit();
			this.Panel.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion InitializeComponent

		#region ProcessDialogKey
		protected override bool ProcessDialogKey(Keys keyData)
		{
			// Enter is reported as handled while the text box is active, so it never reaches the
			// base dialog-key processing.
			if( keyData == Keys.Return && this.ActiveControl == TextBox )
				return true;
			// Same column math as in the selection handler: while the text box is active, a caret inside
			// the 11-character prefix swallows the key, which keeps the line number from being edited.
			int start = TextBox.Text.LastIndexOf( "\n", Math.Max( TextBox.SelectionStart - 1, 0 ), TextBox.SelectionStart );
			start = start == -1 ? 0 : start + 1;
			int col = TextBox.SelectionStart - start - 11;
			if( col < 0 && this.ActiveControl == TextBox )
				return true;
			return base.ProcessDialogKey( keyData );
		}
		#endregion ProcessDialogKey
		
		#region Ereignismethoden
		private void TextBox_SelectionChanged(object sender, System.EventArgs e)
		{
			try
			{
				// The search runs back from the character before the caret to the previous
				// newline. For example, after a 13-character first line the newline sits at 13, so
				// a caret at 25 gives start 14 and col 0 ("Spalte 1"), while a caret at 20 gives
				// col -5 and a blank column.
				int start = TextBox.Text.LastIndexOf( "\n", Math.Max( TextBox.SelectionStart - 1, 0 ), TextBox.SelectionStart );
				start = start == -1 ? 0 : start + 1;
				int col = TextBox.SelectionStart - start - 11;
				Spalte.Text = col < 0 ? "" : "Spalte " + ( col + 1 ).ToString();
				// Reads the five digits after "Zeile " at the line start; short or non-numeric
				// text throws, and the catch clears the description while the column text set
				// above remains.
				int LineNumber = int.Parse( TextBox.Text.Substring( start + "Zeile ".Length, 5 ) );
				// The first exception with that line number supplies the description; if none
				// matches, the previous description stays.
				foreach( ImportException ie in (ArrayList)_Import.ImportExceptions[ItemTyp] )
				{
					if(ie.ImportLine==null)
					{
						continue;
					}
					if( ie.ImportLine.LineNumber == LineNumber )
					{
						Fehlerbeschreibung.Text = ie.Description;
						break;
					}
				}
			}
			catch( Exception )
			{
				Fehlerbeschreibung.Text = "";
			}
		}

		private void ButtonImport_Click(object sender, System.EventArgs e)
		{
			System.Text.StringBuilder SB = new System.Text.StringBuilder( TextBox.Text.Length );
			System.IO.StringReader r = new System.IO.StringReader( TextBox.Text );
			string s;
			Cursor = Cursors.WaitCursor;
			try
			{
				// Each line loses its 11-character prefix; a shorter line throws, which skips the
				// import and goes to the message box below.
				while( ( s = r.ReadLine() ) != null )
					SB.Append( s.Substring( 11 ) + "\n" );
				// ImportItems returns a thread, and pumping messages until it ends keeps the
				// window responsive while the wait cursor shows.
				System.Threading.Thread th = _Import.ImportItems( ItemTyp, SB.ToString() );
				while( th.IsAlive )
					Application.DoEvents();
				Cursor = Cursors.Default;
				// Rebuilds the text from this type's exception list as the import left it.
				UpdateTextBox();
			}
			catch( Exception ex )
			{
				Cursor = Cursors.Default;
				MessageBox.Show( null, ex.Message, "Fehler beim Datenimport", MessageBoxButtons.OK, MessageBoxIcon.Warning );
			}
		}
		
		private void Save_Click(object sender, System.EventArgs e)
		{
			SaveFileDialog d = new SaveFileDialog();
			d.Filter = "Nordwerk Import/Export Dateien (*.mls)|*.mls|Text Dateien (*.txt)|*.txt|Alle Dateien (*.*)|*.*";
			d.FilterIndex = 0;
			d.OverwritePrompt = true;
			if( d.ShowDialog( this ) != DialogResult.OK )
				return;
			try
			{
				System.IO.StreamWriter w = new System.IO.StreamWriter( d.FileName, false, System.Text.Encoding.Default );
				// Writes each failed record's original Line, not the edited text from the box.
				foreach( ImportException ie in (ArrayList)_Import.ImportExceptions[ItemTyp] )
				{
					if(ie.ImportLine==null)
					{
						continue;
					}
					w.WriteLine( ie.ImportLine.Line );
				}
				w.Flush();
				w.Close();
			}
			catch( Exception ex )
			{
				MessageBox.Show( this, ex.Message, "Fehler", MessageBoxButtons.OK, MessageBoxIcon.Warning );
			}
		}
		#endregion Ereignismethoden
	}
}
