// The start on a console: does the WPF host's part (Forms.Init, the platform services that
// MainWindow registers, the application, Appearing and Disappearing as pages come and go) and
// prints each page that comes up: its title, toolbar items, texts, and its inputs numbered. A line
// on standard input taps the toolbar item, button, tile or list item of that text (waiting until
// it is shown), "set N value" fills the N-th input (toggles it, for a switch), "back" goes back;
// alerts and file paths take the next line as their answer. Ends when standard input closes and
// the screen has been still for a while. Arguments: see Main.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using Xamarin.Forms;

namespace HeadlessStart
{
    public static class Program
    {
        static Application app;
        static Page shownPage, shownDetail;
        static string shownText = string.Empty;
        static DateTime shownChanged = DateTime.Now;

        public static void Main(string[] args)
        {
            var input = Console.In;
            var answers = new AnswerReader();
            Console.SetIn(answers);

            // Arguments Key=Value: ProgramDataPath=folder chooses the program-data folder, any
            // other key is stored in the settings first (ProductServerAddress=http://127.0.0.1:5080).
            foreach (var arg in args.OrderBy(a => a.StartsWith("ProgramDataPath=") ? 0 : 1))
            {
                int equals = arg.IndexOf('=');
                if (equals <= 0)
                    continue;
                string key = arg.Substring(0, equals), value = arg.Substring(equals + 1);
                if (key == "ProgramDataPath")
                    BrilaTor.Models.App.ProgramDataPath = value;
                else
                    BrilaTor.Models.App.SetSetting(key, value);
            }

            Forms.Init();
            DependencyService.Register<BrilaTor.Interfaces.IPlatformSpecificCode, PriteDor.WPF.DependencyImplementation.PlatformSpecificCode>();
            DependencyService.Register<BrilaTor.Interfaces.IFileAccess, ConsoleFileAccess>();
            DependencyService.Register<PriteDor.Interfaces.Common.IClipboard, ConsoleClipboard>();
            DependencyService.Register<BrilaTor.Interfaces.ILogger, PriteDor.WPF.Models.Logger>();
            DependencyService.Register<BrilaTor.Models.Cars.SolderaMeasureCar.IMeasureCarConnectionHandler, SerialMeasureCarDiscover>();
            DependencyService.Register<BrilaTor.Files.ILocomotiveProgrammingFileManager, PriteDor.WPF.DependencyImplementation.LocomotiveProgrammingFileManager>();
            DependencyService.Register<PriteDor.Interfaces.Common.IPrint, ConsolePrint>();
            DependencyService.Register<BrilaTor.Interfaces.IAudioRecording, ConsoleAudioRecording>();
            DependencyService.Register<PriteDor.Interfaces.Common.IAudioPlayback, ConsoleAudioPlayback>();
            Console.WriteLine("Program data: " + BrilaTor.Models.App.ProgramDataPath);
            Console.WriteLine("Product server: " + BrilaTor.Models.App.GetSetting("ProductServerAddress"));
            OnMain(() =>
            {
                app = new PriteDor.App();
                Refresh();
                return true;
            }, Timeout.Infinite);

            int refreshing = 0;
            var screen = new Timer(_ =>
            {
                if (Interlocked.Exchange(ref refreshing, 1) == 0)
                    Device.BeginInvokeOnMainThread(() => { Refresh(); refreshing = 0; });
            }, null, 100, 200);

            string line;
            while ((line = input.ReadLine()) != null)
            {
                line = line.Trim();
                if (line.Length == 0)
                    continue;
                var until = DateTime.Now.AddSeconds(60);
                while (DateTime.Now < until)
                {
                    if (answers.IsWaiting)
                    {
                        if (Console.IsInputRedirected)
                            Console.WriteLine(line);
                        answers.Answer(line);
                        break;
                    }
                    if (OnMain(() => Act(line), 200))
                        break;
                    Thread.Sleep(100);
                }
                if (DateTime.Now >= until)
                    Console.WriteLine($"[no '{line}' on this page]");
                // Let the page that comes up be shown before the next line.
                Thread.Sleep(500);
            }
            answers.Close();

            // Standard input is closed: end once the screen has been still for 3 seconds.
            while (DateTime.Now - shownChanged < TimeSpan.FromSeconds(3))
                Thread.Sleep(200);
            screen.Dispose();
        }

