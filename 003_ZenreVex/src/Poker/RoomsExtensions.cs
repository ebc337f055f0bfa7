using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Common;
using ZenreVex.Common;
using ZenreVex.Hud;

namespace ZenreVex.Poker
{
    public static class RoomsExtensions
    {
        static readonly EnumAttributesCache<Rooms, NameAttribute> name = new EnumAttributesCache<Rooms, NameAttribute>();
        static readonly EnumAttributesCache<Rooms, AbbreviationAttribute> abbreviation = new EnumAttributesCache<Rooms, AbbreviationAttribute>();
        static readonly EnumAttributesCache<Rooms, ClassNameAttribute> className = new EnumAttributesCache<Rooms, ClassNameAttribute>();
        static readonly EnumAttributesCache<Rooms, SupportedAttribute> supported = new EnumAttributesCache<Rooms, SupportedAttribute>();
        static readonly EnumAttributesCache<Rooms, HhConvertersAttribute> hhConverters = new EnumAttributesCache<Rooms, HhConvertersAttribute>();
        static readonly EnumAttributesCache<Rooms, OwnInjectionAttribute> ownInjection = new EnumAttributesCache<Rooms, OwnInjectionAttribute>();
        static readonly EnumAttributesCache<Rooms, SideSoftwareAttribute> integratedSideSoftwares = new EnumAttributesCache<Rooms, SideSoftwareAttribute>();

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string FullName(this Rooms room)
        {
            return name.GetValue(room)?.Value ?? room.ToString();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string GetClassName(this Rooms room)
        {
            return className.GetValue(room)?.Value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static RoomsPriority Priority(this Rooms room)
        {
            return supported.GetValue(room) == null ? RoomsPriority.Low : RoomsPriority.High;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string ToAbbreviation(this Rooms room)
        {
            var abbr = abbreviation.GetValue(room);
            if (abbr == null)
            {
                throw new System.InvalidOperationException("No abbreviation for room = " + room);
            }

            return abbr.Value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static List<HhConverters> HhConverters(this Rooms room)
        {
            return hhConverters.GetValue(room)?.Converters ?? new List<HhConverters>();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static List<SideSoftware> IntegratedSideSoftwares(this Rooms room)
        {
            return integratedSideSoftwares.GetValue(room)?.SideSoftwares ?? new List<SideSoftware>();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool IsOwnInjectionSupported(this Rooms room)
        {
            return ownInjection.GetValue(room) != null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool IsSupported(this Rooms room)
        {
            return supported.GetValue(room) != null;
        }
    }
}
