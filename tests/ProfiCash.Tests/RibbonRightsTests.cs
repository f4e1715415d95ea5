/*
 * Checks the ribbon's access rules against the native backend: a user whose profile holds three
 * grants, and then the user "master", each get a permitted-control list from the access control
 * service, and that list is applied to a hand-built tree of items. Each item's constructor links
 * it into its parent's Children, and Apply walks the tree through those Children. The expectations
 * cover a granted button, an ungranted one that is shown but disabled, a group that is enabled
 * while only some of its children are granted, and an unlicensed group that stays hidden for both
 * users.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Caliburn.Micro;
using ProfiCash.Common;
using ProfiCash.Common.Enums;
using ProfiCash.Interfaces.Models;
using ProfiCash.Interfaces.Services;
using ProfiCash.Interfaces.ViewModels.Ribbon;
using ProfiCash.Models;
using ProfiCash.ViewModels.Ribbon;
using Xunit;

namespace ProfiCash.Tests
{
    /// <summary>
    /// The rules by which the main program's ribbon shows and enables its items
    /// (RibbonViewModel.ManageUserAccess): the licence decides what is shown, the rights of the
    /// user or of the user's profile what can be used. The ribbon's own items are WPF types, so
    /// the test hangs its own items into the same rules.
    /// </summary>
    [Collection("Native backend")]
    public class RibbonRightsTests : BackendServiceTests
    {
        public RibbonRightsTests()
        {
            // Points Caliburn.Micro's static lookup at this test's backend services, so code that
            // resolves services through IoC sees the same instances the test fills.
            IoC.GetInstance = services.GetInstance;
        }

        [Fact]
        public void ItemsShowByLicence_AndWorkByTheProfilesRights_WhileMasterMayUseAll()
        {
            var users = (IUserService)services.GetInstance(typeof(IUserService), null);
            var access = (IAccessControlService)services.GetInstance(typeof(IAccessControlService), null);
            var berg = new User { FrmNr = 1, UserValue = "Berg", Profil_M = "Buchhaltung" };
            users.Update(berg);
            // The profile is stored as a user record of its own, under the name that Berg's
            // Profil_M refers to; the rights below go to this profile, not to Berg.
            users.Update(new User { FrmNr = 1, UserValue = "Buchhaltung", User_Art = "M" });
            foreach (var granted in new[] { FunctionIDs.TransactionOverviewButton, FunctionIDs.DepotinformationButton, FunctionIDs.ManageUsersButton })
            {
                // Each grant is keyed by the profile name and the string form of the function ID's
                // Guid.
                access.add(access.create(AccessType.Profile, "Buchhaltung", granted.ToString()));
            }

            var page = new Item(null, FunctionIDs.AccountInfoPage);
            var accountInfo = new Item(page, FunctionIDs.AccountInfoPageGroup);
            var overview = new Item(accountInfo, FunctionIDs.TransactionOverviewButton);
            var balances = new Item(accountInfo, FunctionIDs.AccountBalancesButton);
            var sums = new Item(accountInfo, FunctionIDs.TransactionSumsSubItem);
            var perDay = new Item(sums, FunctionIDs.TransactionsSumPerDayButton);
            var depotGroup = new Item(page, FunctionIDs.DepotinformationPageGroup, ModuleLicenseFlag.WP);
            var depot = new Item(depotGroup, FunctionIDs.DepotinformationButton);
            var manageUsers = new Item(accountInfo, FunctionIDs.ManageUsersButton);

            // Berg gets nothing of his own, so whatever is enabled here comes through the profile.
            Apply(page, access.GetPermittedControls(berg));

            Assert.True(overview.IsVisible && overview.IsEnabled);
            // Shown because nothing licenses it away, but disabled because no grant covers it.
            Assert.True(balances.IsVisible && !balances.IsEnabled);
            // Neither the sub-item nor its only button is granted.
            Assert.False(perDay.IsEnabled || sums.IsEnabled);
            Assert.False(manageUsers.IsEnabled);
            Assert.True(accountInfo.IsVisible && accountInfo.IsEnabled && page.IsVisible);
            // The securities module is not licensed: its group and button stay hidden, granted or not.
            Assert.False(depot.IsVisible || depotGroup.IsVisible);

            // This user has no records or grants set up at all.
            Apply(page, access.GetPermittedControls(new User { FrmNr = 1, UserValue = "master" }));

            Assert.True(balances.IsEnabled && perDay.IsEnabled && sums.IsEnabled && manageUsers.IsEnabled);
            Assert.False(depot.IsVisible);
        }

        private static void Apply(IRibbonBaseItemViewModel root, IEnumerable<string> permittedControls)
        {
            // The set makes lookups by control cheap, and the lambda tells the walk how to reach
            // each Item's children.
            RibbonAccess.Apply(root, x => ((Item)x).Children, new HashSet<string>(permittedControls));
        }

        /// <summary>A ribbon entry with its children.</summary>
        private sealed class Item : IRibbonBaseItemViewModel, IRibbonItemWithChildrenViewModel
        {
            public Item(Item parent, Guid id, ModuleLicenseFlag requiredLicense = ModuleLicenseFlag.None)
            {
                Parent = parent;
                ID = id;
                RequiredLicense = requiredLicense;
                // The root has no parent and is not added anywhere; it is passed to Apply
                // directly.
                parent?.Children.Add(this);
            }

            public string Caption => ID.ToString();
            public string Tooltip => null;
            public IRibbonBaseItemViewModel Parent { get; }
            public Guid ID { get; }
            public bool IsVisible { get; set; }
            public bool IsEnabled { get; set; }
            public string ContentTemplateResourceKey { get; set; }
            public string UniqueName => ID.ToString("N");
            public Func<bool> VisibilityUpdateFunc { get; set; }
            public ModuleLicenseFlag RequiredLicense { get; set; }
            public ObservableCollection<IRibbonBaseItemViewModel> Children { get; } = new ObservableCollection<IRibbonBaseItemViewModel>();
        }
    }
}
