using System.Runtime.CompilerServices;
using System.Windows;
using ProtoBuf;
using ProtoBuf.Meta;

namespace ConvertFrom2_0Lib.Old
{
    /// <summary>
    /// The protobuf-net model that reads the 2.0 files: the old classes with the sub-type includes their hierarchies need
    /// (ProtoObject, MultiEntity, ProfileWithPopup, StatPageItem, FilterCell, FilterContainer) and a surrogate for
    /// <see cref="Point"/>. Each type is configured when the model first meets it, so the model costs nothing until a file
    /// is read.
    /// </summary>
    public static class ProtobufOldModel
    {
        private static RuntimeTypeModel model;

        public static RuntimeTypeModel Model
        {
            get { return model ?? (model = CreateModel()); }
        }

        private static RuntimeTypeModel CreateModel()
        {
            var typeModel = RuntimeTypeModel.Create();
            typeModel.BeforeApplyDefaultBehaviour += OnTypeAdded;
            return typeModel;
        }

        private static void OnTypeAdded(object sender, TypeAddedEventArgs args)
        {
            var metaType = args.MetaType;
            if (args.Type == typeof(ProtoObject))
            {
                AddProtoObjectSubTypes((RuntimeTypeModel)sender, metaType);
            }
            else if (args.Type == typeof(MultiEntity))
            {
                AddMultiEntitySubTypes(metaType);
            }
            else if (args.Type == typeof(ProfileWithPopup))
            {
                metaType.AddSubType(100, typeof(HudProfile));
                metaType.AddSubType(101, typeof(PopupProfile));
            }
            else if (args.Type == typeof(FilterCell))
            {
                metaType.AddSubType(100, typeof(PostflopDiagramCell));
            }
            else if (args.Type == typeof(FilterContainer))
            {
                metaType.AddSubType(100, typeof(PreflopDiagramOptions));
                metaType.AddSubType(101, typeof(HandListOptions));
            }
        }

        // StatPage and StatPageItem hold Points (WPF's WindowsBase): only these two methods name them, so the types
        // outside their hierarchies are read without WPF's assemblies

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void AddProtoObjectSubTypes(RuntimeTypeModel typeModel, MetaType protoObject)
        {
            protoObject.AddSubType(100, typeof(MultiEntity));
            protoObject.AddSubType(101, typeof(StatPageItem));
            protoObject.AddSubType(102, typeof(Table));
            protoObject.AddSubType(103, typeof(TextCellContent));
            protoObject.AddSubType(104, typeof(FilterCell));
            protoObject.AddSubType(105, typeof(NotesIcon));

            var statPageItem = typeModel[typeof(StatPageItem)];
            statPageItem.AddSubType(100, typeof(Popup));
            statPageItem.AddSubType(101, typeof(StatPageItemContainer<Popup>));
            statPageItem.AddSubType(102, typeof(StatPageItemContainer<Table>));
            statPageItem.AddSubType(103, typeof(StatPageItemContainer<PreflopDiagramOptions>));
            statPageItem.AddSubType(104, typeof(StatPageItemContainer<NotesContainer>));
            statPageItem.AddSubType(105, typeof(StatPageItemContainer<HandListOptions>));

            typeModel.Add(typeof(Point), false).SetSurrogate(typeof(PointSurrogate));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void AddMultiEntitySubTypes(MetaType multiEntity)
        {
            multiEntity.AddSubType(100, typeof(Filter));
            multiEntity.AddSubType(101, typeof(FilterGroup));
            multiEntity.AddSubType(102, typeof(ThemeColor));
            multiEntity.AddSubType(103, typeof(ThemeFont));
            multiEntity.AddSubType(104, typeof(StatPage));
            multiEntity.AddSubType(105, typeof(ProfileWithPopup));
        }

        /// <summary>
        /// <see cref="Point"/> as protobuf fields X = 1 and Y = 2, as the program's own model writes it.
        /// </summary>
        [ProtoContract]
        public class PointSurrogate
        {
            [ProtoMember(1)]
            public double X;
            [ProtoMember(2)]
            public double Y;

            public static implicit operator PointSurrogate(Point point)
            {
                return new PointSurrogate { X = point.X, Y = point.Y };
            }

            public static implicit operator Point(PointSurrogate surrogate)
            {
                return surrogate == null ? new Point() : new Point(surrogate.X, surrogate.Y);
            }
        }
    }
}