        /// <summary>
        /// Runs the action on the Forms main thread if it gets there within the time (an alert may
        /// hold it), and returns its result; false if it did not run.
        /// </summary>
        static bool OnMain(Func<bool> action, int milliseconds)
        {
            int state = 0; // 0 waiting, 1 running, 2 given up
            bool result = false;
            var done = new ManualResetEventSlim();
            Device.BeginInvokeOnMainThread(() =>
            {
                if (Interlocked.CompareExchange(ref state, 1, 0) != 0)
                    return;
                try { result = action(); }
                catch (Exception ex) { Console.WriteLine("[error] " + ex.Message); }
                done.Set();
            });
            if (done.Wait(milliseconds))
                return result;
            // Still running (waiting for an alert's answer, say): it found what it was after.
            return Interlocked.CompareExchange(ref state, 2, 0) != 0;
        }

        static Page TopPage()
        {
            var modals = app.MainPage.Navigation.ModalStack;
            Page page = modals.Count > 0 ? modals[modals.Count - 1] : app.MainPage;
            while (page is NavigationPage navigationPage)
                page = navigationPage.CurrentPage;
            return page;
        }

        /// <summary>
        /// The page in front: a popup lies over the page on top, which stays shown beneath it.
        /// </summary>
        static Page Front() => (Page)Rg.Plugins.Popup.Services.PopupNavigation.Instance.PopupStack.LastOrDefault() ?? TopPage();

