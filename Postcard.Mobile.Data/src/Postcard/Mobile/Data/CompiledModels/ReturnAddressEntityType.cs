/*
 * Describes the ReturnAddress entity to Entity Framework Core at runtime for a SQLite store, so no
 * model has to be built from attributes or configuration while the app runs. Create registers the
 * entity type in the RuntimeModel, adds an integer Id filled in by the store, then thirteen string
 * columns with their lengths and nullability, and finally makes Id the primary key.
 * CreateAnnotations takes the entity type that Create returns and maps it to the ReturnAddresses
 * table. Warnings 219, 612 and 618 are suppressed for the whole file.
 */
#pragma warning disable 219, 612, 618
#nullable disable

using System.Reflection;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.ChangeTracking;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Sqlite.Storage.Internal;
using Microsoft.EntityFrameworkCore.Storage;
using Postcard.Mobile.Data.Entities;

namespace Postcard.Mobile.Data.CompiledModels
{
    /// <summary>
    /// Holds only static methods, so nothing is shared between calls except the RuntimeModel and
    /// entity type passed in.
    /// </summary>
    internal class ReturnAddressEntityType
    {
        /// <summary>
        /// Passing no baseEntityType (null) registers ReturnAddress as a root type with no
        /// inheritance; the returned entity type is what CreateAnnotations later receives.
        /// </summary>
        public static RuntimeEntityType Create(RuntimeModel model, RuntimeEntityType baseEntityType = null)
        {
            var runtimeEntityType = model.AddEntityType(
                "Postcard.Mobile.Data.Entities.ReturnAddress",
                typeof(ReturnAddress),
                baseEntityType);

            // Naming the auto-property backing field lets EF read and write Id without going
            // through the setter. With ValueGenerated.OnAdd and sentinel 0, a new ReturnAddress
            // whose Id is still 0 counts as having no key yet, so the database assigns one on
            // insert. AfterSaveBehavior.Throw makes any change to Id on an already saved entity
            // fail when changes are saved.
            var id = runtimeEntityType.AddProperty(
                "Id",
                typeof(int),
                propertyInfo: typeof(ReturnAddress).GetProperty("Id", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(ReturnAddress).GetField("<Id>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                valueGenerated: ValueGenerated.OnAdd,
                afterSaveBehavior: PropertySaveBehavior.Throw,
                sentinel: 0);
            // All three comparers use plain equality, the value itself as hash and the value
            // itself as snapshot; for an int that is enough for change tracking, key lookups and
            // provider values alike. The column is declared with the store type INTEGER.
            id.TypeMapping = IntTypeMapping.Default.Clone(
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

            // Box is optional with a limit of 10 characters. SQLite does not enforce declared text
            // lengths, so maxLength here is model metadata rather than a check made by the
            // database.
            var box = runtimeEntityType.AddProperty(
                "Box",
                typeof(string),
                propertyInfo: typeof(ReturnAddress).GetProperty("Box", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(ReturnAddress).GetField("<Box>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 10);
            // Every string column reuses the same default SQLite string mapping; length and
            // nullability live on the property, not on the mapping.
            box.TypeMapping = SqliteStringTypeMapping.Default;

            // BuildingName is optional, up to 60 characters.
            var buildingName = runtimeEntityType.AddProperty(
                "BuildingName",
                typeof(string),
                propertyInfo: typeof(ReturnAddress).GetProperty("BuildingName", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(ReturnAddress).GetField("<BuildingName>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 60);
            buildingName.TypeMapping = SqliteStringTypeMapping.Default;

            // No nullable argument is given here, so City is required; the same holds for
            // CountryCode, CountryName, FirstName, LastName, Number, PostalCode and Street.
            var city = runtimeEntityType.AddProperty(
                "City",
                typeof(string),
                propertyInfo: typeof(ReturnAddress).GetProperty("City", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(ReturnAddress).GetField("<City>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                maxLength: 50);
            city.TypeMapping = SqliteStringTypeMapping.Default;

            // Company is optional, up to 30 characters.
            var company = runtimeEntityType.AddProperty(
                "Company",
                typeof(string),
                propertyInfo: typeof(ReturnAddress).GetProperty("Company", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(ReturnAddress).GetField("<Company>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 30);
            company.TypeMapping = SqliteStringTypeMapping.Default;

            // CountryCode allows at most 5 characters, while CountryName below allows 30.
            var countryCode = runtimeEntityType.AddProperty(
                "CountryCode",
                typeof(string),
                propertyInfo: typeof(ReturnAddress).GetProperty("CountryCode", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(ReturnAddress).GetField("<CountryCode>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                maxLength: 5);
            countryCode.TypeMapping = SqliteStringTypeMapping.Default;

            var countryName = runtimeEntityType.AddProperty(
                "CountryName",
                typeof(string),
                propertyInfo: typeof(ReturnAddress).GetProperty("CountryName", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(ReturnAddress).GetField("<CountryName>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                maxLength: 30);
            countryName.TypeMapping = SqliteStringTypeMapping.Default;

            // FirstName and LastName each allow 20 characters.
            var firstName = runtimeEntityType.AddProperty(
                "FirstName",
                typeof(string),
                propertyInfo: typeof(ReturnAddress).GetProperty("FirstName", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(ReturnAddress).GetField("<FirstName>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                maxLength: 20);
            firstName.TypeMapping = SqliteStringTypeMapping.Default;

            var lastName = runtimeEntityType.AddProperty(
                "LastName",
                typeof(string),
                propertyInfo: typeof(ReturnAddress).GetProperty("LastName", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(ReturnAddress).GetField("<LastName>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                maxLength: 20);
            lastName.TypeMapping = SqliteStringTypeMapping.Default;

            // Number is stored as a string of up to 10 characters, so values with letters or
            // leading zeros are kept as typed.
            var number = runtimeEntityType.AddProperty(
                "Number",
                typeof(string),
                propertyInfo: typeof(ReturnAddress).GetProperty("Number", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(ReturnAddress).GetField("<Number>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                maxLength: 10);
            number.TypeMapping = SqliteStringTypeMapping.Default;

            // PhoneNumber is optional and also a string, up to 15 characters.
            var phoneNumber = runtimeEntityType.AddProperty(
                "PhoneNumber",
                typeof(string),
                propertyInfo: typeof(ReturnAddress).GetProperty("PhoneNumber", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(ReturnAddress).GetField("<PhoneNumber>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 15);
            phoneNumber.TypeMapping = SqliteStringTypeMapping.Default;

            // PostalCode is required, up to 10 characters.
            var postalCode = runtimeEntityType.AddProperty(
                "PostalCode",
                typeof(string),
                propertyInfo: typeof(ReturnAddress).GetProperty("PostalCode", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(ReturnAddress).GetField("<PostalCode>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                maxLength: 10);
            postalCode.TypeMapping = SqliteStringTypeMapping.Default;

            // State is optional, up to 30 characters; it is one of five nullable string columns
            // alongside Box, BuildingName, Company and PhoneNumber.
            var state = runtimeEntityType.AddProperty(
                "State",
                typeof(string),
                propertyInfo: typeof(ReturnAddress).GetProperty("State", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(ReturnAddress).GetField("<State>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 30);
            state.TypeMapping = SqliteStringTypeMapping.Default;

            // Street has the largest limit of all columns, 100 characters.
            var street = runtimeEntityType.AddProperty(
                "Street",
                typeof(string),
                propertyInfo: typeof(ReturnAddress).GetProperty("Street", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(ReturnAddress).GetField("<Street>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                maxLength: 100);
            street.TypeMapping = SqliteStringTypeMapping.Default;

            // The key has Id as its only column, so the primary key does not span several columns.
            var key = runtimeEntityType.AddKey(
                new[] { id });
            // Only after the key is set does the entity type carry its identity, so it is returned
            // last, once fully built.
            runtimeEntityType.SetPrimaryKey(key);
            return runtimeEntityType;
        }

        /// <summary>
        /// Setting function, schema, SQL query and view entries to null leaves the entity mapped
        /// only to a table, not to a view, a function or a raw query.
        /// </summary>
        public static void CreateAnnotations(RuntimeEntityType runtimeEntityType)
        {
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            runtimeEntityType.AddAnnotation("Relational:Schema", null);
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            // Rows of ReturnAddress are read from and written to the ReturnAddresses table.
            runtimeEntityType.AddAnnotation("Relational:TableName", "ReturnAddresses");
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
        }
    }
}
