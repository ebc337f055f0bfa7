using System.Windows;

// Generic.xaml (Themes/Generic.xaml) holds the default styles of the controls
[assembly: ThemeInfo(ResourceDictionaryLocation.None, ResourceDictionaryLocation.SourceAssembly)]
