// Stand-in for nopCommerce 4.70: Nop.Core.Domain.Customers.Customer.
namespace Nop.Core.Domain.Customers;

public class Customer : BaseEntity
{
    public string Email { get; set; }
    public string FirstName { get; set; }
    public string LastName { get; set; }
}
