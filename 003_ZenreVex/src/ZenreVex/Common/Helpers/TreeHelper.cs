/*
 * Moves, deletes, loads and clones trees of items that mirror folders and encrypted entity files
 * on disk. MoveFile copies or moves on disk and registers the reverse move as an undo step;
 * DeleteFile is a MoveFile into a bin directory. LoadTree and LoadDirectory recurse through
 * directories, loading subfolders before files at each level. They share one set of entity ids
 * across the whole load, so an id already loaded is skipped wherever it appears again.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows;

using Common;
using Gurock.SmartInspect;
using ZenreVex.Config;
using ZenreVex.Model;

namespace ZenreVex.Common
{
	public static class TreeHelper
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static RootFolder GetRootFolder(this ITreeItem item)
		{
			if (item is RootFolder)
				return item as RootFolder;

			// Climbs parent links until it reaches a folder with no parent, then casts it; a top
			// folder of another type yields null through the as cast.
			var parent = item.ParentFolder;
			while (parent != null)
			{
				if (parent.ParentFolder == null)
					return parent as RootFolder;

				parent = parent.ParentFolder;
			}

			// Reached only when the item has no parent and is not itself a RootFolder.
			throw new InvalidOperationException();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void MoveFile(this ITreeItem item, string sourceDirectory, string destinationDirectory, ZenreVex.Common.UndoRedo.Zenmenia.UndoRedoManager undoRedoManager, bool toPushUndo = true)
		{
			if (toPushUndo)
			{
				// The undo step swaps source and destination, so undoing moves the item back where
				// it came from.
				undoRedoManager.Push
				(
					// ReSharper disable once RedundantDelegateCreation
					new UndoRedo.Zenmenia.UndoRedoOperation<object>(x => item.MoveFile(destinationDirectory, sourceDirectory, undoRedoManager)), null, nameof(MoveFile)
				);
			}

			if (!Directory.Exists(destinationDirectory))
				Directory.CreateDirectory(destinationDirectory);

			// Folders are copied recursively into the destination and the source tree is then
			// deleted, while single files are moved in one call; both build paths as directory
			// plus "\\" plus the partial path.
			if (item is FolderTreeItem)
			{
				DirectoryHelper.CreateIfNotExists(destinationDirectory + "\\" + item.GetPartialPath());
				DirectoryHelper.CopyFiles(sourceDirectory + "\\" + item.GetPartialPath(), destinationDirectory + "\\" + item.GetPartialPath(), SearchOption.AllDirectories);
				Directory.Delete(sourceDirectory + "\\" + item.GetPartialPath(), true);
			}
			else //file
			{
				File.Move(sourceDirectory + "\\" + item.GetPartialPath(), destinationDirectory + "\\" + item.GetPartialPath());
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void DeleteFile(this ITreeItem item, ZenreVex.Common.UndoRedo.Zenmenia.UndoRedoManager undoRedoManager, bool toPushUndo = true)
		{
			// The bin target keeps the parent's path below the current directory: a parent at
			// CurrentDirectory + "\\Data\\A" goes to Directories.Root + BinDirectory +
			// "\\Data\\A".
			item.MoveFile(item.ParentFolder.GetFullPath(), Directories.Root + PathsProvider.BinDirectory + item.ParentFolder.GetFullPath().Replace(Environment.CurrentDirectory, ""), undoRedoManager, toPushUndo);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static string GetAbsolutePath(this ITreeItem item)
		{
			// Without a parent the partial path is returned alone.
			if (item.ParentFolder != null)
				return item.ParentFolder?.GetFullPath() + "\\" + item.GetPartialPath();

			return item.GetPartialPath();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static MultiEntityRootFolder<T> CloneMultiEntityTree<T>(MultiEntityRootFolder<T> treeToClone = null, ITreeObserver observer = null)
			where T : MultiEntity
		{
			// With no tree given, the tree registered in Workflow is cloned.
			var baseTree = treeToClone ?? Workflow.Get<MultiEntityRootFolder<T>>();
			var clonedTree = new MultiEntityRootFolder<T>(PathsProvider.GetRelativeDir<T>(), baseTree.UndoRedoManager,
				observer ?? new TreeItemObserverProxy(Workflow.Get<TreesFilesSyncManager<T>>(), Workflow.Get<TreesSyncManager<T>>()));

			// Only a clone built with its own proxy observer is registered with the sync manager;
			// a caller-supplied observer skips registration.
			if (observer == null)
				Workflow.Get<TreesSyncManager<T>>().Add(clonedTree);

			// Each top-level child is cloned with the base tree's undo manager and attached to the
			// clone and its observer.
			baseTree.Children.ForEach(x => clonedTree.AddItem(x.Clone(baseTree.UndoRedoManager, clonedTree, clonedTree.Observer), false));

			return clonedTree;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static MultiEntityRootFolder<T> LoadTree<T>(MultiEntityRootFolder<T> tree, Session log = null) where T : MultiEntity
		{
			var addedEntitiesDuringLoad = new HashSet<int>();

			DirectoryHelper.CreateIfNotExists(tree.GetFullPath());
			// Subdirectories are loaded before top-level files, so if id 7 exists both in a
			// subfolder and at the top, the subfolder copy is kept.
			foreach (string dir in Directory.GetDirectories(tree.GetFullPath()))
				tree.AddItem(LoadDirectory<T>(Path.GetFileName(dir), dir, tree, addedEntitiesDuringLoad), false);

			foreach (string file in LockedObjectHelper.GetMultiEntityFiles<T>(tree.GetFullPath(), SearchOption.TopDirectoryOnly))
			{
				// Load and decryption failures are logged and the file skipped; any other
				// exception stops the load.
				try
				{
					T entity = LockedObjectHelper.DecryptAndLoad<T>(file);

					// A null result or an id already seen anywhere in this load is dropped.
					if (entity != null && !addedEntitiesDuringLoad.Contains(entity.Id))
					{
						entity.PathDirectory = tree.GetFullPath();
						tree.AddItem(new MultiEntityTreeItem<T>(entity, tree, tree.UndoRedoManager), false);
						addedEntitiesDuringLoad.Add(entity.Id);
					}
				}
				catch (System.IO.FileLoadException)
				{
					log?.LogWarning($"FileLoadException while loading {file}");
				}
				catch (System.Security.Cryptography.CryptographicException)
				{
					log?.LogWarning($"CryptographicException while loading {file}");
				}
			}

			return tree;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static FolderTreeItem LoadDirectory<T>(string dirName, string dirAbsolutePath, FolderTreeItem parentFolder, HashSet<int> addedEntitiesDuringLoad, Session log = null)
			where T : MultiEntity
		{
			// The new folder shares its parent's undo manager and observer.
			var folder = new FolderTreeItem(dirName, parentFolder, parentFolder.UndoRedoManager, parentFolder.Observer) { ParentFolder = parentFolder };

			foreach (string dir in Directory.GetDirectories(dirAbsolutePath))
				folder.AddItem(LoadDirectory<T>(Path.GetFileName(dir), dir, folder, addedEntitiesDuringLoad), false);

			foreach (string file in LockedObjectHelper.GetMultiEntityFiles<T>(dirAbsolutePath, SearchOption.TopDirectoryOnly))
			{
				try
				{
					T entity = LockedObjectHelper.DecryptAndLoad<T>(file);

					if (entity != null && !addedEntitiesDuringLoad.Contains(entity.Id))
					{
						entity.PathDirectory = dirAbsolutePath;
						folder.AddItem(new MultiEntityTreeItem<T>(entity, folder, parentFolder.UndoRedoManager), false);
						addedEntitiesDuringLoad.Add(entity.Id);
					}
				}
				catch (System.IO.FileLoadException)
				{
					log?.LogWarning($"FileLoadException while loading {file}");
				}
				catch (System.Security.Cryptography.CryptographicException)
				{
					log?.LogWarning($"CryptographicException while loading {file}");
				}
			}

			return folder;
		}
	}
}
