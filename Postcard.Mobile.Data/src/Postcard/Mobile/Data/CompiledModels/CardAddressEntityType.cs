/*
 * Describes the runtime metadata for the CardAddress entity, which links a Card to a Recipient
 * through a composite primary key of CardId and RecipientId. Create registers the entity type, its
 * three int properties with INTEGER store mappings, the key and an index on RecipientId.
 * CreateForeignKey1 and CreateForeignKey2 then wire the required, cascading relationships to Card
 * and Recipient and add the navigations on both sides. CreateAnnotations sets the relational
 * mapping to the CardAddress table. Create must run before either foreign-key method, because
 * those look up CardId and RecipientId by name on the type it builds.
 */
using System.Collections.Generic;
using System.Reflection;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Internal;
using Microsoft.EntityFrameworkCore.Storage;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Metadata.Internal;
using Microsoft.EntityFrameworkCore.ChangeTracking;
using Microsoft.EntityFrameworkCore.ChangeTracking.Internal;
using Microsoft.EntityFrameworkCore.ValueGeneration;
using Postcard.Mobile.Data.Entities;

#pragma warning disable 219, 612, 618
#nullable disable

namespace Postcard.Mobile.Data.CompiledModels
{
    /// <summary>
    /// Holds only static builders; each takes the shared RuntimeModel or entity types built from
    /// it, so nothing is stored between calls.
    /// </summary>
    internal class CardAddressEntityType
    {
        /// <summary>
        /// Adds the entity type to the model and returns it so that later calls can attach foreign
        /// keys and annotations; baseEntityType stays null unless a caller passes a parent type.
        /// </summary>
        public static RuntimeEntityType Create(RuntimeModel model, RuntimeEntityType baseEntityType = null)
        {
            var runtimeEntityType = model.AddEntityType(
                "Postcard.Mobile.Data.Entities.CardAddress",
                typeof(CardAddress),
                baseEntityType);

            // CardId is part of the primary key, so afterSaveBehavior Throw makes a change to it
            // after the row has been saved raise an exception rather than be written. Sentinel 0
            // is the value treated as unset.
            var CardId = runtimeEntityType.AddProperty(
                "CardId",
                typeof(int),
                propertyInfo: typeof(CardAddress).GetProperty("CardId", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(CardAddress).GetField("<CardId>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                beforeSaveBehavior: PropertySaveBehavior.Save,
                afterSaveBehavior: PropertySaveBehavior.Throw,
                sentinel: 0);
            // Each comparer uses plain int equality, the value itself as its hash, and the value
            // itself as its snapshot, which is enough because int is a value type. The same three
            // comparers are repeated for the other two properties.
            CardId.TypeMapping = IntTypeMapping.Default.Clone(
                comparer: new ValueComparer<int>(
                    (v1, v2) => v1 == v2,
                    v => v,
                    v => v),
                keyComparer: new ValueComparer<int>(
                    (v1, v2) => v1 == v2,
                    v => v,
                    v => v),
                providerValueComparer: new ValueComparer<int>(
                    (v1, v2) => v1 == v2,
                    v => v,
                    v => v),
                mappingInfo: new RelationalTypeMappingInfo(
                    storeTypeName: "INTEGER"));

            // Configured exactly like CardId for the same reason: it is the second column of the
            // composite key and must not change once saved.
            var RecipientId = runtimeEntityType.AddProperty(
                "RecipientId",
                typeof(int),
                propertyInfo: typeof(CardAddress).GetProperty("RecipientId", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(CardAddress).GetField("<RecipientId>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                beforeSaveBehavior: PropertySaveBehavior.Save,
                afterSaveBehavior: PropertySaveBehavior.Throw,
                sentinel: 0);
            RecipientId.TypeMapping = IntTypeMapping.Default.Clone(
                comparer: new ValueComparer<int>(
                    (v1, v2) => v1 == v2,
                    v => v,
                    v => v),
                keyComparer: new ValueComparer<int>(
                    (v1, v2) => v1 == v2,
                    v => v,
                    v => v),
                providerValueComparer: new ValueComparer<int>(
                    (v1, v2) => v1 == v2,
                    v => v,
                    v => v),
                mappingInfo: new RelationalTypeMappingInfo(
                    storeTypeName: "INTEGER"));

            // Id is not part of the key, so unlike the two key columns its afterSaveBehavior is
            // Save and it may be updated later. ValueGenerated.Never means the database supplies
            // no value; an entity left at 0 is stored as 0. PreferField reads and writes the
            // backing field instead of the property.
            var Id = runtimeEntityType.AddProperty(
                "Id",
                typeof(int),
                propertyInfo: typeof(CardAddress).GetProperty("Id", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(CardAddress).GetField("<Id>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: false,
                concurrencyToken: false,
                valueGenerated: ValueGenerated.Never,
                beforeSaveBehavior: PropertySaveBehavior.Save,
                afterSaveBehavior: PropertySaveBehavior.Save,
                sentinel: 0);
            Id.TypeMapping = IntTypeMapping.Default.Clone(
                comparer: new ValueComparer<int>(
                    (v1, v2) => v1 == v2,
                    v => v,
                    v => v),
                keyComparer: new ValueComparer<int>(
                    (v1, v2) => v1 == v2,
                    v => v,
                    v => v),
                providerValueComparer: new ValueComparer<int>(
                    (v1, v2) => v1 == v2,
                    v => v,
                    v => v),
                mappingInfo: new RelationalTypeMappingInfo(
                    storeTypeName: "INTEGER"));

            // The key order is CardId then RecipientId, so a pair such as (5, 9) can appear only
            // once, while card 5 may still have many recipients.
            var key = runtimeEntityType.AddKey(
                new[] { CardId, RecipientId });
            runtimeEntityType.SetPrimaryKey(key);

            // The primary key starts with CardId, so lookups by card alone can use it; this index
            // covers lookups and cascades by RecipientId alone.
            var index = runtimeEntityType.AddIndex(
                new[] { RecipientId });

            return runtimeEntityType;
        }

        /// <summary>
        /// Links CardId to the Id key of Card. Because the relationship is required with cascade
        /// delete, deleting a Card also deletes its CardAddress rows.
        /// </summary>
        public static RuntimeForeignKey CreateForeignKey1(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            // FindProperty and FindKey only succeed if Create has already added CardId and the
            // principal type already has a key on Id.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("CardId") },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("Id") }),
                principalEntityType,
                deleteBehavior: DeleteBehavior.Cascade,
                required: true);

            // The dependent-side navigation lets a CardAddress reach its Card through the backing
            // field of the Card property.
            var card = declaringEntityType.AddNavigation("Card",
                runtimeForeignKey,
                onDependent: true,
                typeof(Card),
                propertyInfo: typeof(CardAddress).GetProperty("Card", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(CardAddress).GetField("<Card>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly));

            // Registers the inverse collection on Card using the same foreign key, so both
            // navigations describe one relationship.
            var cardAddresses = principalEntityType.AddNavigation("CardAddresses",
                runtimeForeignKey,
                onDependent: false,
                typeof(ICollection<CardAddress>),
                propertyInfo: typeof(Card).GetProperty("CardAddresses", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Card).GetField("<CardAddresses>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly));

            return runtimeForeignKey;
        }

        /// <summary>
        /// Mirrors CreateForeignKey1 for Recipient: RecipientId points at Recipient.Id, is
        /// required, and deleting a Recipient cascades to its CardAddress rows.
        /// </summary>
        public static RuntimeForeignKey CreateForeignKey2(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("RecipientId") },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("Id") }),
                principalEntityType,
                deleteBehavior: DeleteBehavior.Cascade,
                required: true);

            var recipient = declaringEntityType.AddNavigation("Recipient",
                runtimeForeignKey,
                onDependent: true,
                typeof(Recipient),
                propertyInfo: typeof(CardAddress).GetProperty("Recipient", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(CardAddress).GetField("<Recipient>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly));

            // Recipient gets a collection with the same name as the one on Card; the names do not
            // clash because each navigation is added to a different principal type.
            var cardAddresses = principalEntityType.AddNavigation("CardAddresses",
                runtimeForeignKey,
                onDependent: false,
                typeof(ICollection<CardAddress>),
                propertyInfo: typeof(Recipient).GetProperty("CardAddresses", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Recipient).GetField("<CardAddresses>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly));

            return runtimeForeignKey;
        }

        /// <summary>
        /// Applies the relational annotations after the entity type exists; it must be given the
        /// type returned by Create.
        /// </summary>
        public static void CreateAnnotations(RuntimeEntityType runtimeEntityType)
        {
            // A null function name, together with the null SQL query, view name and view schema
            // below, means the entity is mapped to none of these, only to a table.
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            // A null schema leaves the table in the provider's default schema.
            runtimeEntityType.AddAnnotation("Relational:Schema", null);
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            // The table name is set explicitly to CardAddress, the name queries and commands use
            // for this entity.
            runtimeEntityType.AddAnnotation("Relational:TableName", "CardAddress");
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
        }
    }
}
