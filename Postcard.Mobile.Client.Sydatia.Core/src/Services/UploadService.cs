/*
 * Uploads cards to the server in stages: the photo file, then an optional video, then a card
 * request carrying recipients, message, font settings and device details, which returns an id
 * string. The photo and video stages store server ids and upload times on the card and save it
 * through the card service. Because of this, each card is reloaded before the recipient stage
 * builds its request from it. Client failures in the media stages are sent to the crash tracker
 * and rethrown as upload exceptions carrying the card. Cancellation is checked between stages.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;

using AutoMapper;

using Postcard.Mobile.Api.BindingModels;
using Postcard.Mobile.Api.Client;
using Postcard.Mobile.Api.Client.Http.Interfaces;
using Postcard.Mobile.Client.Sydatia.Core.Handler;
using Postcard.Mobile.Client.Sydatia.Core.Helpers;
using Postcard.Mobile.Client.Sydatia.Core.Services.Interfaces;
using Postcard.Mobile.Data.Entities;

namespace Postcard.Mobile.Client.Sydatia.Core.Services;

public class UploadService : IUploadService
{
    /// <summary>
    /// A photo with a server id that was uploaded less than 6 days ago is reused instead of being
    /// uploaded again.
    /// </summary>
    static readonly TimeSpan EXPIRATION_TIME = TimeSpan.FromDays(6);

    IPostcardClient Client { get; }
    IDeviceInfoProvider DeviceInfoProvider { get; }
    ICardFolderService CardFolderService { get; }
    ICardService CardService { get; }
    IMapper Mapper { get; }
    ICardHttpResourceService CardHttpResourceService { get; }
    ICrashTrackerService Crashes { get; }

    public UploadService(
        IPostcardClient client,
        IDeviceInfoProvider deviceInfo,
        ICardFolderService cardFolder,
        ICardService cardService,
        IMapper mapper,
        ICardHttpResourceService cardHttpResourceService,
        ICrashTrackerService crashes)
    {
        DeviceInfoProvider = deviceInfo;
        Client = client;
        CardFolderService = cardFolder;
        CardService = cardService;
        Mapper = mapper;
        CardHttpResourceService = cardHttpResourceService;
        Crashes = crashes;
    }

    public async Task<string> UploadCardAsync(
        Card card, CancellationToken cancellationToken)
    {
        if (card is null)
            throw new ArgumentNullException(nameof(card), "Parameter cannot be null !");

        if (card.Photo is null)
            throw new ArgumentNullException(nameof(card.Photo), "Parameter cannot be null !");

        cancellationToken.ThrowIfCancellationRequested();

        await UploadPhotoForCardAsync(card, cancellationToken);

        cancellationToken.ThrowIfCancellationRequested();

        await UploadVideoForCardAsync(card, cancellationToken);

        cancellationToken.ThrowIfCancellationRequested();

        // The card is reloaded so the request built next sees the photo and video server ids saved
        // by the two stages above.
        var updatedCard = await CardService.SingleOrDefaultAsync(card.Id, cancellationToken);

        var webSafeId = await UploadRecipientsForCardAsync(updatedCard, cancellationToken);

        cancellationToken.ThrowIfCancellationRequested();

        return webSafeId;
    }

    /// <summary>
    /// Cards are checked and their media uploaded one at a time, so a null card or a card without a
    /// photo throws only after earlier cards' media were already uploaded. All cards then go out in
    /// a single recipients request.
    /// </summary>
    public async Task<string> UploadCardsAsync(List<Card> cards, CancellationToken cancellationToken)
    {
        var updatedCards = new List<Card>();

        foreach (var card in cards)
        {
            if (card is null)
                throw new ArgumentNullException(nameof(card), "Parameter cannot be null !");

            if (card.Photo is null)
                throw new ArgumentNullException(nameof(card.Photo), "Parameter cannot be null !");

            cancellationToken.ThrowIfCancellationRequested();

            await UploadPhotoForCardAsync(card, cancellationToken);

            cancellationToken.ThrowIfCancellationRequested();

            await UploadVideoForCardAsync(card, cancellationToken);

            cancellationToken.ThrowIfCancellationRequested();

            var updatedCard
                = await CardService.SingleOrDefaultAsync(card.Id, cancellationToken);

            updatedCards.Add(updatedCard);
        }

        var webSafeId_ = await UploadRecipientsForCardsAsync(updatedCards, cancellationToken);

        cancellationToken.ThrowIfCancellationRequested();

        return webSafeId_;
    }

    async Task UploadPhotoForCardAsync(Card card, CancellationToken cancellationToken)
    {
        // Skip only when both a server id and an upload time exist and the upload time plus 6 days
        // is still in the future. A photo uploaded 5 days ago is skipped, and one uploaded 7 days
        // ago is uploaded again.
        if (card.Photo.ServerId is not null &&
            (card.Photo.UploadedDateTime is not null &&
             DateTime.UtcNow < card.Photo.UploadedDateTime.GetValueOrDefault().Add(EXPIRATION_TIME)))
        {
            return;
        }

        try
        {
            // The final card image file is streamed to the server, and the stream is disposed once
            // the upload returns.
            using (var photoStream = File.OpenRead(
                       await CardFolderService
                           .GetFinalFilePathForCardAsync(card.Id, cancellationToken)))
            {
                card.Photo.ServerId = await Client.Card
                    .UploadPhotoAsync(photoStream, cancellationToken);
            }

            // If cancellation is requested here, the new server id stays only on the in-memory
            // card and is not saved.
            cancellationToken.ThrowIfCancellationRequested();

            card.Photo.UpdloadedDate
                = DateTime.UtcNow.Ticks;

            await CardService.UpdateAsync(card, cancellationToken);
        }
        catch (Postcard.Mobile.Api.Client.Exceptions.RequestFailedException e)
        {
            Crashes.TrackError(e);

            throw new PhotoUploadException(card, "Photo upload exception", e);
        }
    }

    async Task UploadVideoForCardAsync(Card card, CancellationToken cancellationToken)
    {
        // A video without a server id is uploaded once, with no expiry check like the one on
        // photos.
        if (card.Video is null || card.Video.ServerId.HasValue)
            return;

        try
        {
            var videoPath = await CardFolderService
                .GetVideoFilePathForCardAsync(card.Id, cancellationToken);

            cancellationToken.ThrowIfCancellationRequested();

            var videoCreate = new CreateVideoBindingModel
            {
                FileName = card.Video.FileName,
                Duration = TimeSpan.FromSeconds(card.Video.Duration.Value)
            };

            // The file is opened only to read its size, and a missing file raises the
            // FileNotFoundException handled below.
            using (var videoStream = File.OpenRead(videoPath))
            {
                videoCreate.SizeInByte = videoStream.Length;
            }

            // Two steps: creating the server record yields the video id and a connection string,
            // and that connection string is then used to upload the file.
            var videoCreateResponse = await Client.Video
                          .CreateVideoAsync(videoCreate, cancellationToken);

            cancellationToken.ThrowIfCancellationRequested();

            var videoId = videoCreateResponse.Id;
            var connectionString = videoCreateResponse.ConnectionString;

            await Client.Card.UploadVideoAsync(videoPath, connectionString, cancellationToken);

            cancellationToken.ThrowIfCancellationRequested();

            // The server id is stored only after the file upload succeeds, so a failed upload
            // leaves ServerId empty and the next call tries again.
            card.Video.UpdloadedDate = DateTime.UtcNow.Ticks;
            card.Video.ServerId = videoId;
            await CardService.UpdateAsync(card, cancellationToken);
        }
        catch (Azure.RequestFailedException e)
        {
            Crashes.TrackError(e);

            throw new VideoUploadException(card, "Video upload exception", e);
        }
        catch (TaskCanceledException e) when (!cancellationToken.IsCancellationRequested)
        {
            Crashes.TrackError(e);

            throw new VideoUploadException(card, "Video upload exception", e);
        }
        catch (Postcard.Mobile.Api.Client.Exceptions.RequestFailedException e)
        {
            Crashes.TrackError(e);

            throw new VideoUploadException(card, "Video upload exception", e);
        }
        catch (FileNotFoundException e)
        {
            Crashes.TrackError(e);

            throw new VideoFileNotFoundException(card, "Video file is missing", e);
        }
    }

    /// <summary>
    /// Builds a one-element request list, so the single-card path goes through the same multipart
    /// endpoint as the batch path.
    /// </summary>
    async Task<string> UploadRecipientsForCardAsync(Card card, CancellationToken cancellationToken)
    {
        var recipients = Mapper.Map<ICollection<CardAddress>, ICollection<RecipientItemBindingModel>>(card.CardAddresses).ToList();

        var cardRequest = new CreateCardBindingModel
        {
            Message = card.Message,
            CreationDate = card.CreationDate,
            PhotoId = card.Photo.ServerId,
            VideoId = card.Video?.ServerId,
            UploadedDate = card.UploadedDate.GetValueOrDefault(),
            Hit = new HitServerBindingModel
            {
                PhoneId = DeviceInfoProvider.PhoneId,
                NewPhoneId = DeviceInfoProvider.NewPhoneId,
                Version = DeviceInfoProvider.Version,
                Platform = DeviceInfoProvider.Plateform,
                AdvertisingId = DeviceInfoProvider.Idfa
            },
            Recipients = recipients,
            FontSettings = Mapper.Map<FontSettingsBindingModel>(card.FontSettings),
        };

        var cards = new List<CreateCardBindingModel>
        {
            cardRequest
        };

        var multipartContent = CardHttpResourceService.GetRecipientsMultipartFormDataContent(cards, cancellationToken);

        // The device details are passed both inside the request and as a separate argument.
        var webSafeId = await Client.Card
            .UploadCardsAsync(multipartContent, cards[0].Hit, cancellationToken);

        cancellationToken.ThrowIfCancellationRequested();

        // UploadedDate is set only on the first upload and only on this card object, because
        // nothing here saves it.
        if (!card.UploadedDate.HasValue)
        {
            card.UploadedDate = DateTime.UtcNow.Ticks;
        }

        return webSafeId;
    }

    /// <summary>
    /// Builds one request per card, all sharing one device-details object, and sends them in a
    /// single multipart call. Unlike the single-card path, no cancellation check follows the call.
    /// </summary>
    async Task<string> UploadRecipientsForCardsAsync(List<Card> cards, CancellationToken cancellationToken)
    {
        var hit = new HitServerBindingModel
        {
            PhoneId = DeviceInfoProvider.PhoneId,
            NewPhoneId = DeviceInfoProvider.NewPhoneId,
            Version = DeviceInfoProvider.Version,
            Platform = DeviceInfoProvider.Plateform,
            AdvertisingId = DeviceInfoProvider.Idfa
        };

        var cardsRequests = new List<CreateCardBindingModel>();

        foreach (var card in cards)
        {
            var recipients = Mapper
                .Map<ICollection<CardAddress>, List<RecipientItemBindingModel>>(card.CardAddresses);

            var cardRequest = new CreateCardBindingModel
            {
                Message = card.Message,
                CreationDate = card.CreationDate,
                PhotoId = card.Photo.ServerId,
                VideoId = card.Video?.ServerId,
                UploadedDate = card.UploadedDate.GetValueOrDefault(),
                FontSettings = Mapper.Map<FontSettingsBindingModel>(card.FontSettings),
                Hit = hit,
                Recipients = recipients,
            };

            cardsRequests.Add(cardRequest);
        }

        var multipartContent = CardHttpResourceService
            .GetRecipientsMultipartFormDataContent(cardsRequests, cancellationToken);

        var webSafeId = await Client.Card
            .UploadCardsAsync(multipartContent, cardsRequests[0].Hit, cancellationToken);

        // Only the first card's UploadedDate is stamped, and only in memory.
        if (!cards[0].UploadedDate.HasValue)
        {
            cards[0].UploadedDate = DateTime.UtcNow.Ticks;
        }

        return webSafeId;
    }
}
