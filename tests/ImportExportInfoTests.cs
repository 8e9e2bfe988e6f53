/*
 * Checks ImportExportInfo through its child controls, which are found by name: the caption and
 * enabled state that ItemTyp sets, the file box that follows Checked, and the success and failure
 * counters that Reset and Update drive.
 */
using System;
using System.Windows.Forms;
using DAL.ImportExport;
using DAL.ImportExport.Forms;
using Xunit;

namespace DAL.ImportExport.Tests
{
	public class ImportExportInfoTests
	{
		[Fact]
		public void ItemTypSetsTheCaptionAndDisablesAnUnknownType()
		{
			ImportExportInfo Info = new ImportExportInfo();
			CheckBox Box = (CheckBox)Info.Controls["CheckBoxImportExport"];
			Info.ItemTyp = ImportExportItemTyp.Activities;
			Assert.Equal( "Aktivitäten", Box.Text );
			Assert.True( Box.Enabled );
			// 99 is outside the enum, so the row shows a placeholder caption and its box cannot be
			// checked.
			Info.ItemTyp = (ImportExportItemTyp)99;
			Assert.Equal( "XXXXXX", Box.Text );
			Assert.False( Box.Enabled );
		}

		[Fact]
		public void CheckingTheRowEnablesItsFileBox()
		{
			ImportExportInfo Info = new ImportExportInfo();
			Assert.False( Info.Controls["TextBoxFile"].Enabled );
			Info.Checked = true;
			Assert.True( Info.Controls["TextBoxFile"].Enabled );
		}

		[Fact]
		public void ResetAndUpdateShowTheCounts()
		{
			ImportExportInfo Info = new ImportExportInfo();
			Control Success = Info.Controls["LabelSuccess"];
			Control Fail = Info.Controls["LabelFail"];
			Assert.False( Success.Visible );
			// After Reset(2) and one success the label shows "1"; the failure label stays hidden
			// until a failure is counted.
			Info.Reset( 2 );
			Info.Update( true );
			Assert.Equal( "1", Success.Text );
			Assert.True( Success.Visible );
			Assert.False( Fail.Visible );
			Info.Update( false );
			Info.Update( false );
			Assert.Equal( "2", Fail.Text );
			Assert.True( Fail.Visible );
			Assert.Equal( 2, ( (ProgressBar)Info.Controls["ProgressBar"] ).Value );
			// Successes add up across Reset until ResetSuccessNumber.
			Info.Reset( 1 );
			Info.Update( true );
			Assert.Equal( "2", Success.Text );
			Assert.False( Fail.Visible );
			Info.ResetSuccessNumber();
			Info.Reset( 0 );
			Assert.Equal( "0", Success.Text );
			Assert.False( Success.Visible );
		}
	}
}
