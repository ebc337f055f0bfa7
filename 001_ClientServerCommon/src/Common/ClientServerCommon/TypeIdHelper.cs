/*
 * Maps packet classes to and from the integer Id on their PacketTypeAttribute. Two KeyValueCache
 * instances are given loader lambdas that resolve a missing key, one for each direction.
 */
using System;
using System.Linq;
using System.Reflection;
using Common;
using System.Runtime.CompilerServices;

namespace ClientServerCommon
{
    public class TypeIdHelper
    {
        private static KeyValueCache<int, Type> idToType;
        private static KeyValueCache<Type, int> typeToId;

        #region Type
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        static TypeIdHelper()
        {
            // Scans every type in every assembly loaded at lookup time. First throws
            // InvalidOperationException if no type carries the requested Id.
            idToType = new KeyValueCache<int, Type>(new ItemLoaderLambda<int, Type>(id => (AppDomain.CurrentDomain.GetAssemblies().SelectMany(a => a.GetTypes()).First(y => { PacketTypeAttribute attr = y.GetCustomAttribute<PacketTypeAttribute>(); if (attr != null) return attr.Id == id; return false; }))));
            // A type without PacketTypeAttribute makes GetCustomAttribute return null, so reading
            // Id throws NullReferenceException.
            typeToId = new KeyValueCache<Type, int>(new ItemLoaderLambda<Type, int>(type => (type.GetCustomAttribute<PacketTypeAttribute>().Id)));
        }
        #endregion

        #region Static Methods

        /// <summary>
        /// Gets the packet type id for a packet.
        /// </summary>
        /// <param name="obj">The packet.</param>
        /// <returns>The packet type id.</returns>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public static int GetTypeId(object obj)
        {
            // Uses the runtime type, so a subclass is looked up by its own attribute, and a null
            // obj throws.
            return typeToId.GetItem(obj.GetType());
        }

        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public static Type GetType(int id)
        {
            return idToType.GetItem(id);
        }

        #endregion
    }
}
