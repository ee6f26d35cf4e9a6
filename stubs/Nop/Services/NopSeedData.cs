// Stand-in for nopCommerce 4.70: the sample data its installation puts in a new store (store, customer, languages, currencies, catalog).
using Nop.Core.Domain.Catalog;
using Nop.Core.Domain.Customers;
using Nop.Core.Domain.Directory;
using Nop.Core.Domain.Localization;
using Nop.Core.Domain.Messages;
using Nop.Core.Domain.Stores;

namespace Nop.Services;

public static class NopSeedData
{
    public const int CustomerId = 1;
    public const int EnglishLanguageId = 1;
    public const int TurkishLanguageId = 2;
    public const int TryCurrencyId = 1;
    public const int EmailAccountId = 1;

    public static Store Store() => new() { Id = 1, Name = "Your store name", Url = "http://localhost/" };

    public static Customer Customer() => new() { Id = CustomerId, Email = "customer@example.com", FirstName = "John", LastName = "Smith" };

    /// <summary>
    /// nopCommerce's installation sets up English alone with its full resource pack, while this
    /// stub adds Turkish and keeps only the keys listed below.
    /// </summary>
    public static List<Language> Languages() => new()
    {
        new Language { Id = EnglishLanguageId, Name = "English", UniqueSeoCode = "en" },
        new Language { Id = TurkishLanguageId, Name = "Türkçe", UniqueSeoCode = "tr" }
    };

    /// <summary>
    /// Here the Turkish lira is the base currency with rate 1, while nopCommerce's installation
    /// makes the US dollar its primary currency.
    /// </summary>
    public static List<Currency> Currencies() => new()
    {
        new Currency { Id = TryCurrencyId, Name = "Turkish lira", CurrencyCode = "TRY", Rate = 1m },
        new Currency { Id = 2, Name = "US Dollar", CurrencyCode = "USD", Rate = 0.025m },
        new Currency { Id = 3, Name = "Euro", CurrencyCode = "EUR", Rate = 0.022m }
    };

    public static List<Product> Products() => new()
    {
        new Product { Id = 1, Name = "Laptop", ShortDescription = "A 14-inch laptop", Price = 25000m },
        new Product { Id = 2, Name = "Keyboard", ShortDescription = "A mechanical keyboard", Price = 1500m },
        new Product { Id = 3, Name = "Novel", ShortDescription = "A paperback novel", Price = 250m },
        new Product { Id = 4, Name = "Cookbook", ShortDescription = "A hardback cookbook", Price = 420.50m }
    };

    public static List<ProductCategory> ProductCategories() => new()
    {
        new ProductCategory { Id = 1, ProductId = 1, CategoryId = 1 },
        new ProductCategory { Id = 2, ProductId = 2, CategoryId = 1 },
        new ProductCategory { Id = 3, ProductId = 3, CategoryId = 2 },
        new ProductCategory { Id = 4, ProductId = 4, CategoryId = 2 }
    };

    public static EmailAccount EmailAccount() => new() { Id = EmailAccountId, Email = "store@example.com", DisplayName = "Store name" };

    // the store's own texts the plug-in's pages use
    public static Dictionary<string, string> EnglishResources() => new()
    {
        ["Admin.Common.All"] = "All",
        ["Admin.Plugins.Saved"] = "The plugin has been saved.",
        ["Admin.Common.AreYouSure"] = "Are you sure?",
        ["Admin.Common.Delete"] = "Delete",
        ["Admin.Common.Edit"] = "Edit",
        ["Admin.Common.Save"] = "Save",
        ["Admin.Common.SaveContinue"] = "Save and Continue Edit",
        ["Admin.Common.Search"] = "Search",
        ["Admin.Orders.Fields.AuthorizationTransactionID"] = "Authorization transaction ID",
        ["Admin.Orders.Fields.OrderStatus"] = "Order status",
        ["Payment.CardCode"] = "Card code",
        ["Payment.CardNumber"] = "Card number",
        ["Payment.CardholderName"] = "Cardholder name",
        ["Payment.CardNumber.Required"] = "Enter the card number.",
        ["Payment.CardNumber.Wrong"] = "The card number is not valid.",
        ["Payment.CardCode.Required"] = "Enter the card code.",
        ["Payment.CardCode.Wrong"] = "The card code is not valid.",
        ["Payment.CardholderName.Required"] = "Enter the cardholder name.",
        ["Payment.ExpireMonth.Required"] = "Enter the expiry month.",
        ["Payment.ExpireYear.Required"] = "Enter the expiry year.",
        ["Payment.ExpirationDate.Expired"] = "The card has expired."
    };

    public static Dictionary<string, string> TurkishResources() => new()
    {
        ["Admin.Common.All"] = "Tümü",
        ["Admin.Plugins.Saved"] = "Eklenti kaydedildi.",
        ["Payment.CardNumber.Required"] = "Kart numarasını girin.",
        ["Payment.CardNumber.Wrong"] = "Kart numarası geçersiz.",
        ["Payment.CardCode.Required"] = "Kart güvenlik kodunu girin.",
        ["Payment.CardCode.Wrong"] = "Kart güvenlik kodu geçersiz.",
        ["Payment.CardholderName.Required"] = "Kart sahibinin adını girin.",
        ["Payment.ExpireMonth.Required"] = "Son kullanma ayını girin.",
        ["Payment.ExpireYear.Required"] = "Son kullanma yılını girin.",
        ["Payment.ExpirationDate.Expired"] = "Kartın süresi dolmuş."
    };
}
