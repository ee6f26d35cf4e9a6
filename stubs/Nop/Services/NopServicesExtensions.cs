// Stand-in for nopCommerce 4.70: the service registration of its startup (Nop.Web.Framework's AddNopServices / NopStartup).
using Microsoft.Extensions.DependencyInjection;
using Nop.Core;
using Nop.Core.Domain.Messages;
using Nop.Core.Domain.Payments;
using Nop.Services.Catalog;
using Nop.Services.Common;
using Nop.Services.Configuration;
using Nop.Services.Customers;
using Nop.Services.Directory;
using Nop.Services.Discounts;
using Nop.Services.Events;
using Nop.Services.Localization;
using Nop.Services.Logging;
using Nop.Services.Messages;
using Nop.Services.Orders;
using Nop.Services.Payments;
using Nop.Services.ScheduleTasks;
using Nop.Services.Security;

namespace Nop.Services;

public static class NopServicesExtensions
{
    /// <summary>
    /// Registers the stand-in services: the ones holding the program's (seeded, in-memory) data as singletons,
    /// the ones working with the plug-ins and the request's services as scoped, and the settings classes
    /// nopCommerce injects (loaded per scope through ISettingService)
    /// </summary>
    public static IServiceCollection AddNopServices(this IServiceCollection services)
    {
        // data held in memory for the program's lifetime
        services.AddSingleton<ISettingService, SettingService>();
        services.AddSingleton<IStoreContext, WebStoreContext>();
        services.AddSingleton<IWebHelper, WebHelper>();
        services.AddSingleton<IWorkContext, WebWorkContext>();
        services.AddSingleton<ILanguageService, LanguageService>();
        services.AddSingleton<ILocalizationService, LocalizationService>();
        services.AddSingleton<ICurrencyService, CurrencyService>();
        services.AddSingleton<IGenericAttributeService, GenericAttributeService>();
        services.AddSingleton<ICustomerService, CustomerService>();
        services.AddSingleton<IProductService, ProductService>();
        services.AddSingleton<ICategoryService, CategoryService>();
        services.AddSingleton<IDiscountService, DiscountService>();
        services.AddSingleton<IShoppingCartService, ShoppingCartService>();
        services.AddSingleton<IOrderTotalCalculationService, OrderTotalCalculationService>();
        services.AddSingleton<IOrderService, OrderService>();
        services.AddSingleton<IEncryptionService, EncryptionService>();
        services.AddSingleton<PermissionService>();
        services.AddSingleton<IPermissionService>(sp => sp.GetRequiredService<PermissionService>());
        services.AddSingleton<INotificationService, NotificationService>();
        services.AddSingleton<ILogger, DefaultLogger>();
        services.AddSingleton<IQueuedEmailService, QueuedEmailService>();
        services.AddSingleton<IEmailAccountService, EmailAccountService>();
        services.AddSingleton<IWorkflowMessageService, WorkflowMessageService>();
        services.AddSingleton<IScheduleTaskService, ScheduleTaskService>();

        // services that create plug-ins or tasks from the current scope's services
        services.AddScoped<IPaymentPluginManager, PaymentPluginManager>();
        services.AddScoped<IPaymentService, PaymentService>();
        services.AddScoped<IOrderProcessingService, OrderProcessingService>();
        services.AddScoped<IEventPublisher, EventPublisher>();
        services.AddScoped<IScheduleTaskRunner, ScheduleTaskRunner>();

        // settings classes, injected as nopCommerce injects them
        services.AddScoped(sp => sp.GetRequiredService<ISettingService>().LoadSetting<PaymentSettings>());
        services.AddScoped(sp => sp.GetRequiredService<ISettingService>().LoadSetting<EmailAccountSettings>());

        return services;
    }
}
