/*
 * Holds one folder path, serialized by protobuf-net as field 1 and linked to FolderViewModel
 * through the ViewModel attribute.
 */
namespace ZenreVex.Config
{
  using System.Runtime.CompilerServices;

  using ProtoBuf;

  [ProtoContract]
  [global::Common.ViewModel(typeof(FolderViewModel))]
  public class FolderModel
  {
    [ProtoMember(1)]
    public string Path;

    [MethodImpl(MethodImplOptions.NoInlining)]
    public FolderModel()
    {
    }
  }
}
