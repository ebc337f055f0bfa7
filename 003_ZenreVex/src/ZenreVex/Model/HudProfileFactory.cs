/*
 * Factory for HUD profiles whose CloneObject copies the popup of an existing profile into a new
 * profile with a fresh id.
 */
using Common;
using Common.ObjectCopier;
using ZenreVex.Common;
using Microsoft.Practices.Prism;

namespace ZenreVex.Model
{
    public class HudProfileFactory : FactoryWithDialogs<HudProfile>
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override HudProfile CloneObject(string newName, HudProfile obj2clone, bool toSave)
        {
            // The clone gets a copy of the source popup, a new unique id and the given name;
            // IsBase follows the flag passed to the factory's constructor.
            var cloneObject = new HudProfile
            {
                Popup = obj2clone.Popup.Clone(),
                Id = IdHelper.GenerateUniqueId(),
                Name = newName,
                IsBase = ToCreateBaseObject,
            };

            // The clone is added to the repository even when toSave is false; only persisting it
            // is optional.
            Repository.AddObject(cloneObject);
            if (toSave)
                Repository.SaveObject(cloneObject);

            // The event is published after the add and any save, so handlers receive the original
            // together with a clone already in the repository.
            global::Common.Workflow.EventAggregator.GetEvent<MultiEntityCloned<HudProfile>>()
                .Publish(new MultiEntityClonedEventArgs<HudProfile>(obj2clone, cloneObject));

            return cloneObject;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public HudProfileFactory(IObjectCopier objectCopier, bool toCreateBaseObject) : base(objectCopier, toCreateBaseObject) { }
    }
}
