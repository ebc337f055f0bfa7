using Microsoft.Practices.Prism.Events;


namespace ZenreVex.Import
{
	/// <summary>
	/// Сигнализирует о том что запущен процесс ручного импорта
	/// </summary>
	public class ManualImportStarted : CompositePresentationEvent<object> { }
}
