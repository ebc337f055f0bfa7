namespace ZenreVex.ParseAndProcess.Parsers
{
	public partial class StringReader
	{
		/// <summary>
		///     Reads <paramref name="stroke"/> from its start; what it reads about the hand goes to <paramref name="handParseResult"/>
		/// </summary>
		public StringReader(string stroke, HandParseResult handParseResult = null)
		{
			Stroke = stroke;
			HandParseResult = handParseResult;
		}
	}
}
