using System.Collections.Generic;
using ZenreVex.Import;
using ZenreVex.ParseAndProcess;

namespace ZenreVex.Database
{
	/// <summary>
	/// Collects light-parsed hands and stores them in the handhistory table in one COPY when the cache is flushed,
	/// marked with the current import number.
	/// </summary>
	public class SaveHandLightService : ISaveHandLightService
	{
		private readonly object _lock = new object();
		private List<HandLightParseResult> _cache = new List<HandLightParseResult>();

		public void AddHandToCache(HandLightParseResult hand)
		{
			lock (_lock)
				_cache.Add(hand);
		}

		public void FlushCache()
		{
			List<HandLightParseResult> hands;
			lock (_lock)
			{
				hands = _cache;
				_cache = new List<HandLightParseResult>();
			}

			if (hands.Count == 0)
				return;

			using (var saveService = new SaveHandLightServiceCopyIn(DatabaseService.GetIntValue(DatabaseService.ImportNumberKey)))
			{
				foreach (HandLightParseResult hand in hands)
					saveService.Write(hand);
			}
		}
	}
}
