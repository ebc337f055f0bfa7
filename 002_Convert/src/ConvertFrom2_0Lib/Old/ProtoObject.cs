/*
 * Empty common base type that lets fields such as TableCell.Content hold any derived content.
 */
using System;
using ProtoBuf;

namespace ConvertFrom2_0Lib.Old
{
    [ProtoContract]
    [Serializable]
    public class ProtoObject
    {
    }
}
