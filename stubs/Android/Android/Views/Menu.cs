// Stand-in for the Android platform on this machine: a menu of items (options menu, navigation bar), each shown or hidden, that the host shows and picks from.
using System.Xml.Linq;
using Android.Content;
using Android.Content.Res;

namespace Android.Views;

/// <summary>
/// Keeps a menu's items in the order they are added, each with an id, a title and a visibility;
/// MenuInflater adds one item per item element of a menu file.
/// </summary>
public interface IMenu
{
    int Size();

    IMenuItem GetItem(int index);

    IMenuItem FindItem(int id);
}

public interface IMenuItem
{
    int ItemId { get; }

    string Title { get; }

    // Whether the item shows in its menu.
    bool IsVisible { get; }

    IMenuItem SetTitle(string title);

    IMenuItem SetVisible(bool visible);
}

public class Menu : Java.Lang.Object, IMenu
{
    private readonly List<MenuItem> items = new();

    public Menu(Context context)
    {
        Context = context;
    }

    public Context Context { get; }

    public int Size() => items.Count;

    public IMenuItem GetItem(int index) => items[index];

    public IMenuItem FindItem(int id) => items.FirstOrDefault(item => item.ItemId == id);

    public IMenuItem Add(int id, string title)
    {
        var item = new MenuItem(id, title);
        items.Add(item);
        return item;
    }
}

public class MenuItem : Java.Lang.Object, IMenuItem
{
    internal MenuItem(int itemId, string title)
    {
        ItemId = itemId;
        Title = title;
    }

    public int ItemId { get; }

    public string Title { get; private set; }

    public IMenuItem SetTitle(string title)
    {
        Title = title;
        return this;
    }

    public bool IsVisible { get; private set; } = true;

    public IMenuItem SetVisible(bool visible)
    {
        IsVisible = visible;
        return this;
    }
}

// Fills a menu from Resources/menu/<name>.xml: each item's id and title.
public class MenuInflater : Java.Lang.Object
{
    public MenuInflater(Context context)
    {
    }

    public void Inflate(int menuRes, IMenu menu)
    {
        var resources = Resources.System;
        var file = Path.Combine(resources.Folder, "menu", resources.GetResourceEntryName(menuRes) + ".xml");
        foreach (var item in XDocument.Load(file).Root!.Elements("item"))
        {
            // The visible attribute is not read, so inflated items start shown; Android applies
            // it.
            var id = (string)item.Attribute(XName.Get("id", LayoutInflater.AndroidNamespace));
            ((Menu)menu).Add(id == null ? View.NoId : resources.IdOf("id", id[(id.IndexOf('/') + 1)..]), resources.Resolve((string)item.Attribute(XName.Get("title", LayoutInflater.AndroidNamespace))));
        }
    }
}
