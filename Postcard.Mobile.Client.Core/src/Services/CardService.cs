/*
 * Manages postcard drafts stored through a repository and unit of work, together with the media
 * files kept in each card's folder. It creates a card or reuses the latest one, and sets a card's
 * photo, video, message, font settings and recipients. It also marks cards as ordered and deletes
 * cards. Database changes are made first, and the matching disk work goes through
 * CardFolderService afterwards. History lists come from repository queries that take the current
 * language. The remote client fetches resend details and downloads photos into a card's folder.
 * Most methods that change a card load it by id and throw a plain Exception when it is missing.
 */
using AutoMapper;
using Postcard.Mobile.Api.Client;
using Postcard.Mobile.Client.Core.Models;
using Postcard.Mobile.Client.Core.Services.Interfaces;
using Postcard.Mobile.Client.Core.ViewModels.History;
using Postcard.Mobile.Client.Core.ViewModels.Recipients;
using Postcard.Mobile.Client.Shared.Constants;
using Postcard.Mobile.Data.Entities;
using Postcard.Mobile.Data.Entities.Owned;
using Postcard.Mobile.Data.Repositories;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Postcard.Mobile.Api.BindingModels;
using Quaritro.Persistence.UnitOfWorks;
using ICardFolderService = Postcard.Mobile.Client.Core.Services.Interfaces.ICardFolderService;

namespace Postcard.Mobile.Client.Core.Services
{
    /// <summary>
    /// Repository, UnitOfWork, Mapper, InsertAsync and UpdateAsync come from the generic entity
    /// base class, keyed by int for Card.
    /// </summary>
    public class CardService : Quaritro.Persistence.Services.EntityService<int, Card, ICardRepository>, ICardService
    {
        private ILangProviderService LangService { get; }
        private IPhotoService PhotoService { get; }
        private IVideoService VideoService { get; }
        private ICardFolderService CardFolderService { get; }
        
        /// <summary>
        /// Used only by GetResendCardDetails and DownloadPhotoForCardAsync.
        /// </summary>
        private IPostcardClient Client { get; }

        public CardService(ILangProviderService langService,
                           IPhotoService photoService,
                           IVideoService videoService,
                           ICardFolderService cardFolderService,
                           IPostcardClient client,
                           IUnitOfWork unitOfWork,
                           ICardRepository repository,
                           IMapper mapper)
            : base(unitOfWork, repository, mapper)
        {
            LangService = langService;
            PhotoService = photoService;
            VideoService = videoService;
            CardFolderService = cardFolderService;
            Client = client;
        }

        public Task<int> CountAllPendingAsync(CancellationToken cancellationToken = default)
        {
            return Repository.CountAllPendingAsync(cancellationToken);
        }

        public Task<List<CardItemViewModel>> GetAllPendingAsync(CancellationToken cancellationToken)
        {
            // The current language goes to the query as an anonymous parameter object; the sent
            // and lost queries below take the same shape.
            return Repository.GetAllPendingAsync<CardItemViewModel>(new { lang = LangService.Language() }, cancellationToken);
        }

        public Task<List<CardItemViewModel>> GetAllSendedAsync(CancellationToken cancellationToken)
        {
            return Repository.GetAllSendedAsync<CardItemViewModel>(new { lang = LangService.Language() }, cancellationToken);
        }

        public async Task<Card> LastOrCreateAsync(CancellationToken cancellationToken)
        {
            // The result is never null: the repository's last card is reused if one exists,
            // otherwise a new empty card is inserted.
            var card = await Repository.LastOrDefaultAsync(cancellationToken);

            if (card == null)
            {
                card = await CreateEmptyAsync(cancellationToken);
            }

            return card;
        }

        public async Task<Card> CreateEmptyAsync(CancellationToken cancellationToken)
        {
            // Stored as UTC ticks (a long), the same unit OrderedDate uses.
            var emptyCard = new Card
            {
                CreationDate = DateTime.UtcNow.Ticks
            };

            // The caller gets back the same instance that was inserted, so any key set by the
            // insert is visible on it.
            await InsertAsync(emptyCard, cancellationToken);
            return emptyCard;
        }

        public async Task AddPhotoToCardAsync(Photo photo, Card card, CancellationToken cancellationToken = default)
        {
            // With no photo, a new Photo is attached and inserted, and its Id is then copied to
            // card.PhotoId. The card itself is not saved here, so the caller must persist it.
            if (photo == null)
            {
                photo = new Photo();

                card.Photo = photo;
                await PhotoService.InsertAsync(photo, cancellationToken);

                card.PhotoId = photo.Id;

            }
            else
            {
                // An existing photo is only updated; in this branch the card argument is not
                // touched.
                await PhotoService.UpdateAsync(photo, cancellationToken);
            }
        }

