using Common;
using Common.ObjectCopier;
using ZenreVex.Common;

namespace ZenreVex.Model
{
	public partial class ModelModule
	{
		/// <summary>
		/// Registers the factory of an entity loaded with sub categories, as the filters' one is: the trees' create
		/// and clone commands and the editors ask for it once its repository is registered.
		/// </summary>
		private static void RegisterFactory<T>()
			where T : MultiEntity, new()
		{
			var factory = new FactoryWithDialogs<T>(new ObjectCopierProto(), GlobalConfig.AllowCreateBaseEntities);
			Workflow.RegisterInstance<Factory<T>>(factory);
			Workflow.RegisterInstance<FactoryWithDialogs<T>>(factory);
		}
	}
}
