// Stand-in for nopCommerce 4.70: Nop.Services.Customers' ICustomerService over the seeded customer.
using Nop.Core.Domain.Customers;
using Nop.Services.Common;

namespace Nop.Services.Customers;

public interface ICustomerService
{
    Task<Customer> GetCustomerByIdAsync(int customerId);
    Task<string> GetCustomerFullNameAsync(Customer customer);
    Task ApplyDiscountCouponCodeAsync(Customer customer, string couponCode);
}

public class CustomerService(IGenericAttributeService genericAttributeService) : ICustomerService
{
    // generic attribute holding the applied coupon codes, comma separated
    private const string DiscountCouponCodeAttribute = "DiscountCouponCode";

    private readonly Customer _customer = NopSeedData.Customer();

    public Task<Customer> GetCustomerByIdAsync(int customerId) => Task.FromResult(customerId == _customer.Id ? _customer : null);

    public Task<string> GetCustomerFullNameAsync(Customer customer) =>
        Task.FromResult(customer == null ? string.Empty : $"{customer.FirstName} {customer.LastName}".Trim());

    public async Task ApplyDiscountCouponCodeAsync(Customer customer, string couponCode)
    {
        ArgumentNullException.ThrowIfNull(customer);
        if (string.IsNullOrWhiteSpace(couponCode))
            return;
        var text = await genericAttributeService.GetAttributeAsync<string>(customer, DiscountCouponCodeAttribute);
        var codes = (text ?? string.Empty).Split(',', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries).ToList();
        if (codes.Contains(couponCode.Trim(), StringComparer.OrdinalIgnoreCase))
            return;
        codes.Add(couponCode.Trim());
        // Stores the codes as comma-separated text; nopCommerce keeps them in this attribute as
        // XML.
        await genericAttributeService.SaveAttributeAsync(customer, DiscountCouponCodeAttribute, string.Join(",", codes));
    }
}