        static bool Act(string line)
        {
            Refresh();
            var page = Front();
            if (line.Equals("back", StringComparison.OrdinalIgnoreCase))
            {
                Console.WriteLine("> back");
                if (app.MainPage.Navigation.ModalStack.Count > 0)
                    app.MainPage.Navigation.PopModalAsync();
                else
                    app.MainPage.SendBackButtonPressed(); // as the back button: the page's own back handling first
                return true;
            }
            var parts = line.Split(' ', 3);
            if (parts.Length >= 2 && parts[0] == "set" && int.TryParse(parts[1], out int number))
            {
                var input = Inputs(Shown(page)).ElementAtOrDefault(number - 1);
                if (input == null)
                    return false;
                Console.WriteLine($"> {line}");
                Set(input, parts.Length > 2 ? parts[2] : string.Empty);
                return true;
            }
            var item = Toolbar(page).FirstOrDefault(t => string.Equals(t.Text, line, StringComparison.OrdinalIgnoreCase));
            if (item != null)
            {
                Console.WriteLine($"> {item.Text}");
                ((IMenuItemController)item).Activate();
                return true;
            }
            foreach (var element in Shown(page).SelectMany(Visible))
            {
                if (element is Button button && string.Equals(button.Text, line, StringComparison.OrdinalIgnoreCase) && button.IsEnabled)
                {
                    Console.WriteLine($"> {button.Text}");
                    ((IButtonController)button).SendClicked();
                    return true;
                }
                if (element is Label label && string.Equals(label.Text, line, StringComparison.OrdinalIgnoreCase))
                {
                    // A tile: the nearest view above the text that takes a tap.
                    for (Element parent = label; parent != null; parent = parent.Parent)
                    {
                        var tap = (parent as View)?.GestureRecognizers.OfType<TapGestureRecognizer>().FirstOrDefault();
                        if (tap != null)
                        {
                            Console.WriteLine($"> {label.Text}");
                            tap.SendTapped((View)parent);
                            return true;
                        }
                    }
                }
                if (element is ListView list && list.ItemsSource != null)
                {
                    var chosen = list.ItemsSource.Cast<object>().FirstOrDefault(o => string.Equals(ItemText(list, o), line, StringComparison.OrdinalIgnoreCase));
                    if (chosen != null)
                    {
                        Console.WriteLine($"> {line}");
                        list.SelectedItem = null;
                        list.SelectedItem = chosen;
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// What the user sees of the page: the menu and the detail of a master-detail page.
        /// </summary>
        static IEnumerable<Element> Shown(Page page)
        {
            if (page is MasterDetailPage masterDetailPage)
                return new Element[] { masterDetailPage.Master, masterDetailPage.Detail };
            return new Element[] { page };
        }

        /// <summary>
        /// The toolbar shown: a master-detail page shows its menu's and its detail's items.
        /// </summary>
        static IEnumerable<ToolbarItem> Toolbar(Page page) => page is MasterDetailPage masterDetailPage
            ? masterDetailPage.Master.ToolbarItems.Union(masterDetailPage.Detail.ToolbarItems) : page.ToolbarItems;

        static IEnumerable<Element> Visible(Element element)
        {
            if (element is VisualElement visual && !visual.IsVisible)
                yield break;
            yield return element;
            foreach (var child in ((IElementController)element).LogicalChildren)
                foreach (var descendant in Visible(child))
                    yield return descendant;
        }

        static IEnumerable<View> Inputs(IEnumerable<Element> shown) => shown.SelectMany(Visible).OfType<View>()
            .Where(view => view is Entry || view is Editor || view is SearchBar || view is Switch || view is Picker || view is Slider || view is Stepper);

        static void Set(View input, string value)
        {
            switch (input)
            {
                case Entry entry:
                    entry.Text = value;
                    ((IEntryController)entry).SendCompleted();
                    break;
                case Editor editor:
                    editor.Text = value;
                    editor.SendCompleted();
                    break;
                case SearchBar searchBar:
                    searchBar.Text = value;
                    break;
                case Switch toggle:
                    toggle.IsToggled = !toggle.IsToggled;
                    break;
                case Picker picker:
                    int index = picker.Items.IndexOf(picker.Items.FirstOrDefault(i => string.Equals(i, value, StringComparison.OrdinalIgnoreCase)));
                    picker.SelectedIndex = index >= 0 ? index : int.TryParse(value, out int n) ? n - 1 : -1;
                    break;
                case Slider slider:
                    slider.Value = double.Parse(value, System.Globalization.CultureInfo.InvariantCulture);
                    break;
                case Stepper stepper:
                    stepper.Value = double.Parse(value, System.Globalization.CultureInfo.InvariantCulture);
                    break;
            }
        }

        static string Input(View input) => input switch
        {
            Entry entry => $"entry: {entry.Text}",
            Editor editor => $"editor: {editor.Text}",
            SearchBar searchBar => $"search: {searchBar.Text}",
            Switch toggle => "switch: " + (toggle.IsToggled ? "on" : "off"),
            Picker picker => $"picker: {picker.SelectedItem ?? (picker.SelectedIndex >= 0 ? picker.Items[picker.SelectedIndex] : "")} ({string.Join(" | ", picker.Items)})",
            Slider slider => $"slider: {slider.Value}",
            Stepper stepper => $"stepper: {stepper.Value}",
            _ => input.GetType().Name,
        };

        /// <summary>
        /// A list item's text as its cell shows it: the template's cell bound to the item.
        /// </summary>
        static string ItemText(ListView list, object item)
        {
            var template = list.ItemTemplate is DataTemplateSelector selector ? selector.SelectTemplate(item, list) : list.ItemTemplate;
            if (template?.CreateContent() is Cell cell)
            {
                cell.BindingContext = item;
                if (cell is TextCell textCell)
                    return textCell.Text;
                if (cell is ViewCell viewCell)
                    return string.Join(" ", Texts(viewCell.View));
            }
            return item.ToString();
        }

        /// <summary>
        /// Sends Disappearing and Appearing when the page on top changes, as the platform does,
        /// and prints the page on top when what it shows changes.
        /// </summary>
        static void Refresh()
        {
            if (app == null)
                return;
            Enable(app.MainPage);
            foreach (var modal in app.MainPage.Navigation.ModalStack)
                Enable(modal);
            var page = TopPage();
            if (page != shownPage)
            {
                (shownPage as IPageController)?.SendDisappearing();
                ((shownPage as MasterDetailPage)?.Master as IPageController)?.SendDisappearing();
                shownPage = page;
                ((IPageController)page).SendAppearing();
                ((page as MasterDetailPage)?.Master as IPageController)?.SendAppearing();
            }
            // A master-detail page's detail comes and goes as the menu is used.
            var detail = (page as MasterDetailPage)?.Detail;
            if (detail != shownDetail)
            {
                (shownDetail as IPageController)?.SendDisappearing();
                shownDetail = detail;
                (detail as IPageController)?.SendAppearing();
            }
            var text = Describe(Front());
            if (text != shownText)
            {
                shownText = text;
                shownChanged = DateTime.Now;
                Console.WriteLine(text);
            }
        }

        /// <summary>
        /// Marks the page and the pages it holds as shown by the platform, which lets them show
        /// alerts.
        /// </summary>
        static void Enable(Page page)
        {
            if (page == null)
                return;
            if (!page.IsPlatformEnabled)
                page.IsPlatformEnabled = true;
            if (page is NavigationPage navigationPage)
                foreach (var child in navigationPage.Navigation.NavigationStack)
                    Enable(child);
            if (page is MasterDetailPage masterDetailPage)
            {
                Enable(masterDetailPage.Master);
                Enable(masterDetailPage.Detail);
            }
        }

        static string Describe(Page page)
        {
            var text = new StringBuilder();
            var shown = Shown(page).ToList();
            text.AppendLine($"== {page.GetType().Name}: {page.Title}");
            text.AppendLine("   toolbar: " + string.Join(" | ", Toolbar(page).Select(t => t.Text)));
            if (page is MasterDetailPage masterDetailPage)
            {
                foreach (var label in Texts(masterDetailPage.Master))
                    text.AppendLine("   menu " + label);
                page = masterDetailPage.Detail;
                text.AppendLine($"   detail: {page.GetType().Name}: {page.Title}");
            }
            foreach (var label in Texts(page))
                text.AppendLine("   " + label);
            int number = 0;
            foreach (var input in Inputs(shown))
                text.AppendLine($"   [{++number}] {Input(input)}");
            return text.ToString().TrimEnd();
        }

        static IEnumerable<string> Texts(Element element)
        {
            if (element is VisualElement visual && !visual.IsVisible)
                yield break;
            if (element is Label label && !string.IsNullOrEmpty(label.Text))
                yield return label.Text;
            if (element is Button button && !string.IsNullOrEmpty(button.Text))
                yield return $"({button.Text})";
            if (element is ListView list && list.ItemsSource != null)
                foreach (var item in list.ItemsSource)
                    yield return "- " + ItemText(list, item);
            foreach (var child in ((IElementController)element).LogicalChildren)
                foreach (var text in Texts(child))
                    yield return text;
        }

        /// <summary>
        /// Standard input as the alerts see it: each line they ask for is the next line typed.
        /// </summary>
        class AnswerReader : TextReader
        {
            readonly BlockingCollection<string> lines = new BlockingCollection<string>();
            int waiting;

            public bool IsWaiting => Volatile.Read(ref waiting) > 0;

            public void Answer(string line) => lines.Add(line);

            public override void Close() => lines.CompleteAdding();

            public override string ReadLine()
            {
                Interlocked.Increment(ref waiting);
                try
                {
                    return lines.TryTake(out string line, Timeout.Infinite) ? line : null;
                }
                catch (InvalidOperationException)
                {
                    return null;
                }
                finally
                {
                    Interlocked.Decrement(ref waiting);
                }
            }
        }
    }
}
