/*
 * Builds the Entity Framework Core runtime metadata that maps the Photo entity to the SQLite table
 * "Photos". Create registers the entity type, its six scalar properties with their type mappings
 * and value comparers, a primary key on Id and a unique index on CardId. CreateForeignKey1 then
 * links CardId to Card's Id as a required one-to-one relationship and adds the Card and Photo
 * navigations on the two entity types. CreateAnnotations sets the relational table mapping.
 * CreateForeignKey1 needs Create to have run first, because it looks up the CardId property by
 * name.
 */
using System.Linq.Expressions;
using System.Reflection;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Storage;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;
using Microsoft.EntityFrameworkCore.ChangeTracking;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Metadata.Internal;
using Microsoft.EntityFrameworkCore.Sqlite.Storage.Internal;
using Postcard.Mobile.Data.Entities;

#pragma warning disable 219, 612, 618
#nullable enable

namespace Postcard.Mobile.Data.CompiledModels
{
    /// <summary>
    /// Holds static builder methods for the Photo part of the runtime model and keeps no state of
    /// its own.
    /// </summary>
    internal class PhotoEntityType
    {
        /// <summary>
        /// Adds Photo to the given model and returns the new entity type so the other methods can
        /// extend it. When baseEntityType is null, Photo is registered without a base type.
        /// </summary>
        public static RuntimeEntityType Create(RuntimeModel model, RuntimeEntityType? baseEntityType = null)
        {
            var runtimeEntityType = model.AddEntityType(
                "Postcard.Mobile.Data.Entities.Photo",
                typeof(Photo),
                baseEntityType);

            // ValueGenerated.OnAdd with sentinel 0 means an Id of 0 counts as unset, so the store
            // supplies the key on insert. PropertySaveBehavior.Throw makes SaveChanges throw if Id
            // is changed after the entity has been saved.
            var id = runtimeEntityType.AddProperty(
                "Id",
                typeof(int),
                propertyInfo: typeof(Photo).GetProperty("Id", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(Photo).GetField("<Id>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                valueGenerated: ValueGenerated.OnAdd,
                nullable: false,
                afterSaveBehavior: PropertySaveBehavior.Throw,
                sentinel: 0);
            // Each comparer tests equality with ==, uses the int itself as the hash and returns
            // the same value as the snapshot, which is enough because int is a value type. The
            // column is stored as INTEGER.
            id.TypeMapping = IntTypeMapping.Default.Clone(
                converter: null,
                comparer: new ValueComparer<int>(
                    (int v1, int v2) => v1 == v2,
                    (int v) => v,
                    (int v) => v),
                keyComparer: new ValueComparer<int>(
                    (int v1, int v2) => v1 == v2,
                    (int v) => v,
                    (int v) => v),
                providerValueComparer: new ValueComparer<int>(
                    (int v1, int v2) => v1 == v2,
                    (int v) => v,
                    (int v) => v),
                mappingInfo: new RelationalTypeMappingInfo(
                    storeTypeName: "INTEGER"));

            // CardId is a required int with no value generation, so the caller must set it before
            // saving. It is the foreign key that CreateForeignKey1 wires to Card.
            var cardId = runtimeEntityType.AddProperty(
                "CardId",
                typeof(int),
                propertyInfo: typeof(Photo).GetProperty("CardId", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(Photo).GetField("<CardId>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: false,
                sentinel: 0);
            cardId.TypeMapping = IntTypeMapping.Default.Clone(
                converter: null,
                comparer: new ValueComparer<int>(
                    (int v1, int v2) => v1 == v2,
                    (int v) => v,
                    (int v) => v),
                keyComparer: new ValueComparer<int>(
                    (int v1, int v2) => v1 == v2,
                    (int v) => v,
                    (int v) => v),
                providerValueComparer: new ValueComparer<int>(
                    (int v1, int v2) => v1 == v2,
                    (int v) => v,
                    (int v) => v),
                mappingInfo: new RelationalTypeMappingInfo(
                    storeTypeName: "INTEGER"));

            // FileName is a nullable string that uses the SQLite provider's default string
            // mapping.
            var fileName = runtimeEntityType.AddProperty(
                "FileName",
                typeof(string),
                propertyInfo: typeof(Photo).GetProperty("FileName", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(Photo).GetField("<FileName>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            fileName.TypeMapping = SqliteStringTypeMapping.Default;

            // ServerId is nullable, so none of its values is treated as a sentinel.
            var serverId = runtimeEntityType.AddProperty(
                "ServerId",
                typeof(int?),
                propertyInfo: typeof(Photo).GetProperty("ServerId", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(Photo).GetField("<ServerId>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            // Two nulls compare equal, while a null and a value compare unequal. A null hashes to
            // 0 and a value hashes to itself, so 5 hashes to 5. The snapshot copies the value or
            // keeps null.
            serverId.TypeMapping = IntTypeMapping.Default.Clone(
                converter: null,
                comparer: new ValueComparer<int?>(
                    (int? v1, int? v2) => v1.HasValue && v2.HasValue && v1 == v2 || !v1.HasValue && !v2.HasValue,
                    (int? v) => v.HasValue ? v.Value : 0,
                    (int? v) => v.HasValue ? (int?)v.Value : null),
                keyComparer: new ValueComparer<int?>(
                    (int? v1, int? v2) => v1.HasValue && v2.HasValue && v1 == v2 || !v1.HasValue && !v2.HasValue,
                    (int? v) => v.HasValue ? v.Value : 0,
                    (int? v) => v.HasValue ? (int?)v.Value : null),
                providerValueComparer: new ValueComparer<int?>(
                    (int? v1, int? v2) => v1.HasValue && v2.HasValue && v1 == v2 || !v1.HasValue && !v2.HasValue,
                    (int? v) => v.HasValue ? v.Value : 0,
                    (int? v) => v.HasValue ? (int?)v.Value : null),
                mappingInfo: new RelationalTypeMappingInfo(
                    storeTypeName: "INTEGER"));

            // Transforms is another nullable string column with the default SQLite string mapping.
            var transforms = runtimeEntityType.AddProperty(
                "Transforms",
                typeof(string),
                propertyInfo: typeof(Photo).GetProperty("Transforms", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(Photo).GetField("<Transforms>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            transforms.TypeMapping = SqliteStringTypeMapping.Default;

            // UpdloadedDate is a nullable long stored as INTEGER, and the property name is used
            // exactly as spelled here.
            var updloadedDate = runtimeEntityType.AddProperty(
                "UpdloadedDate",
                typeof(long?),
                propertyInfo: typeof(Photo).GetProperty("UpdloadedDate", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(Photo).GetField("<UpdloadedDate>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            // Like ServerId's comparers, except that a present value hashes through
            // long.GetHashCode instead of being used directly, and a null still hashes to 0.
            updloadedDate.TypeMapping = LongTypeMapping.Default.Clone(
                converter: null,
                comparer: new ValueComparer<long?>(
                    (long? v1, long? v2) => v1.HasValue && v2.HasValue && v1 == v2 || !v1.HasValue && !v2.HasValue,
                    (long? v) => v.HasValue ? v.Value.GetHashCode() : 0,
                    (long? v) => v.HasValue ? (long?)v.Value : null),
                keyComparer: new ValueComparer<long?>(
                    (long? v1, long? v2) => v1.HasValue && v2.HasValue && v1 == v2 || !v1.HasValue && !v2.HasValue,
                    (long? v) => v.HasValue ? v.Value.GetHashCode() : 0,
                    (long? v) => v.HasValue ? (long?)v.Value : null),
                providerValueComparer: new ValueComparer<long?>(
                    (long? v1, long? v2) => v1.HasValue && v2.HasValue && v1 == v2 || !v1.HasValue && !v2.HasValue,
                    (long? v) => v.HasValue ? v.Value.GetHashCode() : 0,
                    (long? v) => v.HasValue ? (long?)v.Value : null),
                mappingInfo: new RelationalTypeMappingInfo(
                    storeTypeName: "INTEGER"));

            // The primary key consists of Id alone.
            var key = runtimeEntityType.AddKey(
                new[] { id });
            runtimeEntityType.SetPrimaryKey(key);

            // The unique index on CardId has no explicit name. It allows at most one Photo per
            // Card, so saving a second Photo with the same CardId violates it. This matches the
            // unique foreign key below.
            var index = runtimeEntityType.AddIndex(
                new[] { cardId },
                name: null,
                unique: true);

            return runtimeEntityType;
        }

        /// <summary>
        /// Declares the relationship from Photo (declaringEntityType) to Card (principalEntityType)
        /// and returns the foreign key. It relies on Create having added CardId and on Card already
        /// having a key on its Id property.
        /// </summary>
        public static RuntimeForeignKey CreateForeignKey1(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            // unique: true makes this one-to-one, required: true means every Photo must point at
            // an existing Card, and Cascade deletes a Card's Photo along with the Card.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("CardId")! },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("Id")! })!,
                principalEntityType,
                deleteBehavior: DeleteBehavior.Cascade,
                unique: true,
                required: true);

            // Adds Photo.Card on the dependent side, bound to the property and to its
            // auto-property backing field.
            var card = declaringEntityType.AddNavigation("Card",
                runtimeForeignKey,
                onDependent: true,
                typeof(Card),
                propertyInfo: typeof(Photo).GetProperty("Card", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(Photo).GetField("<Card>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly));
            // Adds the inverse navigation Card.Photo on the principal side. Both navigations share
            // the same foreign key, so EF keeps them in step.
            var photo = principalEntityType.AddNavigation("Photo",
                runtimeForeignKey,
                onDependent: false,
                typeof(Photo),
                propertyInfo: typeof(Card).GetProperty("Photo", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(Card).GetField("<Photo>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly));

            return runtimeForeignKey;
        }

        /// <summary>
        /// Sets the relational annotations on an entity type that Create has already built.
        /// </summary>
        public static void CreateAnnotations(RuntimeEntityType runtimeEntityType)
        {
            // The null function name, schema, SQL query and view annotations leave the entity
            // mapped only to a table in the default schema.
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            runtimeEntityType.AddAnnotation("Relational:Schema", null);
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            // Names the table "Photos", which differs from the entity name Photo.
            runtimeEntityType.AddAnnotation("Relational:TableName", "Photos");
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
        }
    }
}
