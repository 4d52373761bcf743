/*
 * Serializable list item for a country with id, code, name and a deleted flag. Its Click command
 * logs the code, and CountryViewModel also listens to Click and forwards the clicked item to its
 * delegate.
 */
using ReactiveUI;
using System;
using System.Reactive;
using System.Runtime.Serialization;

namespace Postcard.Mobile.Client.Sydatia.Core.ViewModels.Country
{
    [DataContract]
    public class CountryItemViewModel: BaseRxViewModel
    {
        [DataMember]
        public int Id { get; set; }


        [DataMember]
        public string CountryCode { get; set; }

        [DataMember]
        public string Name { get; set; }


        [DataMember]
        public bool Deleted { get; set; }

        [IgnoreDataMember]
        public ReactiveCommand<int, Unit> Click { get; set; }


        public CountryItemViewModel()
        {
            // The int parameter is unused; any value triggers the same log line.
            Click = ReactiveCommand.Create((int item) =>
            {

                Console.WriteLine($"Click on item {CountryCode}");
       
            });
        }

        public override string ToString()
        {
            return $"[CountryItemViewModel: Id={Id}, Name={Name}, CountryCode={CountryCode}]";
        }
    }
}
