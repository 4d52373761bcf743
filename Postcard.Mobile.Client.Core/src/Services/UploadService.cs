/*
 * Uploads locally stored postcards to the server in three steps: the photo, then the video if
 * there is one, then the recipients and message. The photo and video steps write the returned
 * server ids back to each card through CardService, and the recipient step reads those ids into
 * the request models. The single-card and batch entry points run the same steps, but the batch
 * path sends all cards in one recipients request. Client failures are logged through the crash
 * tracker and rethrown as upload exceptions that carry the card.
 */
using Postcard.Mobile.Api.BindingModels;
using Postcard.Mobile.Api.Client;
using Postcard.Mobile.Api.Client.Exceptions;
using Postcard.Mobile.Api.Client.Http.Interfaces;
using Postcard.Mobile.Client.Core.Handler;
using Postcard.Mobile.Client.Core.Services.Interfaces;
using Postcard.Mobile.Data.Entities;
using AutoMapper;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Postcard.Mobile.Tools.Extensions;

namespace Postcard.Mobile.Client.Core.Services
{
    public class UploadService : IUploadService
    {
        /// <summary>
        /// A photo server id is reused for six days after upload; after that the photo is sent
        /// again. A photo uploaded 2 days ago is reused, and one uploaded 7 days ago is uploaded
        /// again.
        /// </summary>
        private static readonly TimeSpan EXPIRATION_TIME = TimeSpan.FromDays(6);

        private IDeviceInfoProvider DeviceInfoProvider { get; }
        private IPostcardClient Client { get; }
        private ICardFolderService CardFolderService { get; }
        private ICardService CardService { get; }
        private IMapper Mapper { get; }
        private ICardHttpResourceService CardHttpResourceService { get; }
        private ICrashTrackerService Crashes { get; }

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

        /// <summary>
        /// Runs the photo, video and recipient steps in that order and returns the server's
        /// response string. Cancellation is checked between steps, so a cancel after the photo step
        /// leaves the photo's server id already saved through CardService.
        /// </summary>
        public async Task<string> UploadCardAsync(Card card, CancellationToken cancellationToken)
        {
            if (card == null)
            {
                throw new ArgumentNullException(nameof(card), "Parameter cannot be null !");
            }

            if (card.Photo == null)
            {
                throw new ArgumentNullException(nameof(card.Photo), "Parameter cannot be null !");
            }

            cancellationToken.ThrowIfCancellationRequested();

            await UploadPhotoForCardAsync(card, cancellationToken);
            cancellationToken.ThrowIfCancellationRequested();

            await UploadVideoForCardAsync(card, cancellationToken);
            cancellationToken.ThrowIfCancellationRequested();

            // The card is read back by id, so the recipient step builds from the stored entity
            // that the two upload steps just updated.
            var updatedCard = await CardService.SingleOrDefaultAsync(card.Id, cancellationToken);
            var result = await UploadRecipientsForCardAsync(updatedCard, cancellationToken);
            cancellationToken.ThrowIfCancellationRequested();
            
            return result;
        }

        /// <summary>
        /// Each card goes through the photo and video steps one at a time, then all cards are
        /// posted in one recipients request. A null card or photo later in the list throws only
        /// after the earlier cards have been uploaded and saved.
        /// </summary>
        public async Task<string> UploadCardsAsync(List<Card> cards, CancellationToken cancellationToken)
        {
            var updatedCards = new List<Card>();

            foreach (var card in cards)
            {
                if (card == null)
                {
                    throw new ArgumentNullException(nameof(card), "Parameter cannot be null !");
                }

                if (card.Photo == null)
                {
                    throw new ArgumentNullException(nameof(card.Photo), "Parameter cannot be null !");
                }

                cancellationToken.ThrowIfCancellationRequested();

                await UploadPhotoForCardAsync(card, cancellationToken);
                cancellationToken.ThrowIfCancellationRequested();

                await UploadVideoForCardAsync(card, cancellationToken);
                cancellationToken.ThrowIfCancellationRequested();

                var updatedCard = await CardService.SingleOrDefaultAsync(card.Id, cancellationToken);
                updatedCards.Add(updatedCard);
            }
            // Needs at least one card, because the shared hit model is read from element 0 of the
            // built list.
            var result = await UploadRecipientsForCardsAsync(updatedCards, cancellationToken);
            
            cancellationToken.ThrowIfCancellationRequested();

            return result;
        }