        public async Task AddVideoToCardAsync(Video video, Card card, CancellationToken cancellationToken = default)
        {
            if (video == null)
            {
                video = new Video();

                card.Video = video;
                await VideoService.InsertAsync(video, cancellationToken);

                card.VideoId = video.Id;
            }
            else
            {
                await VideoService.UpdateAsync(video, cancellationToken);
            }
        }

        public async Task DeleteVideoFromCardAsync(int cardId, CancellationToken cancellationToken = default)
        {
            // The card is loaded here, and HasVideoAsync below loads it again by id.
            var card = await Repository.FirstOrDefaultAsync(cardId, cancellationToken);

            if (card == null)
                throw new Exception($"Card with id '{cardId}' not found");

            var hasVideo = await HasVideoAsync(cardId, cancellationToken);
            if (!hasVideo)
                throw new Exception($"Card with id '{cardId}' must have a video");

            var video = card.Video;

            // Steps run in this order: delete the video entity, detach it from the card, mark the
            // card updated, then drop the stored video path in the card folder.
            await VideoService.DeleteAsync(video, cancellationToken);

            card.Video = null;
            // No UnitOfWork.CommitAsync follows in this method.
            Repository.Update(card);

            await CardFolderService.RemoveVideoFilePathForCardAsync(cardId, cancellationToken);
        }

        public async Task SaveTransformsToCardAsync(string transforms, Card card, CancellationToken cancellationToken = default)
        {
            // This requires card.Photo to be non-null and every CardAddress to have its Recipient
            // loaded. Unlike SetTransformsAsync, it does not create a missing photo.
            card.Photo.Transforms = transforms;

            foreach (var cardAddress in card.CardAddresses)
            {
                // A null recipient State becomes an empty string, so each recipient is saved with
                // a non-null State.
                cardAddress.Recipient.State ??= string.Empty;
            }

            await UpdateAsync(card, cancellationToken);
        }

        public async Task SetTransformsAsync(int cardId, string transforms, CancellationToken cancellationToken = default)
        {
            var card = await Repository.FirstOrDefaultAsync(cardId, cancellationToken);

            if (card == null)
                throw new Exception($"Card with id '{cardId}' not found");

            // A card without a photo gets a new Photo, so transforms can be set before any image
            // is chosen.
            if (card.Photo == null)
                card.Photo = new Photo();

            card.Photo.Transforms = transforms;
            await UpdateAsync(card, cancellationToken);
        }

        public async Task CardOrderedAsync(int orderId, List<int> cardIds, CancellationToken cancellationToken = default)
        {
            // All cards in one order share the same timestamp. Cards are handled one at a time, so
            // a failure or cancellation partway leaves the earlier cards already ordered and their
            // folders cleared.
            var orderedDate = DateTime.UtcNow.Ticks;
            foreach (var cardId in cardIds)
            {
                var card = await Repository.FirstOrDefaultAsync(cardId, cancellationToken);
                card.OrderedDate = orderedDate;
                card.OrderId = orderId;
                await UpdateAsync(card, cancellationToken);

                // The folder is cleared only after the card row is updated with its order data.
                await CardFolderService.ClearFolderForCardAsync(cardId, cancellationToken);
            }
        }

        public async Task ClearLostCardsAsync(CancellationToken cancellationToken = default)
        {
            // For cards the repository reports as lost, only their folders are removed; the card
            // rows are left alone.
            var lostCards = await Repository.GetAllLostAsync<CardItemViewModel>(new { lang = LangService.Language() }, cancellationToken);
            foreach (var lostCard in lostCards)
            {
                await CardFolderService.RemoveFolderForCardAsync(lostCard.Id, cancellationToken);
            }
        }

        public async Task SetMessageAsync(int cardId, string message, CancellationToken cancellationToken)
        {
            var card = await Repository.FirstOrDefaultAsync(cardId, cancellationToken);

            if (card == null)
                throw new Exception($"Card with id '{cardId}' not found");

            card.Message = message;
            Repository.Update(card);
            // The change is saved right away, unlike DeleteVideoFromCardAsync, which only marks
            // the card updated.
            await UnitOfWork.CommitAsync(cancellationToken);
        }

        public async Task SetFontSettings(int cardId, FontSettings fontSettings, CancellationToken cancellationToken = default)
        {

            var card = await Repository.FirstOrDefaultAsync(cardId, cancellationToken);

            if (card == null)
                throw new Exception($"Card with id '{cardId}' not found");

            card.FontSettings = fontSettings;
            Repository.Update(card);
            await UnitOfWork.CommitAsync(cancellationToken);
        }

        public Task<string> GetVideoFilePathAsync(int cardId, CancellationToken cancellationToken)
        {
            return CardFolderService.GetVideoFilePathForCardAsync(cardId, cancellationToken);
        }

