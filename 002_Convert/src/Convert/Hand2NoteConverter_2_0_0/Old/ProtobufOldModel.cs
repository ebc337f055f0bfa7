using System.Reflection;
using System.Windows;
using ProtoBuf;
using ProtoBuf.Meta;
using ZenreVex.Poker;

namespace ConvertFrom2_0Lib.Old
{
    /// <summary>
    /// The protobuf-net model that reads the 2.0 files: the old classes with the sub-type includes their hierarchies need
    /// (ProtoObject, MultiEntity, StatPageItem, FilterCell, FilterContainer) and a surrogate for <see cref="Point"/>.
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
            typeModel.Add(typeof(Point), false).SetSurrogate(typeof(PointSurrogate));

            var protoObject = typeModel[typeof(ProtoObject)];
            protoObject.AddSubType(100, typeof(MultiEntity));
            protoObject.AddSubType(101, typeof(StatPageItem));
            protoObject.AddSubType(102, typeof(Table));
            protoObject.AddSubType(103, typeof(TextCellContent));
            protoObject.AddSubType(104, typeof(FilterCell));
            protoObject.AddSubType(105, typeof(NotesIcon));

            var multiEntity = typeModel[typeof(MultiEntity)];
            multiEntity.AddSubType(100, typeof(Filter));
            multiEntity.AddSubType(101, typeof(FilterGroup));
            multiEntity.AddSubType(102, typeof(ThemeColor));
            multiEntity.AddSubType(103, typeof(ThemeFont));
            multiEntity.AddSubType(104, typeof(StatPage));
            multiEntity.AddSubType(105, typeof(ProfileWithPopup));

            var profileWithPopup = typeModel[typeof(ProfileWithPopup)];
            profileWithPopup.AddSubType(100, typeof(HudProfile));
            profileWithPopup.AddSubType(101, typeof(PopupProfile));

            var statPageItem = typeModel[typeof(StatPageItem)];
            statPageItem.AddSubType(100, typeof(Popup));
            statPageItem.AddSubType(101, typeof(StatPageItemContainer<Popup>));
            statPageItem.AddSubType(102, typeof(StatPageItemContainer<Table>));
            statPageItem.AddSubType(103, typeof(StatPageItemContainer<PreflopDiagramOptions>));
            statPageItem.AddSubType(104, typeof(StatPageItemContainer<NotesContainer>));
            statPageItem.AddSubType(105, typeof(StatPageItemContainer<HandListOptions>));

            typeModel[typeof(FilterCell)].AddSubType(100, typeof(PostflopDiagramCell));

            typeModel[typeof(ActionInFilter)].SetFactory(typeof(ProtobufOldModel).GetMethod(nameof(CreateActionInFilter), BindingFlags.NonPublic | BindingFlags.Static));

            var filterContainer = typeModel[typeof(FilterContainer)];
            filterContainer.AddSubType(100, typeof(PreflopDiagramOptions));
            filterContainer.AddSubType(101, typeof(HandListOptions));

            return typeModel;
        }

        /// <summary>
        /// ActionInFilter has no parameterless constructor; read ones start from its constructor's defaults.
        /// </summary>
        private static ActionInFilter CreateActionInFilter()
        {
            return new ActionInFilter(default(ActionTypes), false);
        }

        /// <summary>
        /// <see cref="Point"/> as protobuf fields X = 1 and Y = 2.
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
