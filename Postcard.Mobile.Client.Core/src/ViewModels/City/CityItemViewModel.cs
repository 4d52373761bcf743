/*
 * List item for a city with serializable id, name and postal code; its click command only writes
 * the item to the console.
 */
using ReactiveUI;
using System;
using System.Reactive;
using System.Runtime.Serialization;

namespace Postcard.Mobile.Client.Core.ViewModels.City
{
    [DataContract]
    public class CityItemViewModel: BaseRxViewModel
    {
        [DataMember]
        public int Id { get; set; }

        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public string PostalCode { get; set; }

        [IgnoreDataMember]
        public ReactiveCommand<int, Unit> Click { get; set; }


        public CityItemViewModel()
        {
            // The int argument is ignored; the message uses this item's Name and PostalCode.
            Click = ReactiveCommand.Create((int item) =>
            {

                Console.WriteLine($"Click on item {Name} with {PostalCode}");
       
            });
        }

        public override string ToString()
        {
            return $"[CityItemViewModel: Id={Id}, Name={Name}, PostalCode={PostalCode}]";
        }
    }
}
