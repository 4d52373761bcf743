/*
 * Builds the runtime metadata Entity Framework Core uses for the Video entity on SQLite, so the
 * model can be used without discovering it by reflection and convention at startup. Create
 * registers the entity, its six scalar properties with their type mappings and comparers, its
 * primary key and a unique index. CreateForeignKey1 then links CardId to the Card entity's key and
 * adds the navigations on both sides. CreateAnnotations attaches the relational mapping, including
 * the table name. Create must run before CreateForeignKey1, because the foreign key looks up the
 * CardId property by name.
 */
namespace Postcard.Mobile.Data.CompiledModels
{
    /// <summary>
    /// Has only static members and holds no state; each method works on the RuntimeModel or entity
    /// types passed in.
    /// </summary>
    internal class VideoEntityType
    {
        /// <summary>
        /// Returns the new entity type so the caller can later pass it to CreateForeignKey1 and
        /// CreateAnnotations. The properties get their final type mappings here, so nothing has to
        /// be inferred later. When baseEntityType is null, Video is registered as a root type with
        /// no inheritance parent.
        /// </summary>
        public static Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType Create(Microsoft.EntityFrameworkCore.Metadata.RuntimeModel model, Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType? baseEntityType = null)
        {
            // The entity is registered under its full CLR name, and the CLR type lets EF create
            // and materialize Video instances; property and field lookups below use this same
            // type.
            var runtimeEntityType = model.AddEntityType(
                "Postcard.Mobile.Data.Entities.Video",
                typeof(global::Postcard.Mobile.Data.Entities.Video),
                baseEntityType);

            // The backing field is looked up alongside the property, so EF can read and write the
            // value directly. ValueGenerated.OnAdd with sentinel 0 means an Id still equal to 0
            // counts as unset, so the database assigns the value on insert.
            // PropertySaveBehavior.Throw makes SaveChanges throw if an Id is changed after the row
            // has been saved.
            var id = runtimeEntityType.AddProperty(
                "Id",
                typeof(int),
                propertyInfo: typeof(global::Postcard.Mobile.Data.Entities.Video).GetProperty("Id", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Postcard.Mobile.Data.Entities.Video).GetField("<Id>k__BackingField", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                valueGenerated: Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.OnAdd,
                afterSaveBehavior: Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Throw,
                sentinel: 0);
            // Each of the three comparers takes an equality expression, a hash expression and a
            // snapshot expression. For a plain int, 7 equals 7, the hash of 7 is 7, and the
            // snapshot is the value itself, because an int is copied on assignment. The comparer
            // handles change tracking, the keyComparer handles key and identity lookups, and the
            // providerValueComparer handles the stored value. They are identical because no
            // converter sits between them.
            id.TypeMapping = global::Microsoft.EntityFrameworkCore.Storage.IntTypeMapping.Default.Clone(
                comparer: new global::Microsoft.EntityFrameworkCore.ChangeTracking.ValueComparer<int>(
                    (global::System.Linq.Expressions.Expression<global::System.Func<int, int, bool>>)((v1, v2) => v1 == v2),
                    (global::System.Linq.Expressions.Expression<global::System.Func<int, int>>)(v => v),
                    (global::System.Linq.Expressions.Expression<global::System.Func<int, int>>)(v => v)),
                keyComparer: new global::Microsoft.EntityFrameworkCore.ChangeTracking.ValueComparer<int>(
                    (global::System.Linq.Expressions.Expression<global::System.Func<int, int, bool>>)((v1, v2) => v1 == v2),
                    (global::System.Linq.Expressions.Expression<global::System.Func<int, int>>)(v => v),
                    (global::System.Linq.Expressions.Expression<global::System.Func<int, int>>)(v => v)),
                providerValueComparer: new global::Microsoft.EntityFrameworkCore.ChangeTracking.ValueComparer<int>(
                    (global::System.Linq.Expressions.Expression<global::System.Func<int, int, bool>>)((v1, v2) => v1 == v2),
                    (global::System.Linq.Expressions.Expression<global::System.Func<int, int>>)(v => v),
                    (global::System.Linq.Expressions.Expression<global::System.Func<int, int>>)(v => v)),
                converter: null,
                jsonValueReaderWriter: null,
                mappingInfo: new global::Microsoft.EntityFrameworkCore.Storage.RelationalTypeMappingInfo(
                    storeTypeName: "INTEGER"));
            // No value generation is set, so CardId keeps whatever the code assigns and 0 counts
            // as unset. It holds the foreign key to Card that CreateForeignKey1 adds, and it is
            // also covered by the unique index added at the end of Create.
            var cardId = runtimeEntityType.AddProperty(
                "CardId",
                typeof(int),
                propertyInfo: typeof(global::Postcard.Mobile.Data.Entities.Video).GetProperty("CardId", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Postcard.Mobile.Data.Entities.Video).GetField("<CardId>k__BackingField", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                sentinel: 0);
            // The same int comparers as for Id. CardId is stored as an INTEGER column with no
            // converter.
            cardId.TypeMapping = global::Microsoft.EntityFrameworkCore.Storage.IntTypeMapping.Default.Clone(
                comparer: new global::Microsoft.EntityFrameworkCore.ChangeTracking.ValueComparer<int>(
                    (global::System.Linq.Expressions.Expression<global::System.Func<int, int, bool>>)((v1, v2) => v1 == v2),
                    (global::System.Linq.Expressions.Expression<global::System.Func<int, int>>)(v => v),
                    (global::System.Linq.Expressions.Expression<global::System.Func<int, int>>)(v => v)),
                keyComparer: new global::Microsoft.EntityFrameworkCore.ChangeTracking.ValueComparer<int>(
                    (global::System.Linq.Expressions.Expression<global::System.Func<int, int, bool>>)((v1, v2) => v1 == v2),
                    (global::System.Linq.Expressions.Expression<global::System.Func<int, int>>)(v => v),
                    (global::System.Linq.Expressions.Expression<global::System.Func<int, int>>)(v => v)),
                providerValueComparer: new global::Microsoft.EntityFrameworkCore.ChangeTracking.ValueComparer<int>(
                    (global::System.Linq.Expressions.Expression<global::System.Func<int, int, bool>>)((v1, v2) => v1 == v2),
                    (global::System.Linq.Expressions.Expression<global::System.Func<int, int>>)(v => v),
                    (global::System.Linq.Expressions.Expression<global::System.Func<int, int>>)(v => v)),
                converter: null,
                jsonValueReaderWriter: null,
                mappingInfo: new global::Microsoft.EntityFrameworkCore.Storage.RelationalTypeMappingInfo(
                    storeTypeName: "INTEGER"));
            // A nullable int, so a Video may have no Duration; nullable: true lets the column hold
            // NULL.
            var duration = runtimeEntityType.AddProperty(
                "Duration",
                typeof(int?),
                propertyInfo: typeof(global::Postcard.Mobile.Data.Entities.Video).GetProperty("Duration", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Postcard.Mobile.Data.Entities.Video).GetField("<Duration>k__BackingField", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                nullable: true);
            // The nullable comparers treat two nulls as equal and a null against a value as
            // unequal. 3 and 3 are equal, null and null are equal, and null against 3 is not. The
            // hash of null is 0 and the hash of 3 is 3. The snapshot keeps null as null and
            // otherwise copies the int. Storage is still INTEGER, reusing the int mapping.
            duration.TypeMapping = global::Microsoft.EntityFrameworkCore.Storage.IntTypeMapping.Default.Clone(
                comparer: new global::Microsoft.EntityFrameworkCore.ChangeTracking.ValueComparer<int?>(
                    (global::System.Linq.Expressions.Expression<global::System.Func<int?, int?, bool>>)((v1, v2) => (((v1.HasValue && v2.HasValue) && (int)v1 == (int)v2) || ((!v1.HasValue && !v2.HasValue)))),
                    (global::System.Linq.Expressions.Expression<global::System.Func<int?, int>>)(v => v.HasValue ? (int)v : 0),
                    (global::System.Linq.Expressions.Expression<global::System.Func<int?, int?>>)(v => v.HasValue ? (int?)(int)v : (int?)null)),
                keyComparer: new global::Microsoft.EntityFrameworkCore.ChangeTracking.ValueComparer<int?>(
                    (global::System.Linq.Expressions.Expression<global::System.Func<int?, int?, bool>>)((v1, v2) => (((v1.HasValue && v2.HasValue) && (int)v1 == (int)v2) || ((!v1.HasValue && !v2.HasValue)))),
                    (global::System.Linq.Expressions.Expression<global::System.Func<int?, int>>)(v => v.HasValue ? (int)v : 0),
                    (global::System.Linq.Expressions.Expression<global::System.Func<int?, int?>>)(v => v.HasValue ? (int?)(int)v : (int?)null)),
                providerValueComparer: new global::Microsoft.EntityFrameworkCore.ChangeTracking.ValueComparer<int?>(
                    (global::System.Linq.Expressions.Expression<global::System.Func<int?, int?, bool>>)((v1, v2) => (((v1.HasValue && v2.HasValue) && (int)v1 == (int)v2) || ((!v1.HasValue && !v2.HasValue)))),
                    (global::System.Linq.Expressions.Expression<global::System.Func<int?, int>>)(v => v.HasValue ? (int)v : 0),
                    (global::System.Linq.Expressions.Expression<global::System.Func<int?, int?>>)(v => v.HasValue ? (int?)(int)v : (int?)null)),
                converter: null,
                jsonValueReaderWriter: null,
                mappingInfo: new global::Microsoft.EntityFrameworkCore.Storage.RelationalTypeMappingInfo(
                    storeTypeName: "INTEGER"));
            // A string marked nullable, so FileName may be absent on a saved row.
            var fileName = runtimeEntityType.AddProperty(
                "FileName",
                typeof(string),
                propertyInfo: typeof(global::Postcard.Mobile.Data.Entities.Video).GetProperty("FileName", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Postcard.Mobile.Data.Entities.Video).GetField("<FileName>k__BackingField", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                nullable: true);
            // FileName uses the SQLite provider's default string mapping as it stands, with no
            // custom comparers or store type given, unlike the numeric properties.
            fileName.TypeMapping = global::Microsoft.EntityFrameworkCore.Sqlite.Storage.Internal.SqliteStringTypeMapping.Default;
            // A nullable int, handled like Duration. Null here stores a NULL column value; it is
            // not the same as 0.
            var serverId = runtimeEntityType.AddProperty(
                "ServerId",
                typeof(int?),
                propertyInfo: typeof(global::Postcard.Mobile.Data.Entities.Video).GetProperty("ServerId", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Postcard.Mobile.Data.Entities.Video).GetField("<ServerId>k__BackingField", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                nullable: true);
            // The same nullable-int comparers and INTEGER store type as Duration.
            serverId.TypeMapping = global::Microsoft.EntityFrameworkCore.Storage.IntTypeMapping.Default.Clone(
                comparer: new global::Microsoft.EntityFrameworkCore.ChangeTracking.ValueComparer<int?>(
                    (global::System.Linq.Expressions.Expression<global::System.Func<int?, int?, bool>>)((v1, v2) => (((v1.HasValue && v2.HasValue) && (int)v1 == (int)v2) || ((!v1.HasValue && !v2.HasValue)))),
                    (global::System.Linq.Expressions.Expression<global::System.Func<int?, int>>)(v => v.HasValue ? (int)v : 0),
                    (global::System.Linq.Expressions.Expression<global::System.Func<int?, int?>>)(v => v.HasValue ? (int?)(int)v : (int?)null)),
                keyComparer: new global::Microsoft.EntityFrameworkCore.ChangeTracking.ValueComparer<int?>(
                    (global::System.Linq.Expressions.Expression<global::System.Func<int?, int?, bool>>)((v1, v2) => (((v1.HasValue && v2.HasValue) && (int)v1 == (int)v2) || ((!v1.HasValue && !v2.HasValue)))),
                    (global::System.Linq.Expressions.Expression<global::System.Func<int?, int>>)(v => v.HasValue ? (int)v : 0),
                    (global::System.Linq.Expressions.Expression<global::System.Func<int?, int?>>)(v => v.HasValue ? (int?)(int)v : (int?)null)),
                providerValueComparer: new global::Microsoft.EntityFrameworkCore.ChangeTracking.ValueComparer<int?>(
                    (global::System.Linq.Expressions.Expression<global::System.Func<int?, int?, bool>>)((v1, v2) => (((v1.HasValue && v2.HasValue) && (int)v1 == (int)v2) || ((!v1.HasValue && !v2.HasValue)))),
                    (global::System.Linq.Expressions.Expression<global::System.Func<int?, int>>)(v => v.HasValue ? (int)v : 0),
                    (global::System.Linq.Expressions.Expression<global::System.Func<int?, int?>>)(v => v.HasValue ? (int?)(int)v : (int?)null)),
                converter: null,
                jsonValueReaderWriter: null,
                mappingInfo: new global::Microsoft.EntityFrameworkCore.Storage.RelationalTypeMappingInfo(
                    storeTypeName: "INTEGER"));
            // A nullable long, used as the name stands. It is mapped to a 64-bit value rather than
            // a date type, so whatever the app stores there goes in as a number.
            var updloadedDate = runtimeEntityType.AddProperty(
                "UpdloadedDate",
                typeof(long?),
                propertyInfo: typeof(global::Postcard.Mobile.Data.Entities.Video).GetProperty("UpdloadedDate", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Postcard.Mobile.Data.Entities.Video).GetField("<UpdloadedDate>k__BackingField", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                nullable: true);
            // Built on the long mapping. The hash calls long.GetHashCode instead of returning the
            // value, because a long does not fit in the int result. Null still hashes to 0, and
            // two nulls compare equal.
            updloadedDate.TypeMapping = global::Microsoft.EntityFrameworkCore.Storage.LongTypeMapping.Default.Clone(
                comparer: new global::Microsoft.EntityFrameworkCore.ChangeTracking.ValueComparer<long?>(
                    (global::System.Linq.Expressions.Expression<global::System.Func<long?, long?, bool>>)((v1, v2) => (((v1.HasValue && v2.HasValue) && (long)v1 == (long)v2) || ((!v1.HasValue && !v2.HasValue)))),
                    (global::System.Linq.Expressions.Expression<global::System.Func<long?, int>>)(v => v.HasValue ? ((long)v).GetHashCode() : 0),
                    (global::System.Linq.Expressions.Expression<global::System.Func<long?, long?>>)(v => v.HasValue ? (long?)(long)v : (long?)null)),
                keyComparer: new global::Microsoft.EntityFrameworkCore.ChangeTracking.ValueComparer<long?>(
                    (global::System.Linq.Expressions.Expression<global::System.Func<long?, long?, bool>>)((v1, v2) => (((v1.HasValue && v2.HasValue) && (long)v1 == (long)v2) || ((!v1.HasValue && !v2.HasValue)))),
                    (global::System.Linq.Expressions.Expression<global::System.Func<long?, int>>)(v => v.HasValue ? ((long)v).GetHashCode() : 0),
                    (global::System.Linq.Expressions.Expression<global::System.Func<long?, long?>>)(v => v.HasValue ? (long?)(long)v : (long?)null)),
                providerValueComparer: new global::Microsoft.EntityFrameworkCore.ChangeTracking.ValueComparer<long?>(
                    (global::System.Linq.Expressions.Expression<global::System.Func<long?, long?, bool>>)((v1, v2) => (((v1.HasValue && v2.HasValue) && (long)v1 == (long)v2) || ((!v1.HasValue && !v2.HasValue)))),
                    (global::System.Linq.Expressions.Expression<global::System.Func<long?, int>>)(v => v.HasValue ? ((long)v).GetHashCode() : 0),
                    (global::System.Linq.Expressions.Expression<global::System.Func<long?, long?>>)(v => v.HasValue ? (long?)(long)v : (long?)null)),
                converter: null,
                jsonValueReaderWriter: null,
                mappingInfo: new global::Microsoft.EntityFrameworkCore.Storage.RelationalTypeMappingInfo(
                    storeTypeName: "INTEGER"));

            // The key is built from the id property object returned above rather than looked up by
            // name, so the primary key is Id alone.
            var key = runtimeEntityType.AddKey(
                new[] { id });
            runtimeEntityType.SetPrimaryKey(key);
            // The index is unique, so no two Video rows can share a CardId; each Card has at most
            // one Video. The foreign key in CreateForeignKey1 is also declared unique, matching
            // this index.
            var index = runtimeEntityType.AddIndex(
                new[] { cardId },
                unique: true);

            // The caller needs this instance to add the foreign key and annotations, since the
            // method does not store it anywhere.
            return runtimeEntityType;
        }

        /// <summary>
        /// Expects declaringEntityType to be the Video entity returned by Create and
        /// principalEntityType to be the Card entity with an Id key already defined. The
        /// null-forgiving lookups assume both properties exist.
        /// </summary>
        public static Microsoft.EntityFrameworkCore.Metadata.RuntimeForeignKey CreateForeignKey1(Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType declaringEntityType, Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType principalEntityType)
        {
            // Video.CardId points to Card.Id, making Video the dependent side. required: true
            // means each Video must reference a Card. unique: true makes it one-to-one.
            // DeleteBehavior.Cascade means deleting a Card also deletes its Video.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("CardId")!
                },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("Id")!
                }),
                principalEntityType,
                deleteBehavior: Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade,
                required: true,
                unique: true);
            // onDependent: true puts the Card navigation on Video, the side that holds CardId. The
            // reference is set through the Card property's backing field.
            var card = declaringEntityType.AddNavigation("Card",
                runtimeForeignKey,
                onDependent: true,
                typeof(global::Postcard.Mobile.Data.Entities.Card),
                propertyInfo: typeof(global::Postcard.Mobile.Data.Entities.Video).GetProperty("Card", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Postcard.Mobile.Data.Entities.Video).GetField("<Card>k__BackingField", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly));

            // onDependent: false puts this navigation on Card, the principal. It reaches Card's
            // Video property through Card's own backing field, so both ends of the one-to-one
            // relation stay navigable.
            var video = principalEntityType.AddNavigation("Video",
                runtimeForeignKey,
                onDependent: false,
                typeof(global::Postcard.Mobile.Data.Entities.Video),
                propertyInfo: typeof(global::Postcard.Mobile.Data.Entities.Card).GetProperty("Video", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Postcard.Mobile.Data.Entities.Card).GetField("<Video>k__BackingField", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly));

            // The foreign key is returned so the caller can keep using it after both navigations
            // are attached.
            return runtimeForeignKey;
        }

        /// <summary>
        /// Sets only relational annotations: the entity maps to a table and is not tied to a
        /// function, SQL query or view.
        /// </summary>
        public static void CreateAnnotations(Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType runtimeEntityType)
        {
            // The null values mark the entity as not mapped to a database function, a schema, a
            // raw SQL query or a view, so the Videos table is the only relational source.
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            runtimeEntityType.AddAnnotation("Relational:Schema", null);
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            // Queries and saves for Video use this table name.
            runtimeEntityType.AddAnnotation("Relational:TableName", "Videos");
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
        }
    }
}
