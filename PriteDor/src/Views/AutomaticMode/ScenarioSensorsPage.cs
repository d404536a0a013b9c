// The page's generated code is in ScenarioSensorsPage.xaml.cs: its XAML is loaded by this id.
[assembly: Xamarin.Forms.Xaml.XamlResourceId("PriteDor.src.Views.AutomaticMode.ScenarioSensorsPage.xaml", "src/Views/AutomaticMode/ScenarioSensorsPage.xaml", typeof(PriteDor.Views.AutomaticMode.ScenarioSensorsPage))]