        /// <summary>
        /// Skips the upload when the photo already has a server id and its upload time is within
        /// EXPIRATION_TIME. If UploadedDateTime is null, the lifted comparison is false, so the
        /// photo is uploaded again.
        /// </summary>
        private async Task UploadPhotoForCardAsync(Card card, CancellationToken cancellationToken)
        {
            if (card.Photo.ServerId.HasValue
                    && DateTime.UtcNow < card.Photo.UploadedDateTime?.Add(EXPIRATION_TIME))
            {
                return;
            }

            try
            {
                // Opens the final rendered file for the card. The stream is disposed as soon as
                // the upload call returns.
                using (var photoStream = File.OpenRead(await CardFolderService.GetFinalFilePathForCardAsync(card.Id, cancellationToken)))
                {
                    card.Photo.ServerId = await Client.Card.UploadPhotoAsync(photoStream, cancellationToken);
                }
                cancellationToken.ThrowIfCancellationRequested();

                // The ticks are stamped after the server id is set, so the entity saved next holds
                // both.
                card.Photo.UpdloadedDate = DateTime.UtcNow.Ticks;

                await CardService.UpdateAsync(card, cancellationToken);
            }
            catch (RequestFailedException exception)
            {
                // Client request failures are logged and rethrown as PhotoUploadException with the
                // card attached. Other exceptions, such as file errors from File.OpenRead, pass
                // through unchanged.
                Crashes.TrackError(exception);
                throw new PhotoUploadException(card, "Photo upload exception", exception);
            }
        }

        /// <summary>
        /// Does nothing when the card has no video or the video already has a server id, so a
        /// retried upload does not register the same video twice.
        /// </summary>
        private async Task UploadVideoForCardAsync(Card card, CancellationToken cancellationToken)
        {
            if (card.Video is null || card.Video.ServerId!= null)
            {
                return;
            }

            try
            {
                string filePath = await CardFolderService.GetVideoFilePathForCardAsync(card.Id, cancellationToken);
                cancellationToken.ThrowIfCancellationRequested();

                var fileName = card.Video.FileName;
                var duration = card.Video.Duration;

                // The video is registered first with its name, duration and size in bytes. The
                // response returns an id and a connection string, which are then passed to the
                // file transfer.
                var createVideoBindingModel = new CreateVideoBindingModel
                {
                    FileName = fileName,
                    Duration = TimeSpan.FromSeconds((double)duration),
                };
                // The file is opened here only to read its length; the transfer below reads it
                // again from the path.
                using (var videoFileStream = File.OpenRead(filePath))
                {
                    long sizeInByte = videoFileStream.Length;
                    createVideoBindingModel.SizeInByte = sizeInByte;
                }

                var response = await Client.Video.CreateVideoAsync(createVideoBindingModel, cancellationToken);
                cancellationToken.ThrowIfCancellationRequested();
                var videoId = response.Id;
                string connectionString = response.ConnectionString;

                await Client.Card.UploadVideoAsync(filePath, connectionString, cancellationToken);
                cancellationToken.ThrowIfCancellationRequested();

                // The server id is stored only after the transfer succeeds, and that stored id is
                // what makes the early return above skip finished videos.
                card.Video.UpdloadedDate = DateTime.UtcNow.Ticks;
                card.Video.ServerId = videoId;

                await CardService.UpdateAsync(card, cancellationToken);
            }
            catch (RequestFailedException exception)
            {
                // The client's own RequestFailedException and Azure.RequestFailedException both
                // map to the same VideoUploadException.
                Crashes.TrackError(exception);
                throw new VideoUploadException(card, "Video upload exception", exception);
            }
            catch (Azure.RequestFailedException exception)
            {
                Crashes.TrackError(exception);
                throw new VideoUploadException(card, "Video upload exception", exception);
            }
            catch (TaskCanceledException exception) when (!cancellationToken.IsCancellationRequested)
            {
                // The filter catches only cancellations that did not come from this token, so a
                // cancel requested by the caller propagates as is.
                Crashes.TrackError(exception);
                throw new VideoUploadException(card, "Video upload exception", exception);
            }
            catch (FileNotFoundException exception)
            {
                Crashes.TrackError(exception);
                // A missing video file gets its own exception type, so callers can tell it apart
                // from a request failure.
                throw new VideoFileNotFoundException(card, $"Video file is missing", exception);
            }
        }

