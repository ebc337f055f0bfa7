/*
 * Edits one Badge configuration entry. SetModel copies the model into bindable properties and
 * child view models, and GetModel writes them back, rebuilding nested parts from those child view
 * models. Every setter raises a change notification under its own property name, so bindings
 * refresh. The image command copies a chosen image file into the images directory and points the
 * badge at that copy. SetModel must run before GetModel, because GetModel calls into Expression,
 * Border and FontOptions, which only SetModel creates.
 */
using ZenreVex.Common;
using ZenreVex.Config;
using ZenreVex.Model;
using System;
using Common;
using Common.Helpers;
using System.IO;
using System.Windows;
using System.Linq;

namespace ZenreVex.Config
{
    public partial class BadgeViewModel : MultiEntityViewModel<Badge>
    {
        public override void SetModel(Badge model)
        {
            base.SetModel(model);
            // ImagePath is the full path, used for display, built from the images directory;
            // GetModel saves only ImageFileName.
            ImagePath = Directories.Images + "\\" + model.ImageFileName;
            ImageFileName = model.ImageFileName;
            Expression = new StatisticalExpressionViewModel(model.StatisticalExpression, true) { ShouldBeBoolean = true };
            Text = model.Text;
            Border = new BorderOptionsViewModel(model.Border);
            FontOptions = new FontOptionsViewModel(model.FontOptions);
            // The picker and Background both start from the same value, but GetModel reads only
            // Background, so a picker change reaches the model only once Background is updated.
            BackgroundPicker.SelectedColor = model.Background;
            Background = model.Background;
        }
        public override Badge GetModel(Badge model)
        {
            base.GetModel(model);
            model.ImageFileName = ImageFileName;
            model.StatisticalExpression = Expression.GetModel();
            model.Text = Text;
            model.Border = Border.GetModel();
            model.Background = Background;
            model.FontOptions = FontOptions.GetModel();
            // IsText is derived rather than stored: Text "VIP" gives true, while null, "" or "   "
            // gives false.
            model.IsText = !string.IsNullOrWhiteSpace(Text);
            return model;
        }

        private string imagePath;
        public string ImagePath
        {
            get { return imagePath; }
            set 
            { 
                imagePath = value;
                RaisePropertyChanged("ImagePath");
            }
        }

        private string imageFileName;
        public string ImageFileName
        {
            get { return imageFileName; }
            set
            {
                imageFileName = value;
                RaisePropertyChanged("ImageFileName");
            }
        }
        private StatisticalExpressionViewModel expression;
        public StatisticalExpressionViewModel Expression 
        {
            get { return expression; }
            set
            {
                expression = value;
                RaisePropertyChanged("Expression");
            }
        }
        private string text;
        public string Text
        {
            get { return text; }
            set
            {
                text = value;
                RaisePropertyChanged("Text");
            }
        }

        private ColorPickerViewModel borderBrushPicker;
        public ColorPickerViewModel BorderBrushPicker
        {
            get { return borderBrushPicker; }
            set
            {
                borderBrushPicker = value;
                RaisePropertyChanged("BorderBrushPicker");
            }
        }
        private string background;
        public string Background
        {
            get { return background; }
            set
            {
                background = value;
                RaisePropertyChanged("Background");
            }
        }
        private ColorPickerViewModel backgroundPicker = new ColorPickerViewModel();
        public ColorPickerViewModel BackgroundPicker
        {
            get { return backgroundPicker; }
            set
            {
                backgroundPicker = value;
                RaisePropertyChanged("BackgroundPicker");
            }
        }

        private FontOptionsViewModel fontOptions;
        public FontOptionsViewModel FontOptions
        {
            get { return fontOptions; }
            set
            {
                fontOptions = value;
                RaisePropertyChanged("FontOptions");
            }
        }

        private BorderOptionsViewModel border;
        public BorderOptionsViewModel Border
        {
            get { return border; }
            set { border = value; RaisePropertyChanged("Border"); }
        }

        public System.Windows.Input.ICommand ChangeImageCommand
        {
            get
            {
                // A new command is built on each get.
                return new RelayCommand(() =>
                {
                    string imagePath = null;
                    var files = Workflow.Get<IFileDialogs>().ChooseFiles(false, FileDialogHelper.ImageFilter);
                    // The file list is null when the dialog is cancelled, and FirstOrDefault
                    // covers an empty list, so both cases leave imagePath null.
                    if (files != null)
                    {
                        var file = files.FirstOrDefault();
                        if (file != null)
                        {
                            imagePath = FileHelper.GetFilePathInAnotherDir(file, Directories.Images);
                            DirectoryHelper.CreateIfNotExists(FileHelper.GetDirFromPath(imagePath));
                            try
                            {
                                // Overwrite is true, so an existing image with the same name is
                                // replaced.
                                File.Copy(file, imagePath, true);
                            }
                            catch (Exception ex)
                            {
                                // When the copy fails, the error is shown and the command returns
                                // before ImagePath and ImageFileName change.
                                MessageBox.Show(ex.Message);
                                return;
                            }
                        }
                    }
                    if (imagePath != null)
                    {
                        ImagePath = imagePath;
                        // Only the bare name is kept, because SetModel rebuilds the full path from
                        // Directories.Images.
                        ImageFileName = FileHelper.GetJustFileName(imagePath);
                    }
                });
            }
        }

        public System.Windows.Input.ICommand OpenExpressionHelperCommand
        {
            get
            {
                return new RelayCommand(OpenExpressionHelperExecute);
            }
        }

        public void OpenExpressionHelperExecute()
        {
            global::Common.Helpers.UrlHelper.OpenUrl(ConfigLanguage.I.Language == Languages.English ? "http://help.example/Help/Index/ExpressionSyntax" : "http://help.example/Help/Index/ExpressionSyntax", LogSessions.Main);
        }

        private void ChangeBackgroundExecute(string obj)
        {
            Background = obj;
        }
    }
}
