// Stand-in for nopCommerce 4.70: Nop.Services.Customers.ICustomerService.
using Nop.Core.Domain.Customers;

namespace Nop.Services.Customers;

public interface ICustomerService
{
    Task<Customer> GetCustomerByIdAsync(int customerId);

    /// <summary>"First Last" of the customer; empty for none</summary>
    Task<string> GetCustomerFullNameAsync(Customer customer);

    /// <summary>Adds a coupon code to the customer's applied codes</summary>
    Task ApplyDiscountCouponCodeAsync(Customer customer, string couponCode);

    Task<string[]> ParseAppliedDiscountCouponCodesAsync(Customer customer);
}
