/*
 * Lets the user pick an image file, holding the chosen path and the maximum image height and width
 * as dependency properties that bindings can read or set. Running ChangeImageCommand opens a file
 * dialog and writes the picked path into ImagePath.
 */
using Common;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace ZenreVex.Common
{
    /// <summary>
    /// Interaction logic for ImageSelectionDialogView.xaml
    /// </summary>
    public partial class ImageSelectionDialogView : UserControl
    {
        /// <summary>
        /// Identifies the ImagePath dependency property.
        /// </summary>
        public static readonly DependencyProperty ImagePathProperty = DependencyProperty.Register(
              "ImagePath",
              typeof(string),
              typeof(ImageSelectionDialogView),
              new PropertyMetadata(null));

        /// <summary>
        /// The default is 0.0, so the height stays zero until a binding or caller sets it.
        /// </summary>
        public static readonly DependencyProperty MaxImageHeightProperty = DependencyProperty.Register(
              "MaxImageHeight",
              typeof(double),
              typeof(ImageSelectionDialogView),
              new PropertyMetadata(0.0));

        public static readonly DependencyProperty MaxImageWidthProperty = DependencyProperty.Register(
              "MaxImageWidth",
              typeof(double),
              typeof(ImageSelectionDialogView),
              new PropertyMetadata(0.0));

        /// <summary>
        /// Gets/sets the image path.
        /// </summary>
        public string ImagePath
        {
            get { return (string)GetValue(ImagePathProperty); }
            set { SetValue(ImagePathProperty, value); }
        }

        public double MaxImageHeight
        {
            get { return (double)GetValue(MaxImageHeightProperty); }
            set { SetValue(MaxImageHeightProperty, value); }
        }

        public double MaxImageWidth
        {
            get { return (double)GetValue(MaxImageWidthProperty); }
            set { SetValue(MaxImageWidthProperty, value); }
        }

        public ICommand ChangeImageCommand
        {
            get
            {
                // Each read of this property builds a new RelayCommand, so every binding that
                // reads it gets its own instance.
                return new RelayCommand(
                    () =>
                    {
                        // The dialog service is looked up through Workflow each time the command
                        // runs, not when the control is created.
                        var paths = Workflow.Get<IFileDialogs>().ChooseFiles(false, FileDialogHelper.ImageFilter);
                        // A null or empty result leaves ImagePath unchanged. If several paths come
                        // back, only the first is kept.
                        if (paths != null && paths.Any())
                            ImagePath = paths.First();
                    });
            }
        }
    }
}
