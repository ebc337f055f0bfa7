/*
 * Attribute types that attach metadata to properties or fields. The metadata is text values,
 * presence-only markers, a RoomsPriority value, and lists of converters or side software. Several
 * types are partial, so members declared elsewhere can add to them.
 */
using System;
using System.Collections.Generic;
using ZenreVex.Poker;

namespace ZenreVex.Common
{
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field)]
    public partial class ClassNameAttribute : System.Attribute
    {
        /// <summary>
        /// The private setter means Value can only be assigned inside the class, including its
        /// other partial declarations.
        /// </summary>
        public string Value { get; private set; }
    }

    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field)]
    public partial class AbbreviationAttribute : System.Attribute
    {
        public string Value { get; private set; }
    }

    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field)]
    public partial class NameAttribute : System.Attribute
    {
        public string Value { get; private set; }
    }

    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field)]
    public class HyperlinkAttribute : System.Attribute
    {
        public string Value { get; private set; }
    }

    /// <summary>
    /// A marker with no data: applying it to a member is the only information it carries.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field)]
    public class SupportedAttribute : System.Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field)]
    public class OwnInjectionAttribute : System.Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field)]
    public class RoomsPriorityAttribute : System.Attribute
    {
        /// <summary>
        /// Like the string attributes, this can only be assigned from inside the class.
        /// </summary>
        public RoomsPriority Value { get; private set; }
    }

    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field)]
    public partial class HhConvertersAttribute : System.Attribute
    {
        /// <summary>
        /// The field is readonly, so the list reference stays fixed while entries can still be
        /// added to it.
        /// </summary>
        public readonly List<HhConverters> Converters = new List<HhConverters>();
    }

    public partial class SideSoftwareAttribute : System.Attribute
    {
        /// <summary>
        /// This class has no AttributeUsage, so the defaults apply: any target, one use per
        /// element, and it is inherited.
        /// </summary>
        public readonly List<Hud.SideSoftware> SideSoftwares = new List<Hud.SideSoftware>();
    }
}
