/*
 * Holds the profiles, stat page, table, positions and base filter or expression stat that stat
 * building works from, and offers a fluent builder to fill them in. Create starts from an empty
 * context and Refactor from the existing one; each builder call sets one field and returns the
 * builder for chaining. Order matters: a profile must be set before a page is looked up by tab
 * names, and a stat page must be set before a table is picked. Build returns the context, and
 * GetBuilder passes it to a PopupStatBuilder.
 */
using System;
using System.Linq;
using System.Runtime.CompilerServices;
using Common;
using ZenreVex.Common;
using ZenreVex.Model;
using ZenreVex.Poker;

namespace ZenreVex.Packages
{
    public class StatBuilderContext
    {
        public PopupProfile PopupProfile;
        public HudProfile HudProfile;
        public StatPage StatPage;

        public StatsTable Table;
        public Positions PlayerPositions;
        public Positions VillainPositions;

        public Filter BaseFilter;

        public ExpressionStat BaseExpressionStat;

        /// <summary>
        /// Recomputed on every read, so StatPage must be set by then.
        /// </summary>
        public StatPageItem StatPageItem => StatPage.GetStatPageItem(Table);

        /// <summary>
        /// A popup profile's popup takes precedence over the HUD profile's.
        /// </summary>
        public Popup Popup => PopupProfile?.Popup ?? HudProfile?.Popup;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public Filter GetBaseFilterOrThrow()
        {
            // Callers that need a filter fail here with a clear message instead of later with a
            // null reference.
            if (BaseFilter == null)
            {
                throw new InvalidOperationException("BaseFilter is not defined");
            }

            return BaseFilter;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public ExpressionStat GetBaseExpressionStatOrThrow()
        {
            if (BaseExpressionStat == null)
            {
                throw new InvalidOperationException("BaseExpressionStat is not defined");
            }

            return BaseExpressionStat;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static StatBuilderContextBuilder Create()
        {
            return new StatBuilderContextBuilder(new StatBuilderContext());
        }

        /// <summary>
        /// Hands this same instance to the builder rather than a new one, so builder calls change
        /// this context.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public StatBuilderContextBuilder Refactor()
        {
            return new StatBuilderContextBuilder(this);
        }
    }

    public partial class StatBuilderContextBuilder
    {
        private readonly StatBuilderContext Context;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public StatBuilderContextBuilder PopupProfile(string profileName)
        {
            // GetByName can yield null, so the check below reports the missing name.
            Context.PopupProfile = Workflow.GetOrThrow<Repository<PopupProfile>>().GetByName(profileName);
            if (Context.PopupProfile == null)
            {
                throw new InvalidOperationException($"Profile {profileName} was not loaded");
            }

            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public StatBuilderContextBuilder HudProfile(string profileName)
        {
            Context.HudProfile = Workflow.GetOrThrow<Repository<HudProfile>>().FindOrThrow(profileName);

            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public StatBuilderContextBuilder HudProfile(HudProfile profile)
        {
            Context.HudProfile = profile;

            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public StatBuilderContextBuilder StatPage(StatPage statPage)
        {
            Context.StatPage = statPage;
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public StatBuilderContextBuilder StatPage(string name)
        {
            // Without a profile popup, it falls back to the current StatPage's first child popup,
            // so StatPage must already be set; First throws if there are no child popups.
            Context.StatPage = (Context.Popup ?? Context.StatPage.GetChildPopups().First()).GetStatPage(name);
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public StatBuilderContextBuilder StatPage(string tab, string innertab)
        {
            // Needs a profile set first, because Popup is null otherwise.
            Context.StatPage = Context.Popup.GetStatPage(tab, innertab);
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public StatBuilderContextBuilder FirstTable()
        {
            // Requires StatPage to be set beforehand.
            Context.Table = Context.StatPage.FirstTable;
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public StatBuilderContextBuilder Table(string tableName)
        {
            // A table matches when any textual cell's trimmed, lower-cased text equals the
            // trimmed, lower-cased name; for example, " Preflop " matches a cell reading
            // "preflop". First throws when no table matches.
            Context.Table = Context.StatPage.GetStatsTables()
                .First(x => x.Cells.Any(cell => cell.IsTextual && cell.TextContent?.Text?.Trim()?.ToLower() == tableName.Trim().ToLower()));

            if (Context.Table == null)
            {
                throw new InvalidOperationException(tableName + " table not found");
            }

            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public StatBuilderContext Build()
        {
            return Context;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public PopupStatBuilder GetBuilder()
        {
            // The PopupStatBuilder gets this builder's current context, with whatever fields have
            // been set so far.
            return new PopupStatBuilder(Context);
        }
    }
}