        public async Task SetVideoAsync(int cardId, string currentVideoPath, Video video, CancellationToken cancellationToken = default)
        {
            var card = await Repository.FirstOrDefaultAsync(cardId, cancellationToken);

            if (card == null)
                throw new Exception($"Card with id '{cardId}' not found");
            //don't use HasVideo (similar to HasPhoto, IsVideoPresent (in progress result page) methods behavior)
            await CardFolderService.MoveVideoToNewPathAsync(cardId, currentVideoPath, cancellationToken);
            // The file is moved before the commit, so a failed commit leaves the file at its new
            // path while the card keeps its old video.
            card.Video = video;
            Repository.Update(card);
            await UnitOfWork.CommitAsync(cancellationToken);
        }

        public Task SetVideoAsync(int cardId, string currentVideoPath, int duration, string fileName, CancellationToken cancellationToken = default)
        {
            // This overload builds a Video from the duration and file name and hands it to the
            // overload above.
            var video = new Video
            {
                Duration = duration,
                FileName = fileName
            };

            return SetVideoAsync(cardId, currentVideoPath, video, cancellationToken);
        }

        public async Task SetRecipientsAsync(int cardId, IList<RecipientItemViewModel> recipientItemViewModels, CancellationToken cancellationToken = default)
        {
            var card = await Repository.FirstOrDefaultAsync(cardId, cancellationToken);

            if (card == null)
                throw new Exception($"Card with id '{cardId}' not found");

            // The whole recipient list is replaced. Each input item becomes its own CardAddress,
            // so a repeated recipient yields repeated entries.
            card.CardAddresses.Clear();
            // Select is lazy and runs in the foreach. For example, recipients with ids 3 and 7
            // give two CardAddress objects, each with CardId set to cardId.
            var cardAddresses = recipientItemViewModels.Select(r =>new CardAddress
            {
                RecipientId = r.Id,
                CardId = cardId
            });

            foreach (var cardAddress in cardAddresses)
            {
                card.CardAddresses.Add(cardAddress);
            }

            // No Repository.Update precedes this commit, unlike SetMessageAsync.
            await UnitOfWork.CommitAsync(cancellationToken);
        }

        public Task<string> GetCardFolderAsync(int cardId, CancellationToken cancellationToken = default)
        {
            return CardFolderService.GetCardFolderForCardAsync(cardId, cancellationToken);
        }

        public async Task ClearCardAsync(int cardId, CancellationToken cancellationToken = default)
        {
            // The row delete is committed before the folder is removed, so a failed commit leaves
            // the files on disk.
            await Repository.DeleteAsync(cardId, cancellationToken);
            await UnitOfWork.CommitAsync(cancellationToken);
            await CardFolderService.RemoveFolderForCardAsync(cardId, cancellationToken);
        }

        public async Task<bool> HasPhotoAsync(int cardId, CancellationToken cancellationToken)
        {
            var card = await Repository.FirstOrDefaultAsync(cardId, cancellationToken);

            if (card == null)
                throw new Exception($"Card with id '{cardId}' not found");

            // Only the Photo navigation is checked; no file on disk is looked at.
            return card.Photo != null;
        }

        public async Task<bool> HasVideoAsync(int cardId, CancellationToken cancellationToken)
        {
            var card = await Repository.FirstOrDefaultAsync(cardId, cancellationToken);

            if (card == null)
                throw new Exception($"Card with id '{cardId}' not found");

            return card.Video != null;
        }

        public async Task<bool> HasMediaAsync(int cardId, CancellationToken cancellationToken = default)
        {
            var hasPhoto = await HasPhotoAsync(cardId, cancellationToken);
            // The photo is checked first. If it is present, the video query is skipped; otherwise
            // the card is loaded a second time.
            return hasPhoto || await HasVideoAsync(cardId, cancellationToken);
        }

        public async Task<CardDetails> GetResendCardDetails(int orderId, CancellationToken cancellationToken)
        {
            // The order id is sent to the API as a string, and the response is mapped to
            // CardDetails through AutoMapper.
            var result = await Client.CardApi.DetailsAsync(orderId.ToString());
            return Mapper.Map<CardDetails>(result);
        }

        public async Task<string> DownloadPhotoForCardAsync(int cardId, string photoUrl, CancellationToken cancellationToken)
        {
            var folder = await CardFolderService.GetCardFolderForCardAsync(cardId, cancellationToken);

            // The "N" format gives 32 hex digits without hyphens. Each download therefore gets a
            // new .jpg name, whatever the image's actual type.
            var filename = $"{Guid.NewGuid():N}.jpg";
            var filePath = Path.Combine(folder, filename);

            // The remote stream is copied straight into the new file; both streams are disposed
            // before the full file path is returned.
            using (Stream imageStream = await Client.CardApi.ReadAsStreamAsync(photoUrl, cancellationToken))
            {
                using (var outputFile = File.OpenWrite(filePath))
                {
                    await imageStream.CopyToAsync(outputFile, cancellationToken);
                }
            }

            return filePath;
        }
    }
}
