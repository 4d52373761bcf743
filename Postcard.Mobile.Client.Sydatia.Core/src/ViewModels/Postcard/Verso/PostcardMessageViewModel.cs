/*
 * Holds the postcard message text together with its font family, size and color, and keeps the
 * text inside limits that depend on the chosen font. Changing family or size recomputes the limits
 * through CalculateMaxLines, which re-checks the current message; each edit goes through the
 * Message setter, where LimitText decides whether the edit is kept. UpdateMessage then refreshes
 * the line counter and its color and, when the count exceeds the limit, signals through a command
 * at the smallest size or steps the font size down one notch. FontSettings is a derived stream of
 * name, color and pixel size.
 */
using System.Drawing;
using System.Reactive;
using System.Reactive.Linq;
using Postcard.Mobile.Client.Sydatia.Core.Handler;
using Postcard.Mobile.Client.Sydatia.Core.Models;
using Postcard.Mobile.Client.Sydatia.Core.Resources.Fonts;
using Postcard.Mobile.Client.Sydatia.Core.Resources.Fonts.Helpers;
using Postcard.Mobile.Client.Sydatia.Core.ViewModels.Postcard.Verso.Customization.Helpers;
using Postcard.Mobile.Client.Sydatia.Core.ViewModels.Postcard.Verso.Customization.Menu.Options.Models;
using Postcard.Mobile.Client.Sydatia.Core.ViewModels.Postcard.Verso.Message;
using Postcard.Mobile.Data.Entities.Owned;
using ReactiveUI;
using ReactiveUI.Fody.Helpers;

namespace Postcard.Mobile.Client.Sydatia.Core.ViewModels.Postcard.Verso;

public class PostcardMessageViewModel : BaseRxViewModel
{
    private string _message;

    public PostcardMessageViewModel()
    {
        // The field initializer for _fontResourceModels runs before this body, so the list is
        // available for the initial limits.
        var properties = GeneratedFontSettingsHelpers.GetFontPropertiesWithMaxCharsPerLines(_fontResourceModels);

        _limitText = new LimitText
        {
            MaxCharsPerLines = properties.MaxCharsPerLines,
            MaxLines = properties.MaxLines
        };

        this.WhenAnyValue(vm => vm.FontFamily, vm => vm.FontSize,
                (fontFamily, fontSize) => new
                {
                    FontName = fontFamily.ToString(),
                    FontSize = fontSize.Title(),
                })
            .ObserveOn(RxApp.MainThreadScheduler)
            .Subscribe(options =>
            {
                // This subscription also fires when UpdateMessage lowers FontSize, so a shrink
                // recalculates the limits and re-runs the check.
                CalculateMaxLines(options.FontName, options.FontSize);
            });

        this.WhenAnyValue(vm => vm.FontFamily, vm => vm.FontSize, vm => vm.FontColor,
                (fontFamily, fontSize, fontColor) => new
                {
                    FontName = fontFamily.ToString(),
                    FontSize = fontSize.SizeInPx(),
                    FontColor = fontColor,
                })
            .ObserveOn(RxApp.MainThreadScheduler)
            .Select(options => new FontSettings()
            {
                Name = options.FontName,
                Color = options.FontColor,
                Size = options.FontSize,
            })
            .ToPropertyEx(this, vm => vm.FontSettings);

        MaxlineReachedCommand = ReactiveCommand.Create(() => Unit.Default);
        MaxLinesForFontSizeReachedCommand = ReactiveCommand.Create(() => Unit.Default);
    }

    [Reactive] public bool HidePlaceHolder { get; set; }

    public string Message
    {
        get => _message ?? string.Empty;
        set
        {
            // The placeholder flag follows the proposed value and is set before the
            // unchanged-value early return.
            HidePlaceHolder = !string.IsNullOrWhiteSpace(value);

            if (string.Equals(_message, value))
                return;

            var oldValue = _message;
            _message = _limitText.Text(oldValue, value);

            this.RaisePropertyChanged();

            // UpdateMessage gets the proposed value rather than the kept _message, so the counter
            // and color reflect what was typed even when LimitText rejected it.
            UpdateMessage(value);
        }
    }

