/*
 * Generic clone and edit actions for cells that reference a multi-entity by id; each action
 * resolves the id with GetEntity and then uses services obtained from Workflow.Get. CloneExecute
 * copies the entity with the type's factory, opens the editor on the copy and returns it, or
 * returns null when the id is not found. EditExecute opens the editor on the original, or shows a
 * not-found message naming the type.
 */
using Common;
using Gurock.SmartInspect;
using ZenreVex.Common;
using static Common.Workflow;

namespace ZenreVex.PopupHudEditor
{
    public class MultiEntityCellContentHelper<T>
        where T : MultiEntity
    {
        public T CloneExecute(int entityId)
        {
            var originalEntity = entityId.GetEntity<T>();
            if(originalEntity != null)
            {
                var clone = Get<Factory<T>>()
                    .CloneObject(originalEntity);

                Get<IMultiEntityEditorService<T>>()
                    .ShowEditor(clone);

                return clone;
            }

            return null;
        }

        public void EditExecute(int entityId)
        {
            var originalEntity = entityId.GetEntity<T>();

            if (originalEntity != null)
            {
                Get<IMultiEntityEditorService<T>>()
                            .ShowEditor(originalEntity);
            }
            else
            {
                Get<IMessageDialogService>()
                    .ShowOkDialog($"{typeof(T).Name} {Properties.Common.NotFound}");
            }
        }
    }

}
