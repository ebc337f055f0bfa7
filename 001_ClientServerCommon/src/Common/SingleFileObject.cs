using System;
using System.IO;
using Common.CompositeEvents;

namespace Common
{
    /// <summary>
    /// An object kept in one file of its own (the program's configs): loaded on first use, or made new
    /// (its Default() where it has one) when the file is missing or can't be read; Save() writes it back and
    /// tells the program through SingletonChanged&lt;T&gt;.
    /// </summary>
    public abstract class SingleFileObject<T> : ICloneable<T> where T : SingleFileObject<T>, new()
    {
        /// <summary>The directory the single-file objects are kept in.</summary>
        public static string ConfigDirectory = System.IO.Path.Combine(Environment.CurrentDirectory, "Config", "Properties");

        // the configs are protobuf contracts; the few that aren't (plain [Serializable], e.g. ConfigHudDeltas) are kept as JSON
        private static readonly ISaveLoadObjectService SaveLoad = Attribute.IsDefined(typeof(T), typeof(ProtoBuf.ProtoContractAttribute))
            ? new SaveLoadObjectProto()
            : (ISaveLoadObjectService)new SaveLoadObjectJson();

        public string Path => System.IO.Path.Combine(ConfigDirectory, typeof(T).Name + ".cg");

        public virtual T Load()
        {
            if (File.Exists(Path))
            {
                try
                {
                    T loaded = SaveLoad.LoadObject<T>(Path);
                    if (loaded != null)
                        return loaded;
                }
                catch (Exception ex)
                {
                    // a damaged file: the defaults are used and the file is rewritten by the next Save()
                    Logger.Main.LogExceptionUnique($"in SingleFileObject<{typeof(T).Name}>.Load, {Path} can't be read", ex);
                }
            }

            T created = new T();
            return created is IHasDefault<T> hasDefault ? hasDefault.Default() : created;
        }

        /// <summary>A deep copy (through protobuf, as the configs are protobuf contracts).</summary>
        public T Clone()
        {
            return new ObjectCopier.ObjectCopierProto().Clone((T)this);
        }

        public virtual void Save()
        {
            SaveLoad.SaveObject(Path, (T)this);
            Workflow.EventAggregator.GetEvent<SingletonChanged<T>>().Publish((T)this);
        }
    }
}
