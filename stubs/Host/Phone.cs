// The phone stand-in: it does the platform head's part for the app (no Android or GTK head is served
// here). It starts App, runs the main thread, lays pages out at a phone's size, sends Appearing and
// Disappearing, and shows the top page as text. It also stands in for the phone's share sheet, the ad
// service, the alert dialog and the browser, printing what they would show.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using Xam.Forms.VideoPlayer;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace LifeHacks.Host
{
    /// <summary>
    /// Stands in for a phone's platform head: it registers itself as Xamarin.Forms' platform
    /// services, queues all app work on one main-thread context, lays each top page out at 360 x
    /// 640 and prints the screen as text, numbering elements that can be acted on. Start and each
    /// tap, type or back run the queue until no async work is pending, then send Appearing and
    /// Disappearing when the top page has changed. Do replays the numbered actions that the last
    /// Show recorded.
    /// </summary>
    public class Phone : IPlatformServices, IDisposable
    {
        static readonly TimeSpan SettleTimeout = TimeSpan.FromSeconds(30);
        readonly TextWriter output;
        readonly MainThread mainThread = new MainThread();
        readonly List<Action> actions = new List<Action>();
        Page shown;

        public Phone(TextWriter output)
        {
            this.output = output;
            Device.PlatformServices = this;
            Device.Info = new PhoneInfo();
            DependencyService.RegisterSingleton<ISystemResourcesProvider>(new SystemResources());
            DependencyService.RegisterSingleton<IShare>(new ShareSheet(output));
            DependencyService.RegisterSingleton<IAdmobInterstitial>(new AdService(output));
            MessagingCenter.Subscribe<Page, AlertArguments>(this, Page.AlertSignalName, (page, alert) =>
            {
                output.WriteLine("ALERT " + alert.Title + ": " + alert.Message + " [" + alert.Cancel + "]");
                // Every alert is answered at once with false, as if its cancel button were
                // pressed, where a real phone waits for the user.
                alert.SetResult(false);
            });
        }

        public App App { get; private set; }

        public Page Top => App.MainPage.Navigation.ModalStack.LastOrDefault() ?? App.MainPage;

        /// <summary>
        /// Starts the app; each page that comes to the top is enabled and laid out at 360 x 640.
        /// </summary>
        public void Start() => Run(() => App = new App());

        /// <summary>
        /// Carries out one command: tap N, type TEXT, back.
        /// </summary>
        public void Do(string command)
        {
            var words = command.Trim().Split(new[] { ' ' }, 2);
            int number;
            switch (words[0])
            {
                case "tap" when words.Length == 2 && int.TryParse(words[1], out number) && number >= 1 && number <= actions.Count:
                    Run(actions[number - 1]);
                    break;
                case "type":
                    var searchBar = Walk(Top).OfType<SearchBar>().FirstOrDefault();
                    if (searchBar == null)
                        output.WriteLine("no search bar here");
                    else
                        Run(() => searchBar.Text = words.Length == 2 ? words[1] : "");
                    break;
                case "back":
                    Run(() =>
                    {
                        if (App.MainPage.Navigation.ModalStack.Count > 0)
                            App.MainPage.Navigation.PopModalAsync();
                    });
                    break;
                default:
                    output.WriteLine("commands: tap N, type TEXT, back, quit");
                    break;
            }
        }

        /// <summary>
        /// Runs the work on the main thread until it and all that it started have settled, then shows
        /// the top page.
        /// </summary>
        void Run(Action work)
        {
            var previous = SynchronizationContext.Current;
            SynchronizationContext.SetSynchronizationContext(mainThread);
            try
            {
                mainThread.Post(_ => work(), null);
                while (true)
                {
                    if (mainThread.TryRun(SettleTimeout))
                        continue;
                    if (mainThread.Pending > 0)
                        throw new TimeoutException("the app's work did not settle");
                    if (Top != shown)
                    {
                        shown?.SendDisappearing();
                        shown = Top;
                        shown.SendAppearing();
                        continue;
                    }
                    // Enabling and laying out the page may post layout work of its own: run it too.
                    Enable(Top);
                    if (!mainThread.TryRun(SettleTimeout))
                        break;
                }
            }
            finally
            {
                SynchronizationContext.SetSynchronizationContext(previous);
            }
            Show();
        }

        static void Enable(Element element)
        {
            foreach (var visual in Walk(element, false).OfType<VisualElement>())
                visual.IsPlatformEnabled = true;
            if (element is Page page)
                page.Layout(new Rectangle(0, 0, 360, 640));
        }

        /// <summary>
        /// The element and its descendants in tree order; a list's rows are not among them.
        /// </summary>
        static IEnumerable<Element> Walk(Element element, bool visibleOnly = true)
        {
            if (visibleOnly && element is VisualElement visual && !visual.IsVisible)
                yield break;
            yield return element;
            if (element is ListView)
                yield break;
            foreach (var child in ((IElementController)element).LogicalChildren.ToList())
                foreach (var descendant in Walk(child, visibleOnly))
                    yield return descendant;
        }

        /// <summary>
        /// Prints the top page, a line per visible element, numbering what a user can act on.
        /// </summary>
        public void Show()
        {
            actions.Clear();
            output.WriteLine("== " + Top.GetType().Name);
            foreach (var element in Walk(Top))
            {
                switch (element)
                {
                    case Label label when !string.IsNullOrWhiteSpace(label.Text):
                        Line(element, Clean(label.Text), null);
                        break;
                    case Button button:
                        Line(element, "[" + button.Text + "]", () => ((IButtonController)button).SendClicked());
                        break;
                    case Image image when image.Source != null:
                        Line(element, (image.Source as FileImageSource)?.File ?? (image.Source as UriImageSource)?.Uri.ToString(), null);
                        break;
                    case SearchBar searchBar:
                        Line(element, "search: " + searchBar.Text, null);
                        break;
                    case ActivityIndicator indicator when indicator.IsRunning:
                        Line(element, "loading", null);
                        break;
                    case VideoPlayer video:
                        Line(element, "video " + video.Source?.Uri + " " + video.Status + (video.TransportControlsShown ? " controls" : ""), null);
                        break;
                    case ListView list:
                        var rows = ((ITemplatedItemsView<Cell>)list).TemplatedItems;
                        for (var i = 0; i < rows.Count; i++)
                        {
                            var row = i;
                            var labels = Walk(((ViewCell)rows[row]).View).OfType<Label>().Select(l => Clean(l.Text));
                            Line(null, string.Join(" | ", labels), () => list.NotifyRowTapped(row, null));
                        }
                        break;
                }
            }
        }

        void Line(Element element, string text, Action action)
        {
            var tap = (element as View)?.GestureRecognizers.OfType<TapGestureRecognizer>().FirstOrDefault();
            if (tap != null)
                action = () => tap.SendTapped((View)element);
            if (action == null)
            {
                output.WriteLine("    " + text);
                return;
            }
            actions.Add(action);
            output.WriteLine(actions.Count.ToString().PadLeft(3) + " " + text);
        }

        static string Clean(string text) => Regex.Replace(text ?? "", @"\s+", " ").Trim();

        public void Dispose()
        {
            MessagingCenter.Unsubscribe<Page, AlertArguments>(this, Page.AlertSignalName);
        }

        // The platform's services.
        public bool IsInvokeRequired => SynchronizationContext.Current != mainThread;

        /// <summary>
        /// The platform is fixed to Android, so code that branches on it, such as the Android-only
        /// font family of the list rows, takes the Android branch.
        /// </summary>
        public string RuntimePlatform => Device.Android;

        public OSAppTheme RequestedTheme => OSAppTheme.Light;

        public void BeginInvokeOnMainThread(Action action) => mainThread.Post(_ => action(), null);

        /// <summary>
        /// A real Android head supplies a ticker that drives animations; here any Xamarin.Forms
        /// animation throws.
        /// </summary>
        public Ticker CreateTicker() => throw new NotSupportedException("this phone runs no animations");

        public Assembly[] GetAssemblies() => AppDomain.CurrentDomain.GetAssemblies();

        public string GetHash(string input) => GetMD5Hash(input);

        public string GetMD5Hash(string input) => Convert.ToHexString(MD5.HashData(Encoding.UTF8.GetBytes(input)));

        public double GetNamedSize(NamedSize size, Type targetElementType, bool useOldSizes)
        {
            switch (size)
            {
                case NamedSize.Micro: return 10;
                case NamedSize.Small: return 12;
                case NamedSize.Medium: return 16;
                case NamedSize.Large: return 20;
                default: return 14;
            }
        }

        public Color GetNamedColor(string name) => Color.Default;

        public Task<Stream> GetStreamAsync(Uri uri, CancellationToken cancellationToken) => new HttpClient().GetStreamAsync(uri, cancellationToken);

        public IIsolatedStorageFile GetUserStoreForApplication() => new Store();

        /// <summary>
        /// Android opens the URI in another app; here it is only printed.
        /// </summary>
        public void OpenUriAction(Uri uri) => output.WriteLine("OPEN " + uri);

        public void StartTimer(TimeSpan interval, Func<bool> callback)
        {
            Task.Delay(interval).ContinueWith(_ => BeginInvokeOnMainThread(() =>
            {
                if (callback())
                    StartTimer(interval, callback);
            }));
        }

        public void QuitApplication() => throw new NotSupportedException("the app is closed with quit");

        public SizeRequest GetNativeSize(VisualElement view, double widthConstraint, double heightConstraint)
        {
            var text = (view as Label)?.Text ?? (view as Button)?.Text ?? "";
            // Size is guessed from text length rather than measured: 40 plus 8 per character,
            // capped at the width constraint, always 40 high, so "Share" is 80 by 40.
            return new SizeRequest(new Size(Math.Min(widthConstraint, 40 + 8 * text.Length), 40));
        }

        /// <summary>
        /// The main thread: a queue of work. Async void methods report to it when they start and
        /// end, so it knows when all work, awaits included, has settled.
        /// </summary>
        class MainThread : SynchronizationContext
        {
            readonly BlockingCollection<(SendOrPostCallback, object)> queue = new BlockingCollection<(SendOrPostCallback, object)>();
            int pending;

            public int Pending => pending;

            public override void Post(SendOrPostCallback d, object state) => queue.Add((d, state));

            public override void OperationStarted() => Interlocked.Increment(ref pending);

            public override void OperationCompleted() => Interlocked.Decrement(ref pending);

            /// <summary>
            /// Runs the next piece of work; waits for one only while work is pending.
            /// </summary>
            public bool TryRun(TimeSpan timeout)
            {
                if (!queue.TryTake(out var work, pending > 0 ? timeout : TimeSpan.Zero))
                    return false;
                work.Item1(work.Item2);
                return true;
            }
        }

        class PhoneInfo : DeviceInfo
        {
            public override Size PixelScreenSize => new Size(1080, 1920);

            public override Size ScaledScreenSize => new Size(360, 640);

            public override double ScalingFactor => 3;
        }

        class SystemResources : ISystemResourcesProvider
        {
            public IResourceDictionary GetSystemResources() => new ResourceDictionary();
        }

        /// <summary>
        /// The app's file store: image caching asks it for its folder; this phone keeps no files.
        /// </summary>
        class Store : IIsolatedStorageFile
        {
            /// <summary>
            /// Nothing is written to disk: no file exists, and an opened file is an empty
            /// MemoryStream.
            /// </summary>
            public Task CreateDirectoryAsync(string path) => Task.CompletedTask;

            public Task<bool> GetDirectoryExistsAsync(string path) => Task.FromResult(true);

            public Task<bool> GetFileExistsAsync(string path) => Task.FromResult(false);

            public Task<DateTimeOffset> GetLastWriteTimeAsync(string path) => Task.FromResult(DateTimeOffset.MinValue);

            public Task<Stream> OpenFileAsync(string path, FileMode mode, FileAccess access) => OpenFileAsync(path, mode, access, FileShare.None);

            public Task<Stream> OpenFileAsync(string path, FileMode mode, FileAccess access, FileShare share) => Task.FromResult<Stream>(new MemoryStream());
        }

        /// <summary>
        /// The phone's share sheet.
        /// </summary>
        class ShareSheet : IShare
        {
            readonly TextWriter output;

            public ShareSheet(TextWriter output) => this.output = output;

            public Task Show(string title, string message, string filePath)
            {
                output.WriteLine("SHARE " + title + ": " + message);
                return Task.CompletedTask;
            }
        }

        /// <summary>
        /// The ad service's full-screen ad.
        /// </summary>
        class AdService : IAdmobInterstitial
        {
            readonly TextWriter output;

            public AdService(TextWriter output) => this.output = output;

            public void Show(string adUnit) => output.WriteLine("AD " + adUnit);
        }
    }
}
