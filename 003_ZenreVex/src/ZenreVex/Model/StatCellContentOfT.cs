/*
 * Binds a stat cell to an entity of type T, adding that entity's own import filters and naming the
 * cell after the entity.
 */
using Common;
using ZenreVex.Common;
using ZenreVex.Model.Interfaces;
using System.Collections.Generic;
using System.Linq;
using ProtoBuf;

namespace ZenreVex.Model
{
    [ProtoContract]
    public class StatCellContent<T> : StatCellContent, IMultiEntityContainer<T>
        where T : MultiEntity
    {
        public StatCellContent() { }

        public StatCellContent(int entityId)
            : base(entityId) { }

        public override IEnumerable<int> GetFiltersToImport(bool includeAssignedPopups = true)
        {
            var content = EntityId.GetEntity<T>();
            // Only entities implementing IHasFiltersToImport add filters, and Union drops ids that
            // appear in both sequences.
            if (content is IHasFiltersToImport)
            {
                return ((IHasFiltersToImport)content)
                    .GetFiltersToImport(includeAssignedPopups)
                    .Union(base.GetFiltersToImport(includeAssignedPopups));
            }
            return base.GetFiltersToImport(includeAssignedPopups);
        }

        public override string ToString()
        {
            var t = Workflow.Get<Repository<T>>()?.GetById(EntityId) as MultiEntity;

            // A missing repository, entity or name falls back to the type and id, e.g. "Foo, id=7"
            // for T named Foo and EntityId 7.
            return t?.Name == null
                ? $"{typeof(T).Name}, id={EntityId}"
                : t.Name;
        }
    }
}
