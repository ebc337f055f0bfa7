/*
 * Migrates saved popup and HUD profiles from an older object model to the current one.
 * ConvertPopups and ConvertHudProfiles each load the old color templates first. They then hand a
 * profile folder under the working directory to RefactoredObjectConverter.ConvertAll, which uses
 * the old protobuf model for reading. Each old profile is mapped through ConvertPopupProfile or
 * ConvertHudProfile and saved into the new model's directory, and any background and border
 * templates its cells reference are written out. The mapping descends popup, stat pages, stat page
 * items, tables, cells, then cell content and display options, one method per level. The old
 * profile folder is deleted once ConvertAll returns.
 */
using ZenreVex.Common;
using ZenreVex.Model;
using Common;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows;

namespace ConvertFrom2_0Lib
{
    /// <summary>
    /// Has no fields, so every method works only from its arguments, and the color template list is
    /// loaded separately by each entry point.
    /// </summary>
    public class PopupConverter
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ConvertPopups()
        {
            // ToList is required because LoadColorTemplates returns a deferred Select, and
            // CreateAndSaveTemplates takes a List. Without it, each FirstOrDefault lookup would
            // re-read and re-parse every .color file.
            var colorTemplates = LoadColorTemplates().ToList();
            // The lambda runs once for each old profile that ConvertAll produces. The serializer
            // built on the old protobuf model is what lets the old files deserialize into the Old
            // types.
            RefactoredObjectConverter.ConvertAll<Old.PopupProfile>(Path.Combine(Environment.CurrentDirectory, "Config", "Profiles"), ".profile", 
                oldProfile => 
                {
                    var newProfile = ConvertPopupProfile(oldProfile);
                    // The target path joins the directory PathsProvider gives for the new profile
                    // type with the profile's own file name.
                    new SaveLoadObjectProto().SaveObject(Path.Combine(PathsProvider.GetAbsoluteDir<PopupProfile>(), newProfile.GetFileName()), newProfile);
                    // The same colorTemplates list serves every profile, so a template referenced
                    // by several profiles is converted and saved again for each of them.
                    this.CreateAndSaveTemplates(newProfile.Popup, colorTemplates);
                }, false, new SaveLoadObjectProto(Old.ProtobufOldModel.Model));
            // Runs only after ConvertAll returns normally; if conversion throws, this line is
            // skipped and the old profile folder stays on disk.
            DirectoryHelper.DeleteIfExists(Path.Combine(Environment.CurrentDirectory, "Config", "Profiles"));
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ConvertHudProfiles()
        {
            var colorTemplates = LoadColorTemplates().ToList();
            // Same flow as ConvertPopups, but for .hprofile files in Config/Hud/Profiles,
            // converted through ConvertHudProfile into the HudProfile directory.
            RefactoredObjectConverter.ConvertAll<Old.HudProfile>(Path.Combine(Environment.CurrentDirectory, "Config", "Hud", "Profiles"), ".hprofile",
                oldProfile =>
                {
                    var newProfile = ConvertHudProfile(oldProfile);
                    new SaveLoadObjectProto().SaveObject(Path.Combine(PathsProvider.GetAbsoluteDir<HudProfile>(), newProfile.GetFileName()), newProfile);
                    this.CreateAndSaveTemplates(newProfile.Popup, colorTemplates);
                }, false, new SaveLoadObjectProto(Old.ProtobufOldModel.Model));
            DirectoryHelper.DeleteIfExists(Path.Combine(Environment.CurrentDirectory, "Config", "Hud", "Profiles"));
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public IEnumerable<Old.ThemeColor> LoadColorTemplates()
        {
            var dir = Path.Combine(Environment.CurrentDirectory, "Config", "Colors");
            // A missing Colors folder yields an empty list. Callers then find no match for any
            // template id and save no templates.
            if (!Directory.Exists(dir))
                return new List<Old.ThemeColor>();
            // Deferred query: each enumeration opens and parses the XML files again, which is why
            // callers call ToList once.
            return Directory.GetFiles(dir, "*.color").Select(x => new SaveLoadObjectXML().LoadObject<Old.ThemeColor>(x));
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void CreateAndSaveTemplates(Popup popup, List<Old.ThemeColor> colorTemplates)
        {
            // Collects each distinct background template id across all cells of the popup and
            // drops 0, which ConvertStatsTableCell uses for an inline background. For example,
            // cells with ids 0, 5, 5 and 7 give 5 and 7.
            foreach (var backgroundTemplateId in popup.GetAllCells().Distinct(x => x.Background.TemplateId).NotEqual(0))
            {
                var oldBackTemplate = colorTemplates.FirstOrDefault(x => x.Id == backgroundTemplateId);
                // An id with no matching old color is skipped without error, and the cells keep
                // referring to that id.
                if (oldBackTemplate == null)
                    continue;
                var background = new TemplatesConverter().ConvertColorThemeToBackground(oldBackTemplate);
                new SaveLoadObjectProto().SaveObject(Path.Combine(PathsProvider.GetAbsoluteDir<Template<CellBackground>>(), background.GetFileName()), background);
            }
            // Borders are looked up in the same old color list, so one old color can yield both a
            // background template and a border template.
            foreach (var borderTemplateId in popup.GetAllCells().Distinct(x => x.Border.TemplateId).NotEqual(0))
            {
                var oldBorderTemplate = colorTemplates.FirstOrDefault(x => x.Id == borderTemplateId);
                if (oldBorderTemplate == null)
                    continue;
                var border = new TemplatesConverter().ConvertColorThemeToTemplatedBorder(oldBorderTemplate);
                new SaveLoadObjectProto().SaveObject(Path.Combine(PathsProvider.GetAbsoluteDir<Template<BorderOptions>>(), border.GetFileName()), border);
            }
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public HudProfile ConvertHudProfile(Old.HudProfile oldProfile)
        {
            // Identical to ConvertPopupProfile except for the target type; the identity fields are
            // copied and the popup is converted.
            return new HudProfile()
            {
                Id = oldProfile.Id,
                Name = oldProfile.Name,
                IsBase = oldProfile.IsBase,
                Popup = ConvertPopup(oldProfile.Popup)
            };
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public PopupProfile ConvertPopupProfile(Old.PopupProfile oldProfile)
        {
            return new PopupProfile()
            {
                Id = oldProfile.Id,
                Name = oldProfile.Name,
                IsBase = oldProfile.IsBase,
                Popup = ConvertPopup(oldProfile.Popup)
            };
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ZenreVex.Model.Popup ConvertPopup(Old.Popup oldPopup)
        {
            // IsVertical picks Left tabs, otherwise Top. The Guid is reduced to an int id through
            // IdHelper. A default background takes whatever a freshly constructed Popup holds,
            // while a custom one is carried over as is.
            return new ZenreVex.Model.Popup()
            {
                StatPages = oldPopup.StatPages.Select(ConvertStatPage).ToList(),
                TabsPlacement = oldPopup.IsVertical ? PopupTabsPlacement.Left : PopupTabsPlacement.Top,
                Id = IdHelper.ToInt(oldPopup.Guid),
                Background = oldPopup.IsBackgroundDefault ? new ZenreVex.Model.Popup().Background : oldPopup.CustomBackground,
                IsSmallerTabsSize = oldPopup.IsSmallerTabsSize
            };
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public StatPage ConvertStatPage(Old.StatPage oldStatPage)
        {
            return new StatPage()
            {
                Id = oldStatPage.Id,
                Name = oldStatPage.Name,
                IsBase = oldStatPage.IsBase,
                Title = oldStatPage.Title,
                StatPageItems = oldStatPage.StatPageItems.Select(ConvertStatPageItem).Where(x => x != null).ToList()
            };
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public StatPageItem ConvertStatPageItem(Old.StatPageItem oldItem)
        {
            StatPageItem item;
            // An old Popup is itself a stat page item, so this branch recurses into ConvertPopup
            // for nested popups. Each container branch unwraps its Child before converting it.
            // Anything unmatched returns null before the shared properties below are touched.
            if (oldItem is Old.Popup)
                item = new StatPageItem(ConvertPopup(oldItem as Old.Popup));
            else if (oldItem is Old.StatPageItemContainer<Old.Popup>)
                item = new StatPageItem(ConvertPopup(oldItem.Cast<Old.StatPageItemContainer<Old.Popup>>().Child));
            else if (oldItem is Old.StatPageItemContainer<Old.Table>)
                item = new StatPageItem(ConvertStatsTable(oldItem.Cast<Old.StatPageItemContainer<Old.Table>>().Child));
            else if (oldItem is Old.StatPageItemContainer<Old.PreflopDiagramOptions>)
                item = new StatPageItem(ConvertPreflopDiagram(oldItem.Cast<Old.StatPageItemContainer<Old.PreflopDiagramOptions>>().Child));
            else if (oldItem is Old.StatPageItemContainer<Old.NotesContainer>)
                item = new StatPageItem(ConvertNotesContainer(oldItem.Cast<Old.StatPageItemContainer<Old.NotesContainer>>().Child));
            else if (oldItem is Old.StatPageItemContainer<Old.HandListOptions>)
                item = new StatPageItem(ConvertHandsContainer(oldItem.Cast<Old.StatPageItemContainer<Old.HandListOptions>>().Child));
            else
                return null;
            // The shared layout and display properties are copied only after the type-specific
            // item has been built.
            item.IdInPage = oldItem.IdInPage;
            // For a preflop diagram only the position is kept, and width and height are set to
            // NaN. For example, start (10,20) with width 100 gives Rect(10, 20, NaN, NaN).
            if (oldItem is Old.StatPageItemContainer<Old.PreflopDiagramOptions>)
                item.Bounds = new Rect(oldItem.StartPointXY.X, oldItem.StartPointXY.Y, double.NaN, double.NaN);
            else
                item.Bounds = new Rect(oldItem.StartPointXY.X, oldItem.StartPointXY.Y, oldItem.Width, oldItem.Height);
            // This may assign null, because ConvertDisplayOptions returns null when the converted
            // options equal the defaults.
            item.DisplayOptions = ConvertDisplayOptions(oldItem.DisplayOptions);
      
            return item;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public PreflopDiagramOptions ConvertPreflopDiagram(Old.PreflopDiagramOptions oldDiagram)
        {
            return new PreflopDiagramOptions()
            {
                FilterId = oldDiagram.FilterId,
                SizeId = oldDiagram.SizeId
            };
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public NotesContainer ConvertNotesContainer(Old.NotesContainer oldNotesContainer)
        {
            return new NotesContainer
            {
                Id = oldNotesContainer.Id,
                NoteGroupTitle = oldNotesContainer.NoteGroup
            };
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public HandsContainer ConvertHandsContainer(Old.HandListOptions oldHands)
        {
            return new HandsContainer()
            {
                FilterId = oldHands.FilterId
            };
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public StatsTable ConvertStatsTable(Old.Table oldTable)
        {
            // Row and column counts are copied unchanged, and every cell is converted in its
            // original order.
            return new StatsTable()
            {
                RowCount = oldTable.RowCount,
                ColumnCount = oldTable.ColumnCount,
                DisplayAsTableInHud = oldTable.DisplayAsTableInHud,
                Cells = oldTable.Cells.Select(ConvertStatsTableCell).ToList()
            };
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public StatsTableCell ConvertStatsTableCell(Old.TableCell oldCell)
        {
            // A ThemeBackgroundId, ThemeBorderBrushId or font id of 0 means an inline value built
            // from the old cell. Any other value becomes a template reference that
            // CreateAndSaveTemplates resolves later. Inline borders always get EdgeValue 1.
            // BorderThickness is read at indexes 0 to 3, so an array shorter than four elements
            // throws.
            var cell = new StatsTableCell
            {
                Row = oldCell.Row,
                Column = oldCell.Column,
                RowSpan = oldCell.RowSpan,
                ColumnSpan = oldCell.ColumnSpan,
                Background = oldCell.ThemeBackgroundId == 0 ? new Templatable<CellBackground>(new CellBackground { Background = oldCell.Backrgound }) : new Templatable<CellBackground>() { TemplateId = oldCell.ThemeBackgroundId },
                Border = oldCell.ThemeBorderBrushId == 0 ? new Templatable<BorderOptions>(new BorderOptions { Brush = oldCell.BorderBrush, EdgeValue = 1 }) : new Templatable<BorderOptions>() { TemplateId = oldCell.ThemeBorderBrushId },
                BorderThickness = new SerializableThickness(oldCell.BorderThickness[0], oldCell.BorderThickness[1], oldCell.BorderThickness[2], oldCell.BorderThickness[3]),
                DisplayOptions = ConvertDisplayOptions(oldCell.DisplayOptions)
            };
            // The content types are tested in this order. Content of any other type leaves
            // cell.Content as the new StatsTableCell constructed it.
            if (oldCell.Content is Old.PostflopDiagramCell)
                cell.Content = ConverPostflopDiagramCellContent(oldCell.Content.Cast<Old.PostflopDiagramCell>(), oldCell);
            else if (oldCell.Content is Old.FilterCell)
                cell.Content = ConvertFilterCellContent(oldCell.Content.Cast<Old.FilterCell>(), oldCell);
            else if (oldCell.Content is Old.TextCellContent)
                cell.Content = ConvertTextCellContent(oldCell.Content.Cast<Old.TextCellContent>(), oldCell);
            else if (oldCell.Content is Old.NotesIcon)
                cell.Content = ConvertNotesIcon(oldCell.Content.Cast<Old.NotesIcon>());
            return cell;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public StatCellContent ConvertFilterCellContent(Old.FilterCell oldFilterCell, Old.TableCell oldCell)
        {
            // The font follows the same 0-means-inline rule as the cell background. An
            // OnHoverContentId of 12 gives AssignedPopupId 12 and IsPopupAssigned true, while 0
            // gives false.
            return new StatCellContent<Filter>()
            {
                EntityId = oldFilterCell.FilterId,
                ColorRanges = oldFilterCell.ColorRanges.Select(ConvertColorRange).ToList(),
                ColorRangesDependancyId = oldFilterCell.ColorRangesDependancyId,
                DoNotShowVsHeroStatInScopes = oldFilterCell.DoNotShowVsHeroStatInScopes,
                DoNotSubstituteByVsHeroStat = oldFilterCell.DoNotSubstituteByVsHeroStat,
                TemplatableFontOptions = oldCell.ThemeFontId == 0 ? new Templatable<FontOptions>(ConvertFontOptions(oldFilterCell.FontOptions)) : new Templatable<FontOptions>() { TemplateId = oldCell.ThemeFontId },
                AssignedPopupId = oldCell.OnHoverContentId,
                IsPopupAssigned = oldCell.OnHoverContentId != 0
            };
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public TextCellContent ConvertTextCellContent(Old.TextCellContent oldTextCell, Old.TableCell oldCell)
        {
            // Uses the same font-template and hover-popup rules as ConvertFilterCellContent, plus
            // the text itself.
            return new TextCellContent()
            {
                Text = oldTextCell.Text,
                TemplatableFontOptions = oldCell.ThemeFontId == 0 ? new Templatable<FontOptions>(ConvertFontOptions(oldTextCell.FontOptions)) : new Templatable<FontOptions>() { TemplateId = oldCell.ThemeFontId },
                AssignedPopupId = oldCell.OnHoverContentId,
                IsPopupAssigned = oldCell.OnHoverContentId != 0
            };
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public PostflopDiagramCellContent ConverPostflopDiagramCellContent(Old.PostflopDiagramCell oldDiagramCell, Old.TableCell oldCell)
        {
            // Only FilterId carries over; the old cell parameter is not read.
            return new PostflopDiagramCellContent()
            {
                FilterId = oldDiagramCell.FilterId
            };
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public NotesIconCellContent ConvertNotesIcon(Old.NotesIcon oldIcon)
        {
            // No data from the old icon is carried into the new content object.
            return new NotesIconCellContent();
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ColorRange ConvertColorRange(Old.ColorRange oldColorRange)
        {
            // The color is copied directly, and the range goes through the same
            // FilterConverter.ConvertRange used for display options.
            return new ColorRange()
            {
                Color = oldColorRange.Color,
                Range = FilterConverter.ConvertRange(oldColorRange.Range)
            };
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public FontOptions ConvertFontOptions(Old.FontOptions oldFontOptions)
        {
            // The old string form of the foreground is stored directly in Foreground.
            return new FontOptions()
            {
                FontSize = oldFontOptions.FontSize,
                Foreground = oldFontOptions.ForegroundStr,
                IsBold = oldFontOptions.IsBold,
                IsUnderlined = oldFontOptions.IsUnderlined
            };
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ZenreVex.Model.DisplayOptions ConvertDisplayOptions(Old.DisplayOptions oldOptions)
        {
            // Every range field goes through FilterConverter.ConvertRange, while flags, positions
            // and filter lists are copied unchanged.
            var option = new ZenreVex.Model.DisplayOptions()
            {
                InitialPlayersRange = FilterConverter.ConvertRange(oldOptions.PlayersRange),
                BBRange = FilterConverter.ConvertRange(oldOptions.BBRange),
                InitialStacksizeInMRange = FilterConverter.ConvertRange(oldOptions.StacksizeInMRange),
                EffInitialStacksizeInMRange = FilterConverter.ConvertRange(oldOptions.EffStacksizeInMRange),
                InitialStacksizeInBBRange = FilterConverter.ConvertRange(oldOptions.StacksizeInBBRange),
                EffInitialStacksizeInBBRange = FilterConverter.ConvertRange(oldOptions.EffStacksizeInBBRange),
                HandsRange = FilterConverter.ConvertRange(oldOptions.HandsRange),
                Position = oldOptions.EstimatedPosition,
                HerosPosition = oldOptions.EstimatedPositionOfHero,
                IsInPositionToHero = oldOptions.InPositionToHero,
                IsOutOfPositionToHero = oldOptions.OutOfPositionToHero,
                IsReg = oldOptions.IsReg,
                IsFish = oldOptions.IsFish,
                FiltersToHit = oldOptions.FiltersToHit,
                ShowOnPreflop = oldOptions.ShowOnPreflop,
                ShowOnFlop = oldOptions.ShowOnFlop,
                ShowOnTurn = oldOptions.ShowOnTurn,
                ShowOnRiver = oldOptions.ShowOnRiver,
                HerosInitialStacksizeInBBRange = FilterConverter.ConvertRange(oldOptions.HerosStacksizeInBBRange),
                HerosInitialStacksizeInMRange = FilterConverter.ConvertRange(oldOptions.HerosStacksizeInMRange),
                IsInPositionToHeroPreflop = oldOptions.IsInPositionToHeroPreflop,
                IsOutOfPositionToHeroPreflop = oldOptions.IsOutOfPositionToHeroPreflop,
                ExcludingFilters = oldOptions.ExcludingFilters,
                PlayersLeftRange = FilterConverter.ConvertRange(oldOptions.PlayersLeftRange),
                IsZoom = oldOptions.IsZoom,
                IsPacific = oldOptions.IsPacific,
                Ante = FilterConverter.ConvertRange(oldOptions.Ante),
                EffInitialStackVsHeroInBB = FilterConverter.ConvertRange(oldOptions.EffStackVsHeroInBB),
                EffInitialStackVsHeroInM = FilterConverter.ConvertRange(oldOptions.EffStackVsHeroInM),
                Chipsum = FilterConverter.ConvertRange(oldOptions.Chipsum),
                IsNotPacific = oldOptions.IsNotPacific,
                IsIncludingFiltersOR = oldOptions.IsIncludingFiltersOR,
                IsExcludingFiltersOR = oldOptions.IsExcludingFiltersOR
            };
            // Options that come out equal to the defaults are returned as null, so callers store
            // null rather than a default object.
            return option.IsDefault() ? null : option;
        }
    }
}
