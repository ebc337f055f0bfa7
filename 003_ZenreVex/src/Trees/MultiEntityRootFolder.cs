/*
 * Keeps entities of type T in a folder tree and handles creating, selecting, finding and saving
 * them. Creating an entity sets static flags while the command runs, clears the selection, picks a
 * target folder and has a factory build the entity. It then looks up the entity's tree item, moves
 * it into that folder and selects it. Tree selection flows into SelectedEntity, which raises its
 * event only on an actual change. SaveIntoFiles rebuilds the root directory, then the folders,
 * then the entity files.
 */
using Common;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace ZenreVex.Common
{
    public partial class MultiEntityRootFolder<T> : RootFolder where T : MultiEntity
    {
        [CompareIgnore]
        public ITreeObserver Observer { get; set; }

        public event Action<MultiEntityRootFolder<T>> Closed;
        public event Action<MultiEntityTreeItem<T>> EntityCreated;
        public event Action<MultiEntityTreeItem<T>> EntityCloned;
        /// <summary>
        /// Starts with an empty handler, so the setter can invoke it without a null check.
        /// </summary>
        public event Action<T> SelectedEntityChanged = x => { };

        /// <summary>
        /// this entity will be opened automatically after creation
        /// </summary>
        public bool EditEntityInSeparateEditor = false;
        /// <summary>
        /// These flags are true only while the matching command runs; being static, they are shared
        /// by every root of the same T.
        /// </summary>
        public static bool IsExecutingCreateEntity = false;
        public static string CreatingEntityTargetFolderPath = null;
        public static bool IsDeleteSelectionExecuting = false;

        private HashSet<int> changedEntityIds = new HashSet<int>();

        [CompareIgnore]
        public T SelectedEntity
        {
            get => selectedEntity;

            set
            {
                // Compared before assigning, so setting the same entity again raises no event.
                var changed = selectedEntity != value;
                selectedEntity = value;
                if (changed)
                {
                    SelectedEntityChanged(value);
                }
            }
        }
        private T selectedEntity;

        public RelayCommand<FolderTreeItem> CreateEntityCommand { get; set; }

        private void InitCreateEntityCommand()
        {
            CreateEntityCommand = new RelayCommand<FolderTreeItem>(CreateEntityExecute);
        }

        private void CreateEntityExecute(FolderTreeItem folder)
        {
            var grid = default(MultiEntityTreeItem<T>);
            var entity = default(T);

            IsExecutingCreateEntity = true;
            ClearSelection();
            // Target falls back from the argument, to the selected folder, to the root itself.
            folder = folder ?? SelectedFolder ?? this;
            CreatingEntityTargetFolderPath = folder.GetFullPath();
            var factory = Workflow.Get<Factory<T>>();
            entity = factory.CreateObject(MultiEntityHelper.CreateNewUniqueName<T>());

            if (entity != null)
            {
                grid = GetTreeItem(entity);
                Select(grid);
                // Items already sit under the root, so only a different folder needs a move.
                if (folder != this)
                {
                    folder.MoveItem(grid, true, true);
                }
                SelectedItem = grid;

                if (EditEntityInSeparateEditor)
                {
                    var service = Workflow.Get<IMultiEntityEditorService<T>>();
                    service.ShowEditor(entity);
                }

                EntityCreated?.Invoke(grid);
            }

            IsExecutingCreateEntity = false;
        }

        public override void DeleteSelectionExecute()
        {
            IsDeleteSelectionExecuting = true;
            base.DeleteSelectionExecute();
            IsDeleteSelectionExecuting = false;
        }

        public void SaveIntoFiles()
        {
            // Wiping the directory first means folders and entities no longer in the tree leave no
            // files behind.
            DirectoryHelper.DeleteIfExists(TreeHelper.GetAbsolutePath(this));
            Directory.CreateDirectory(TreeHelper.GetAbsolutePath(this));

            foreach (var folder in GetAllChildren().OfType<FolderTreeItem>())
            {
                Directory.CreateDirectory(TreeHelper.GetAbsolutePath(folder));
            }

            foreach (MultiEntityTreeItem<T> current in GetAllChildren().OfType<MultiEntityTreeItem<T>>())
            {
                // Each entity's directory is taken from its parent folder, which the loop above
                // has just created.
                current.Entity.PathDirectory = TreeHelper.GetAbsolutePath(current.ParentFolder);

                current.Entity.SaveEntity();
            }
        }

        public void OnMultiEntityItemCloned(MultiEntityTreeItem<T> clonItem)
        {
            EntityCloned?.Invoke(clonItem);
        }

        public MultiEntityTreeItem<T> GetTreeItem(T entity)
        {
            // A linear scan of all descendants matched by Id; returns null when no item holds the
            // entity.
            return GetAllChildren()
                .OfType<MultiEntityTreeItem<T>>()
                .FirstOrDefault(x => x.Entity.Id == entity.Id);
        }

        public override void OnParentWindowClosing()
        {
            Closed?.Invoke(this);
        }

        private void OnRootFolderSelectionChanged(object selectedItem)
        {
            // Any other non-null selection, such as a folder, leaves SelectedEntity as it was.
            if (selectedItem is MultiEntityTreeItem<T>)
            {
                SelectedEntity = selectedItem.Cast<MultiEntityTreeItem<T>>().Entity;
            }
            else if (selectedItem == null)
            {
                SelectedEntity = null;
            }
        }

        private void OnEntityChanged(T x)
        {
            var item = GetTreeItem(x);
            if (item != null)
            {
                // Keeps the tree label in step with the entity's name.
                item.Name = x.Name;
            }
        }
    }
}
