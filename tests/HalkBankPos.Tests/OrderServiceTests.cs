/*
 * These tests check the plug-in's data service directly on the class's shared store database. They
 * cover filtering, paging, key look-ups and category rate lists. One service scope is shared by
 * every lookup in a test and is disposed when the test ends. Each test uses its own e-mail
 * addresses and new GUIDs, so its filters pick up only its own rows.
 */
using Microsoft.Extensions.DependencyInjection;
using Nop.Plugin.Payments.HalkBankPos;
using Nop.Plugin.Payments.HalkBankPos.Domains;
using Nop.Plugin.Payments.HalkBankPos.Services;

namespace HalkBankPos.Tests;

/// <summary>The rules of the plug-in's data service, on the store program's database</summary>
public class OrderServiceTests(StoreFixture store) : IClassFixture<StoreFixture>, IDisposable
{
    /// <summary>
    /// Each test instance gets one scope, so all Service calls in a test resolve from the same
    /// provider.
    /// </summary>
    private readonly IServiceScope _scope = store.Services.CreateScope();

    private IHalkBankOrderService Service => _scope.ServiceProvider.GetRequiredService<IHalkBankOrderService>();

    public void Dispose() => _scope.Dispose();

    /// <summary>
    /// An order number is optional. When it is left out, the record keeps Guid.Empty.
    /// </summary>
    private async Task<HalkBankPosOrder> InsertAsync(string email, Guid orderNumber = default)
    {
        var order = new HalkBankPosOrder { Email = email, OrderNumber = orderNumber };
        // MarkAsCreated is called before the insert. The empty-key look-ups below then compare
        // against the record's own OrderNumber and PaymentInfoSession.
        order.MarkAsCreated();
        await Service.InsertBankOrder(order);
        return order;
    }

    [Fact]
    public async Task Page_list_filters_by_email_and_order_number_and_pages()
    {
        var orderNumber = Guid.NewGuid();
        await InsertAsync("paging@example.com");
        await InsertAsync("paging@example.com");
        var numbered = await InsertAsync("paging@example.com", orderNumber);
        await InsertAsync("other@example.com");

        var firstPage = await Service.GetBankOrderPageList("paging@example.com", null, 0, 2);
        // The page index starts at 0. With three matching rows and a page size of 2, index 0 holds
        // 2 rows and index 1 holds the remaining 1.
        var lastPage = await Service.GetBankOrderPageList("paging@example.com", null, 1, 2);
        Assert.Equal(3, firstPage.TotalCount);
        Assert.Equal(2, firstPage.Count);
        Assert.Single(lastPage);
        // A filter on the order number alone finds only the one record given that GUID.
        Assert.Equal(numbered.Id, Assert.Single(await Service.GetBankOrderPageList(null, orderNumber.ToString())).Id);
        // With no filters, the page list is expected to return as many rows as the full list.
        Assert.Equal((await Service.GetBankOrderList()).Count, (await Service.GetBankOrderPageList()).Count);
    }

    [Fact]
    public async Task Look_ups_answer_a_blank_record_for_an_empty_key_and_null_for_an_unknown_one()
    {
        var order = await InsertAsync("lookup@example.com", Guid.NewGuid());

        // An empty GUID returns a new record with Id 0, not null. An unknown GUID, checked below,
        // returns null.
        Assert.Equal(0, (await Service.GetBankOrderGuidId(Guid.Empty)).Id);
        Assert.Equal(0, (await Service.GetBankOrderPaymentSession(Guid.Empty)).Id);
        Assert.Null(await Service.GetBankOrderGuidId(Guid.NewGuid()));
        Assert.Null(await Service.GetBankOrderPaymentSession(Guid.NewGuid()));
        Assert.Null(await Service.GetBankOrderTokenId(null));
        Assert.Equal(order.Id, (await Service.GetBankOrderGuidId(order.OrderNumber)).Id);
        Assert.Equal(order.Id, (await Service.GetBankOrderPaymentSession(order.PaymentInfoSession)).Id);
    }

    [Fact]
    public async Task Category_list_filters_by_category_and_lists_all_for_zero()
    {
        await Service.InsertCategoryInstallment(new HalkBankCategoryInstallment { CategoryId = 1, Installment = 3, Rate = 4 });
        await Service.InsertCategoryInstallment(new HalkBankCategoryInstallment { CategoryId = 2, Installment = 6, Rate = 8 });

        Assert.Equal(6, Assert.Single(await Service.GetCategoryList(2)).Installment);
        // With no argument, the category is 0 and all rows are listed. The expected count of 2
        // holds because this class's store has no other category rows.
        Assert.Equal(2, (await Service.GetCategoryList()).Count);
    }
}
