/*
 * Resolves integer ids to MultiEntity objects through the Repository<T> registered with Workflow.
 * Most calls look the repository up on each use, while GetFilter goes through the lazily cached
 * FiltersRep. It also builds unique clone names and file names from an entity's Name, Id and lock
 * state.
 */
using System;
using System.CodeDom;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using Common;
using ZenreVex.Model;

namespace ZenreVex.Common
    {
    public static class MultyEntityExtensions
        {
        /// <summary>
        /// Lazy resolves the Filter repository on the first Value access and reuses that instance
        /// afterwards, so the repository must be registered with Workflow before the first
        /// GetFilter call.
        /// </summary>
        public static Lazy<Repository<Filter>> FiltersRep = new Lazy<Repository<Filter>>(Workflow.GetOrThrow<Repository<Filter>>);

        #region IsValidEntityId
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool IsValidEntityId<T>(this int id)
            where T : MultiEntity
            {
            // An id counts as valid exactly when the repository's GetById returns non-null.
            return Workflow.GetOrThrow<Repository<T>>().GetById(id) != null;
            }
        #endregion IsValidEntityId
        #region GetByIdOrThrow

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static T GetEntityOrThrow<T>(this int id)
            where T : MultiEntity
            {
            return Workflow.GetOrThrow<Repository<T>>().GetByIdOrThrow(id);
            }
        #endregion GetByIdOrThrow
        #region GetById

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static T GetEntity<T>(this int id)
            where T : MultiEntity
            {
            return Workflow.GetOrThrow<Repository<T>>().GetById(id);
            }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Filter GetFilter(this int id)
            {
            return FiltersRep.Value.GetById(id);
            }
        #endregion GetById
        #region SaveEntity
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static T SaveEntity<T>(this T obj)
            where T : MultiEntity
            {
            // Uses Workflow.Get rather than the GetOrThrow used by the lookups, and returns the
            // same object for chaining.
            Workflow.Get<Repository<T>>().SaveObject(obj);
            return obj;
            }
        #endregion SaveEntity
        #region GetEntityTypeName

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string GetEntityTypeName<T>(this T obj)
            where T : MultiEntity
            {
            return "not implemented";
            }
        #endregion GetEntityTypeName

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static IEnumerable<T> GetEntities<T>(this IEnumerable<int> en) where T : MultiEntity
            {
            // Lookups are deferred until the result is enumerated, and ids whose lookup yields
            // null are dropped by NotNull.
            return en.Select(x => x.GetEntity<T>()).NotNull();
            }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static IEnumerable<Filter> GetFilters(this IEnumerable<int> en)
            {
            // Unlike GetEntities, no NotNull step is applied, so the result has one item per input
            // id.
            return en.Select(x => x.GetFilter());
            }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string CreateCloneName<T>(this T baseEntity) where T : MultiEntity
            {
            // Appends a counter to the base name, starting at 1, until no stored object has that
            // name: if Rule1 and Rule2 exist, the result is Rule3. The name comparison is exact
            // and case-sensitive.
            var rep = Workflow.GetOrThrow<Repository<T>>();
            var index = 1;
            var resName = baseEntity.Name + "" + index;

            while (rep.ListObjects.Any(x => x.Name == resName))
                resName = baseEntity.Name + "" + ++index;

            return resName;
            }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string GetFileName<T>(this T entity, string name = null)
            where T : MultiEntity
            {
            // An explicit name overrides the entity's own Name. Locked entities get the locked
            // extension for T, and others get the normal one.
            return SavingByNameIdService.GetFileName(name ?? entity.Name, entity.Id, entity.IsLocked
                ? PathsProvider.GetExtensionLocked<T>()
                : PathsProvider.GetExtension<T>());
            }
        }
    }
