/*
 * Builds the Entity Framework Core runtime model for DataContext once, the first time the class is
 * used, and hands it out through Instance. Initialize first creates the ten entity types, then
 * links them with foreign keys, then adds annotations to each entity and to the model itself. The
 * order matters because each foreign key call refers to entity types that must already exist.
 */
#pragma warning disable 219, 612, 618
#nullable disable

namespace Postcard.Mobile.Data.CompiledModels
{
    [global::Microsoft.EntityFrameworkCore.Infrastructure.DbContext(typeof(global::Postcard.Mobile.Data.DataContext))]
    public partial class DataContextModel : global::Microsoft.EntityFrameworkCore.Metadata.RuntimeModel
    {
        /// <summary>
        /// Holds the one model that every caller shares; only the static constructor assigns it.
        /// </summary>
        private static DataContextModel _instance;
        static DataContextModel()
        {
            var model = new DataContextModel();
            model.Initialize();
            // The field is set only after Initialize returns, so Instance never exposes a model
            // that is still being filled in.
            _instance = model;
        }

        public static global::Microsoft.EntityFrameworkCore.Metadata.IModel Instance => _instance;

        private void Initialize()
        {
            // Every entity type is created here, before any key, so the foreign key calls below
            // can refer to both ends.
            var card = CardEntityType.Create(this);
            var cardAddress = CardAddressEntityType.Create(this);
            var city = CityEntityType.Create(this);
            var contact = ContactEntityType.Create(this);
            var country = CountryEntityType.Create(this);
            var fontSettings = FontSettingsEntityType.Create(this);
            var photo = PhotoEntityType.Create(this);
            var recipient = RecipientEntityType.Create(this);
            var returnAddress = ReturnAddressEntityType.Create(this);
            var video = VideoEntityType.Create(this);

            // Keys are added only once all ten entity types exist; ReturnAddress takes part in
            // none of them.
            CardAddressEntityType.CreateForeignKey1(cardAddress, card);
            CardAddressEntityType.CreateForeignKey2(cardAddress, recipient);
            CityEntityType.CreateForeignKey1(city, country);
            ContactEntityType.CreateForeignKey1(contact, city);
            ContactEntityType.CreateForeignKey2(contact, country);
            FontSettingsEntityType.CreateForeignKey1(fontSettings, card);
            PhotoEntityType.CreateForeignKey1(photo, card);
            RecipientEntityType.CreateForeignKey1(recipient, city);
            RecipientEntityType.CreateForeignKey2(recipient, country);
            VideoEntityType.CreateForeignKey1(video, card);

            // Annotations come after the keys, once the entity graph is complete.
            CardEntityType.CreateAnnotations(card);
            CardAddressEntityType.CreateAnnotations(cardAddress);
            CityEntityType.CreateAnnotations(city);
            ContactEntityType.CreateAnnotations(contact);
            CountryEntityType.CreateAnnotations(country);
            FontSettingsEntityType.CreateAnnotations(fontSettings);
            PhotoEntityType.CreateAnnotations(photo);
            RecipientEntityType.CreateAnnotations(recipient);
            ReturnAddressEntityType.CreateAnnotations(returnAddress);
            VideoEntityType.CreateAnnotations(video);

            AddAnnotation("ProductVersion", "8.0.0");
            // The relational model is stored as a runtime annotation and is built from the model
            // as it stands after every step above.
            AddRuntimeAnnotation("Relational:RelationalModel", CreateRelationalModel());
        }
    }
}
