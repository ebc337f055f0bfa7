/*
 * Keeps a saved map from room to hero nickname, loaded once through a static accessor on first
 * use. Every read, write and snapshot locks the dictionary itself. Auto-imported hands update the
 * map and save it only when a room's hero name is new or has changed.
 */
using Common;
using static Common.Workflow;
using ZenreVex.Import;
using ZenreVex.ParseAndProcess;
using ZenreVex.Poker;
using System;
using System.Collections.Generic;

namespace ZenreVex.Config {
  [Serializable]
  [ProtoBuf.ProtoContract]
  public partial class ConfigHeronames : global::Common.SingleFileObject<ConfigHeronames> {

    private static ConfigHeronames config;

    public static ConfigHeronames I {
      get {
        if (config == null)
          config = new ConfigHeronames().Load();
        return config;
      }
    }


    [ProtoBuf.ProtoMember(1)]
    public Dictionary<Rooms, string> Heronames;


    /// <summary>
    /// Получить ник героя определенной комнаты
    /// </summary>
    public string GetHeroname(Rooms room) {
      lock (Heronames) {
        return Heronames.GetValue(room);
      }
    }

    public void SetHeroname(Rooms room, string heroname) {
      lock (Heronames) {
        Heronames.AddOrSet(room, heroname);
      }
    }


    public IEnumerable<NicknameRoom> GetAllHeros() {
      List<KeyValuePair<Rooms, string>> snapshot;
      lock (Heronames) {
        // The copy is taken under the lock so the lazy enumeration below runs without holding it;
        // changes made after this point are not seen by the caller.
        snapshot = new List<KeyValuePair<Rooms, string>>(Heronames);
      }
      foreach (var p in snapshot)
        yield return p.Value.ToNicknameRoom(p.Key);
    }


    public void SubscribeToAutoImport() {
      // Until this is called, imported hands never update the names.
      EventAggregator.GetEvent<HandAutoImported>().Subscribe(OnHandAutoImported);
    }

    private void OnHandAutoImported(Hand hand) {
      lock (Heronames) {
        if (hand.Heroname == null) return; //  нет героя, ничего не изменится

        // если он уже есть и не отличается - выходим
        if (Heronames.ContainsKey(hand.Room) && Heronames[hand.Room] == hand.Heroname)
          return;

        // SetHeroname locks Heronames again; C# locks are reentrant on the same thread, so this
        // does not deadlock.
        SetHeroname(hand.Room, hand.Heroname);
        // Saving while still holding the lock keeps other writes from interleaving with it.
        Save();
      }
    }


  }
}
