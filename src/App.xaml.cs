using System.Windows;

namespace SilverlightApplication6
{
    public partial class App : Application
    {
        public App()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The hosting page passes the question set's address as the init parameter xmlUrl.
        /// MainPage reads it from the resources, so it is stored there before the page is shown.
        /// </summary>
        private void Application_Startup(object sender, StartupEventArgs e)
        {
            this.Resources["xmlUrl"] = e.InitParams["xmlUrl"];
            this.RootVisual = new MainPage();
        }
    }
}
