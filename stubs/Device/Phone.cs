// The phone the app runs on, here: it gives the app its own folders, starts it as Android does (the Application, then the launcher activity), runs its main looper until it is idle, shows the screen and does what a person's finger does.
using System.Diagnostics;
using Activity = Android.App.Activity;
using System.Reflection;
using System.Text;
using Android.App;
using Android.OS;
using Android.Provider;
using Android.Text.Style;
using Android.Views;
using Android.Widget;
using AndroidX.AppCompat.Widget;
using AndroidX.RecyclerView.Widget;
using AndroidX.ViewPager.Widget;
using Google.Android.Material.Navigation;
using Google.Android.Material.TextField;
using Microsoft.Maui.Storage;
using ReactiveUI;

namespace Device;

public sealed class Phone : IObserver<DiagnosticListener>, IObserver<KeyValuePair<string, object>>, IDisposable
{
    private const string AppAssembly = "Postcard.Mobile.Client.Sydatia.Android";

    private readonly List<Exception> crashes = new();
    private int requestsInFlight;

    // The app's work off its main thread: what the app starts carries this phone in its execution context, so each work item is seen to begin and end.
    private static readonly AsyncLocal<Phone> appWork = new(OnAppWorkChanged);
    private int backgroundRunning;
    private int backgroundDone;
    private IDisposable listening;
    private System.Reactive.Concurrency.IScheduler previousMainThreadScheduler;

