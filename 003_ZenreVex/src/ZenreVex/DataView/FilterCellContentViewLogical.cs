/*
 * Builds the text of one statistics table cell for a filter. Update turns the filter's stat data
 * into display strings, opportunity counts, opacities and fonts, and GetRootView and
 * UpdateRootView then render those fields into a TextBlock made of Runs. The cell shows the main
 * value, optionally with its sample size and a bracketed vs-hero value, or shows the vs-hero value
 * in place of the main one. OnFilterDataChanged and OnColoraDependancyFilterDataChanged redo part
 * of this work when data changes, and set RequiresUpdate so the view is redrawn. Update must run
 * before GetRootView, because rendering and the popups read the content, data and context that
 * Update stores.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using Common;
using ZenreVex.Common;
using ZenreVex.Config;
using ZenreVex.DataModel;
using ZenreVex.Hud;
using ZenreVex.Model;

namespace ZenreVex.DataView
{
    public partial class FilterCellContentViewLogical : FrameworkElementLogical
    {
        /// <summary>
        /// Padding and border sizes handed to the note marker controller in UpdateRootView; being
        /// readonly, they are fixed once the object is built.
        /// </summary>
        private readonly int _widthPadding;
        private readonly int _horizontalPadding;
        private readonly int _widthBorder;
        private readonly int _horizontalBorder;

        /// <summary>
        /// Filter whose stat is shown. When it is null, the cell shows "--", ToString prints "null"
        /// and no description popup is offered.
        /// </summary>
        private readonly Filter _filter;
        public FontOptions Font;
        public FontOptions VsHeroFont;
        public string StatValueString;
        public bool ShowOpportunities;
        public int Opportunities;
        public FontOptions OpportunitiesFontOptions;
        public bool ShowVsHeroStatValue;
        public bool SubstituteByVsHero;
        public bool ShowVsHeroOpportunities;
        public string StatValueStringVsHero;
        public int OpportunitiesVsHero;

        private StatCellContent _statCellContent;
        private StatisticsViewData _data;
        private StatisticsViewContext _context;

        /// <summary>
        /// Foreground opacity for the main value and its count. It drops to the small-sample
        /// setting when the stat is missing, locked or based on few opportunities.
        /// </summary>
        private double Opacity = 1;

        /// <summary>
        /// Opacity for the vs-hero runs. Update sets it to the small-sample value when the vs-hero
        /// opportunity count is below the threshold.
        /// </summary>
        private double _opacityVsHero;

        /// <summary>
        /// True when restrictions are on and the filter depends on the board or on hole cards; such
        /// a cell shows "--" and gets no default hover popup.
        /// </summary>
        private bool _isRestricted;

        /// <summary>
        /// Recolors both fonts from the value of the stat the color ranges depend on, without
        /// recomputing the cell's text.
        /// </summary>
        public void OnColoraDependancyFilterDataChanged()
        {
            var colorRange = ColorRangesHelper.GetColor(_statCellContent.ColorRanges,
                _data.GameTypeStatData?.GetStatData(_statCellContent.ColorRangesDependancyId)
                    ?.StatValueDouble());

            // A null colorRange means no color applies, so the fonts keep their current brushes
            // and no redraw is requested.
            if (colorRange != null && (colorRange != Font.Foreground || colorRange != VsHeroFont?.Foreground))
            {
                Font.Foreground = colorRange;

                if (VsHeroFont != null)
                {
                    VsHeroFont.Foreground = colorRange;
                }

                RequiresUpdate = true;
            }
        }

        /// <summary>
        /// Re-runs Update with the stored content and context. If the view data has no StatData, a
        /// clone carrying the stat looked up by EntityId is passed instead.
        /// </summary>
        public void OnFilterDataChanged()
        {
            Update(_statCellContent, _data.StatData != null ? _data : _data.Clone().WithStatData(_data.GameTypeStatData.GetStatData(_statCellContent.EntityId)), _context);
            RequiresUpdate = true;
        }

        public void Update(StatCellContent statCellContent, StatisticsViewData data, StatisticsViewContext context)
        {
            _statCellContent = statCellContent;
            _data = data;
            _context = context;

            // Fonts are cloned before the foreground and underline are changed below; the vs-hero
            // font differs from the main one only by its underline.
            Font = (statCellContent.FontOptions ?? FontOptions.Default).Clone();
            VsHeroFont = Font.Clone();
            VsHeroFont.IsUnderlined = true;

            VerticalAlignment = statCellContent.VerticalAlignment;
            HorizontalAlignment = statCellContent.HorizontalAlignment;

            _isRestricted = _context.IsRestrictionsApplied && _filter != null && (_filter.DependsOnBoard() || _filter.DependsOnHoleCardsPs());

            var statValue = _isRestricted
                ? null
                : data.GameTypeStatData?.GetStatData(statCellContent.EntityId);
            // Falls back to "--" at small-sample opacity when the stat is missing or restricted,
            // when there is no filter, or when the filter is locked and its pack is not bought.
            // The other display fields keep whatever values they had before.
            if (statValue == null || _filter == null || _filter.IsLocked && !context.IsPackPurchased(_filter.PackId))
            {
                StatValueString = "--";
                Opacity = ConfigDataViewGeneral.I.StatOpacityInCaseOfSmallSample;
            }
            else
            {
                // Example: with a threshold of 10, a stat seen in 4 opportunities is drawn faded.
                if (statValue.Opportunities < ConfigDataViewGeneral.I.MaxOppsToEnableStatOpacity)
                {
                    Opacity = ConfigDataViewGeneral.I.StatOpacityInCaseOfSmallSample;
                }

                var value = StatValueHelper.GetStatValue(statValue.Cases, statValue.Opportunities);
                StatValueString = value.ValueString;

                Opportunities = value.Opps;

                // The count is appended only for small samples of at most MaxOppsToShowOpps, and
                // in the HUD only when the HUD setting allows it.
                ShowOpportunities = value.Opps <= ConfigDataViewGeneral.I.MaxOppsToShowOpps && (!context.IsHud || ConfigHudDataView.I.ShowOpportunities);
                OpportunitiesFontOptions = new FontOptions
                {
                    FontSize = ConfigDataViewGeneral.I.OppsFontSize,
                    Foreground = ConfigDataViewGeneral.I.OppsForegroundBrush
                };

                // The vs-hero value is built from the vs-hero cases and opportunities in the same
                // way as the main value.
                var statValueVsHero = StatValueHelper.GetStatValue(statValue.VsHeroCases, statValue.VsHeroOpps);
                // Brackets are shown only when a vs-hero value exists, the content allows it, auto
                // vs-hero is on for the HUD or popup setting in use, and the sample reaches the
                // minimum for showing.
                ShowVsHeroStatValue = statValueVsHero.Value != null && !statCellContent.DoNotShowVsHeroStatInScopes && (context.IsHud ? ConfigHudDataView.I.ShowAutoVsHero : ConfigPopupDataView.I.ShowAutoVsHero) && statValueVsHero.Opps >= (context.IsHud ? ConfigHudDataView.I.MinOppsToShowAutoVsHero : ConfigPopupDataView.I.MinOppsToShowAutoVsHero);

                OpportunitiesVsHero = statValueVsHero.Opps;

                if (OpportunitiesVsHero < ConfigDataViewGeneral.I.MaxOppsToEnableStatOpacity)
                {
                    _opacityVsHero = ConfigDataViewGeneral.I.StatOpacityInCaseOfSmallSample;
                }

                // Substitution replaces the main value and is skipped in hero's statistics mode.
                // It needs its own minimum: with a show minimum of 5 and a substitution minimum of
                // 20, 12 vs-hero opportunities give brackets but no substitution.
                SubstituteByVsHero = !_context.IsHerosStatisticsMode && statValueVsHero.Value != null && !statCellContent.DoNotSubstituteByVsHeroStat && (context.IsHud
                        ? ConfigHudDataView.I.ShowAutoVsHero
                        : ConfigPopupDataView.I.ShowAutoVsHero) &&
                    statValueVsHero.Opps >= (context.IsHud
                        ? ConfigHudDataView.I.MinOppsToSubstituteByAutoVsHero
                        : ConfigPopupDataView.I.MinOppsToSubstituteByAutoVsHero);

                ShowVsHeroOpportunities = statValueVsHero.Opps <= ConfigDataViewGeneral.I.MaxOppsToShowOpps && (!context.IsHud || ConfigHudDataView.I.ShowOpportunities);
                StatValueStringVsHero = statValueVsHero.ValueString;
            }

            // Without color ranges, the fonts keep the content's colors.
            if (statCellContent.ColorRanges == null || statCellContent.ColorRanges.Count <= 0)
            {
                return;
            }

            // A color that depends on another stat is not applied while restrictions are on.
            if (statCellContent.ColorRangesDependancyId != default(int) && context.IsRestrictionsApplied)
            {
                return;
            }

            // The color comes from this cell's own value, or from the dependent stat when a
            // dependency id is set. Under restrictions only the first two ranges are used, and a
            // null result keeps the current foreground.
            Font.Foreground = (statCellContent.ColorRangesDependancyId == default(int)
                                  ? ColorRangesHelper.GetColor(
                                      context.IsRestrictionsApplied ? _statCellContent.ColorRanges.Take(2).ToList() : _statCellContent.ColorRanges,
                                      statValue?.StatValue?.Value)
                                  : ColorRangesHelper.GetColor(
                                      context.IsRestrictionsApplied
                                          ? _statCellContent.ColorRanges.Take(2).ToList()
                                          : _statCellContent.ColorRanges,
                                      data.GameTypeStatData?.GetStatData(statCellContent.ColorRangesDependancyId)
                                          ?.StatValueDouble())) ??
                              Font.Foreground;

            // The vs-hero font uses the vs-hero value in the same way. With a dependency id it
            // uses the same dependent stat as the main font.
            VsHeroFont.Foreground = (statCellContent.ColorRangesDependancyId == default(int)
                                        ? ColorRangesHelper.GetColor(
                                            context.IsRestrictionsApplied ? _statCellContent.ColorRanges.Take(2).ToList() : _statCellContent.ColorRanges,
                                            statValue?.VsHeroStatValue?.Value)
                                        : ColorRangesHelper.GetColor(
                                            context.IsRestrictionsApplied
                                                ? _statCellContent.ColorRanges.Take(2).ToList()
                                                : _statCellContent.ColorRanges,
                                            data.GameTypeStatData?.GetStatData(
                                                    statCellContent.ColorRangesDependancyId)
                                                ?.StatValueDouble())) ??
                                    VsHeroFont.Foreground;
        }

        /// <summary>
        /// Rebuilds the TextBlock content from the fields set by Update; the rootView passed in
        /// must be a TextBlock, such as the one GetRootView creates.
        /// </summary>
        public override FrameworkElement UpdateRootView(FrameworkElement rootView)
        {
            var textBlock = (TextBlock)rootView;
            // Clearing first lets the same TextBlock be refreshed without duplicating runs.
            textBlock.Inlines.Clear();

            // Range research reports get no note marker; in every other case each refresh attaches
            // a new controller for this entity.
            if (!_context.IsRangeResearchReport)
            {
                StatNoteMarkerVisibilityController.SetStatNoteMarkerVisibilityController(textBlock, new StatNoteMarkerVisibilityController(textBlock, _data, _statCellContent.EntityId, _widthPadding, _horizontalPadding, _widthBorder, _horizontalBorder));
            }

            if (!SubstituteByVsHero)
            {
                // Multi-part layout: value, optional count, then the vs-hero value and its count
                // inside brackets. With IsOpportunitiesInScopes on, this reads for example
                // 45(12)(60(8)).
                if (ShowOpportunities || ShowVsHeroStatValue)
                {
                    textBlock.Inlines.Add(new Run(StatValueString).WithFontOptions(Font).WithForegroundOpacity(Opacity));
                    if (ShowOpportunities)
                    {
                        textBlock.Inlines.Add(new Run((ConfigDataViewGeneral.I.IsOpportunitiesInScopes ? "(" : null) + Opportunities.ToString(CultureInfo.InvariantCulture) + (ConfigDataViewGeneral.I.IsOpportunitiesInScopes ? ")" : null)).WithFontOptions(OpportunitiesFontOptions).WithForegroundOpacity(Opacity));
                    }

                    if (ShowVsHeroStatValue)
                    {
                        textBlock.Inlines.Add(new Run("(").WithFontOptions(Font).WithForegroundOpacity(_opacityVsHero));
                        textBlock.Inlines.Add(new Run(StatValueStringVsHero).WithFontOptions(VsHeroFont).WithForegroundOpacity(_opacityVsHero));
                        if (ShowVsHeroOpportunities)
                        {
                            textBlock.Inlines.Add(new Run((ConfigDataViewGeneral.I.IsOpportunitiesInScopes ? "(" : null) + OpportunitiesVsHero.ToString(CultureInfo.InvariantCulture) + (ConfigDataViewGeneral.I.IsOpportunitiesInScopes ? ")" : null)).WithFontOptions(OpportunitiesFontOptions).WithForegroundOpacity(_opacityVsHero));
                        }

                        textBlock.Inlines.Add(new Run(")").WithFontOptions(Font).WithForegroundOpacity(_opacityVsHero));
                    }
                }
                else
                {
                    // A lone value goes into Text, and the opacity is applied to the whole
                    // foreground brush rather than to each run.
                    textBlock.Text = StatValueString;
                    textBlock.WithFontOptions(Font);
                    // Falls back to the default foreground string when the TextBlock has no brush.
                    textBlock.Foreground = (textBlock.Foreground?.ToString() ?? FontOptions.Default.Foreground).ToBrush(Opacity);
                }
            }
            else
            {
                // Substituted layout: the vs-hero value after a leading space, followed by its
                // count without brackets.
                textBlock.Inlines.Add(new Run(" " + StatValueStringVsHero).WithFontOptions(VsHeroFont).WithForegroundOpacity(_opacityVsHero));
                if (ShowVsHeroOpportunities)
                {
                    textBlock.Inlines.Add(new Run(OpportunitiesVsHero.ToString(CultureInfo.InvariantCulture)).WithFontOptions(OpportunitiesFontOptions).WithForegroundOpacity(_opacityVsHero));
                }
            }

            return rootView;
        }

        /// <summary>
        /// Creates the TextBlock and wires at most one hover popup, plus a click popup when
        /// configured. It then fills the block and fixes its line height.
        /// </summary>
        public override FrameworkElement GetRootView()
        {
            var textBlock = new TextBlock();

            // The assigned popup opens on hover unless the setting makes it open on click.
            if (_statCellContent.IsPopupAssigned && _statCellContent.AssignedPopupId != default(int) && !ConfigStatsPopupGeneral.I.OpenAssignedPopupOnMouseClick)
            {
                new PopupTreeController(textBlock, () =>
                {
                    // Each popup factory returns null while HUD popups are disabled, and builds
                    // its popup with a context clone that has IsHud switched off.
                    if (_context.IsHud && HudManager.IsPopupsDisabled)
                    {
                        return null;
                    }

                    return StatsTableCellPopupHelper.GetAssignedPopupWindow(_statCellContent.AssignedPopupId,
                        _data, _context.Clone().Do(x => x.IsHud = false));
                }, ConfigStatsPopupGeneral.HoverDelay(_context.IsHud));
            }
            else if (!_isRestricted && (_statCellContent.AssignedPopupId == default(int) ||
                !ConfigStatsPopupGeneral.I.HideDefaultPopupIfAssigned))
            {
                // With a sample, hovering shows the filter's stat popup. With zero opportunities,
                // including the "--" case where Update never set the count, it shows the filter's
                // description instead.
                if (Opportunities != 0)
                {
                    new PopupTreeController(textBlock, () =>
                    {
                        if (_context.IsHud && HudManager.IsPopupsDisabled)
                        {
                            return null;
                        }

                        return StatsTableCellPopupHelper.GetFilterStatPopupWindow(_statCellContent,
                            _data.Clone().WithStatData(_data.GameTypeStatData.GetStatData(_statCellContent.EntityId)), _context.Clone().Do(x => x.IsHud = false));
                    }, ConfigStatsPopupGeneral.HoverDelay(_context.IsHud));
                }
                else if (_filter != null)
                {
                    new PopupTreeController(textBlock, () =>
                    {
                        if (_context.IsHud && HudManager.IsPopupsDisabled)
                        {
                            return null;
                        }

                        return PopupWindow.Create(_filter.GetDescriptionView(true)).ToMoveWindowByLeftMouse(true).ToMoveByRightMouse(true)
                            .ToCloseOnRightClick(true, null);
                    }, ConfigStatsPopupGeneral.HoverDelay(_context.IsHud));
                }
            }

            // The click popup is added when the assigned popup is set to open on click,
            // independently of the hover branches above.
            if (_statCellContent.IsPopupAssigned && _statCellContent.AssignedPopupId != default(int) && ConfigStatsPopupGeneral.I.OpenAssignedPopupOnMouseClick)
            {
                textBlock.AssignPopupOnClick(_statCellContent.AssignedPopupId, _data, _context.Clone().Do(x => x.IsHud = false));
            }

            UpdateRootView(textBlock);

            // A line height equal to the font size with BlockLineHeight gives each cell a line
            // height that depends only on the font size.
            textBlock.LineHeight = Font.FontSize;
            textBlock.LineStackingStrategy = LineStackingStrategy.BlockLineHeight;

            return SetProperties(textBlock);
        }

        /// <summary>
        /// Example: no substitution, "--" and no vs-hero brackets with no filter gives "-- [null]";
        /// substituting "60" gives "60h" followed by the filter name in brackets.
        /// </summary>
        public override string ToString()
        {
            var result = SubstituteByVsHero ? StatValueStringVsHero + "h" : StatValueString + " " + (ShowVsHeroStatValue ? StatValueStringVsHero + "h" : null);
            return result + "[" + (_filter != null ? _filter.Name : "null") + "]";
        }
    }
}
