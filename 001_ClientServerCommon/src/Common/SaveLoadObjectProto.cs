using System.IO;
using ProtoBuf;
using ProtoBuf.Meta;

namespace Common
{
    /// <summary>Saves and loads objects as protobuf, with the default model or the one given.</summary>
    public class SaveLoadObjectProto : SaveLoadObjectBase
    {
        private readonly TypeModel _model;

        public SaveLoadObjectProto(TypeModel model = null)
        {
            _model = model;
        }

        protected override void Write<T>(Stream stream, T obj)
        {
            if (_model != null)
                _model.Serialize(stream, obj);
            else
                Serializer.Serialize(stream, obj);
        }

        protected override T Read<T>(Stream stream)
        {
            return _model != null ? (T)_model.Deserialize(stream, null, typeof(T)) : Serializer.Deserialize<T>(stream);
        }
    }
}
