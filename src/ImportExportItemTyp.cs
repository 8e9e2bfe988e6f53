namespace DAL.ImportExport
{
	/// <summary>
	/// The categories of data that the import/export handles.
	/// </summary>
	public enum ImportExportItemTyp
	{
		Konstante,
		Adresse,
		KundenZusatzDaten,
		LieferantenZusatzDaten,
		Rechnungsanschriften,
		Kundeninfos,
		Artikel,
		InternetArtikel,
		ArtikelZusatzDaten,
		Einkaufpreise,
		Preisliste,
		Einkaufskonditionen,
		Verkaufskonditionen,
		VertreterProvisionen,
		ArtikelBatchnummern,
		ArtikelStaffelpreise,
		ArtikelFremdsprachen,
		Textbausteine,
		Activities
	}
}
