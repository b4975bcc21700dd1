/*
 * Starts the WPF application: Main creates the App, sets its startup URI to MainWindow.xaml, then
 * runs the message loop, which opens that window.
 */
namespace WpfGL {
    using System;
    using System.Windows;
    using System.Windows.Automation;
    using System.Windows.Controls;
    using System.Windows.Controls.Primitives;
    using System.Windows.Documents;
    using System.Windows.Ink;
    using System.Windows.Media.Animation;
    using System.Windows.Media.TextFormatting;
    
    
    /// <summary>
    /// App
    /// </summary>
    public class App : System.Windows.Application {
        
        /// <summary>
        /// InitializeComponent
        /// </summary>
        public void InitializeComponent() {
            this.StartupUri = new System.Uri("MainWindow.xaml", System.UriKind.Relative);
        }
        
        /// <summary>
        /// Application Entry Point.
        /// </summary>
        [System.STAThreadAttribute()]
        public static void Main() {
            App app = new App();
            // Run reads StartupUri to decide which window to open, so this has to be set first.
            app.InitializeComponent();
            app.Run();
        }
    }
}
