/*
 * Shows one import or export item type as a single row: a check box captioned by the type, a file
 * text box, a progress bar and success and failure counts. A caller sets ItemTyp to caption the
 * box, calls Reset with the expected count before a run, then calls Update once per processed
 * item. Reset and Update both end in UpdateView, which copies the counters into the labels and
 * progress bar and repaints them at once. The success count survives Reset and is cleared only by
 * ResetSuccessNumber.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using DAL.ImportExport;


namespace DAL.ImportExport.Forms
{
	public class ImportExportInfo : System.Windows.Forms.UserControl
	{
		#region Felder
		/// <summary>
		/// Expected total for the current run, which also becomes the progress bar maximum; zero
		/// hides the success label.
		/// </summary>
		private int ItemCount = 0;
		private int Number = 0;
		private int SuccessNumber = 0;
		private int FailNumber = 0;
		protected System.Windows.Forms.CheckBox CheckBoxImportExport;
		protected System.Windows.Forms.TextBox TextBoxFile;
		protected System.Windows.Forms.Label LabelSuccess;
		protected System.Windows.Forms.ProgressBar ProgressBar;
		protected System.Windows.Forms.Label LabelFail;
		/// <summary>
		/// The constructor never runs the ItemTyp setter, so the check box caption stays empty
		/// until a caller assigns ItemTyp, even for this default.
		/// </summary>
		private ImportExportItemTyp _ImportExportItemTyp = ImportExportItemTyp.Adresse;
		#endregion Felder

		#region Konstruktoren
		public ImportExportInfo()
		{
			InitializeComponent();
			// Runs with all counters at zero, so both count labels start hidden and the progress
			// bar starts empty.
			UpdateView();
		}
		#endregion Konstruktoren

		#region InitializeComponent
		private void InitializeComponent()
		{
			this.CheckBoxImportExport = new System.Windows.Forms.CheckBox();
			this.TextBoxFile = new System.Windows.Forms.TextBox();
			this.LabelSuccess = new System.Windows.Forms.Label();
			this.ProgressBar = new System.Windows.Forms.ProgressBar();
			this.LabelFail = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// CheckBoxImportExport
			// 
			this.CheckBoxImportExport.Name = "CheckBoxImportExport";
			this.CheckBoxImportExport.Size = new System.Drawing.Size(168, 24);
			this.CheckBoxImportExport.TabIndex = 83;
			this.CheckBoxImportExport.CheckedChanged += new System.EventHandler(this.CheckBoxImportExport_CheckedChanged);
			// 
			// TextBoxFile
			// 
			this.TextBoxFile.Enabled = false;
			this.TextBoxFile.Location = new System.Drawing.Point(176, 0);
			this.TextBoxFile.Name = "TextBoxFile";
			this.TextBoxFile.Size = new System.Drawing.Size(264, 22);
			this.TextBoxFile.TabIndex = 84;
			this.TextBoxFile.Text = "";
			// 
			// LabelSuccess
			// 
			this.LabelSuccess.Location = new System.Drawing.Point(704, 0);
			this.LabelSuccess.Name = "LabelSuccess";
			this.LabelSuccess.Size = new System.Drawing.Size(48, 24);
			this.LabelSuccess.TabIndex = 87;
			this.LabelSuccess.Text = "0";
			this.LabelSuccess.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// ProgressBar
			// 
			this.ProgressBar.Location = new System.Drawing.Point(472, 4);
			this.ProgressBar.Name = "ProgressBar";
			this.ProgressBar.Size = new System.Drawing.Size(208, 16);
			this.ProgressBar.TabIndex = 85;
			// 
			// LabelFail
			// 
			this.LabelFail.ForeColor = System.Drawing.Color.Red;
			this.LabelFail.Location = new System.Drawing.Point(752, 0);
			this.LabelFail.Name = "LabelFail";
			this.LabelFail.Size = new System.Drawing.Size(48, 24);
			this.LabelFail.TabIndex = 86;
			this.LabelFail.Text = "0";
			this.LabelFail.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// ImportExportInfo
			// 
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
				this.LabelSuccess,
				this.ProgressBar,
				this.LabelFail,
				this.CheckBoxImportExport,
				this.TextBoxFile});
			this.Name = "ImportExportInfo";
			this.Size = new System.Drawing.Size(800, 24);
			this.ResumeLayout(false);
		}
		#endregion InitializeComponent

		#region Ereignissmethoden
		private void CheckBoxImportExport_CheckedChanged(object sender, System.EventArgs e)
		{
			// The text box starts disabled, so the file name can be edited only while the type is
			// ticked; assigning Checked from code also lands here when the value changes.
			TextBoxFile.Enabled = CheckBoxImportExport.Checked;
            ProgressBar.Enabled = CheckBoxImportExport.Checked;
        }
		#endregion Ereignissmethoden
		#region Eigenschaften
		public ImportExportItemTyp ItemTyp
		{
			get
			{
				return _ImportExportItemTyp;
			}
			set
			{
				_ImportExportItemTyp = value;

				switch( _ImportExportItemTyp )
				{
					case ImportExportItemTyp.Konstante:
						CheckBoxImportExport.Text = "Konstanten";
						break;
					case ImportExportItemTyp.Adresse:
						CheckBoxImportExport.Text = "Adressen";
						break;
					case ImportExportItemTyp.KundenZusatzDaten:
						CheckBoxImportExport.Text = "Kundenzusatzdaten";
						break;
					case ImportExportItemTyp.LieferantenZusatzDaten:
						CheckBoxImportExport.Text = "Lieferantenzusatzdaten";
						break;
					case ImportExportItemTyp.Rechnungsanschriften:
						CheckBoxImportExport.Text = "Rechnungsanschriften";
						break;
					case ImportExportItemTyp.Kundeninfos:
						CheckBoxImportExport.Text = "Kundeninfo";
						break;
					case ImportExportItemTyp.Artikel:
						CheckBoxImportExport.Text = "Artikel";
						break;
					case ImportExportItemTyp.InternetArtikel:
						CheckBoxImportExport.Text = "Internetartikel";
						break;
					case ImportExportItemTyp.ArtikelZusatzDaten:
						CheckBoxImportExport.Text = "Artikelzusatzdaten";
						break;
					case ImportExportItemTyp.Einkaufpreise:
						CheckBoxImportExport.Text = "Einkaufspreise";
						break;
					case ImportExportItemTyp.Preisliste:
						CheckBoxImportExport.Text = "Preislisten";
						break;
					case ImportExportItemTyp.Einkaufskonditionen:
						CheckBoxImportExport.Text = "Einkaufskonditionen";
						break;
					case ImportExportItemTyp.Verkaufskonditionen:
						CheckBoxImportExport.Text = "Verkaufskonditionen";
						break;
					case ImportExportItemTyp.VertreterProvisionen:
						CheckBoxImportExport.Text = "Vertreterprovisionen";
						break;
                    case ImportExportItemTyp.ArtikelBatchnummern:
                        CheckBoxImportExport.Text = "Artikelbatchnummern";
                        break;
                    case ImportExportItemTyp.ArtikelStaffelpreise:
                        CheckBoxImportExport.Text = "Artikelstaffelpreise";
                        break;
                    case ImportExportItemTyp.ArtikelFremdsprachen:
                        CheckBoxImportExport.Text = "Artikelfremdsprachen";
                        break;
                    case ImportExportItemTyp.Textbausteine:
                        CheckBoxImportExport.Text = "Textbausteine";
                        break;
                    case ImportExportItemTyp.Activities:
                        CheckBoxImportExport.Text = "Aktivitäten";
                        break;
                    // An unlisted type gets a placeholder caption and a disabled check box; no
                    // branch sets Enabled back to true, so a later valid type leaves the box
                    // disabled.
                    default:
					CheckBoxImportExport.Text = "XXXXXX";
					CheckBoxImportExport.Enabled = false;
					break;
				}
			}
		}
		
		public void ResetSuccessNumber()
		{
			SuccessNumber = 0;
		}

		public string File
		{
			get
			{
				return TextBoxFile.Text;
			}
			set
			{
				TextBoxFile.Text = value;
			}
		}
		
		public bool Checked
		{
			get
			{
				return CheckBoxImportExport.Checked;
			}
			set
			{
				CheckBoxImportExport.Checked = value;
			}
		}
		#endregion Eigenschaften
		
		#region Öffentliche Methoden
		/// <summary>
		/// Clears the processed and failed counts and sets the new total, but keeps SuccessNumber,
		/// so successes add up across runs until ResetSuccessNumber is called.
		/// </summary>
		public void Reset( int ItemCount )
		{
			this.ItemCount = ItemCount;
			Number = 0;
			FailNumber = 0;
			UpdateView();
		}

		public void Update( bool Success )
		{
			++Number;
			if( Success )
				++SuccessNumber;
			else
				++FailNumber;
			UpdateView();
		}
		#endregion Öffentliche Methoden
		
		#region UpdateView
		private void UpdateView()
		{
			LabelSuccess.Text = SuccessNumber.ToString();
			LabelFail.Text = FailNumber.ToString();
			LabelFail.Visible = FailNumber != 0;
			LabelSuccess.Visible = ItemCount != 0;
			ProgressBar.Maximum = ItemCount;
			// Caps the value at the maximum once more items are reported than expected; for
			// example, ItemCount 10 and Number 12 give a value of 10.
			ProgressBar.Value = Number <= ItemCount ? Number : ProgressBar.Maximum;
			// The explicit refreshes repaint the counts and bar right away instead of waiting for
			// the next paint message.
			LabelSuccess.Refresh();
			LabelFail.Refresh();
			ProgressBar.Refresh();
		}
		#endregion UpdateView
	}
}
