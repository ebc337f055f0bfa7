/*
 * Shows a live preview of a badge. Whenever the data context changes, or the badge, its font
 * options or its border raise PropertyChanged, a new badge view is built from a clone of the model
 * and placed in RootBorder.
 */
using Common;
using ZenreVex.Config;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;

namespace ZenreVex.Common
{
    /// <summary>
    /// Interaction logic for BadgePreviewView.xaml
    /// </summary>
    public partial class BadgePreviewView : UserControl
    {
        public BadgePreviewView()
        {
            InitializeComponent();


            // The preview is redrawn before the handlers are attached, so it matches the new
            // context even if no later change is raised.
            DataContextChanged += (a, b) =>
            {
                UpdateView();

                Badge.PropertyChanged += OnPropertyChanged;
                Badge.FontOptions.PropertyChanged += FontPropertyChanged;
                ((ObservableObject)Badge.Border).PropertyChanged += BorderPropertyChanged;
            };
        }

        private BadgeViewModel Badge => DataContext.Cast<BadgeViewModel>();

        private void UpdateView()
        {
            var model = Badge.Model.CloneByProto();
            // Badge.GetModel receives the clone rather than Badge.Model itself, and the root view
            // built from its result replaces whatever child RootBorder held before.
            RootBorder.Child = new DataView.BadgeViewLogical(Badge.GetModel(model)).GetRootView();
        }

        private void BorderPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            UpdateView();
        }

        private void FontPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            UpdateView();
        }

        private void OnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            UpdateView();
        }
    }
}
