/*
 * Defines the storage operations for bank payment orders, installment records and category
 * installment records, each as an async task. Bank orders can be looked up by id, customer,
 * payment session, order GUID or token, or fetched as a filtered page. The admin controllers use
 * the paged order search and the installment methods.
 */
using Nop.Core;
using Nop.Plugin.Payments.HalkBankPos.Domains;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Nop.Plugin.Payments.HalkBankPos.Services
{
    public interface IHalkBankOrderService
    {
        Task InsertBankOrder(HalkBankPosOrder paymentOrder);
        Task UpdateBankOrder(HalkBankPosOrder paymentOrder);
        Task DeleteBankOrder(HalkBankPosOrder paymentOrder);
        Task<HalkBankPosOrder> GetBankOrderId(int id);
        Task<List<HalkBankPosOrder>> GetBankOrderCustomerId(int customerId);
        Task<List<HalkBankPosOrder>> GetBankOrderList();

        /// <summary>
        /// The page index is zero-based, as the order grid sends Page minus 1. Callers that omit
        /// pageSize ask for int.MaxValue rows per page.
        /// </summary>
        Task<IPagedList<HalkBankPosOrder>> GetBankOrderPageList(string email = null, string orderGuid = null,
            int pageIndex = 0, int pageSize = int.MaxValue);
        Task<HalkBankPosOrder> GetBankOrderPaymentSession(Guid paymentInfoSession);
        Task<HalkBankPosOrder> GetBankOrderGuidId(Guid orderGuid);
        Task<HalkBankPosOrder> GetBankOrderTokenId(string token);
        

        #region Installment

       

        Task InsertInstallment(HalkBankInstallment installment);
        Task DeleteInstallment(HalkBankInstallment installment);
        Task UpdateInstallment(HalkBankInstallment installment);
        Task<HalkBankInstallment> GetInstallmentById(int installmentId);
        /// <summary>
        /// Returns the whole list, which the installment grid then pages in memory.
        /// </summary>
        Task<IList<HalkBankInstallment>> GetInstallmentList();

        #endregion

        #region Category
        Task InsertCategoryInstallment(HalkBankCategoryInstallment categoryInstallment);
        Task DeleteCategoryInstallment(HalkBankCategoryInstallment categoryInstallment);
        Task UpdateCategoryInstallment(HalkBankCategoryInstallment categoryInstallment);
        Task<HalkBankCategoryInstallment> GetCategoryById(int categoryId);
        Task<IList<HalkBankCategoryInstallment>> GetCategoryList(int categoryId = 0);
        #endregion
    }
}
