using System;
using System.Collections.Generic;
using System.Linq;
using ZenreVex;
using ZenreVex.Common;
using Common;
using ZenreVex.Model.Interfaces;
using ProtoBuf;

namespace ZenreVex.Model
{
	/// <summary>
	/// Page with stats: tables, notes containers and child popups.
	/// </summary>
	[ProtoContract]
	public partial class StatPage : MultiEntity, ICloneable<StatPage>, IHasRequiredStatsToImport
	{
		#region Properties

		/// <summary>
		/// Gets or sets title
		/// </summary>
		[ProtoMember(1)]
		public string Title { get; set; }
		
		/// <summary>
		/// Gets or sets list of StatPageItems
		/// </summary>
		[ProtoMember(3)]
		public List<StatPageItem> StatPageItems { get; set; }

		#endregion

		/// <summary>
		/// Gets all cells from all Stats tables
		/// </summary>
		/// <returns>List of all cells from all tables</returns>
		public IEnumerable<StatsTableCell> GetAllTableCells()
		{
			return GetAllStatsTables().SelectMany(x => x.Cells);
		}

		/// <summary>
		/// Gets all cells from slide Stats tables only
		/// </summary>
		/// <returns>List of all cells from all slide tables</returns>
		public IEnumerable<StatsTableCell> GetTableCells()
		{
			return GetStatsTables().SelectMany(x => x.Cells);
		}

		/// <summary>
		/// Gets all StatsTable items, even in child popups
		/// </summary>
		/// <returns>all StatsTable list</returns>
		public IEnumerable<StatsTable> GetAllStatsTables()
		{
			return StatPageItems.Select(x => x.Content).OfType<StatsTable>().Union(GetChildPopups().SelectMany(x => x.GetAllStatsTables()));
		}

		/// <summary>
		/// Gets first StatsTable from current Stat page if it not contains inside child popups
		/// </summary>
		public StatsTable FirstTable => GetStatsTables().FirstOrDefault();

		/// <summary>
		/// Gets only in-container StatsTable items
		/// </summary>
		/// <returns>only in-container StatsTable items</returns>
		public IEnumerable<StatsTable> GetStatsTables()
		{
			return StatPageItems.Select(x => x.Content).OfType<StatsTable>();
		}

		/// <summary>
		/// Gets all notes containers from page
		/// </summary>
		/// <returns>Enumerable of all <see cref="NotesContainer"/></returns>
		public IEnumerable<NotesContainer> GetAllNotesContainers()
		{
			return StatPageItems.Select(x => x.Content).OfType<NotesContainer>()
				.Union(GetNotesContainersInInnerTabs())
				.Union(GetTableCells().Where(x => x.AssignedPopupId != 0).Select(x => MultyEntityExtensions.GetEntity<PopupProfile>(x.AssignedPopupId)).NotNull().SelectMany(x => x.Popup.StatPages.SelectMany(y => y.GetNotesContainersInInnerTabs())));
		}

		/// <summary>
		/// Gets all notes containers from inner tabs
		/// </summary>
		/// <returns>Enumerable of all <see cref="NotesContainer"/> in inner tabs</returns>
		public IEnumerable<NotesContainer> GetNotesContainersInInnerTabs()
		{
			return GetChildPopups().SelectMany(x => x.StatPages.SelectMany(y => y.GetAllNotesContainers()));
		}

		/// <summary>
		/// Gets all StatPageItem even in child popups
		/// </summary>
		/// <returns>all StatPageItem</returns>
		public IEnumerable<StatPageItem> GetAllStatPageItems()
		{
			return StatPageItems.Union(GetChildPopups().SelectMany(x => x.GetAllStatPageItems()));
		}

		/// <summary>
		/// Gets child popups from current container
		/// </summary>
		/// <returns>child popups from current container</returns>
		public IEnumerable<Popup> GetChildPopups()
		{
			return StatPageItems.Select(x => x.Content).OfType<Popup>();
		}

		/// <summary>
		/// Gets all <see cref="IFilterContainer"/> items from page items, table cells and child popups
		/// </summary>
		/// <returns>IEnumerable of <see cref="IFilterContainer"/> items</returns>
		public IEnumerable<IFilterContainer> GetAllFilterContainers()
		{
			return StatPageItems.Select(x => x.Content).OfType<IFilterContainer>()
				.Union(StatPageItems.Select(x => x.Content).OfType<StatsTable>().SelectMany(x => x.Cells).Select(x => x.Content).OfType<IFilterContainer>())
				.Union(StatPageItems.Select(x => x.Content).OfType<Popup>().SelectMany(x => x.GetAllFilterContainers()));
		}

		/// <summary>
		/// Creates deep copy of an object with new id
		/// </summary>
		public StatPage Clone()
		{
			var clone = this.CloneByProto();
			clone.Id = IdHelper.GenerateUniqueId();
			clone.RenewIds();

			return clone;
		}

		/// <summary>
		/// Sets new ids to an object and its children
		/// </summary>
		public void RenewIds()
		{
			Id = IdHelper.GenerateUniqueId();
			StatPageItems.ForEach(x => x.RenewId());
			GetChildPopups().ForEach(x => x.RenewIds());
		}

		/// <summary>
		/// Gets <see cref="StatPageItem"/> by <see cref="StatPageItem.Content"/>
		/// </summary>
		public StatPageItem GetStatPageItem(ProtoObject content)
		{
			return StatPageItems.FirstOrDefault(x => x.Content == content);
		}

		/// <summary>
		/// Basic toString
		/// </summary>
		public override string ToString()
		{
			return Title + "[" + Id + "]";
		}

		/// <summary>
		/// Gets <see cref="RequiredStats"/> which are required to import
		/// </summary>
		/// <returns>enumerable of <see cref="RequiredStats"/></returns>
		public IEnumerable<RequiredStats> GetRequiredStatsToImport()
		{
			return StatPageItems.SelectMany(x => x.GetRequiredStatsToImport());
		}
	}
}
