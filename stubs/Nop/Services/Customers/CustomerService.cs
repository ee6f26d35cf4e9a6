// Stand-in for nopCommerce 4.70: Nop.Services.Customers.CustomerService over the seeded customer.
using Nop.Core.Domain.Customers;
using Nop.Services.Common;

namespace Nop.Services.Customers;

public class CustomerService : ICustomerService
{
    /// <summary>Generic attribute holding the applied coupon codes, comma separated</summary>
    public const string DiscountCouponCodeAttribute = "DiscountCouponCode";

    private readonly IGenericAttributeService _genericAttributeService;
    private readonly List<Customer> _customers = new() { NopSeedData.Customer() };

    public CustomerService(IGenericAttributeService genericAttributeService)
    {
        _genericAttributeService = genericAttributeService;
    }

    public Task<Customer> GetCustomerByIdAsync(int customerId) =>
        Task.FromResult(_customers.FirstOrDefault(c => c.Id == customerId));

    public Task<string> GetCustomerFullNameAsync(Customer customer)
    {
        if (customer == null)
            return Task.FromResult(string.Empty);
        return Task.FromResult($"{customer.FirstName} {customer.LastName}".Trim());
    }

    public async Task ApplyDiscountCouponCodeAsync(Customer customer, string couponCode)
    {
        ArgumentNullException.ThrowIfNull(customer);
        if (string.IsNullOrWhiteSpace(couponCode))
            return;
        var codes = (await ParseAppliedDiscountCouponCodesAsync(customer)).ToList();
        if (codes.Contains(couponCode.Trim(), StringComparer.OrdinalIgnoreCase))
            return;
        codes.Add(couponCode.Trim());
        await _genericAttributeService.SaveAttributeAsync(customer, DiscountCouponCodeAttribute, string.Join(",", codes));
    }

    public async Task<string[]> ParseAppliedDiscountCouponCodesAsync(Customer customer)
    {
        var text = await _genericAttributeService.GetAttributeAsync<string>(customer, DiscountCouponCodeAttribute);
        return (text ?? string.Empty).Split(',', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries);
    }
}
