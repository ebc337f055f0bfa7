using Microsoft.Practices.Prism.Events;


namespace ZenreVex.Import
{
	/// <summary>
	/// Сигнализирует о том что процесс ручного импорта остановлен
	/// </summary>
	public class ManualImportStopped : CompositePresentationEvent<object> { }
}
