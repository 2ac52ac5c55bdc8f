using System.Windows;

// The default styles of ImageButton and ImageButtonB (their DefaultStyleKey) are in this
// assembly's Themes/Generic.xaml.
[assembly: ThemeInfo(ResourceDictionaryLocation.None, ResourceDictionaryLocation.SourceAssembly)]