    // The app's folders live under folder: home (its documents), data and cache; nothing of the person's own is touched.
    public Phone(string folder)
    {
        Folder = Path.GetFullPath(folder);
        var home = Path.Combine(Folder, "home");
        Directory.CreateDirectory(Path.Combine(home, "Documents"));
        Directory.CreateDirectory(Path.Combine(home, ".config"));
        Directory.CreateDirectory(Path.Combine(home, ".local", "share"));
        Directory.CreateDirectory(Path.Combine(Folder, "cache"));
        Environment.SetEnvironmentVariable("HOME", home);
        Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Path.Combine(home, ".config"));
        Environment.SetEnvironmentVariable("XDG_DATA_HOME", Path.Combine(home, ".local", "share"));
        Environment.SetEnvironmentVariable("TMPDIR", Path.Combine(Folder, "cache"));
        FileSystem.AppDataDirectory = Path.Combine(Folder, "data");
    }

    public string Folder { get; }

    // The folder of the phone's photos and videos (its media store, which the camera roll and the photo picker show); none, an empty store.
    public string MediaFolder
    {
        get => MediaStore.Folder;
        set => MediaStore.Folder = value == null ? null : Path.GetFullPath(value);
    }

    // The file of the phone's contacts (a JSON list of { "name", "firstName", "lastName", "company", "addresses": [{ "street", "pobox", "city", "region", "postcode", "country" }] }); none, no contacts.
    public string ContactsFile
    {
        get => ContactsContract.File;
        set => ContactsContract.File = value == null ? null : Path.GetFullPath(value);
    }

    // What the app threw on its main thread: on a phone, each would have closed it.
    public IReadOnlyList<Exception> Crashes => crashes;

    public Activity Activity => ActivityThread.TopActivity;

    public Dialog Dialog => ActivityThread.Dialogs.LastOrDefault(d => d.IsShowing);

    // The window in front: the top dialog, or the activity's; none of the app's while the camera, a picker or the browser is open over it.
    public View Window => ActivityThread.PendingRequest != null || ActivityThread.Browser != null ? null : Dialog?.Window.DecorView ?? Activity?.Window.DecorView;

    // Starts the app on this thread, which becomes its main thread, and runs it until it is idle.
    public void Start()
    {
        Looper.PrepareMainLooper();
        previousMainThreadScheduler = RxApp.MainThreadScheduler;
        RxApp.MainThreadScheduler = new HandlerScheduler(new Handler(Looper.MainLooper));
        listening = DiagnosticListener.AllListeners.Subscribe(this);
        appWork.Value = this;
        ActivityThread.Start(Assembly.Load(AppAssembly), AppContext.BaseDirectory);
        RunUntilIdle();
    }

    // The phone turns off: the app's process and its main thread end.
    public void Dispose()
    {
        listening?.Dispose();
        ActivityThread.Stop();
        Looper.MainLooper?.Quit();
        if (previousMainThreadScheduler != null)
        {
            RxApp.MainThreadScheduler = previousMainThreadScheduler;
        }
    }

    // Runs the main looper until nothing has run there or in the app's background work for a moment (longer than the app's quarter-second throttles), no network request is waiting for its answer and the app shows no progress dialog, at most the timeout.
    // Short background work items keep it waiting only while they follow, within a second, the main thread, a request or a running item: a phone's screen does not wait for a loop that polls in the background (such as the filter's check of an editor removed before it was ready).
    public bool RunUntilIdle(int timeoutMilliseconds = 30000)
    {
        var clock = Stopwatch.StartNew();
        var quietSince = clock.ElapsedMilliseconds;
        var busySince = quietSince;
        var done = Volatile.Read(ref backgroundDone);
        while (clock.ElapsedMilliseconds < timeoutMilliseconds)
        {
            int ran;
            try
            {
                ran = Looper.MainLooper.RunDueMessages();
                if (ran > 0)
                {
                    ActivityThread.LayOutWindows();
                }
            }
            catch (Exception e)
            {
                crashes.Add(e);
                ran = 1;
            }

            var soon = Looper.MainLooper.NextDueIn is { } due && due < 1000;
            if (ran > 0 || Volatile.Read(ref backgroundRunning) > 0 || Volatile.Read(ref requestsInFlight) > 0 || soon || Dialog is ProgressDialog)
            {
                quietSince = busySince = clock.ElapsedMilliseconds;
            }
            else if (done != (done = Volatile.Read(ref backgroundDone)) && clock.ElapsedMilliseconds - busySince < 1000)
            {
                quietSince = clock.ElapsedMilliseconds;
            }
            else if (clock.ElapsedMilliseconds - quietSince > 300)
            {
                return true;
            }

            if (ran == 0)
            {
                Thread.Sleep(5);
            }
        }

        return false;
    }

    private static void OnAppWorkChanged(AsyncLocalValueChangedArgs<Phone> change)
    {
        if (change.ThreadContextChanged && change.CurrentValue != null)
        {
            Interlocked.Increment(ref change.CurrentValue.backgroundRunning);
        }

        if (change.ThreadContextChanged && change.PreviousValue != null)
        {
            Interlocked.Decrement(ref change.PreviousValue.backgroundRunning);
            Interlocked.Increment(ref change.PreviousValue.backgroundDone);
        }
    }

    // A finger dragging across a view from one point to another along its middle, in percents of its width.
    public void Drag(string idName, float fromPercent, float toPercent)
    {
        var view = Find(idName) ?? throw new InvalidOperationException($"No view {idName} on screen.");
        var (y, start) = (view.Height / 2f, Environment.TickCount64);
        var points = Enumerable.Range(0, 11).Select(i => view.Width * (fromPercent + (toPercent - fromPercent) * i / 10f) / 100f).ToList();
        view.DispatchTouchEvent(MotionEvent.Obtain(start, start, MotionEventActions.Down, points[0], y, (MetaState)0));
        foreach (var x in points.Skip(1))
        {
            view.DispatchTouchEvent(MotionEvent.Obtain(start, Environment.TickCount64, MotionEventActions.Move, x, y, (MetaState)0));
        }

        view.DispatchTouchEvent(MotionEvent.Obtain(start, Environment.TickCount64, MotionEventActions.Up, points[^1], y, (MetaState)0));
        RunUntilIdle();
    }

    // A finger tapping a view at a point given in percents of its width and height: the view found there takes the touch.
    public void Touch(string idName, float xPercent, float yPercent)
    {
        var view = Find(idName) ?? throw new InvalidOperationException($"No view {idName} on screen.");
        var (x, y, time) = (view.Width * xPercent / 100f, view.Height * yPercent / 100f, Environment.TickCount64);
        view.DispatchTouchEvent(MotionEvent.Obtain(time, time, MotionEventActions.Down, x, y, (MetaState)0));
        view.DispatchTouchEvent(MotionEvent.Obtain(time, time, MotionEventActions.Up, x, y, (MetaState)0));
        RunUntilIdle();
    }

    // The visible views of the front window, in order, with their depth.
    public IEnumerable<(View View, int Depth)> VisibleViews() => Window == null ? Enumerable.Empty<(View, int)>() : Walk(Window, 0);

    // A visible view by its id name (the nth one when several have it).
    public View Find(string idName, int index = 1)
        => VisibleViews().Select(v => v.View).Where(v => IdName(v) == idName).Skip(index - 1).FirstOrDefault();

    public T Find<T>(string idName, int index = 1) where T : View => Find(idName, index) as T;

    // A finger on the view (by id name, or else by its text): a menu item of the navigation bar or of the action bar is picked, any other view is clicked (or the first of its views that takes clicks, such as a text input layout's field, or else the nearest of its parents that does). In the browser, or a web view of the app, the page's link with that text (the nth one) is followed.
    public void Tap(string idName, int index = 1)
    {
        if (ActivityThread.Browser is { } page)
        {
            ActivityThread.FollowLink(page.Links.Where(l => l.Text == idName).Skip(index - 1).FirstOrDefault() ?? throw new InvalidOperationException($"No link {idName} on the page."));
            RunUntilIdle();
            return;
        }

        var id = Resources().GetIdentifier(idName, "id", null);
        if (VisibleViews().Select(v => v.View).OfType<Android.Webkit.WebView>().SelectMany(w => (w.Page?.Links ?? []).Where(l => l.Text == idName).Select(l => (w, l))).Skip(index - 1).FirstOrDefault() is ({ } web, { } link))
        {
            web.FollowLink(link);
        }
        else if (VisibleViews().Select(v => v.View).OfType<NavigationBarView>().FirstOrDefault(b => b.Menu.FindItem(id) != null) is { } bar)
        {
            bar.SelectedItemId = id;
        }
        else if (Dialog == null && Activity?.OptionsMenu?.FindItem(id) is { } item)
        {
            Activity.OnOptionsItemSelected(item);
        }
        else
        {
            Press(idName, index, v => v.PerformClick());
        }

        RunUntilIdle();
    }

    // The up arrow of the action bar (android.R.id.home).
    public void Up()
    {
        Activity.OnOptionsItemSelected(new Menu(Activity).Add(Android.Resource.Id.Home, null));
        RunUntilIdle();
    }

    // A finger held on the view (by id name, or else by its text): the view, the first of its views, or else the nearest of its parents that takes a long click.
    public void Hold(string idName, int index = 1)
    {
        Press(idName, index, v => v.PerformLongClick());
        RunUntilIdle();
    }

    // The finger on the view (by id name, or else by its text): the view or the first of its views that takes the press, or else the nearest of its parents that does.
    private void Press(string idName, int index, Func<View, bool> press)
    {
        var view = Find(idName, index) ?? VisibleViews().Select(v => v.View).OfType<TextView>().Where(t => t.Text == idName).Skip(index - 1).FirstOrDefault()
            ?? throw new InvalidOperationException($"No view {idName} on screen.");
        var pressed = Walk(view, 0).Select(v => v.Item1).FirstOrDefault(press);
        for (var parent = view.Parent as View; pressed == null && parent != null; parent = parent.Parent as View)
        {
            pressed = press(parent) ? parent : null;
        }
    }

    // A finger on item n (from 1) of a list: the item takes the click, or else the first of its views that does.
    public void TapItem(string listIdName, int n)
    {
        var list = Find<RecyclerView>(listIdName) ?? throw new InvalidOperationException($"No list {listIdName} on screen.");
        var item = list.GetChildAt(n - 1) ?? throw new InvalidOperationException($"The list has no item {n}.");
        _ = Walk(item, 0).Select(v => v.Item1).FirstOrDefault(v => v.PerformClick());
        RunUntilIdle();
    }

    // Clicks the nth link of a text.
    public void TapLink(string idName, int n = 1)
    {
        var text = Find<TextView>(idName) ?? throw new InvalidOperationException($"No text {idName} on screen.");
        var link = (text.TextFormatted as Android.Text.SpannableString)?.Spans.Select(s => s.What).OfType<ClickableSpan>().Skip(n - 1).FirstOrDefault()
            ?? throw new InvalidOperationException($"{idName} has no link {n}.");
        link.OnClick(text);
        RunUntilIdle();
    }

    // Types into the text field, or the field inside the view (a text input layout), when it takes the finger's focus.
    public void Type(string idName, string text)
    {
        var field = Find(idName) is ViewGroup group ? Walk(group, 0).Select(v => v.Item1).OfType<EditText>().FirstOrDefault() : Find<EditText>(idName);
        field = field ?? throw new InvalidOperationException($"No text field {idName} on screen.");
        field.Text = field.FocusableInTouchMode ? text : throw new InvalidOperationException($"The field {idName} takes no typing.");
        RunUntilIdle();
    }

    // A finger swiping a pager: left shows the next page, right the previous one.
    public void Swipe(string direction, string pagerIdName = null)
    {
        var pager = (pagerIdName == null ? VisibleViews().Select(v => v.View).OfType<ViewPager>().FirstOrDefault() : Find<ViewPager>(pagerIdName))
            ?? throw new InvalidOperationException("No pager on screen.");
        var width = pager.Width > 0 ? pager.Width : pager.Resources.DisplayMetrics.WidthPixels;
        pager.BeginFakeDrag();
        pager.FakeDragBy(direction == "left" ? -width : width);
        pager.EndFakeDrag();
        RunUntilIdle();
    }

    // The back key: an open camera or picker is cancelled, the browser left, a dialog in front closed, else the activity hears it.
    public void Back()
    {
        if (ActivityThread.PendingRequest != null)
        {
            Cancel();
            return;
        }

        if (ActivityThread.Browser != null)
        {
            ActivityThread.LeaveBrowser();
            RunUntilIdle();
            return;
        }

        if (Dialog is { } dialog)
        {
            dialog.OnBackPressed();
        }
        else
        {
            Activity?.OnBackPressed();
        }

        RunUntilIdle();
    }

    // The person takes a picture or a video with the open camera: the file stands for it, copied where the app asked the camera to write (its ExtraOutput).
    public void Camera(string file)
    {
        var request = ActivityThread.PendingRequest;
        if (request?.Action is not (MediaStore.ActionImageCapture or MediaStore.ActionVideoCapture))
        {
            throw new InvalidOperationException("The camera is not open.");
        }

        if (!File.Exists(file))
        {
            throw new InvalidOperationException($"No file {file}.");
        }

        var output = request.GetUriExtra(MediaStore.ExtraOutput) ?? throw new InvalidOperationException("The app gave the camera no place to write (ExtraOutput).");
        File.Copy(file, Android.Content.ContentResolver.FileOf(output), true);

        // As Android's camera does: a video's result names it, a picture's has no data.
        ActivityThread.Answer(Result.Ok, request.Action == MediaStore.ActionVideoCapture ? new Android.Content.Intent((string)null, output) : null);
        RunUntilIdle();
    }

    // The person picks item n (from 1, as the screen lists them) of the open photo picker or contact picker: the app gets its content URI.
    public void Pick(int n)
    {
        if (ActivityThread.PendingRequest?.Action == Android.Content.Intent.ActionPick)
        {
            _ = ContactsContract.All().ElementAtOrDefault(n - 1) ?? throw new InvalidOperationException($"The contact picker has no contact {n}.");
            ActivityThread.Answer(Result.Ok, new Android.Content.Intent((string)null, ContactsContract.UriOf(n)));
            RunUntilIdle();
            return;
        }

        if (ActivityThread.PendingRequest?.Action != MediaStore.ActionPickImages)
        {
            throw new InvalidOperationException("Neither the photo picker nor the contact picker is open.");
        }

        var item = PickerItems().ElementAtOrDefault(n - 1) ?? throw new InvalidOperationException($"The photo picker has no item {n}.");
        ActivityThread.Answer(Result.Ok, new Android.Content.Intent((string)null, item.ContentUri));
        RunUntilIdle();
    }

    // The person sets the phone's date and time (null: back on this host's clock); the app's alarms that a later clock passes go off.
    public void SetClock(DateTime? time)
    {
        ActivityThread.SetClock(time == null ? null : new DateTimeOffset(time.Value));
        RunUntilIdle();
    }

    // The person taps notification n (from 1, as the screen lists them).
    public void TapNotification(int n)
    {
        ActivityThread.Tap(ActivityThread.Notifications.ElementAtOrDefault(n - 1) ?? throw new InvalidOperationException($"There is no notification {n}."));
        RunUntilIdle();
    }

    // The person opens an address (typed, or a link in another app, which may carry an app link's target address): the app's activity whose filter takes it, or else the app that would.
    public void Open(string address, string appLinkTarget = null)
    {
        var intent = new Android.Content.Intent(Android.Content.Intent.ActionView, Android.Net.Uri.Parse(address)).AddFlags(Android.Content.ActivityFlags.NewTask);
        if (appLinkTarget != null)
        {
            var appLinkData = new Bundle();
            appLinkData.PutString("target_url", appLinkTarget);
            intent.PutExtra("al_applink_data", appLinkData);
        }

        ActivityThread.StartActivity(intent, null, -1);
        RunUntilIdle();
    }

    // The media store's items the open photo picker shows: those of the type it was asked for (images, videos), or all.
    private static IEnumerable<MediaStore.Item> PickerItems()
        => MediaStore.Items().Where(i => ActivityThread.PendingRequest?.Type switch { "image/*" => !i.IsVideo, "video/*" => i.IsVideo, _ => true });

    // The person leaves the open camera or picker without taking or picking anything.
    public void Cancel()
    {
        if (ActivityThread.PendingRequest == null)
        {
            throw new InvalidOperationException("Neither the camera nor a picker is open.");
        }

        ActivityThread.Answer(Result.Canceled, null);
        RunUntilIdle();
    }

    // The screen as text: the activity, its action bar, the visible views by id name with their text and state, lists' items, navigation bars, dialogs; or the camera, a picker or the browser (its page's heading and links) open over the app; then the posted notifications.
    public string Screen()
    {
        var screen = new StringBuilder();
        if (ActivityThread.PendingRequest is { Action: Android.Content.Intent.ActionPick })
        {
            screen.AppendLine("(the contact picker is open: pick <n>, cancel)");
            foreach (var (contact, n) in ContactsContract.All().Select((contact, i) => (contact, i + 1)))
            {
                screen.AppendLine($"  {n} {contact.DisplayName}");
            }
        }
        else if (ActivityThread.PendingRequest is { } request)
        {
            screen.AppendLine(request.Action == MediaStore.ActionPickImages ? "(the photo picker is open: pick <n>, cancel)" : $"(the {(request.Action == MediaStore.ActionVideoCapture ? "video " : string.Empty)}camera is open: camera <file>, cancel)");
            if (request.Action == MediaStore.ActionPickImages)
            {
                foreach (var (item, n) in PickerItems().Select((item, i) => (item, i + 1)))
                {
                    screen.AppendLine($"  {n} {Path.GetRelativePath(MediaFolder, item.Path)}");
                }
            }
        }
        else if (ActivityThread.Browser is { } page)
        {
            screen.AppendLine($"(the browser is open over the app: {page.Address.AbsoluteUri}; tap <link text> follows a link, back leaves)");
            screen.AppendLine(page.Loading ? "  (loading)" : page.Error != null ? $"  (the page did not load: {page.Error})" : $"  {page.Heading}");
            foreach (var link in page.Links)
            {
                screen.AppendLine($"  link \"{link.Text}\"");
            }
        }
        else if (Activity == null)
        {
            screen.AppendLine("(the app is closed)");
        }
        else
        {
            screen.AppendLine($"== {Activity.GetType().Name} ==");
            if (Dialog != null)
            {
                screen.AppendLine($"-- dialog {Dialog.GetType().Name} --");
            }

            foreach (var (view, depth) in VisibleViews())
            {
                if (Describe(view) is { } line)
                {
                    screen.Append(' ', 2 * depth).AppendLine(line);
                }
            }
        }

        foreach (var intent in ActivityThread.ExternalIntents)
        {
            screen.AppendLine($"(opened outside the app: {intent.Action} {intent.Data})");
        }

        foreach (var (notification, n) in ActivityThread.Notifications.Select((notification, i) => (notification, i + 1)))
        {
            screen.AppendLine($"(notification {n}: \"{notification.Title}\" \"{notification.Text}\")");
        }

        foreach (var crash in crashes)
        {
            screen.AppendLine(Environment.GetEnvironmentVariable("POSTCARD_LOG") == null ? $"(the app crashed: {crash.GetType().Name}: {crash.Message})" : $"(the app crashed: {crash})");
        }

        return screen.ToString();
    }

    private static Android.Content.Res.Resources Resources() => Android.Content.Res.Resources.System;

    private static string IdName(View view)
        => view.Id > 0 && Resources().GetResourceName(view.Id) is { } name ? name[(name.IndexOf('/') + 1)..] : null;

    private string Describe(View view)
    {
        var parts = new List<string> { view.GetType().Name };
        var id = IdName(view);
        var error = (view as Google.Android.Material.TextField.TextInputLayout)?.Error ?? (view as TextView)?.Error;
        if (id != null)
        {
            parts.Add(id);
        }

        switch (view)
        {
            case Toolbar toolbar when toolbar.Activity != null:
                parts.Add($"\"{toolbar.Title}\"");
                if (toolbar.ShowsHomeAsUp)
                {
                    parts.Add("(up)");
                }

                if (toolbar.Activity.OptionsMenu is { } options && options.Size() > 0)
                {
                    parts.Add("menu: " + string.Join(", ", Enumerable.Range(0, options.Size()).Select(i => options.GetItem(i)).Where(i => i.IsVisible).Select(i => $"{IdName(i.ItemId)} \"{i.Title}\"")));
                }

                break;
            case NavigationBarView bar:
                parts.Add(string.Join(" | ", Enumerable.Range(0, bar.Menu.Size()).Select(i => bar.Menu.GetItem(i)).Select(i =>
                    $"{(i.ItemId == bar.SelectedItemId ? "*" : string.Empty)}{IdName(i.ItemId)} \"{i.Title}\"{(bar.GetBadge(i.ItemId) is { IsVisible: true } badge ? $" ({badge.Number})" : string.Empty)}")));
                break;
            case CompoundButton check:
                parts.Add($"[{(check.Checked ? "x" : " ")}] \"{check.Text}\"");
                break;
            case TextView text when !string.IsNullOrEmpty(text.Text) || id != null:
                parts.Add($"\"{text.Text}\"");
                break;
            case ImageView image when image.ImageResource != 0:
                parts.Add($"<{Resources().GetResourceEntryName(image.ImageResource)}>");
                break;
            case RecyclerView list:
                parts.Add($"{list.ChildCount} items");
                break;
            case ViewPager pager:
                parts.Add($"page {pager.CurrentItem + 1} of {pager.Adapter?.Count ?? 0}");
                break;
            case Android.Webkit.WebView { Page: { } page } web:
                parts.Add(web.Url + (page.Loading ? " (loading)" : page.Error != null ? $" (the page did not load: {page.Error})" : string.Empty)
                    + string.Concat(new[] { page.Heading }.Concat(web.Paragraphs).Where(t => !string.IsNullOrEmpty(t)).Concat(page.Links.Select(link => $"link \"{link.Text}\"")).Select(t => $"\n    {t}")));
                break;
            case ProgressBar bar:
                parts.Add(bar.Progress > 0 ? $"{bar.Progress}/{bar.Max}" : "(busy)");
                break;
            default:
                if (parts.Count == 1 && error == null)
                {
                    return null;
                }

                break;
        }

        if (error != null)
        {
            parts.Add($"! {error}");
        }

        if (!view.Enabled)
        {
            parts.Add("(disabled)");
        }

        return string.Join(' ', parts);
    }

    private static string IdName(int id) => id > 0 && Resources().GetResourceName(id) is { } name ? name[(name.IndexOf('/') + 1)..] : id.ToString();

    // A view shows when it and its parents are visible; a pager shows its current page only, a list numbers its items.
    private static IEnumerable<(View, int)> Walk(View view, int depth)
    {
        if (view.Visibility != ViewStates.Visible)
        {
            yield break;
        }

        yield return (view, depth);
        if (view is not ViewGroup group)
        {
            yield break;
        }

        var children = view is ViewPager pager
            ? new[] { pager.CurrentPageView }.Where(c => c != null)
            : Enumerable.Range(0, group.ChildCount).Select(group.GetChildAt);
        foreach (var child in children)
        {
            foreach (var visible in Walk(child, depth + 1))
            {
                yield return visible;
            }
        }
    }

    // Network requests in flight, from the HTTP stack's diagnostic events.
    void IObserver<DiagnosticListener>.OnNext(DiagnosticListener listener)
    {
        if (listener.Name == "HttpHandlerDiagnosticListener")
        {
            listener.Subscribe(this);
        }
    }

    void IObserver<KeyValuePair<string, object>>.OnNext(KeyValuePair<string, object> value)
    {
        if (value.Key == "System.Net.Http.HttpRequestOut.Start")
        {
            Interlocked.Increment(ref requestsInFlight);
        }
        else if (value.Key == "System.Net.Http.HttpRequestOut.Stop")
        {
            Interlocked.Decrement(ref requestsInFlight);
        }
    }

    void IObserver<DiagnosticListener>.OnCompleted()
    {
    }

    void IObserver<DiagnosticListener>.OnError(Exception error)
    {
    }

    void IObserver<KeyValuePair<string, object>>.OnCompleted()
    {
    }

    void IObserver<KeyValuePair<string, object>>.OnError(Exception error)
    {
    }
}
