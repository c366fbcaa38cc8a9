using System.Windows;

// Default styles of PipeConnector, PipeMiddlePoint and PipeMiddleLine are in Themes/Generic.xaml.
[assembly: ThemeInfo(ResourceDictionaryLocation.None, ResourceDictionaryLocation.SourceAssembly)]
