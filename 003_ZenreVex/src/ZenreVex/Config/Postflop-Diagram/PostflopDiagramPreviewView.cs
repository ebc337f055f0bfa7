/*
 * Shows a live preview of a postflop diagram cell in the config screen, laid out according to the
 * cell's orientation. Once initialized, the view listens for DataContext changes. Each change
 * rebuilds the preview and subscribes to the new view model's PropertyChanged event, so any later
 * property change rebuilds the preview again from the model's current options.
 */
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using Common;
using ZenreVex.Model;
using ZenreVex.PopupHudEditor;

namespace ZenreVex.Config.Postflop_Diagram
{
    public class ConfigPostflopDiagramPreviewView : ContentControl
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void OnInitialized(System.EventArgs e)
        {
            base.OnInitialized(e);

            // The handler is attached after base initialization. No content exists until a
            // DataContext arrives.
            DataContextChanged += OnDataContextChanged;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            RefreshContent();
            
            ViewModel.PropertyChanged += OnPropertyChanged;
        }

        /// <summary>
        /// Reads DataContext again on every access and converts it with the Cast extension.
        /// </summary>
        private ConfigPostflopDiagramViewModel ViewModel => DataContext.Cast<ConfigPostflopDiagramViewModel>();
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            RefreshContent();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void RefreshContent()
        {
            PostflopDiagramCellContentViewModel content;
            
            // A new PostflopDiagramCellContent is built on every refresh, taking its options from
            // the view model's current model, and is wrapped in a fresh cell view model.
            content = new PostflopDiagramCellContentViewModel(new PostflopDiagramCellContent().CopyOptionsFrom(ViewModel.GetModel()), null, null, true);
            Content = content;

            // A vertical layout gets a 250 by 60 box and a horizontal one gets 250 by 20. The
            // early return stops the horizontal template and size from overriding the vertical
            // ones. FindResource throws if the named template is missing from the application
            // resources.
            if (content.IsVertical)
            {
                ContentTemplate = (DataTemplate)Application.Current.FindResource("PostflopDiagramVerticalTemplate");
                Width = 250;
                Height = 60;

                return;
            }

            ContentTemplate = (DataTemplate)Application.Current.FindResource("PostflopDiagramHorizontalTemplate");

            Width = 250;
            Height = 20;
        }
    }
}
