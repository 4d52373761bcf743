/*
 * Serializable city entry with id, name and postal code. Its Click command is excluded from
 * serialization and is built in the constructor.
 */
using System;
using System.Reactive;
using System.Runtime.Serialization;
using ReactiveUI;

namespace Postcard.Mobile.Client.Sydatia.Core.ViewModels.City
{
    [DataContract]
    public class CityItemViewModel : BaseRxViewModel
    {
        public CityItemViewModel()
        {
            // The int argument is ignored; executing the command only writes the current Name and
            // PostalCode to the console.
            this.Click = ReactiveCommand.Create<int>((item) => Console.WriteLine("Click on item " + Name + " with " + PostalCode));
        }

        [DataMember]
        public int Id { get; set; }

        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public string PostalCode { get; set; }
        
        [IgnoreDataMember]
        public ReactiveCommand<int, Unit> Click { get; set; }
        
        public override string ToString()
        {
            return $"[CityItemViewModel: Id={Id}, Name={Name}, PostalCode={PostalCode}]";
        }
    }
}
