/*
 * Caches one converted proxy per entity id, each held in an ObjectReference whose Value is
 * replaced in place when that entity is saved, so callers holding the reference see the update.
 * Proxies are built on first request, and every cache access is serialized on LockObject.
 */
namespace ZenreVex.Model
{
	#region Using Directives

using System.Collections.Generic;

using global::Common;

using ZenreVex.Common;

#endregion
public class MultiEntityProxyProvider<T, TProxy> where T : MultiEntity where TProxy : class
	{
		protected readonly IConverter<T, TProxy> Converter;

		public Dictionary<int, ObjectReference<TProxy>> Proxies;

		protected readonly object LockObject;


		public MultiEntityProxyProvider(IConverter<T, TProxy> converter)
		{
			Proxies = new Dictionary<int, ObjectReference<TProxy>>();
			LockObject = new object();
			Converter = converter;
			Workflow.EventAggregator.GetEvent<MultiEntitySaved<T>>().Subscribe(OnEntitySaved);
		}

		private void OnEntitySaved(T entity)
		{
			lock (LockObject)
			{
				ObjectReference<TProxy> renderingInfoProxy = null;
				// Saves of entities that were never requested are ignored; only cached references
				// are refreshed.
				if (Proxies.TryGetValue(entity.Id, out renderingInfoProxy))
				{
					renderingInfoProxy.Value = Converter.Convert(entity);
				}
			}
		}

		public TProxy GetProxy(int entityId)
		{
			var reference = GetProxyReference(entityId);
			return reference == null ? null : reference.Value;
		}

		public ObjectReference<TProxy> GetProxyReference(int entityId)
		{
			lock (LockObject)
			{
				ObjectReference<TProxy> proxy = null;
				if (Proxies.TryGetValue(entityId, out proxy))
				{
					return proxy;
				}
				// A missing entity yields null and is not cached, so a later request looks it up
				// again.
				T entity = entityId.GetEntity<T>();
				if (entity == null)
				{
					return null;
				}
				proxy = new ObjectReference<TProxy>(Converter.Convert(entity));
				Proxies.Add(entityId, proxy);
				return proxy;
			}
		}

		public void Clear()
		{
			lock (LockObject)
			{
				Proxies.Clear();
			}
		}
}
}
