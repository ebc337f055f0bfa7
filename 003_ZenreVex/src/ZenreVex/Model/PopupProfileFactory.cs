/*
 * Factory for popup profiles whose CloneObject builds a new profile around a copy of the source
 * popup, with a fresh id.
 */
using Common;
using Common.ObjectCopier;
using ZenreVex.Common;
using Microsoft.Practices.Prism;

namespace ZenreVex.Model
{
    public class PopupProfileFactory : FactoryWithDialogs<PopupProfile>
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override PopupProfile CloneObject(string newName, PopupProfile obj2clone, bool toSave)
        {
            // The popup copy is passed to the constructor, while id, name and IsBase are set by
            // the initializer; IsBase follows the factory's flag.
            var cloneObject = new PopupProfile(obj2clone.Popup.Clone())
            {
                Id = IdHelper.GenerateUniqueId(),
                Name = newName,
                IsBase = ToCreateBaseObject,
            };

            // The clone is added to the repository whether or not toSave is set; toSave only
            // decides whether it is also saved.
            Repository.AddObject(cloneObject);
            if (toSave)
                Repository.SaveObject(cloneObject);

            // The event is raised last and carries both source and clone, so subscribers see the
            // clone already registered.
            global::Common.Workflow.EventAggregator.GetEvent<MultiEntityCloned<PopupProfile>>()
                .Publish(new MultiEntityClonedEventArgs<PopupProfile>(obj2clone, cloneObject));

            return cloneObject;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public PopupProfileFactory(IObjectCopier objectCopier, bool toCreateBaseObject) : base(objectCopier, toCreateBaseObject) { }
    }
}
