/*
 * Edits a collection of player alias view models and writes them back to the alias repository in
 * Save. If IsAliasesColectionChanged is false, Save writes only the dirty aliases. Once the flag
 * is set, Save writes the dirty aliases it already knows and adds new ones, saving each and
 * publishing MultiEntityCreated. It then removes and deletes every stored alias that lacks a
 * matching entry with at least one player.
 */
using System;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows.Input;
using Common;
using static Common.Workflow;
using ZenreVex.Model;

namespace ZenreVex.Common
{
    public partial class ConfigPlayerAliasesViewModel : ObservableObject
    {
        /// <summary>
        /// This is the store that Save reads from and writes to.
        /// </summary>
        Repository<PlayerAlias> aliasRepository;

        /// <summary>
        /// When true, Save takes the full path, which adds new aliases and deletes stored ones.
        /// </summary>
        public bool IsAliasesColectionChanged;
        ObservableCollection<PlayerAliasViewModel> aliases;
        PlayerAliasViewModel selectedAlias;

        public ObservableCollection<PlayerAliasViewModel> Aliases
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return this.aliases;}
            [MethodImpl(MethodImplOptions.NoInlining)]
            set{ this.aliases = value; RaisePropertyChanged("Aliases");}
        }

        public PlayerAliasViewModel SelectedAlias
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return this.selectedAlias;}
            [MethodImpl(MethodImplOptions.NoInlining)]
            set{ this.selectedAlias= value; RaisePropertyChanged("SelectedAlias");}
        }

        /// <summary>
        /// Each read returns a new command. The new alias has a fresh id, starts in name edit mode
        /// and is marked dirty, so Save writes it.
        /// </summary>
        public ICommand AddAliasCommand
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return new RelayCommand(() =>
                          {
                              var model = new PlayerAlias()
                              {
                                  Name = "new name",
                                  Id = IdHelper.GenerateUniqueId()
                              };

                              Aliases.Add(new PlayerAliasViewModel(model) { IsNameInEditMode = true,IsDirty = true});
                          }); }
        }

        /// <summary>
        /// This removes the alias only from the collection. Any deletion from the repository
        /// happens in the full path of Save.
        /// </summary>
        public RelayCommand<PlayerAliasViewModel> RemoveAliasCommand
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return new RelayCommand<PlayerAliasViewModel>((a) =>
                          {
                              Aliases.RemoveIfExists(a);
                          }); }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Save()
        {
            // In this path, aliases added to the collection but never stored are not added to the
            // repository.
            if (!this.IsAliasesColectionChanged)
            {
                Aliases.Where(x => x.IsDirty).ForEach(a =>
                                                          {
                                                              this.aliasRepository.SaveObject(a.GetModel());
                                                          });
            }
            else
            {
                foreach (var aliasViewModel in Aliases)
                {
                    if (this.aliasRepository.Contains(aliasViewModel.Model.Id))
                    {
                        if (!aliasViewModel.IsDirty)
                        {
                            continue;
                        }

                        this.aliasRepository.SaveObject(aliasViewModel.GetModel());
                    }
                    else
                    {
                        // An unknown id means the alias is new, so it is added, then saved, and
                        // only then announced to subscribers.
                        var alias = aliasViewModel.GetModel();
                        this.aliasRepository.AddObject(alias);
                        this.aliasRepository.SaveObject(alias);
                        EventAggregator.GetEvent<MultiEntityCreated<PlayerAlias>>().Publish(alias);
                    }
                }

                // ToList takes a snapshot before removal, so the repository list isn't changed
                // while it is being enumerated. For example, take stored ids 1, 2 and 3, with
                // entries for 1 (two players) and 2 (no players). Then 2 and 3 are removed and
                // deleted, even though 2 was just saved.
                this.aliasRepository.ListObjects.Where(a => !Aliases.Any(y => y.Model.Id == a.Id&& y.Players.Count > 0)).ToList()
                    .ForEach(a => this.aliasRepository.RemoveAndDeleteObject(a));
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnAliasesCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Only sets the flag; nothing clears it here.
            this.IsAliasesColectionChanged = true;
        }
    }
}
