/*
 * Turns a Badge into a WPF element. Text badges become a Border around a TextBlock with the
 * badge's font, background and border options. Image badges become a square Border sized by
 * BadgesSize that holds the badge image when its file exists. The badge name is set as tooltip
 * only when the caller sets DisplayTooltip.
 */
using System;
using System.IO;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Imaging;

using Common;

using ZenreVex.Common;
using ZenreVex.Config;
using ZenreVex.Model;

#nullable enable

namespace ZenreVex.DataView;

public partial class BadgeViewLogical : FrameworkElementLogical
{
    private readonly Badge _badge;
    public static ImageCache ImageCache = Workflow.Get<ImageCache>();
    public bool DisplayTooltip;

    [MethodImpl(MethodImplOptions.NoInlining)]
    public override FrameworkElement GetRootView()
    {
        // A text badge has no fixed size and takes the size of its text.
        if (_badge.IsText)
            return new Border
            {
                Child = new TextBlock
                {
                    Text = _badge.Text
                }.WithFontOptions(_badge.FontOptions, null),
                Background = _badge.Background.ToBrush(),
                ToolTip = DisplayTooltip ? this._badge.Name : null
            }.WithBorderOptions(_badge.Border);

        // Border options are applied before Height and Width, so the configured BadgesSize
        // overrides any size they set.
        var border = new Border().WithBorderOptions(_badge.Border);
        border.Height = ConfigDataViewGeneral.I.BadgesSize;
        border.Width = ConfigDataViewGeneral.I.BadgesSize;

        Image? image = null;

        // With no file name or a missing file, the image stays null and the border shows only its
        // background.
        if (_badge.ImageFileName != null && File.Exists(_badge.ImageFilePath))
            image = new Image
            {
                Source = new BitmapImage(new Uri(_badge.ImageFilePath))
            };

        border.Child = image;
        border.Background = _badge.Background.ToBrush();

        if (DisplayTooltip)
            border.ToolTip = _badge.Name;

        return border;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public override string ToString()
    {
        // The null-conditional keeps ToString working even when _badge is null.
        return $"[B: {_badge?.Name}]";
    }
}
