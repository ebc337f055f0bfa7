/*
 * Serializable border settings: an edge width, a brush string and a border type. They are turned
 * into a WPF Thickness and can report whether they still hold default values.
 */
using System;
using System.Windows;
using Common;
using ProtoBuf;

namespace ZenreVex.Common
{
    [Serializable]
    [ProtoContract]
    public class BorderOptions : IHasIsDefault
    {
        /// <summary>
        /// IsRequired makes protobuf-net write EdgeValue even when it is 0.
        /// </summary>
        [ProtoMember(1, IsRequired = true)] public double EdgeValue;
        [ProtoMember(2)] public string Brush;
        [ProtoMember(3)] public BorderTypes BorderType;

        /// <summary>
        /// Each flag in ThicknessHelper.Create follows WPF's left, top, right, bottom order and is
        /// scaled by EdgeValue; for example, BottomOnly with EdgeValue 2 gives (0,0,0,2). Inner,
        /// NoBoder and any unlisted type give zero thickness.
        /// </summary>
        public Thickness BorderThickness
        {
            get
            {
                switch (BorderType)
                {
                    case BorderTypes.Outer:
                    case BorderTypes.All:
                        return ThicknessHelper.Create(true, true, true, true).Multiply(EdgeValue);
                    case BorderTypes.BottomOnly:
                        return ThicknessHelper.Create(false, false, false, true).Multiply(EdgeValue);
                    case BorderTypes.Inner:
                    case BorderTypes.NoBoder:
                        return new Thickness(0);
                    case BorderTypes.LeftOnly:
                        return ThicknessHelper.Create(true, false, false, false).Multiply(EdgeValue);
                    case BorderTypes.RightOnly:
                        return ThicknessHelper.Create(false, false, true, false).Multiply(EdgeValue);
                    case BorderTypes.TopOnly:
                        return ThicknessHelper.Create(false, true, false, false).Multiply(EdgeValue);
                }
                return new Thickness(0);
            }
        }

        public bool IsDefault()
        {
            // Default means an edge within 1e-05 of zero, no brush text or only whitespace, and
            // type Outer.
            return EdgeValue.IsAlmostZero(1e-05) && string.IsNullOrWhiteSpace(Brush) && BorderType == BorderTypes.Outer;
        }
    }
}
