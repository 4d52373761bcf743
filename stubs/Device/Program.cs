// The phone the app runs on, here: `dotnet run --project stubs/Device -- <folder> [--refuse-permissions] [--media <folder of photos and videos>] [--contacts <JSON file of contacts>] [--host <name>=<host:port>]` starts the app with its own folders under <folder>, prints its screen after each typed command and reads the next from standard input.
using Android.App;
using Device;

if (args.Length == 0 || args[0].StartsWith("--"))
{
    Console.Error.WriteLine("usage: Device <folder for the app's files> [--refuse-permissions] [--media <folder of the phone's photos and videos>] [--contacts <JSON file of the phone's contacts>] [--host <name>=<host:port>]");
    return 2;
}

var phone = new Phone(args[0]);
ActivityThread.GrantsPermissions = !args.Contains("--refuse-permissions");
if (Array.IndexOf(args, "--media") is var media and > 0 && media + 1 < args.Length)
{
    phone.MediaFolder = args[media + 1];
}

if (Array.IndexOf(args, "--contacts") is var contacts and > 0 && contacts + 1 < args.Length)
{
    phone.ContactsFile = args[contacts + 1];
}

// --host <name>=<host:port>: the phone reaches that host name at that address (as its name server would answer), such as a video site's name at the replacement server.
foreach (var (name, address) in args.Zip(args.Skip(1)).Where(p => p.First == "--host").Select(p => p.Second.Split('=', 2)).Select(p => (p[0], p[1])))
{
    Android.Webkit.WebView.Hosts[name] = address;
}

phone.Start();
Console.Write(phone.Screen());
const string Help = "commands: tap <id or text> [n] | hold <id or text> [n] | item <list id> <n> | type <id> <text> | swipe left|right [pager id] | drag <id> <from %> <to %> | touch <id> <x %> <y %> | link <id> [n] | back | up | camera <file> | pick <n> | cancel | date <yyyy-mm-dd> [hh:mm] | notification <n> | open <address> [app link target] | wait | screen | quit";
Console.WriteLine(Help);
while (Console.ReadLine() is { } line)
{
    var words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
    if (words.Length == 0)
    {
        continue;
    }

    Console.WriteLine($"> {line.Trim()}");
    try
    {
        switch (words[0])
        {
            case "tap" when words.Length >= 2:
                var counted = words.Length == 3 && int.TryParse(words[2], out _);
                phone.Tap(counted ? words[1] : string.Join(' ', words.Skip(1)), counted ? int.Parse(words[2]) : 1);
                break;
            case "hold" when words.Length >= 2:
                var heldCount = words.Length == 3 && int.TryParse(words[2], out _);
                phone.Hold(heldCount ? words[1] : string.Join(' ', words.Skip(1)), heldCount ? int.Parse(words[2]) : 1);
                break;
            case "item" when words.Length == 3:
                phone.TapItem(words[1], int.Parse(words[2]));
                break;
            case "type" when words.Length >= 2:
                phone.Type(words[1], string.Join(' ', words.Skip(2)));
                break;
            case "swipe" when words.Length >= 2 && words[1] is "left" or "right":
                phone.Swipe(words[1], words.ElementAtOrDefault(2));
                break;
            case "drag" when words.Length == 4:
                phone.Drag(words[1], float.Parse(words[2]), float.Parse(words[3]));
                break;
            case "touch" when words.Length == 4:
                phone.Touch(words[1], float.Parse(words[2]), float.Parse(words[3]));
                break;
            case "link" when words.Length >= 2:
                phone.TapLink(words[1], words.Length > 2 ? int.Parse(words[2]) : 1);
                break;
            case "camera" when words.Length >= 2:
                phone.Camera(line.Trim()["camera".Length..].Trim());
                break;
            case "pick" when words.Length == 2:
                phone.Pick(int.Parse(words[1]));
                break;
            case "cancel":
                phone.Cancel();
                break;
            case "date" when words.Length is 2 or 3:
                // A date alone moves the clock to that day's last minute: all the day's alarms go off.
                var time = DateTime.ParseExact(string.Join(' ', words.Skip(1)), new[] { "yyyy-MM-dd", "yyyy-MM-dd HH:mm" }, System.Globalization.CultureInfo.InvariantCulture);
                phone.SetClock(words.Length == 2 ? time.AddDays(1).AddMinutes(-1) : time);
                Console.WriteLine($"(the phone's clock: {ActivityThread.Now:yyyy-MM-dd HH:mm})");
                break;
            case "notification" when words.Length == 2:
                phone.TapNotification(int.Parse(words[1]));
                break;
            case "open" when words.Length is 2 or 3:
                phone.Open(words[1], words.Length > 2 ? words[2] : null);
                break;
            case "back":
                phone.Back();
                break;
            case "up":
                phone.Up();
                break;
            case "wait":
            case "screen":
                phone.RunUntilIdle();
                break;
            case "quit":
            case "exit":
                return 0;
            default:
                Console.WriteLine(Help);
                continue;
        }
    }
    catch (Exception e) when (e is InvalidOperationException or FormatException)
    {
        Console.WriteLine(e.Message);
    }

    Console.Write(phone.Screen());
}

return 0;
