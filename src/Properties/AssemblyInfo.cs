using System.Windows;

// WPF looks for this assembly's themes/generic.xaml, which holds OpenGLControl's template.
[assembly: ThemeInfo(ResourceDictionaryLocation.None, ResourceDictionaryLocation.SourceAssembly)]
