/*
 * Carries one contact's name, postal address and birthday in both directions of the contact sync:
 * SyncAsync posts a list of these and reads a list of the same type back, with Deleted and
 * LastUpdate carried alongside.
 */
using System;

namespace Postcard.Mobile.Api.BindingModels.Contact
{
    public class ContactUpsertBindingModel
    {
        public Guid Id { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string Company { get; set; }
        public string Street { get; set; }
        public string Number { get; set; }
        public string Box { get; set; }
        public string PostalCode { get; set; }
        public string City { get; set; }
        public string State { get; set; }
        public CountryBindingModel Country { get; set; }
        public DateTime? Birthday { get; set; }
        public bool Deleted { get; set; }
        public DateTimeOffset LastUpdate { get; set; }
    }
}
