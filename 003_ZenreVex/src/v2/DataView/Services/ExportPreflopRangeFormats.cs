namespace ZenreVex.DataView.Services
{
	public enum ExportPreflopRangeFormats
	{
		SimplePostflop = 1,
		PioSolver,
		CardrunnersEV
	}
}
