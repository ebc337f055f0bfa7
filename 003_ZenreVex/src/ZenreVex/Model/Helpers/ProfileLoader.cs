/*
 * Loads a popup or HUD profile from a file path with the protobuf-based SaveLoadObjectProto.
 */
namespace ZenreVex.Model.Helpers
{
    public class ProfileLoader
    {
        public static PopupProfile LoadPopupProfile(string path)
        {
            // The model's proto metadata is loaded before every read, so either loader can be
            // called first.
            ModelModule.LoadProtoMetadata();

            global::Common.SaveLoadObjectProto protobuf = new global::Common.SaveLoadObjectProto();

            PopupProfile theProfile = protobuf.LoadObject<PopupProfile>(path);

            return theProfile;
        }

        public static HudProfile LoadHudProfile(string path)
        {
            ModelModule.LoadProtoMetadata();

            global::Common.SaveLoadObjectProto protobuf = new global::Common.SaveLoadObjectProto();

            HudProfile theProfile = protobuf.LoadObject<HudProfile>(path);

            return theProfile;
        }
    }
}
