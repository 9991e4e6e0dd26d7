/// <summary>
/// Nine load modes numbered 0 to 8, with localLoad first as the default.
/// </summary>
public enum ELoadRequestVoLoadType{
	localLoad,
	updateLoad,
	update,
	forceDownloadCsvLoad,
	forceDownloadCsv,
	forceDownloadArtLoad,
	forceDownloadArt,
    streamLoad,
    stream,
}
