/*
 * Stores and queries the plugin's own payment-order records, installment definitions and
 * category-to-installment rows, each through its own injected repository. The service has no state
 * beyond those repositories, so its methods can be called in any order. Order lookups by session,
 * order number or token each check for an empty key before querying, but they answer differently:
 * the two Guid lookups return a new unsaved order, the token lookup returns null, and a lookup
 * with no matching row returns null. Filtered lists are read fully into memory before they are
 * returned or paged.
 */
using Nop.Data;
using Nop.Core;
using Nop.Core.Domain.Orders;
using LinqToDB;
using Nop.Plugin.Payments.HalkBankPos.Domains;

namespace Nop.Plugin.Payments.HalkBankPos.Services;

/// <summary>
/// Represents HalkBank order service
/// </summary>
public class HalkBankOrderService : IHalkBankOrderService
{
    #region Fields

    /// <summary>
    /// Holds the payment-order rows that all the order methods in the Methods region read and
    /// write.
    /// </summary>
    private readonly IRepository<HalkBankPosOrder> _halkBankPaymentOrderRepository;
    private readonly IRepository<HalkBankCategoryInstallment> _halkBankCategoryInstallmentRepository;
    private readonly IRepository<HalkBankInstallment> _halkBankInstallmentRepository;

    #endregion

    #region Ctor

    public HalkBankOrderService(IRepository<HalkBankPosOrder> halkBankPaymentOrderRepository,
        IRepository<HalkBankCategoryInstallment> halkBankCategoryInstallmentRepository, IRepository<HalkBankInstallment> halkBankInstallmentRepository)
    {
        _halkBankPaymentOrderRepository = halkBankPaymentOrderRepository;
        _halkBankCategoryInstallmentRepository = halkBankCategoryInstallmentRepository;
        _halkBankInstallmentRepository = halkBankInstallmentRepository;
    }

    #endregion

    #region Methods

    /// <summary>
    /// Inserts an HalkBankPosOrder
    /// </summary>
    /// <param name="paymentOrder">HalkBankPosOrder</param>
    public async Task InsertBankOrder(HalkBankPosOrder paymentOrder)
    {
        // Fails fast with ArgumentNullException, so a null never reaches the repository; the
        // update, delete and installment methods guard the same way.
        ArgumentNullException.ThrowIfNull(paymentOrder);

        await _halkBankPaymentOrderRepository.InsertAsync(paymentOrder);
    }

    /// <summary>
    /// Updates the paymentOrder
    /// </summary>
    /// <param name="paymentOrder">HalkBankPosOrder</param>
    public async Task UpdateBankOrder(HalkBankPosOrder paymentOrder)
    {
        ArgumentNullException.ThrowIfNull(paymentOrder);

        await _halkBankPaymentOrderRepository.UpdateAsync(paymentOrder);
    }

    /// <summary>
    /// Deletes an HalkBankPosOrder
    /// </summary>
    /// <param name="paymentOrder">HalkBankPosOrder</param>
    public async Task DeleteBankOrder(HalkBankPosOrder paymentOrder)
    {
        ArgumentNullException.ThrowIfNull(paymentOrder);

        await _halkBankPaymentOrderRepository.DeleteAsync(paymentOrder);
    }

    /// <summary>
    /// Gets a HalkBankPosOrder
    /// </summary>
    /// <param name="id">HalkBankPosOrder identifier</param>
    /// <returns>HalkBankPosOrder</returns>
    public async Task<HalkBankPosOrder> GetBankOrderId(int id)
    {
        return await _halkBankPaymentOrderRepository.GetByIdAsync(id);
    }

    /// <summary>
    /// Gets the HalkBankPosOrders of a customer
    /// </summary>
    /// <param name="customerId">Customer identifier</param>
    /// <returns>HalkBankPosOrder list</returns>
    public async Task<List<HalkBankPosOrder>> GetBankOrderCustomerId(int customerId)
    {
        // Customer id 0 yields an empty list without touching the database, so a caller with no
        // customer gets nothing rather than every unlinked row.
        if (customerId == 0)
            return new List<HalkBankPosOrder>();
        var query = _halkBankPaymentOrderRepository.Table.Where(b => b.CustomerId == customerId);
        return await query.ToListAsync();
    }

    public async Task<List<HalkBankPosOrder>> GetBankOrderList()
    {
        return await _halkBankPaymentOrderRepository.Table.ToListAsync();
    }

    /// <summary>
    /// Both filters are optional, and null or empty strings skip them. An orderGuid that does not
    /// parse as a Guid gives an empty page and raises no exception. With the defaults, pageIndex 0
    /// and pageSize int.MaxValue, every matching row ends up on the single page.
    /// </summary>
    public async Task<IPagedList<HalkBankPosOrder>> GetBankOrderPageList(string? email = null, string? orderGuid = null, int pageIndex = 0, int pageSize = int.MaxValue)
    {
        var query = _halkBankPaymentOrderRepository.Table;
        if (!string.IsNullOrEmpty(email))
            query = query.Where(x => x.Email == email);

        if (!string.IsNullOrEmpty(orderGuid))
        {
            // For example, orderGuid "abc" fails TryParse and returns an empty PagedList that
            // still carries the requested pageIndex and pageSize.
            if (!Guid.TryParse(orderGuid, out var orderNumber))
                return new PagedList<HalkBankPosOrder>(new List<HalkBankPosOrder>(), pageIndex, pageSize);
            query = query.Where(x => x.OrderNumber == orderNumber);
        }

        // All filtered rows are loaded here. Paging is applied afterwards by PagedList over this
        // in-memory list, not in the SQL query.
        var pageList = await query.ToListAsync();

        return new PagedList<HalkBankPosOrder>(pageList, pageIndex, pageSize);
    }

