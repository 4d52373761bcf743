/*
 * Gives an entity a settable Id whose type supports value equality.
 */
using System;

namespace Quaritro.Models
{
    public interface IIdentifiable<TId> where TId : IEquatable<TId>
    {
        TId Id { get; set; }
    }
}
