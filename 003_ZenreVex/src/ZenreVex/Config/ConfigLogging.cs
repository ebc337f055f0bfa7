/*
 * Holds three logging switches as required protobuf fields and exposes one lazily loaded shared
 * instance through I. The ViewModel attribute ties it to ConfigLogginViewModel.
 */
using Common;
using System;

namespace ZenreVex.Config {
  [Serializable]
  [ProtoBuf.ProtoContract]
  [AutoView]
  [Config]
  [ViewModel(typeof(ConfigLogginViewModel))]
  public class ConfigLogging : SingleFileObject<ConfigLogging> {

    private static ConfigLogging config;

    public static ConfigLogging I {
      get {
        // The first read calls Load on a fresh object and caches the result. Every later read
        // returns that same cached instance.
        if (config == null)
          config = new ConfigLogging().Load();
        return config;
      }
    }


    /// <summary>
    ///   Включить сохранение логов окон в файлы
    /// </summary>
    [ProtoBuf.ProtoMember(1, IsRequired = true)]
    public bool EnableHudLogging;


    [ProtoBuf.ProtoMember(2, IsRequired = true)]
    public bool EnableAutoImportLogging;


    [ProtoBuf.ProtoMember(3, IsRequired = true)]
    public bool EnableDatabaseLogging;
  }
}
