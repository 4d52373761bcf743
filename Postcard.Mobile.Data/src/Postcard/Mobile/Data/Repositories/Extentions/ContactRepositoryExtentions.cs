/*
 * Loads every contact into memory and keeps the non-deleted ones that have a real birthday. It
 * sorts them by days until their next birthday, then fetches each chosen contact again mapped to
 * T, one awaited query at a time so that order is kept.
 */
using Postcard.Mobile.Data.Repositories.Interfaces;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace Postcard.Mobile.Data.Repositories.Extentions {
    public static class ContactRepositoryExtentions {
        /// <summary>
        /// The contacts not deleted that have a birthdate, nearest coming birthday first, mapped to T;
        /// count limits how many are taken, 0 takes them all.
        /// </summary>
        public static async Task<List<T>> GetAllByHasBirthdateAsync<T>(this IContactRepository repository, object mapperParameters, int count, CancellationToken cancellationToken = default) {
            var today = DateTime.Today;
            var contacts = (await repository.ToListAsync(cancellationToken))
                .Where(c => !c.Deleted && c.Birthday != DateTime.MinValue && c.Birthday != DateTime.MaxValue)
                .OrderBy(c => DaysUntilBirthday(c.Birthday, today));

            var items = new List<T>();
            foreach (var contact in count > 0 ? contacts.Take(count) : contacts) {
                items.Add(await repository.SingleOrDefaultAsync<T>(contact.Id, mapperParameters, cancellationToken));
            }
            return items;
        }

        /// <summary>
        /// Moves the birthday into the current year, clamping 29 February to the 28th in non-leap
        /// years, and into next year if that day has passed. A birthday two days ahead gives 2, and
        /// one that is today gives 0.
        /// </summary>
        private static int DaysUntilBirthday(DateTime birthday, DateTime today) {
            var day = new DateTime(today.Year, birthday.Month, Math.Min(birthday.Day, DateTime.DaysInMonth(today.Year, birthday.Month)));
            if (day < today) {
                day = day.AddYears(1);
            }
            return (day - today).Days;
        }
    }
}
