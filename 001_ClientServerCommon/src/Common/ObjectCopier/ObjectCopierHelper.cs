using System;
using System.Reflection;
using ProtoBuf;

namespace Common.ObjectCopier
{
    public static class ObjectCopierHelper
    {
        /// <summary>The copier that can deep-copy objects of the type, or null when there is none.</summary>
        public static IObjectCopier GetCopier(Type type)
        {
            if (type.GetCustomAttribute<ProtoContractAttribute>(true) != null)
                return new ObjectCopierProto();

            return null;
        }
    }
}