        /// <summary>
        /// Builds a one-element list holding the message, the photo and video server ids, the
        /// mapped recipients and the device hit data, then posts it as multipart content.
        /// UploadedDate is sent as 0 ticks when the card was never uploaded.
        /// </summary>
        private async Task<string> UploadRecipientsForCardAsync(Card card, CancellationToken cancellationToken)
        {
            var recipients = Mapper.Map<IEnumerable<RecipientItemBindingModel>>(card.CardAddresses).ToList();
            var createCardBindingModel = new CreateCardBindingModel
            {
                Message = card.Message,
                Hit = new HitServerBindingModel()
                {
                    PhoneId = DeviceInfoProvider.PhoneId,
                    NewPhoneId = DeviceInfoProvider.NewPhoneId,
                    Version = DeviceInfoProvider.Version,
                    Platform = DeviceInfoProvider.Plateform,
                    AdvertisingId = DeviceInfoProvider.Idfa
                },
                CreationDate = card.CreationDate,
                PhotoId = card.Photo.ServerId,
                VideoId = card.Video?.ServerId,
                Recipients = recipients,
                UploadedDate = card.UploadedDate.GetValueOrDefault(),
                FontSettings = Mapper.Map<FontSettingsBindingModel>(card.FontSettings)
            };

            var cards = new List<CreateCardBindingModel> { createCardBindingModel };
            var multipartFormDataContent = CardHttpResourceService.GetRecipientsMultipartFormDataContent(cards, cancellationToken);

            var result = await Client.Card.UploadCardsAsync(multipartFormDataContent, cards[0].Hit, cancellationToken);
            cancellationToken.ThrowIfCancellationRequested();

            // Only the first successful send stamps UploadedDate, so a later send keeps the
            // original value. The stamp is set on the card object and is not saved by this method.
            if (card.UploadedDate is null)
            {
                card.UploadedDate = DateTime.UtcNow.Ticks;
            }
            return result;
        }

        /// <summary>
        /// Builds the same payload as the single-card path, but all cards share one
        /// HitServerBindingModel instance, which also carries AppsFlyerId. Everything goes out in
        /// one multipart request.
        /// </summary>
        private async Task<string> UploadRecipientsForCardsAsync(List<Card> cards, CancellationToken cancellationToken)
        {
            var hitServerBindingModel = new HitServerBindingModel()
            {
                PhoneId = DeviceInfoProvider.PhoneId,
                NewPhoneId = DeviceInfoProvider.NewPhoneId,
                Version = DeviceInfoProvider.Version,
                Platform = DeviceInfoProvider.Plateform,
                AdvertisingId = DeviceInfoProvider.Idfa,
                AppsFlyerId = DeviceInfoProvider.AppsFlyerId
            };

            var createCardsBindingModels = new List<CreateCardBindingModel>();
            foreach (var card in cards)
            {
                var recipients = Mapper.Map<IEnumerable<RecipientItemBindingModel>>(card.CardAddresses).ToList();
                var createCardBindingModel = new CreateCardBindingModel
                {
                    Message = card.Message,
                    Hit = hitServerBindingModel,
                    CreationDate = card.CreationDate,
                    PhotoId = card.Photo.ServerId,
                    VideoId = card.Video?.ServerId,
                    Recipients = recipients,
                    UploadedDate = card.UploadedDate.GetValueOrDefault(),
                    FontSettings = Mapper.Map<FontSettingsBindingModel>(card.FontSettings)
                };
                createCardsBindingModels.Add(createCardBindingModel);

            }

            var multipartFormDataContent = CardHttpResourceService.GetRecipientsMultipartFormDataContent(createCardsBindingModels, cancellationToken);

            var result = await Client.Card.UploadCardsAsync(multipartFormDataContent, createCardsBindingModels[0].Hit, cancellationToken);
            if (cards[0].UploadedDate is null)
            {
                cards[0].UploadedDate = DateTime.UtcNow.Ticks;
            }
            return result;
        }
    }
}
