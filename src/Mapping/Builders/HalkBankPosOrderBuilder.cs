/*
 * Defines the database table for HalkBankPosOrder through a FluentMigrator table builder. Each
 * column is named with nameof on the entity property, so renaming a property also renames its
 * column in newly created schemas. The columns cover the customer, session and order Guids, the
 * bank's transaction identifiers, client details, the installment count, amounts, a status id, the
 * raw bank request and response texts, refund texts and dates.
 */
using FluentMigrator.Builders.Create.Table;
using Nop.Data.Extensions;
using Nop.Data.Mapping.Builders;

namespace Nop.Plugin.Payments.HalkBankPos.Mapping.Builders;

/// <summary>
/// Represents a POS order entity builder
/// </summary>
public class HalkBankPosOrderBuilder : NopEntityBuilder<HalkBankPosOrder>
{
    #region Methods

    /// <summary>
    /// Apply entity configuration
    /// </summary>
    /// <param name="table">Create table expression builder</param>
    public override void MapEntity(CreateTableExpressionBuilder table)
    {
        // Only Id, CustomerId, PaymentInfoSession and CreateDate are required. Every other column
        // is nullable, so a row can be inserted with just these four set and filled in later. Id
        // is an identity primary key, so the database assigns it. Short texts are capped at 255
        // characters. The request, response, payment info and refund columns use int.MaxValue,
        // which makes them unbounded text. The two amount columns use AsDecimal without an
        // explicit precision.
        table
            .WithColumn(nameof(HalkBankPosOrder.Id)).AsInt32().Identity().PrimaryKey().NotNullable()
            .WithColumn(nameof(HalkBankPosOrder.CustomerId)).AsInt32().NotNullable()
            .WithColumn(nameof(HalkBankPosOrder.PaymentInfoSession)).AsGuid().NotNullable()
            .WithColumn(nameof(HalkBankPosOrder.Email)).AsString(255).Nullable()
            .WithColumn(nameof(HalkBankPosOrder.Hash)).AsString(255).Nullable()
            .WithColumn(nameof(HalkBankPosOrder.Token)).AsString(255).Nullable()
            .WithColumn(nameof(HalkBankPosOrder.OrderNumber)).AsGuid().Nullable()
            .WithColumn(nameof(HalkBankPosOrder.TransId)).AsString(255).Nullable()
            .WithColumn(nameof(HalkBankPosOrder.AuthCode)).AsString(255).Nullable()
            .WithColumn(nameof(HalkBankPosOrder.UserIpAddress)).AsString(255).Nullable()
            .WithColumn(nameof(HalkBankPosOrder.UserAgent)).AsString(255).Nullable()
            .WithColumn(nameof(HalkBankPosOrder.Installment)).AsInt32().Nullable()
            .WithColumn(nameof(HalkBankPosOrder.TotalAmount)).AsDecimal().Nullable()
            .WithColumn(nameof(HalkBankPosOrder.PaymentAmount)).AsDecimal().Nullable()
            .WithColumn(nameof(HalkBankPosOrder.BankErrorMessage)).AsString(255).Nullable()
            .WithColumn(nameof(HalkBankPosOrder.StatusId)).AsInt32().Nullable()
            .WithColumn(nameof(HalkBankPosOrder.BankRequest)).AsString(int.MaxValue).Nullable()
            .WithColumn(nameof(HalkBankPosOrder.BankResponse)).AsString(int.MaxValue).Nullable()
            .WithColumn(nameof(HalkBankPosOrder.PaymentInfo)).AsString(int.MaxValue).Nullable()
            .WithColumn(nameof(HalkBankPosOrder.RefundRequest)).AsString(int.MaxValue).Nullable()
            .WithColumn(nameof(HalkBankPosOrder.RefundResponse)).AsString(int.MaxValue).Nullable()
            .WithColumn(nameof(HalkBankPosOrder.PaymentResultSession)).AsGuid().Nullable()
            .WithColumn(nameof(HalkBankPosOrder.PaidDate)).AsDateTime().Nullable()
            .WithColumn(nameof(HalkBankPosOrder.CreateDate)).AsDateTime().NotNullable();
    }

    #endregion
}
