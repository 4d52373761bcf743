/*
 * Holds the contact a birthday notification is about, with id and names fixed at construction and
 * serialized. It exposes a Send command that emits the same ParametersModel it is executed with.
 */
using System.Runtime.Serialization;
using System;
using ReactiveUI;

namespace Postcard.Mobile.Client.Sydatia.Core.ViewModels.Birthday
{
    [DataContract]
    public class NotificationBirthdayViewModel : BaseRxViewModel
    {
        #region DataMembers serialized
        
        [DataMember]
        public string Id { get; }
        [DataMember]
        public string Firstname { get; }
        [DataMember]
        public string Lastname { get; }
        #endregion

        #region Commands

        public ReactiveCommand<Postcard.ParametersModel, Postcard.ParametersModel> Send { get; }
        #endregion
        
        #region Constructors

        public NotificationBirthdayViewModel(string id, string firstname, string lastname)
        {
            // A null id or name throws ArgumentNullException, so the get-only members are never
            // null after construction.
            ArgumentNullException.ThrowIfNull(id);
            ArgumentNullException.ThrowIfNull(firstname);
            ArgumentNullException.ThrowIfNull(lastname);
            this.Id = id;
            this.Firstname = firstname;
            this.Lastname = lastname;
            // Identity command: executing it with a model makes that exact model appear on the
            // command's output for subscribers.
            this.Send = ReactiveCommand.Create<Postcard.ParametersModel, Postcard.ParametersModel>(paramsModel => paramsModel);
        }

        #endregion
    }
}
