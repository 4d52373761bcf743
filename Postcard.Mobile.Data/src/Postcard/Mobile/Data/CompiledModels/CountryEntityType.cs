/*
 * Builds the Entity Framework Core runtime metadata for the Country entity on an SQLite store.
 * Create registers the entity type on a RuntimeModel and adds eight properties, each bound to its
 * public property and auto-property backing field and given a store type mapping. It then makes Id
 * the primary key and indexes three of the name columns. CreateAnnotations takes the entity type
 * that Create returns and maps it to the Countries table, so Create has to run first.
 */
#pragma warning disable 219, 612, 618
#nullable disable

namespace Postcard.Mobile.Data.CompiledModels
{
    /// <summary>
    /// Holds only static members; the caller supplies the model and later passes the returned
    /// entity type back in for annotations.
    /// </summary>
    internal class CountryEntityType
    {
        /// <summary>
        /// Passing no baseEntityType registers Country as a root type with no inheritance parent.
        /// The properties are added before the key and indexes because AddKey and AddIndex take the
        /// property objects returned here.
        /// </summary>
        public static Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType Create(Microsoft.EntityFrameworkCore.Metadata.RuntimeModel model, Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType baseEntityType = null)
        {
            // The string name and the CLR type must both refer to the same Country class, since
            // every later reflection lookup runs against that type.
            var runtimeEntityType = model.AddEntityType(
                "Postcard.Mobile.Data.Entities.Country",
                typeof(global::Postcard.Mobile.Data.Entities.Country),
                baseEntityType);

            // Both the public property and its compiler-named backing field are supplied, so the
            // runtime can read and write Id directly through the field. OnAdd with sentinel 0
            // means a Country whose Id is still 0 gets its key from the store on insert, while an
            // Id of 5 is kept as given. PropertySaveBehavior.Throw makes any change to Id after it
            // has been saved an error.
            var id = runtimeEntityType.AddProperty(
                "Id",
                typeof(int),
                propertyInfo: typeof(global::Postcard.Mobile.Data.Entities.Country).GetProperty("Id", global::System.Reflection.BindingFlags.DeclaredOnly | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance),
                fieldInfo: typeof(global::Postcard.Mobile.Data.Entities.Country).GetField("<Id>k__BackingField", global::System.Reflection.BindingFlags.DeclaredOnly | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance),
                valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.OnAdd,
                afterSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Throw,
                sentinel: 0);
            // Maps Id to an SQLite INTEGER column. The three comparers serve change tracking, key
            // lookup and provider values. Each compares with ==, uses the int itself as its hash
            // and snapshots by returning the value, which is enough for an immutable value type.
            id.TypeMapping = global::Microsoft.EntityFrameworkCore.Storage.IntTypeMapping.Default.Clone(
                comparer: new global::Microsoft.EntityFrameworkCore.ChangeTracking.ValueComparer<int>(
                    (v1, v2) => v1 == v2,
                    v => v,
                    v => v),
                keyComparer: new global::Microsoft.EntityFrameworkCore.ChangeTracking.ValueComparer<int>(
                    (v1, v2) => v1 == v2,
                    v => v,
                    v => v),
                providerValueComparer: new global::Microsoft.EntityFrameworkCore.ChangeTracking.ValueComparer<int>(
                    (v1, v2) => v1 == v2,
                    v => v,
                    v => v),
                mappingInfo: new global::Microsoft.EntityFrameworkCore.Storage.RelationalTypeMappingInfo(
                    storeTypeName: "INTEGER"));

            // No nullable argument is given, so CountryCode is registered as non-nullable, unlike
            // NameAR, NameDE and NameLB below.
            var countryCode = runtimeEntityType.AddProperty(
                "CountryCode",
                typeof(string),
                propertyInfo: typeof(global::Postcard.Mobile.Data.Entities.Country).GetProperty("CountryCode", global::System.Reflection.BindingFlags.DeclaredOnly | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance),
                fieldInfo: typeof(global::Postcard.Mobile.Data.Entities.Country).GetField("<CountryCode>k__BackingField", global::System.Reflection.BindingFlags.DeclaredOnly | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance));
            // All seven string columns share this one SQLite string mapping and need no custom
            // comparers.
            countryCode.TypeMapping = global::Microsoft.EntityFrameworkCore.Sqlite.Storage.Internal.SqliteStringTypeMapping.Default;

            // The sentinel false gives the CLR default that counts as "not set" for this column.
            // No value generation is configured, so a false value is written like any other.
            var deleted = runtimeEntityType.AddProperty(
                "Deleted",
                typeof(bool),
                propertyInfo: typeof(global::Postcard.Mobile.Data.Entities.Country).GetProperty("Deleted", global::System.Reflection.BindingFlags.DeclaredOnly | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance),
                fieldInfo: typeof(global::Postcard.Mobile.Data.Entities.Country).GetField("<Deleted>k__BackingField", global::System.Reflection.BindingFlags.DeclaredOnly | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance),
                sentinel: false);
            // The bool is stored in an INTEGER column. The comparers hash through GetHashCode and
            // snapshot by returning the value unchanged.
            deleted.TypeMapping = global::Microsoft.EntityFrameworkCore.Storage.BoolTypeMapping.Default.Clone(
                comparer: new global::Microsoft.EntityFrameworkCore.ChangeTracking.ValueComparer<bool>(
                    (v1, v2) => v1 == v2,
                    v => v.GetHashCode(),
                    v => v),
                keyComparer: new global::Microsoft.EntityFrameworkCore.ChangeTracking.ValueComparer<bool>(
                    (v1, v2) => v1 == v2,
                    v => v.GetHashCode(),
                    v => v),
                providerValueComparer: new global::Microsoft.EntityFrameworkCore.ChangeTracking.ValueComparer<bool>(
                    (v1, v2) => v1 == v2,
                    v => v.GetHashCode(),
                    v => v),
                mappingInfo: new global::Microsoft.EntityFrameworkCore.Storage.RelationalTypeMappingInfo(
                    storeTypeName: "INTEGER"));

            // nullable: true lets the Arabic-named column hold NULL, so a Country may be saved
            // without it.
            var nameAR = runtimeEntityType.AddProperty(
                "NameAR",
                typeof(string),
                propertyInfo: typeof(global::Postcard.Mobile.Data.Entities.Country).GetProperty("NameAR", global::System.Reflection.BindingFlags.DeclaredOnly | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance),
                fieldInfo: typeof(global::Postcard.Mobile.Data.Entities.Country).GetField("<NameAR>k__BackingField", global::System.Reflection.BindingFlags.DeclaredOnly | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance),
                nullable: true);
            nameAR.TypeMapping = global::Microsoft.EntityFrameworkCore.Sqlite.Storage.Internal.SqliteStringTypeMapping.Default;

            // Nullable like NameAR, so this column may be left empty on save.
            var nameDE = runtimeEntityType.AddProperty(
                "NameDE",
                typeof(string),
                propertyInfo: typeof(global::Postcard.Mobile.Data.Entities.Country).GetProperty("NameDE", global::System.Reflection.BindingFlags.DeclaredOnly | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance),
                fieldInfo: typeof(global::Postcard.Mobile.Data.Entities.Country).GetField("<NameDE>k__BackingField", global::System.Reflection.BindingFlags.DeclaredOnly | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance),
                nullable: true);
            nameDE.TypeMapping = global::Microsoft.EntityFrameworkCore.Sqlite.Storage.Internal.SqliteStringTypeMapping.Default;

            // NameEN is non-nullable and is one of the three indexed name columns further down.
            var nameEN = runtimeEntityType.AddProperty(
                "NameEN",
                typeof(string),
                propertyInfo: typeof(global::Postcard.Mobile.Data.Entities.Country).GetProperty("NameEN", global::System.Reflection.BindingFlags.DeclaredOnly | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance),
                fieldInfo: typeof(global::Postcard.Mobile.Data.Entities.Country).GetField("<NameEN>k__BackingField", global::System.Reflection.BindingFlags.DeclaredOnly | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance));
            nameEN.TypeMapping = global::Microsoft.EntityFrameworkCore.Sqlite.Storage.Internal.SqliteStringTypeMapping.Default;

            // Non-nullable and indexed, like NameEN.
            var nameFR = runtimeEntityType.AddProperty(
                "NameFR",
                typeof(string),
                propertyInfo: typeof(global::Postcard.Mobile.Data.Entities.Country).GetProperty("NameFR", global::System.Reflection.BindingFlags.DeclaredOnly | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance),
                fieldInfo: typeof(global::Postcard.Mobile.Data.Entities.Country).GetField("<NameFR>k__BackingField", global::System.Reflection.BindingFlags.DeclaredOnly | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance));
            nameFR.TypeMapping = global::Microsoft.EntityFrameworkCore.Sqlite.Storage.Internal.SqliteStringTypeMapping.Default;

            // Nullable and not indexed, like NameAR and NameDE.
            var nameLB = runtimeEntityType.AddProperty(
                "NameLB",
                typeof(string),
                propertyInfo: typeof(global::Postcard.Mobile.Data.Entities.Country).GetProperty("NameLB", global::System.Reflection.BindingFlags.DeclaredOnly | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance),
                fieldInfo: typeof(global::Postcard.Mobile.Data.Entities.Country).GetField("<NameLB>k__BackingField", global::System.Reflection.BindingFlags.DeclaredOnly | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance),
                nullable: true);
            nameLB.TypeMapping = global::Microsoft.EntityFrameworkCore.Sqlite.Storage.Internal.SqliteStringTypeMapping.Default;

            // Non-nullable and the third indexed name column.
            var nameNL = runtimeEntityType.AddProperty(
                "NameNL",
                typeof(string),
                propertyInfo: typeof(global::Postcard.Mobile.Data.Entities.Country).GetProperty("NameNL", global::System.Reflection.BindingFlags.DeclaredOnly | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance),
                fieldInfo: typeof(global::Postcard.Mobile.Data.Entities.Country).GetField("<NameNL>k__BackingField", global::System.Reflection.BindingFlags.DeclaredOnly | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance));
            nameNL.TypeMapping = global::Microsoft.EntityFrameworkCore.Sqlite.Storage.Internal.SqliteStringTypeMapping.Default;

            // The key is built from the id property object returned earlier, so it has to come
            // after that AddProperty call.
            var key = runtimeEntityType.AddKey(
                new[] { id });
            // Registering the key alone is not enough; SetPrimaryKey is what makes Id the identity
            // used for tracking and lookups.
            runtimeEntityType.SetPrimaryKey(key);

            // No unique flag is passed, so two countries may share the same English name. The
            // index only speeds up queries that filter or sort on it.
            var index0 = runtimeEntityType.AddIndex(
                new[] { nameEN });

            // This index on NameFR is also non-unique.
            var index1 = runtimeEntityType.AddIndex(
                new[] { nameFR });

            // Only NameEN, NameFR and NameNL are indexed. Queries on NameAR, NameDE or NameLB get
            // no index support.
            var index2 = runtimeEntityType.AddIndex(
                new[] { nameNL });

            // The caller needs this instance to pass into CreateAnnotations.
            return runtimeEntityType;
        }

        /// <summary>
        /// Attaches the relational annotations to an entity type Create has already built.
        /// </summary>
        public static void CreateAnnotations(Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType runtimeEntityType)
        {
            // A null FunctionName, Schema and SqlQuery mean Country is read from a plain table:
            // not from a table-valued function or raw SQL, and with no explicit schema.
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            runtimeEntityType.AddAnnotation("Relational:Schema", null);
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            // The table is named Countries, while the entity keeps the singular name Country.
            runtimeEntityType.AddAnnotation("Relational:TableName", "Countries");
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            // A null ViewName and ViewSchema leave Country unmapped to any view, so queries and
            // writes both go to the Countries table.
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
        }
    }
}
