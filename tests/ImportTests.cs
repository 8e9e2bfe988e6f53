/*
 * Checks Import.ImportItems after Join, once the thread has filled the lists. The tests cover
 * which lines are rejected and why, and how a rejected line is kept. They also check that keys
 * persist per type across runs, while each run replaces its own type's exception list.
 */
using System;
using System.Collections;
using DAL.ImportExport;
using Xunit;

// The Windows Forms tests share one X display, so the tests run one at a time.
[assembly: CollectionBehavior( DisableTestParallelization = true )]

namespace DAL.ImportExport.Tests
{
	public class ImportTests
	{
		[Fact]
		public void RejectsEmptyAndRepeatedKeysWithTheirLines()
		{
			Import Import = new Import();
			Import.ImportItems( ImportExportItemTyp.Adresse, "K1;Muster;\n;Leer;\nK1;Doppelt;Berlin" ).Join();
			ArrayList Exceptions = (ArrayList)Import.ImportExceptions[ImportExportItemTyp.Adresse];
			Assert.Equal( 2, Exceptions.Count );
			ImportException Empty = (ImportException)Exceptions[0];
			Assert.Equal( 2, Empty.ImportLine.LineNumber );
			Assert.Equal( "Datensatz ohne Schlüssel", Empty.Description );
			ImportException Repeated = (ImportException)Exceptions[1];
			Assert.Equal( 3, Repeated.ImportLine.LineNumber );
			Assert.Contains( "\"K1\"", Repeated.Description );
			Assert.Equal( new string[] { "K1;", "Doppelt;", "Berlin" }, Repeated.ImportLine.Items.ToArray( typeof( string ) ) );
			Assert.Equal( "K1;Doppelt;Berlin", Repeated.ImportLine.Line );
		}

		[Fact]
		public void LaterRunsKnowTheKeysOfTheirTypeAndReplaceTheList()
		{
			Import Import = new Import();
			Import.ImportItems( ImportExportItemTyp.Adresse, "K1;\n;" ).Join();
			Import.ImportItems( ImportExportItemTyp.Adresse, "K2;\nK1;" ).Join();
			// Keys are kept per type, so K1 is new for Artikel.
			Import.ImportItems( ImportExportItemTyp.Artikel, "K1;" ).Join();
			ArrayList Exceptions = (ArrayList)Import.ImportExceptions[ImportExportItemTyp.Adresse];
			Assert.Equal( 2, ( (ImportException)Assert.Single( Exceptions ) ).ImportLine.LineNumber );
			Assert.Empty( (ArrayList)Import.ImportExceptions[ImportExportItemTyp.Artikel] );
		}
	}
}
