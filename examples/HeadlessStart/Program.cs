// The start on a console: does the WPF host's part (Forms.Init, the application, Appearing and
// Disappearing as pages come and go) and prints each page that comes up: its title, toolbar items
// and texts. A line on standard input clicks the toolbar item of that text (waiting until it is
// shown), "back" goes back; alerts take the next line as their answer. Ends when standard input
// closes and the screen has been still for a while.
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
        static Page shownPage;
        static string shownText = string.Empty;
        static DateTime shownChanged = DateTime.Now;

        public static void Main(string[] args)
        {
            var input = Console.In;
            var answers = new AnswerReader();
            Console.SetIn(answers);

            Forms.Init();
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

        static bool Act(string line)
        {
            var page = TopPage();
            if (line.Equals("back", StringComparison.OrdinalIgnoreCase))
            {
                if (app.MainPage.Navigation.ModalStack.Count > 0)
                    app.MainPage.Navigation.PopModalAsync();
                else
                    app.MainPage.Navigation.PopAsync();
                return true;
            }
            var item = page.ToolbarItems.FirstOrDefault(t => string.Equals(t.Text, line, StringComparison.OrdinalIgnoreCase));
            if (item == null)
                return false;
            Console.WriteLine($"> {item.Text}");
            ((IMenuItemController)item).Activate();
            return true;
        }

        /// <summary>
        /// Sends Disappearing and Appearing when the page on top changes, as the platform does,
        /// and prints the page on top when what it shows changes.
        /// </summary>
        static void Refresh()
        {
            if (app == null)
                return;
            var page = TopPage();
            if (page != shownPage)
            {
                (shownPage as IPageController)?.SendDisappearing();
                shownPage = page;
                ((IPageController)page).SendAppearing();
            }
            var text = Describe(page);
            if (text != shownText)
            {
                shownText = text;
                shownChanged = DateTime.Now;
                Console.WriteLine(text);
            }
        }

        static string Describe(Page page)
        {
            var text = new StringBuilder();
            text.AppendLine($"== {page.GetType().Name}: {page.Title}");
            if (page is MasterDetailPage masterDetailPage && masterDetailPage.Detail != null)
                text.AppendLine($"   detail: {masterDetailPage.Detail.GetType().Name}: {masterDetailPage.Detail.Title}");
            text.AppendLine("   toolbar: " + string.Join(" | ", page.ToolbarItems.Select(t => t.Text)));
            foreach (var label in Texts(page))
                text.AppendLine("   " + label);
            return text.ToString().TrimEnd();
        }

        static IEnumerable<string> Texts(Element element)
        {
            if (element is Label label && label.IsVisible && !string.IsNullOrEmpty(label.Text))
                yield return label.Text;
            if (element is MasterDetailPage)
                yield break;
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
