using System.Reflection;
using System.Windows;
using ProtoBuf;
using ProtoBuf.Meta;
using ZenreVex.Poker;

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
                metaType.AddSubType(100, typeof(MultiEntity));
                metaType.AddSubType(101, typeof(StatPageItem));
                metaType.AddSubType(102, typeof(Table));
                metaType.AddSubType(103, typeof(TextCellContent));
                metaType.AddSubType(104, typeof(FilterCell));
                metaType.AddSubType(105, typeof(NotesIcon));
                // StatPage and StatPageItem hold Points, which have no contract of their own
                ((RuntimeTypeModel)sender).Add(typeof(Point), false).SetSurrogate(typeof(PointSurrogate));
            }
            else if (args.Type == typeof(MultiEntity))
            {
                metaType.AddSubType(100, typeof(Filter));
                metaType.AddSubType(101, typeof(FilterGroup));
                metaType.AddSubType(102, typeof(ThemeColor));
                metaType.AddSubType(103, typeof(ThemeFont));
                metaType.AddSubType(104, typeof(StatPage));
                metaType.AddSubType(105, typeof(ProfileWithPopup));
            }
            else if (args.Type == typeof(ProfileWithPopup))
            {
                metaType.AddSubType(100, typeof(HudProfile));
                metaType.AddSubType(101, typeof(PopupProfile));
            }
            else if (args.Type == typeof(StatPageItem))
            {
                metaType.AddSubType(100, typeof(Popup));
                metaType.AddSubType(101, typeof(StatPageItemContainer<Popup>));
                metaType.AddSubType(102, typeof(StatPageItemContainer<Table>));
                metaType.AddSubType(103, typeof(StatPageItemContainer<PreflopDiagramOptions>));
                metaType.AddSubType(104, typeof(StatPageItemContainer<NotesContainer>));
                metaType.AddSubType(105, typeof(StatPageItemContainer<HandListOptions>));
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
            else if (args.Type == typeof(ActionInFilter))
            {
                metaType.SetFactory(typeof(ProtobufOldModel).GetMethod(nameof(CreateActionInFilter), BindingFlags.NonPublic | BindingFlags.Static));
            }
        }

        /// <summary>
        /// ActionInFilter has no parameterless constructor; read ones start from its constructor's defaults.
        /// </summary>
        private static ActionInFilter CreateActionInFilter()
        {
            return new ActionInFilter(default(ActionTypes), false);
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
