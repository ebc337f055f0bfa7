/*
 * Builds a repository rooted at a folder's full path, using the path provider's extension for T,
 * and fills it with the entity of each MultiEntityTreeItem<T> that GetAllChildren returns,
 * skipping all other items.
 */
using System.Linq;

using Common;

using ZenreVex.Model;
using System.Runtime.CompilerServices;

namespace ZenreVex.Common
{
	public class RepositoryLoadHelper
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static Repository<T> LoadRepositoryFromRootFolder<T>(MultiEntityRootFolder<T> rootFolder) where T : MultiEntity
		{
			Repository<T> rep = new Repository<T>(new SaveLoadObjectProto(), rootFolder.GetFullPath(), PathsProvider.GetExtension<T>(), PathsProvider.BinDirectory);

			rootFolder.GetAllChildren().OfType<MultiEntityTreeItem<T>>().ForEach(x => rep.AddObject(x.Entity));

			return rep;
		}
	}
}