    [Reactive] public Color RemainingLinesTextColor { get; set; }

    public ReactiveCommand<Unit, Unit> MaxlineReachedCommand { get; }

    public ReactiveCommand<Unit, Unit> MaxLinesForFontSizeReachedCommand { get; }

    /// <summary>
    /// Calculates the maximum number of lines that fit into the view, based on <see cref="FontResourceModel"/>
    /// </summary>
    private void CalculateMaxLines(string fontName, string fontSize)
    {
        var properties =
            GeneratedFontSettingsHelpers.GetFontProperties(_fontResourceModels, fontName, fontSize);

        _limitText.MaxLines = properties.MaxLines;
        _limitText.MaxCharsPerLines = properties.MaxCharsPerLines;

        // fromClick is true here, so an overflow caused by a font change may raise the popup
        // command.
        UpdateMessage(Message, true);
        this.RaisePropertyChanged(nameof(RemainingLinesText));
    }

    private string _remainingLinesText;

    public string RemainingLinesText
    {
        // The getter ignores _remainingLinesText and always rebuilds from the counted lines and
        // the limit, e.g. 4 lines with a limit of 6 inserts 4/6 into the localized format.
        get => string.Format(L.message_remaining_lines, $"{RemainingLines}/{_limitText.MaxLines}");
        set => this.RaiseAndSetIfChanged(ref _remainingLinesText, value);
    }

    private bool _reachInvoked;
    private int _remainingLines;
    private LimitText _limitText;

    /// <summary>
    /// Set to false once the popup command fires; the M case sets it back to true.
    /// </summary>
    bool ShouldDisplayMaxLinesPopup { get; set; } = true;

    private int RemainingLines
    {
        get => _remainingLines;
        set
        {
            this.RaiseAndSetIfChanged(ref _remainingLines, value);
            // Assigning RemainingLinesText only raises its change notification; the displayed
            // value comes from its getter.
            RemainingLinesText = value.ToString();
        }
    }

    [Reactive] public FontSize FontSize { get; set; }

    [Reactive] public FontFamily FontFamily { get; set; }

    [Reactive] public int FontColor { get; set; }

    [ObservableAsProperty] public FontSettings FontSettings { get; }

    private readonly IEnumerable<FontResourceModel> _fontResourceModels = GeneratedFontSettingsViewModel.FontResourceViewModels;
    private void UpdateMessage(string value, bool fromClick = false)
    {
        var lines = value.CountLinesNumberLimitedByLength(_limitText.MaxCharsPerLines);
        RemainingLines = lines;

        // A null MaxLines makes the comparison false, so an unset limit counts as within range and
        // clears the reached flag.
        if (!(lines > _limitText.MaxLines))
        {
            _reachInvoked = false;
            RemainingLinesTextColor = Color.FromArgb(Theme.Gray);
            return;
        }

        RemainingLinesTextColor = Color.FromArgb(Theme.Red);

        // _reachInvoked keeps the S-size command from firing again until the count drops back
        // under the limit.
        if (_reachInvoked)
            return;

        switch (FontSize)
        {
            case FontSize.S:
                if (_reachInvoked) break;
                MaxlineReachedCommand.Execute().Subscribe();
                _reachInvoked = true;
                break;
            case FontSize.M:
                FontSize = MaxLinesForThisFontReached(FontSize.S, fromClick);
                ShouldDisplayMaxLinesPopup = true;
                break;
            case FontSize.L:
                FontSize = MaxLinesForThisFontReached(FontSize.M, fromClick);
                break;
            default:
                // Only S, M and L are handled; any other size throws.
                throw new IndexOutOfRangeException("The received font size is too big");
        }
    }

    private FontSize MaxLinesForThisFontReached(FontSize fontSize, bool fromClick)
    {
        // Overflow from typing only returns the smaller size; the popup command fires only on
        // recalculations after a font change, once per ShouldDisplayMaxLinesPopup reset.
        if (!fromClick)
            return fontSize;

        if (!ShouldDisplayMaxLinesPopup)
            return fontSize;

        ShouldDisplayMaxLinesPopup = false;
        MaxLinesForFontSizeReachedCommand.Execute().Subscribe();

        return fontSize;
    }
}
