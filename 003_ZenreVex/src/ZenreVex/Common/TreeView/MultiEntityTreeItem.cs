using System.Collections.Generic;
using System.Linq;
using System;
using System.Windows.Input;
using Common;
using ZenreVex.Common.UndoRedo.Zenmenia;
using ZenreVex.Common.SearchDialog;

namespace ZenreVex.Common
{
	/// <summary>
	/// Tree-olevel item domain model.
	/// Used to display items in tree view. Encapsulates domain model inside.
	/// </summary>
	public class MultiEntityTreeItem<T>: ObservableObject, ITreeItem, ISelectable, IHasParent, IDragSource, ISearchableItem where T: MultiEntity
	{

		#region data
		private FolderTreeItem parentFolder;
		
		[CompareIgnore]
		private UndoRedoManager UndoRedoManager;
		#endregion

		#region property declarations		
		/// <summary>
		/// VM's entity.
		/// </summary>
		public T Entity { get; set; }
		#endregion

		#region	constructor/destructor
		/// <summary>
		/// Public constructor
		/// </summary>
		/// <param name="entity">Entity</param>
		/// <param name="parentFolder">Parent folder</param>
		/// <param name="undoRedoManager">Undo/redo manager</param>
		public MultiEntityTreeItem(T entity, FolderTreeItem parentFolder, UndoRedoManager undoRedoManager)
		{
			UndoRedoManager = undoRedoManager;
			Entity = entity;
			Name = entity.Name;
			IsLocked = entity.IsLocked;
			PackName = entity.PackName;
			ParentFolder = parentFolder;

			isEdittableByUser = new Lazy<bool>(() => TreeHelper.GetRootFolder(this).Cast<MultiEntityRootFolder<T>>().EditEntityInSeparateEditor);
			CloneCommand = new RelayCommand(CloneEntity);
			EditCommand = new RelayCommand(EditEntity, () => isEdittableByUser.Value);
		}
		#endregion
		

		/// <summary>
		/// Returns the file name part of the path.
		/// </summary>
		public string GetPartialPath()
		{
			return Entity.GetFileName();
		}

		#region Tree view properties
		/// <summary>
		/// Reference to parent folder.
		/// </summary>
		public FolderTreeItem ParentFolder
		{
			get { return parentFolder; }
			set
			{
				parentFolder = value;
				if (value != null) Entity.PathDirectory = value.GetFullPath();
			}
		}

		/// <summary>
		/// Represents selection in tree view.
		/// </summary>
		[CompareIgnore]
		public bool IsSelected
		{
			get
			{
				return isSelected;
			}
			set
			{
				isSelected = value;
				RaisePropertyChanged("IsSelected");
			}
		}
		private bool isSelected;

		/// <summary>
		/// Entity name. Syncronized with Entity.Name (kind of a workaround, as entity is not an ObservableObject).
		/// </summary>
		public string Name
		{
			get
			{
				return name;
			}
			set
			{
				name = value;
				RaisePropertyChanged("Name");
			}
		}
		private string name;

		public string SearchableText
		{
			get { return Name; }
		}

		public bool HitsSearchCriteria
		{
			get { return hitsSearchCriteria; }
			set
			{
				if (hitsSearchCriteria == value)
					return;
				hitsSearchCriteria = value;
				RaisePropertyChanged("HitsSearchCriteria");
			}
		}

		private bool hitsSearchCriteria;

		public int SearchPriority
		{
			get { return searchPriority; }
			set
			{
				if (searchPriority == value)
					return;
				searchPriority = value;
				RaisePropertyChanged("SearchPriority");
			}
		}

		private int searchPriority;

		/// <summary>
		/// Gets locked state of entity.
		/// </summary>
		public bool IsLocked
		{
			get { return isLocked; }
			set
			{
				isLocked = value;
				RaisePropertyChanged("IsLocked");
			}
		}
		private bool isLocked;

		public string PackName
		{
			get { return packName; }
			set
			{
				packName = value;
				RaisePropertyChanged("PackName");
			}
		}
		private string packName;
		#endregion

		/// <summary>
		/// Marks tree item as selected/unselected.
		/// </summary>
		/// <param name="toSelect"></param>
		public void Select(bool toSelect = true)
		{
			if (toSelect)
			{
				TreeHelper.GetRootFolder(this).Select(this);
			}
			else
			{
				TreeHelper.GetRootFolder(this).Unselect(this);
			}

			IsSelected = toSelect;
		}

		/// <summary>
		/// Handles repository deletion.
		/// </summary>
		public void OnDeleted()
		{
			this.UndoRedoManager.Push(x => OnDeletedUndo(), this, "");
			Workflow.Get<Repository<T>>().RemoveAndDeleteObject(Entity);
		}

		/// <summary>
		/// Creates a tree item for the same entity in the given folder.
		/// </summary>
		public ITreeItem Clone(UndoRedoManager undoRedoManager, FolderTreeItem parentFolder, ITreeObserver observer)
		{
			if (parentFolder == null)
				throw new ArgumentNullException("parentFolder");

			return new MultiEntityTreeItem<T>(Entity, parentFolder, UndoRedoManager);
		}

		/// <summary>
		/// Returns parent.
		/// </summary>
		public object Parent
		{
			get { return ParentFolder; }
			set { ParentFolder = (FolderTreeItem) value; }
		}

		/// <summary>
		/// Restores the entity after deletion.
		/// </summary>
		public void OnDeletedUndo()
		{
			this.UndoRedoManager.Push(x => OnDeleted(), this, "");
			Workflow.Get<Repository<T>>().AddObjectIfNotExists(Entity);
			Entity.SaveEntity();
		}

		/// <summary>
		/// Returns a list containing this, current item, and others selected in root
		/// </summary>
		public List<object> GetDragDatas()
		{
			return new List<object> { this, TreeHelper.GetRootFolder(this).GetAllVisibileSelection().ToList() };
		}

        public override string ToString()
        {
            return ParentFolder.GetFullPath() + '\\' + GetPartialPath();
        }

		public object GetDragData()
		{
			return Entity;
		}

		public ICommand CloneCommand { get; set; }

		/// <summary>
		/// Clones the current item.
		/// </summary>
		private void CloneEntity()
		{
			var cloneModel = Workflow.Get<Factory<T>>().CloneObject(Entity.Name, Entity);
			if (cloneModel != null && TreeHelper.GetRootFolder(this).Cast<MultiEntityRootFolder<T>>().EditEntityInSeparateEditor)
			{
				Workflow.Get<IMultiEntityEditorService<T>>().ShowEditor(cloneModel);
			}

			if (cloneModel != null)
			{
				var parentMultiEntityRootFolder = TreeHelper.GetRootFolder(this).Cast<MultiEntityRootFolder<T>>();

				//this is needed to correct work of EditCommand (binded in xaml file)
				parentMultiEntityRootFolder.ClearSelection();
				var cloneTreeItem = parentMultiEntityRootFolder.GetTreeItem(cloneModel);
				cloneTreeItem.Select();

				parentMultiEntityRootFolder.OnMultiEntityItemCloned(cloneTreeItem);
			}
		}

		public ICommand EditCommand { get; set; }

		/// <summary>
		/// Edits the current item.
		/// </summary>
		private void EditEntity()
		{
			if (EditCommand.CanExecute(null))
			{
				Workflow.Get<IMultiEntityEditorService<T>>().ShowEditor(Entity);
			}
		}

		/// <summary>
		/// Lazy evaluation of entity's edittability
		/// </summary>
		private readonly Lazy<bool> isEdittableByUser;

	}
}
