/*
 * Acts as a templated control whose root button toggles a popup that lists hands. Opening the
 * popup calls the GetSourceHands delegate, so it must be set first. Each hand is then queued at
 * background dispatcher priority. When a queued step runs, it skips hands whose game number was
 * already added and stops if the popup has closed. Otherwise it builds HandViewProps for the hero,
 * adds them to the template's HandListViewManual and raises HandViewAdded. Template parts are
 * found by name, so the template must be applied before the button or popup is used.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using Popup = System.Windows.Controls.Primitives.Popup;
using ZenreVex.ParseAndProcess;
using ZenreVex.Common;
using System.Windows.Threading;
using System;
using ZenreVex.Model;
using ZenreVex.DataView.Controls;
using System.Runtime.CompilerServices;
using Microsoft.Win32;

namespace ZenreVex.DataView.HandList
{
  public class HandsMenu : Control
  {
    /// <summary>
    /// The empty delegate lets the event be raised without a null check.
    /// </summary>
    public event Action<HandView> HandViewAdded = delegate { };
    /// <summary>
    /// Game numbers of hands already shown. It is not cleared on close, so reopening adds only
    /// hands not listed before.
    /// </summary>
    public List<long> _addedHandsToPopup = new List<long>();
    private Button _rootButton;
    private HandListViewManual _handListViewManual;
    private Func<IEnumerable<Hand>> _handSource;

    public static readonly DependencyProperty HeronameProperty;
    public static readonly DependencyProperty MaxPopupHeightProperty;

    [MethodImpl(MethodImplOptions.NoInlining)]
    private Button GetRootButton()
    {
      // The button is cached after the first successful lookup. A missing part returns null and is
      // looked up again on the next call.
      return _rootButton ?? (_rootButton =
               (Button)GetTemplateChild("PART_RootButton"));
    }
    /// <summary>
    /// Unlike the button and list, the popup is looked up in the template on every access.
    /// </summary>
    private Popup Popup => (Popup)GetTemplateChild("PART_Popup");
    private HandListViewManual HandListView => _handListViewManual
        ?? (_handListViewManual =
                (HandListViewManual)GetTemplateChild("PART_HandListViewManual"));

    public Func<IEnumerable<Hand>> GetSourceHands
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get { return _handSource; }
      [MethodImpl(MethodImplOptions.NoInlining)]
      set { _handSource = value; }
    }

    public string Heroname
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get { return (string)GetValue(HeronameProperty); }
      [MethodImpl(MethodImplOptions.NoInlining)]
      set { SetValue(HeronameProperty, value); }
    }

    public double MaxPopupHeight
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get { return (double)GetValue(MaxPopupHeightProperty); }
      [MethodImpl(MethodImplOptions.NoInlining)]
      set { SetValue(MaxPopupHeightProperty, value); }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public override void OnApplyTemplate()
    {
      // MaxPopupHeight is copied here when the template is applied. A later change reaches the
      // popup only if the template is applied again.
      Popup.MaxHeight = MaxPopupHeight;
      if (GetRootButton() != null)
      GetRootButton().Click += new RoutedEventHandler(ButtonClick);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private void ButtonClick(object sender, RoutedEventArgs e)
    {
      // Toggle the popup
      Popup.IsOpen = !Popup.IsOpen;

      // Only fill the list while the popup is open
      if (!Popup.IsOpen) return;

      // The source is called on every opening, so it is expected to return the current hands each
      // time.
      var hands = GetSourceHands();

      foreach (var hand in hands)
      {
        PrepareHand(hand);
      }
    }

    // Add the hand once to the underlying HandListView, in the background
    [MethodImpl(MethodImplOptions.NoInlining)]
    private void PrepareHand(Hand hand)
    {
      DispatcherHelper.Invoke(() =>
      {
        // These checks run when the queued work executes, not when it is queued. Duplicates within
        // one opening are still filtered, and a close between queuing and running cancels the
        // remaining hands.
        if (_addedHandsToPopup.Contains(hand.GameNumber)) return;
        // If the popup closes, interrupt
        if (Popup.IsOpen == false) return;
        // Initialize a hand view from the hand
        var props = HandViewProps.Create(hand).Player(Heroname).Build();
        // Add it to the list
        var handView = HandListView.AddHand(props);
        // Notify listeners
        HandViewAdded(handView);
        // The hand is recorded only after AddHand and the event succeed, so a failure leaves it
        // eligible for a later opening.
        _addedHandsToPopup.Add(hand.GameNumber);
      }, DispatcherPriority.Background);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void CloseMenu()
    {
      Popup.IsOpen = false;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    static HandsMenu()
    {
      // Define the hero name property
      HeronameProperty = DependencyProperty.Register("Heroname", typeof(string),
              typeof(HandsMenu), new PropertyMetadata(null));

      // Define the max height property (so the popup doesnt fall off
      // the window border, for smaller windows)
      MaxPopupHeightProperty = DependencyProperty.Register("MaxPopupHeight", typeof(double),
              typeof(HandsMenu), new PropertyMetadata(double.PositiveInfinity));
    }
  }
}
