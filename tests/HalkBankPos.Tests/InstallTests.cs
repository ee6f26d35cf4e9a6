/*
 * These tests check what installing and uninstalling the plug-in leave in the store: tables,
 * settings, localized texts, the scheduled task and the queued notification mails. They also run
 * the licence task twice. Install results are read from this class's shared store. Uninstall runs
 * on a separate store of its own, so the install checks are not disturbed.
 */
using Microsoft.Data.Sqlite;
using Nop.Core;
using Nop.Plugin.Payments.HalkBankPos;
using Nop.Services.Common;
using Nop.Services.Configuration;
using Nop.Services.Localization;
using Nop.Services.Messages;
using Nop.Services.ScheduleTasks;

namespace HalkBankPos.Tests;

/// <summary>Install and uninstall as the store program runs them, and the daily licence task</summary>
public class InstallTests(StoreFixture store) : IClassFixture<StoreFixture>
{
    [Fact]
    public async Task Install_creates_tables_settings_texts_task_and_mail()
    {
        var connection = store.Get<SqliteConnection>();
        // The list of tables is read straight from SQLite's catalogue. The test only needs the
        // plug-in's three tables to be among them.
        using var command = new SqliteCommand("SELECT name FROM sqlite_master WHERE type = 'table'", connection);
        var tables = new List<string>();
        using (var reader = command.ExecuteReader())
            while (reader.Read())
                tables.Add(reader.GetString(0));
        Assert.Subset(tables.ToHashSet(), new HashSet<string> { "HalkBankPosOrder", "HalkBankInstallment", "HalkBankCategoryInstallment" });

        Assert.Equal("YOUR_STORE_KEY", store.Get<ISettingService>().GetSettingByKey<string>("HalkBankPosSettings.StoreKey"));

        var localization = store.Get<ILocalizationService>();
        // Every installed language must carry the same menu title.
        foreach (var language in await store.Get<ILanguageService>().GetAllLanguagesAsync())
            Assert.Equal("Halk Bankası", await localization.GetResourceAsync("Plugin.Payments.HalkBankPos.Admin.Menu.Title", language.Id));

        var task = await store.Get<IScheduleTaskService>().GetTaskByTypeAsync(HalkBankPosDefault.SynchronizationTask);
        // The task interval is set in seconds, and 24 * 60 * 60 = 86400 means one run a day.
        Assert.Equal(24 * 60 * 60, task.Seconds);
        Assert.Contains(await store.Get<IQueuedEmailService>().GetAllQueuedEmailsAsync(), m => m.Subject.Contains("installation notification"));
    }

    [Fact]
    public async Task Uninstall_removes_settings_and_texts_and_queues_mail()
    {
        // A second store is used for uninstalling, so the plug-in stays installed in the store
        // that the other tests of this class share.
        using var other = new StoreFixture();
        // Uninstalling redirects to /Admin, and that redirect is what the next line checks.
        var response = await other.Client().PostAsync("Admin/Plugin/Uninstall", StoreFixture.Form(("systemName", HalkBankPosDefault.SystemName)));
        Assert.Equal("/Admin", response.Headers.Location!.OriginalString);

        Assert.Null(other.Get<ISettingService>().GetSettingByKey<string>("HalkBankPosSettings.StoreKey"));
        // After uninstall the resource lookup returns the key itself, which shows that the text
        // was removed.
        Assert.Equal("Plugin.Payments.HalkBankPos.Admin.Menu.Title",
            await other.Get<ILocalizationService>().GetResourceAsync("Plugin.Payments.HalkBankPos.Admin.Menu.Title"));
        Assert.Contains(await other.Get<IQueuedEmailService>().GetAllQueuedEmailsAsync(), m => m.Subject.Contains("uninstall notification"));
    }

    [Fact]
    public async Task Licence_task_saves_nothing_when_refused_and_tries_again_next_run()
    {
        var task = await store.Get<IScheduleTaskService>().GetTaskByTypeAsync(HalkBankPosDefault.SynchronizationTask);
        var admin = store.Client();
        // Running the task twice shows that a refused licence leaves the same empty state each
        // time, so the next run tries again.
        for (var run = 0; run < 2; run++)
        {
            // The success time is cleared before each run. The check after the run can then only
            // pass if this run set it.
            task.LastSuccessUtc = null;
            await admin.PostAsync("Admin/ScheduleTask/RunNow", StoreFixture.Form(("type", HalkBankPosDefault.SynchronizationTask)));
            Assert.NotNull(task.LastSuccessUtc);
            // A refused licence leaves the licence number empty and the store's licence attribute
            // at 0.
            Assert.True(string.IsNullOrEmpty((await store.SettingsAsync()).NopCommerceNumber));
            var currentStore = await store.Get<IStoreContext>().GetCurrentStoreAsync();
            Assert.Equal(0, await store.Get<IGenericAttributeService>().GetAttributeAsync<int>(currentStore, "HalkBankPos.LicenceId"));
        }
        // The lookup must return the very object fetched earlier. Only then does the local task
        // reflect what the runs wrote.
        Assert.Same(task, await store.Get<IScheduleTaskService>().GetTaskByTypeAsync(HalkBankPosDefault.SynchronizationTask));
    }
}