    /// <summary>
    /// Gets a HalkBankPosOrder
    /// </summary>
    /// <param name="paymentInfoSession">HalkBankPosOrder</param>
    /// <returns>HalkBankPosOrder</returns>
    public async Task<HalkBankPosOrder> GetBankOrderPaymentSession(Guid paymentInfoSession)
    {
        // An empty session Guid returns a fresh HalkBankPosOrder with default fields instead of
        // null. Callers therefore cannot use null to tell an empty key apart, although a real key
        // with no match still yields null.
        if (paymentInfoSession == Guid.Empty)
            return new HalkBankPosOrder();

        var query = _halkBankPaymentOrderRepository.Table.Where(b => b.PaymentInfoSession == paymentInfoSession);

        // FirstOrDefault runs the query synchronously on the calling thread, and the row, or null,
        // is wrapped in an already completed task.
        return await Task.FromResult(query.FirstOrDefault());
    }

    /// <summary>
    /// Gets a HalkBankPosOrder
    /// </summary>
    /// <param name="orderGuid">Order number</param>
    /// <returns>HalkBankPosOrder</returns>
    public async Task<HalkBankPosOrder> GetBankOrderGuidId(Guid orderGuid)
    {
        // Mirrors the session lookup. Guid.Empty gives a new default order, and a valid but
        // unknown order number gives null.
        if (orderGuid == Guid.Empty)
            return new HalkBankPosOrder();

        return await Task.FromResult(_halkBankPaymentOrderRepository.Table.Where(b => b.OrderNumber == orderGuid).FirstOrDefault());
    }

    /// <summary>
    /// Gets a HalkBankPosOrder
    /// </summary>
    /// <param name="token">Payment token</param>
    /// <returns>HalkBankPosOrder</returns>
    public async Task<HalkBankPosOrder> GetBankOrderTokenId(string token)
    {
        // Unlike the Guid lookups, a null or empty token returns null. The null-forgiving operator
        // only quiets the nullable warning on the non-nullable return type.
        if (string.IsNullOrEmpty(token))
            return null!;

        // Matches on exact token equality and takes the first row if several share the token.
        return await Task.FromResult(_halkBankPaymentOrderRepository.Table.Where(b => b.Token == token).FirstOrDefault());
    }

    #endregion

    #region Installment
    /// <summary>
    /// Inserts an HalkBankPosInstallment
    /// </summary>
    /// <param name="installment">HalkBankPosInstallment</param>
    public async Task InsertInstallment(HalkBankInstallment installment)
    {
        // Installment rows are written only after the same null guard the order methods use.
        ArgumentNullException.ThrowIfNull(installment);

        await _halkBankInstallmentRepository.InsertAsync(installment);
    }

    public async Task DeleteInstallment(HalkBankInstallment installment)
    {
        ArgumentNullException.ThrowIfNull(installment);

        await _halkBankInstallmentRepository.DeleteAsync(installment);
    }

    /// <summary>
    /// Updates the installment
    /// </summary>
    /// <param name="installment">HalkBankPosInstallment</param>
    public async Task UpdateInstallment(HalkBankInstallment installment)
    {
        ArgumentNullException.ThrowIfNull(installment);

        await _halkBankInstallmentRepository.UpdateAsync(installment);
    }

    public async Task<HalkBankInstallment> GetInstallmentById(int installmentId)
    {
        // The row comes straight from the repository's id lookup with no extra filtering.
        return await _halkBankInstallmentRepository.GetByIdAsync(installmentId);
    }

    public async Task<IList<HalkBankInstallment>> GetInstallmentList()
    {
        // Returns every installment row unfiltered.
        return await _halkBankInstallmentRepository.Table.ToListAsync();
    }
    #endregion

    #region Category
    /// <summary>
    /// Inserts an HalkBankPosCategory
    /// </summary>
    /// <param name="categoryInstallment">HalkBankPosCategory</param>
    public async Task InsertCategoryInstallment(HalkBankCategoryInstallment categoryInstallment)
    {
        // Category-installment rows are written only after the same null guard the order methods
        // use.
        ArgumentNullException.ThrowIfNull(categoryInstallment);

        await _halkBankCategoryInstallmentRepository.InsertAsync(categoryInstallment);
    }

    public async Task DeleteCategoryInstallment(HalkBankCategoryInstallment categoryInstallment)
    {
        ArgumentNullException.ThrowIfNull(categoryInstallment);

        await _halkBankCategoryInstallmentRepository.DeleteAsync(categoryInstallment);
    }

    /// <summary>
    /// Updates the categoryInstallment
    /// </summary>
    /// <param name="categoryInstallment">HalkBankPosCategory</param>
    public async Task UpdateCategoryInstallment(HalkBankCategoryInstallment categoryInstallment)
    {
        ArgumentNullException.ThrowIfNull(categoryInstallment);

        await _halkBankCategoryInstallmentRepository.UpdateAsync(categoryInstallment);
    }

    public async Task<HalkBankCategoryInstallment> GetCategoryById(int categoryId)
    {
        return await _halkBankCategoryInstallmentRepository.GetByIdAsync(categoryId);
    }

    /// <summary>
    /// A categoryId of 0, which is the default, or any negative value returns all rows. A positive
    /// id filters to that category, so categoryId 5 returns only rows whose CategoryId is 5.
    /// </summary>
    public async Task<IList<HalkBankCategoryInstallment>> GetCategoryList(int categoryId = 0)
    {
        var query = _halkBankCategoryInstallmentRepository.Table;

        if (categoryId > 0)
            query = query.Where(c => c.CategoryId == categoryId);

        return await query.ToListAsync();
    }
    #endregion
}
