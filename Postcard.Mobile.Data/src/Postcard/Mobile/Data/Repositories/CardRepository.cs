using AutoMapper;
using AutoMapper.QueryableExtensions;
using Quaritro.Persistence.Repositories;
using Microsoft.EntityFrameworkCore;
using Postcard.Mobile.Data.Entities;
using System.Linq.Expressions;
using System.Threading;
using System.Threading.Tasks;

namespace Postcard.Mobile.Data.Repositories;

/// <summary>
/// Implémentation du Repository des cartes postales
/// </summary>
public class CardRepository : Repository<int, Card>, ICardRepository
{
    /// <summary>
    /// Constructeur
    /// </summary>
    /// <param name="context">Contexte de données </param>
    public CardRepository(DbContext context, IConfigurationProvider mappingConfigurationProvider)
        : base(context, mappingConfigurationProvider)
    {
    }

    #region ToListAsync

    /// <summary>
    /// Returne toutes les cartes postale
    /// </summary>
    /// <typeparam name="T">Type au format de sortie attendu</typeparam>
    /// <param name="mappingParameters">Paramètres de configuration du mapping</param>
    /// <param name="cancellationToken">Jeton d'annulation de la tâche</param>
    /// <returns>Liste des entités au format T</returns>
    public Task<List<T>> GetAllAsync<T>(object mappingParameters, CancellationToken cancellationToken = default)
        => AsQueryableAsync<T>(mappingParameters).ToListAsync(cancellationToken);

    public Task<int> CountAllPendingAsync(CancellationToken cancellationToken = default)
        => AsQueryable(ByPendingCardExpression()).CountAsync(cancellationToken);

    /// <summary>
    /// Retourne les cartes postales ratées
    /// </summary>
    /// <typeparam name="T">Type de sortie voulu</typeparam>
    /// <param name="mappingParameters">Paramètres de configuration du mapping</param>
    /// <param name="cancellationToken">Jeton d'annulation de la tâche</param>
    /// <returns>Une liste des entité au format T</returns>
    public Task<List<T>> GetAllLostAsync<T>(object mappingParameters, CancellationToken cancellationToken = default)
        => AsQueryableAsync<T>(ByLostCardExpression(), mappingParameters).ToListAsync(cancellationToken);

    /// <summary>
    /// Retourne les cartes postales en attente d'envoi
    /// </summary>
    /// <typeparam name="T">Type de sortie</typeparam>
    /// <param name="mappingParameters">Paramètres de configuration du mapping</param>
    /// <param name="cancellationToken">Jeton d'annulation de la tâche</param>
    /// <returns>Toutes les cartes postales en attente</returns>
    public Task<List<T>> GetAllPendingAsync<T>(
        object mappingParameters, CancellationToken cancellationToken = default
    ) => AsQueryableAsync<T>(ByPendingCardExpression(), mappingParameters).ToListAsync(cancellationToken);

    /// <summary>
    /// Retourne les cartes envoyées
    /// </summary>
    /// <typeparam name="T">Type de sortie voulu</typeparam>
    /// <param name="mappingParameters">Paramètres de configuration du mapping</param>
    /// <param name="cancellationToken">Jeton d'annulation de la tâche</param>
    /// <returns>Une liste des entités T</returns>
    public Task<List<T>> GetAllSendedAsync<T>(object mappingParameters, CancellationToken cancellationToken = default)
        => AsQueryableAsync<T>(BySendedCardExpression(), mappingParameters).ToListAsync(cancellationToken);

    #endregion

    #region firstxxx

    /// <summary>
    /// Retourne la dernière carte durable
    /// </summary>
    /// <param name="cancellationToken">Le jeton d'annulation de la tÂche</param>
    /// <returns>La dernière carte postale</returns>
    public Task<Card> LastOrDefaultAsync(CancellationToken cancellationToken)
        => AsQueryable(q => q.Where(c => c.Photo == null 
            && c.CardAddresses.Any() 
            && c.UploadedDate == null
        )).OrderByDescending(c => c.CreationDate).FirstOrDefaultAsync(cancellationToken);

    #endregion

    #region commands

    public override Task Clear(CancellationToken cancellationToken)
    {
        Context.Database.ExecuteSqlRaw("DELETE FROM Cards");
        return Task.CompletedTask;
    }

    #endregion

    #region overrides

    protected override System.Func<IQueryable<Card>, IQueryable<Card>> DefaultIncludesAdapter
        => new(q => q.Include(c => c.CardAddresses)
            .ThenInclude(ca => ca.Recipient)
            .Include(c => c.Photo)
            .Include(c => c.Video)
            .Include(c => c.FontSettings)
        );

    protected override System.Func<IQueryable<Card>, IQueryable<Card>> DefaultIncludesAdapterForSingleOrFirst
        => new(q => q.Include(c => c.CardAddresses)
            .ThenInclude(ca => ca.Recipient)
            .ThenInclude(co => co.Country)
            .Include(c => c.CardAddresses)
            .ThenInclude(ca => ca.Recipient)
            .ThenInclude(co => co.City)
            .Include(c => c.Photo)
            .Include(c => c.Video)
            .Include(c => c.FontSettings)
        );

    protected override System.Func<IQueryable<Card>, IOrderedQueryable<Card>> DefaultSortAdapter
        => new(q => q.OrderByDescending(c => c.CreationDate));

    #endregion

    #region predicates

    private Expression<Func<Card, bool>> ByPendingCardExpression()
        => c => c.Photo != null && c.Photo.Transforms != null && c.OrderedDate == 0;

    private Expression<Func<Card, bool>> BySendedCardExpression()
        => c => c.OrderedDate != 0;

    private Expression<Func<Card, bool>> ByLostCardExpression()
        => c => c.Photo == null || c.Photo.Transforms == null;

    #endregion
}
