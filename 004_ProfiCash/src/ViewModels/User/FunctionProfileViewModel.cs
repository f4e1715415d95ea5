/*
 * Lets the user edit which menu functions a menu profile (standalone mode) or a single user
 * (dialog mode) may open, and saves the result as access-control records. LoadData reads the
 * function tree, fills the profile or user list and the template list, and calls BuildMenuTree.
 * BuildMenuTree turns the tree into Page nodes holding Menu children, each marked allowed when a
 * stored record exists for its key. Edits come from the double-click toggle, select or unselect
 * all, templates applied by Vorbelegen, and the split flag; page change events feed CheckDirty.
 * SaveData then adds records for newly allowed menus and deletes records for disallowed ones, and
 * rebuilds the tree.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Caliburn.Micro;
using DevExpress.Xpf.CodeView;
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.LayoutControl;
using Dock = System.Windows.Controls.Dock;
using ProfiCash.Common;
using ProfiCash.Common.Attributes;
using ProfiCash.Common.Resources;
using ProfiCash.Interfaces;
using ProfiCash.Interfaces.Common;
using ProfiCash.Interfaces.Models;
using ProfiCash.Interfaces.Services;
using ProfiCash.Interfaces.Services.Base;
using ProfiCash.Interfaces.ViewModels.Base;
using ProfiCash.Interfaces.ViewModels.User;
using ProfiCash.ViewModels.Base;

namespace ProfiCash.ViewModels.User
{
    [IoCRegistration(typeof(IFunctionProfileViewModel), IoCInstantiationType.InstancePerDependency)]
    public class FunctionProfileViewModel : DockingViewModel, IFunctionProfileViewModel
    {
        #region properties
        /// <summary>
        /// True by default from the constructor. ShowFunctionProfileDialog sets it to false. When
        /// true the model works on profiles (Profilelist, AccessType.Profile); when false it works
        /// on one user (Userlist, AccessType.UserDefinition).
        /// </summary>
        public bool Standalone { get; set; }
        /// <summary>
        /// DoClear sets this to false and then to true, so a change notification fires even when
        /// the value was already true.
        /// </summary>
        private bool isTexteditFocused = false;
        public bool IsTexteditFocused
        {
            get { return isTexteditFocused; }
            set { Set(ref isTexteditFocused, value); }
        }
        /// <summary>
        /// A change also raises notifications for the two visibility properties, because both are
        /// computed from this flag.
        /// </summary>
        private bool isMenuprofilEditable = false;
        public bool IsMenuprofilEditable
        {
            get { return isMenuprofilEditable; }
            set
            {
                if (Set(ref isMenuprofilEditable, value))
                {
                    RaisePropertyChanged(() => IsMprofilEditVisible);
                    RaisePropertyChanged(() => IsMprofilListVisible);
                }
            }
        }


        /// <summary>
        /// Edit is visible only when the profile is editable and Standalone is true. List is
        /// visible only when it is not editable and Standalone is true. Example: Standalone true
        /// and editable false gives Edit false and List true. Outside standalone mode both are
        /// false.
        /// </summary>
        public bool IsMprofilEditVisible => !(IsMenuprofilEditable==false || !Standalone);
        public bool IsMprofilListVisible => !(IsMenuprofilEditable == true || !Standalone);

        public string UserId { get; set; }
        public AccessType Type { get; set; }
        /// <summary>
        /// While SplitErlaubt is true, menus whose key appears in this array are disabled and
        /// forced to not allowed.
        /// </summary>
        private string[] SplitRelatedFunctions = new string[0];
        /// <summary>
        /// Holds the split value as loaded or last saved. CheckDirty compares SplitErlaubt against
        /// it, so it must be reset whenever a new record is loaded or saved.
        /// </summary>
        private bool splitErlaubtOrg;
        private bool splitErlaubt = false;
        public bool SplitErlaubt
        {
            get { return splitErlaubt; }
            // On a real change, every menu rejected by isMenuEnabled loses IsAllowed. Turning the
            // flag back off does not re-allow those menus. CheckDirty then re-evaluates the dirty
            // state.
            set
            {
                if (Set(ref splitErlaubt, value))
                {
                    foreach (Page page in Pages)
                    {
                        foreach (Menu child in page.Children)
                        {
                            if (!isMenuEnabled(child))
                                child.IsAllowed = false;
                        }
                    }
                    CheckDirty();
                    IsSelected = true;
                }
            }
        }

        public IEnumerable<IColumnInfo> Columns { get; set; }

        /// <summary>
        /// Maps a page name to its functions. Item1 (a Guid) becomes Menu.Key through ToString, and
        /// Item2 becomes the menu name. LoadData fills it, and BuildMenuTree needs it before it
        /// runs.
        /// </summary>
        private Dictionary<string, List<Tuple<Guid, string, string>>> functionTree;

        /// <summary>
        /// Returns the selected page if there is one, otherwise the selected menu. Each setter
        /// clears the other backing field, so at most one of them is non-null. Values that are
        /// neither a Page nor a Menu, including null, are ignored.
        /// </summary>
        public object SelectedItem
        {
            get
            {
                if (selectedPage != null)
                    return selectedPage;
                return selectedMenu;
            }
            set
            {
                if (value is Page)
                {
                    SelectedPage = (Page)value;
                    RaisePropertyChanged(() => SelectedItem);
                }
                if (value is Menu)
                {
                    SelectedMenu = (Menu)value;
                    RaisePropertyChanged(() => SelectedItem);
                }
            }
        }
        private Page selectedPage;
        public Page SelectedPage
        {
            get
            {
                return selectedPage;
            }
            set
            {
                Set(ref selectedPage, value);
                // The backing field is cleared directly, so no change notification is raised for
                // SelectedMenu.
                selectedMenu = null;
            }
        }
        private Menu selectedMenu;
        public Menu SelectedMenu
        {
            get
            {
                return selectedMenu;
            }
            set
            {
                Set(ref selectedMenu, value);
                // Clears the page selection without a notification, mirroring SelectedPage.
                selectedPage = null;
            }

        }
        private ObservableCollection<Page> pages;
        public ObservableCollection<Page> Pages
        {
            get { return pages; }
            set { Set(ref pages, value); }
        }

        private ObservableCollection<IUser> userlist;
        public ObservableCollection<IUser> Userlist { get => userlist; set => Set(ref userlist, value); }

        private ObservableCollection<string> profilelist;
        public ObservableCollection<string> Profilelist { get => profilelist; set => Set(ref profilelist, value); }

        private string currentTemplate;
        public string CurrentTemplate
        {
            get { return currentTemplate; }
            set
            {
                // Only a real change applies the template. Picking the same template twice does
                // nothing.
                if (Set(ref currentTemplate, value))
                {
                    OnCurrentTemplateChanged();
                }
            }
        }

        /// <summary>
        /// Copies the chosen template's permissions onto the existing tree and marks the form
        /// dirty, because the allowed flags now differ from the stored records.
        /// </summary>
        private void OnCurrentTemplateChanged()
        {
            Vorbelegen(CurrentTemplate, Type);
            RaisePropertyChanged(() => Pages);
            IsDirty = true;
        }

        private ObservableCollection<string> templateList;
        public ObservableCollection<string> TemplateList { get => templateList; set => Set(ref templateList, value); }

        private IUser currentUser;
        /// <summary>
        /// Choosing another user counts as an unsaved change.
        /// </summary>
        public IUser CurrentUser { get => currentUser; set { if (Set(ref currentUser, value)) IsDirty = true; } }

        private string currentProfile;
        public string CurrentProfile
        {
            get { return currentProfile; }
            set
            {
                if (Set(ref currentProfile, value))
                {
                    OnCurrentProfileChanged();
                }
            }
        }

        /// <summary>
        /// Keeps UserId in step with the selected profile. The tree is rebuilt only in standalone
        /// mode and only for a name already in Profilelist. Any other name keeps the current
        /// allowed flags, and SaveData later writes them under that name. The form is marked dirty
        /// even when UserId did not change.
        /// </summary>
        private void OnCurrentProfileChanged()
        {
            if (UserId != currentProfile)
            {
                UserId = currentProfile;
                if (Standalone && Profilelist.Contains(UserId))
                {
                    BuildMenuTree(UserId, Type);
                }
            }
            IsDirty = true;
        }

        private DelegateCommand<RowDoubleClickEventArgs> rowDoubleClickCommand = null;
        public DelegateCommand<RowDoubleClickEventArgs> RowDoubleClickCommand
        {
            get
            {
                // Created lazily on first access and always executable.
                return rowDoubleClickCommand ?? (rowDoubleClickCommand = new DelegateCommand<RowDoubleClickEventArgs>(e =>
                {
                    DoRowDouble1Click(e);
                }, e => true));
            }
        }
        /// <summary>
        /// Only double-clicks on a row act. A menu has its flag flipped. A page sets all its
        /// children to true if any child is not allowed, otherwise to false. Example: [true, false,
        /// true] becomes all true, and [true, true] becomes all false.
        /// </summary>
        private void DoRowDouble1Click(RowDoubleClickEventArgs e)
        {
            if (e.HitInfo.InRow)
            {
                if (selectedMenu != null)
                {
                    selectedMenu.IsAllowed = !selectedMenu.IsAllowed;
                }
                if (selectedPage != null)
                {
                    bool set = selectedPage.Children.FirstOrDefault(i => !i.IsAllowed) != null;
                    foreach (Menu item in selectedPage.Children)
                    {
                        item.IsAllowed = set;
                    }
                }
            }
        }

        private bool showLoadingPanel = false;
        /// <summary>
        /// Raises a notification on every assignment, even when the value is unchanged.
        /// </summary>
        public bool ShowLoadingPanel { get => showLoadingPanel; set { showLoadingPanel = value; RaisePropertyChanged(() => ShowLoadingPanel); } }

        #endregion

        #region private fields
        private IAccessControlService accessControlService;
        private IUserService userService;
        private IVkuService vkuService;
        private INavigationService navigationService;
        #endregion

        #region private methods
        /// <summary>
        /// With no userId this returns the logged-in user. Otherwise it looks up the record by key
        /// within the logged-in user's FrmNr. Callers check the lookup result for null.
        /// </summary>
        private IUser getUser(string userId = null, ProfileType profileType = ProfileType.User)
        {
            var user = userService.GetCurrentUser();
            if (userId == null)
                return user;
            return userService.GetByPK(profileType, user.FrmNr, userId);
        }
        private void FillProfileBox(IUser user)
        {
            Profilelist.Clear();
            // Only records whose User_Art is "M" are listed, by their UserValue.
            var list = userService.GetProfiles(ProfileType.User).Where(x => x.User_Art == "M").Select(x => x.UserValue).ToArray();
            Profilelist.AddRange(list);
        }
        /// <summary>
        /// For user definitions the templates are records with an empty User_Art. For any other
        /// type they are the same "M" records as the profile list. The list is cleared before it is
        /// refilled, so entries are not duplicated.
        /// </summary>
        private void FillTemplateBox(AccessType type)
        {

            if (type == AccessType.UserDefinition)
            {
                var vorlageList = userService.GetProfiles(ProfileType.User).Where(x => x.User_Art == "").Select(x => x.UserValue).ToArray();
                TemplateList.Clear();
                TemplateList.AddRange(vorlageList);
            }
            else
            {
                var vorlageList = userService.GetProfiles(ProfileType.User).Where(x => x.User_Art == "M").Select(x => x.UserValue).ToArray();
                TemplateList.Clear();
                TemplateList.AddRange(vorlageList);
            }
        }
        #endregion

        #region public methods
        /// <summary>
        /// Resolves a view model and switches it out of standalone mode before InitFromModel. That
        /// order makes LoadData take the user branch with AccessType.UserDefinition. The model is
        /// then shown as a dialog.
        /// </summary>
        public static void ShowFunctionProfileDialog(string userid, UserViewModel caller = null)
        {
            if (IoC.Get<IFunctionProfileViewModel>() is FunctionProfileViewModel vm)
            {
                vm.Standalone = false;
                vm.InitFromModel(userid);
                vm.navigationService.ShowDialog(Captions.BackstageButton_EditMenuProfile, vm);
            }
                
        }
        #endregion

        #region dirty ?
        private bool isDirty;
        /// <summary>
        /// The setter is private. CheckDirty and LoadData also write the backing field directly,
        /// which raises no notification.
        /// </summary>
        public bool IsDirty
        {
            get { return isDirty; }
            private set { Set(ref isDirty, value); }
        }
        #endregion

        #region Dialogverwaltung
        private ICommand selectAllCommand;
        private ICommand unselectAllCommand;
        private ICommand clearCommand;
        private ICommand deleteCommand;
        private ICommand changeCommand;
        private ICommand saveCommand;

        #endregion

        /// <summary>
        /// Creates the collections here, so the later Clear and AddRange calls always have a list
        /// to work on. Standalone is true until a caller changes it.
        /// </summary>
        public FunctionProfileViewModel() : base(Captions.BackstageButton_EditMenuProfile)
        {
            Standalone = true;
            accessControlService = IoC.Get<IAccessControlService>();
            userService = IoC.Get<IUserService>();
            vkuService = IoC.Get<IVkuService>();
            navigationService = IoC.Get<INavigationService>();
            pages = new ObservableCollection<Page>();
            userlist = new ObservableCollection<IUser>();
            profilelist = new ObservableCollection<string>();
            templateList = new ObservableCollection<string>();
        }

        /// <summary>
        /// Column definitions: the allowed flag comes first, sorted ascending and given a star
        /// width. The name column has a fixed 80-pixel width.
        /// </summary>
        private void CreateColumns()
        {
            Columns = new List<ColumnInfo>()
            {
                new ColumnInfo
                {
                    FieldName = "IsAllowed",
                    Header = Captions.Fpr_erlaubt,
                    SortIndex = 0,
                    SortOrder = DevExpress.Data.ColumnSortOrder.Ascending,
                    ReadOnly = true,
                    EditSettingsHorizontalAlignment = DevExpress.Xpf.Editors.Settings.EditSettingsHorizontalAlignment.Default,
                    HorizontalHeaderContentAlignment = System.Windows.HorizontalAlignment.Left,
                    Width = new GridColumnWidth(40,GridColumnUnitType.Star),
                    MinWidth=40,
                    
                },
                new ColumnInfo
                {
                    FieldName = "Name",
                    Header = Captions.Fpr_Tree_Header,
                    SortIndex = -1,
                    SortOrder = DevExpress.Data.ColumnSortOrder.None,
                    ReadOnly = true,
                    EditSettingsHorizontalAlignment = DevExpress.Xpf.Editors.Settings.EditSettingsHorizontalAlignment.Default,
                    HorizontalHeaderContentAlignment = System.Windows.HorizontalAlignment.Left,
                    Width = new GridColumnWidth(80, GridColumnUnitType.Pixel),
                    MinWidth=40
                },
            };
        }

        /// <summary>
        /// Applies a template: reads the permission records stored for userId and type, and sets
        /// each existing menu's IsAllowed by whether a record with its key exists. Menu.ac is left
        /// untouched, so SaveData still compares against the edited profile's own records.
        /// Dictionary.Add throws if two records share a Control_Id.
        /// </summary>
        private void Vorbelegen(string userId, AccessType type)
        {

            Dictionary<string, IAccessControl> cshtml = new Dictionary<string, IAccessControl>();
            IEnumerable<IAccessControl> permissions = accessControlService.GetPermissions(userId, type);

            foreach (IAccessControl ac in permissions)
            {
                cshtml.Add(ac.Control_Id, ac);
            }

            foreach (Page page in Pages)
            {
                foreach (Menu menu in page.Children)
                {
                    if (cshtml.ContainsKey(menu.Key))
                    {
                        menu.IsAllowed = true;
                    }
                    else
                    {
                        menu.IsAllowed = false;
                    }
                }
            }

            // The template's split setting is copied as well. The baseline is then reset to it, so
            // CheckDirty does not count the split value alone as a change.
            IUser user = getUser(userId, ProfileType.User);
            SplitErlaubt = user.Split_erl;
            splitErlaubtOrg = splitErlaubt;
        }

        /// <summary>
        /// Example: with SplitErlaubt false every menu is enabled, whatever its key.
        /// </summary>
        private bool isMenuEnabled(Menu menu)
        {
            // With split allowed, menus whose key is in SplitRelatedFunctions are disabled.
            return (!SplitErlaubt) || (!SplitRelatedFunctions.Contains(menu.Key));
        }

        /// <summary>
        /// Rebuilds the whole tree: pages are cleared first, permissions are indexed by Control_Id,
        /// and each functionTree key becomes a Page with one Menu per entry. Each Menu keeps its
        /// stored record in ac, and SaveData later uses that to decide between adding and deleting.
        /// IsEnabled is computed from the current SplitErlaubt, so that flag must be set before
        /// this call.
        /// </summary>
        private void BuildMenuTree(string userId, AccessType type)
        {
            Dictionary<string, IAccessControl> cshtml = new Dictionary<string, IAccessControl>();
            IEnumerable<IAccessControl> permissions = accessControlService.GetPermissions(userId, type);
            pages.Clear();

            foreach (IAccessControl ac in permissions)
            {
                cshtml.Add(ac.Control_Id, ac);
            }
            if (pages.Count >= 0)
            {
                foreach (string pageName in functionTree.Keys)
                {
                    Page page = new Page { Name = pageName };
                    page.Children = new ObservableCollection<Menu>();
                    // Page changes are routed to CheckDirty, which lets edits inside the tree mark
                    // the form dirty.
                    page.PropertyChanged += Page_PropertyChanged;
                    foreach (var value in functionTree[pageName])
                    {
                        Menu menu = new Menu();
                        menu.parent = page;
                        menu.Name = value.Item2;
                        menu.Key = value.Item1.ToString();
                        menu.IsEnabled = isMenuEnabled(menu);
                        if (cshtml.ContainsKey(menu.Key))
                        {
                            menu.ac = cshtml[menu.Key];
                            menu.IsAllowed = true;
                        }
                        else
                        {
                            menu.IsAllowed = false;
                        }
                        page.Children.Add(menu);
                    }
                    Pages.Add(page);
                }
                // A loaded tree makes the profile editable, which also switches the visibility
                // properties.
                IsMenuprofilEditable = true;
            }
        }

        /// <summary>
        /// Once dirty, the form stays dirty until LoadData, DoSave or DoClear resets it. A split
        /// difference sets the field without notification. Otherwise the state is recomputed from
        /// whether any page reports IsDirty.
        /// </summary>
        private void CheckDirty()
        {
            if(splitErlaubt != splitErlaubtOrg)
            {
                isDirty = true;
            }
            if(!isDirty)
            {
                var dirtyPage = pages.FirstOrDefault(p => p.IsDirty);
                IsDirty = (dirtyPage != null);
            }

        }

        private void Page_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            CheckDirty();
        }

        /// <summary>
        /// The function tree is read first because BuildMenuTree needs it. Standalone mode picks
        /// the requested profile, or the first one when userId is empty. The match can be null when
        /// the name is not in the list. User mode selects the matching user from the logged-in
        /// user's FrmNr. The split flag and its baseline are set before the final BuildMenuTree,
        /// which uses the passed type.
        /// </summary>
        public void LoadData(string userId, AccessType type)
        {
            functionTree = accessControlService.GetFunctionTree();

            IUser user = getUser();

            TemplateList.Clear();

            if (Standalone)
            {
                FillProfileBox(user);

                // Setting CurrentProfile runs OnCurrentProfileChanged, which may already build the
                // tree once before the final BuildMenuTree below.
                if (string.IsNullOrEmpty(userId))
                {
                    UserId = Profilelist.FirstOrDefault();
                    CurrentProfile = UserId;
                }
                else
                {
                    UserId = Profilelist.FirstOrDefault(x => x == userId);
                    CurrentProfile = UserId;
                }
                userId = UserId;
                user = getUser(userId,ProfileType.User);
                // A profile with no stored record starts with split disallowed.
                if (user != null)
                    SplitErlaubt = user.Split_erl;
                else
                    SplitErlaubt = false;
                splitErlaubtOrg = splitErlaubt;
                FillTemplateBox(AccessType.Profile);
            }
            else
            {
                Userlist.Clear();
                Userlist.AddRange(userService.GetUsers(user.FrmNr));
                CurrentUser = Userlist.FirstOrDefault(x => x.UserValue == userId);
                UserId = CurrentUser.UserValue;
                userId = UserId;
                SplitErlaubt = CurrentUser.Split_erl;
                splitErlaubtOrg = splitErlaubt;
                FillTemplateBox(AccessType.UserDefinition);
            }

            // Type must be stored before the tree is built, because SaveData and later rebuilds
            // read it.
            Type = type;
            BuildMenuTree(userId, type);
            isDirty = false; //durch setzen der Menübäume ist das dirty Flag gesetzt worden
        }

        /// <summary>
        /// Returns false and shows a message when the name is empty. It also refuses in standalone
        /// mode when the name belongs to a record that is not an "M" profile. A new name is refused
        /// when it is "master" or an existing profile name for Type. Otherwise a record is created
        /// in the logged-in user's FrmNr, with User_Art chosen by type.
        /// </summary>
        private bool SaveData(string userId, AccessType type)
        {
            var mainWindowViewModel = IoC.Get<INavigationService>();

            if (string.IsNullOrEmpty(userId))
            {
                mainWindowViewModel.ShowMessageBox(Captions.Fpr_Msg1, Captions.Fpr_Fehler, MessageBoxButton.OK, MessageBoxImage.Hand, MessageBoxResult.OK);
                return false;
            }
            IUser user = getUser(userId, ProfileType.User);
            if (Standalone && user != null && user.User_Art != "M")
            {
                mainWindowViewModel.ShowMessageBox(Captions.Fpr_Msg2, Captions.Fpr_Fehler, MessageBoxButton.OK, MessageBoxImage.Hand, MessageBoxResult.OK);
                return false;
            }

            // Reaching this branch means no record exists yet for userId, so one is created before
            // the access records that reference it are written.
            if (user == null)
            {
                if (userId == "master" || accessControlService.GetProfileNames(Type).Any(x => x == userId))
                {
                    mainWindowViewModel.ShowMessageBox(Captions.Fpr_Msg2, Captions.Fpr_Fehler, MessageBoxButton.OK, MessageBoxImage.Hand, MessageBoxResult.OK);
                    return false;
                }

                user = userService.Create();
                user.FrmNr = userService.GetCurrentUser().FrmNr; ;
                user.UserValue = userId;
                if (type == AccessType.Profile)
                    user.User_Art = "M";
                else
                    user.User_Art = string.Empty;
                user.Split_erl = SplitErlaubt;
                user.Passwort = "PROFILE_PASSWORD_PLACEHOLDER";
                bool result = userService.Update(ProfileType.User, user);
                splitErlaubtOrg = splitErlaubt;
            }
            else if (user.Split_erl != SplitErlaubt)
            {
                user.Split_erl = SplitErlaubt;
                userService.Update(ProfileType.User, user);
            }
            // Writes only the differences. Allowed with no stored record adds one, not allowed
            // with a stored record deletes it, and all other menus are left alone. Example:
            // allowed with ac set produces no call.
            foreach (Page page in Pages)
            {
                foreach (Menu child in page.Children)
                {
                    if (child.IsAllowed == true)
                    {
                        if (child.ac == null)
                        {
                            IAccessControl ac = accessControlService.create(type, userId, child.Key);
                            accessControlService.add(ac);
                        }
                    }
                    else
                    {
                        if (child.ac != null)
                        {
                            accessControlService.delete(child.ac);
                        }
                    }
                }
            }

            // If the record still cannot be found after saving, the screen reloads fully so the
            // menus pick up the new access records; otherwise the menu tree is rebuilt from the
            // stored records and the name lists are refreshed.
            if (getUser(userId) == null)
            {
                LoadData(userId, type);
            }
            else
            {
                BuildMenuTree(userId, type);
                FillProfileBox(user);
                FillTemplateBox(type);
            }
            return true;
        }

        public void AbortLoading()
        {
        }

        /// <summary>
        /// Null becomes an empty string, so standalone LoadData falls back to the first profile.
        /// The access type follows Standalone.
        /// </summary>
        public void InitFromModel(string t = "")
        {
            LoadData(t ?? "", Standalone ? AccessType.Profile : AccessType.UserDefinition);
        }

        public ICommand SelectAllCommand
        {
            get { return selectAllCommand ?? (selectAllCommand = new DelegateCommand(DoSelectAll, () => true)); }
        }

        /// <summary>
        /// Sets every menu to allowed, including menus disabled by the split rule.
        /// </summary>
        private void DoSelectAll()
        {
            foreach (Page page in Pages)
            {
                foreach (Menu child in page.Children)
                {
                    child.IsAllowed = true;
                }
            }
        }

        public ICommand UnselectAllCommand
        {
            get { return unselectAllCommand ?? (unselectAllCommand = new DelegateCommand(DoUnselectAll, () => true)); }
        }

        private void DoUnselectAll()
        {
            foreach (Page page in Pages)
            {
                foreach (Menu child in page.Children)
                {
                    child.IsAllowed = false;
                }
            }
        }

        public ICommand ClearCommand
        {
            get { return clearCommand ?? (clearCommand = new DelegateCommand(DoClear, () => true)); }
        }

        /// <summary>
        /// When dirty, the user is first offered a save. If no main window is resolved, the
        /// null-conditional result is never Yes, so nothing is saved. Every property is then reset.
        /// Because those setters can mark the form dirty, IsDirty is cleared last.
        /// </summary>
        private void DoClear()
        {
            if (IsDirty)
            {
                var mainWindowViewModel = IoC.Get<IMainWindowViewModel>();
                if (MessageBoxResult.Yes == mainWindowViewModel?.ShowSaveMessage())
                {
                    DoSave();
                }
            }

            IsMenuprofilEditable = false;
            CurrentProfile = null;
            CurrentUser = null;
            CurrentTemplate = null;
            SplitErlaubt = false;
            splitErlaubtOrg = false;
            IsTexteditFocused = false;
            // The false-then-true sequence makes the view receive a focus change even when the
            // flag was already true.
            IsTexteditFocused = true;
            foreach (Page page in pages)
            {
                foreach (Menu child in page.Children)
                {
                    // Dropping the stored records means that a later save treats every allowed
                    // menu as new.
                    child.ac = null;
                }
                // Passing through true ensures the page ends at false with a change raised.
                page.IsAllowed = true;
                page.IsAllowed = false;
            }
            IsDirty = false;
        }

        /// <summary>
        /// Returns true only when errmsg stays empty. A non-editable profile sets Fpr_Msg3. Any
        /// user of the company whose Profil_M equals CurrentProfile makes All return false and sets
        /// Fpr_Msg4, which replaces Fpr_Msg3.
        /// </summary>
        private bool CheckCanDelete(out string errmsg)
        {
            var IUserService = IoC.Get<IUserService>();
            var frmnr = getUser().FrmNr;
            errmsg = string.Empty;
            if (!IsMenuprofilEditable)
            {
                errmsg = Captions.Fpr_Msg3;
            }
            IUser lastUser = null;
            if (!IUserService.GetUsers(frmnr).All(user => { lastUser = user; return user.Profil_M != CurrentProfile; }))
            {
                errmsg = Captions.Fpr_Msg4;
            }
            return errmsg == string.Empty;
        }
        /// <summary>
        /// Used as the command's CanExecute, so the message is discarded.
        /// </summary>
        private bool CanDelete()
        {
            string msg = string.Empty;
            return CheckCanDelete(out msg);
        }
        public ICommand DeleteCommand
        {
            get { return deleteCommand ?? (deleteCommand = new DelegateCommand(DoDelete, CanDelete)); }
        }

        /// <summary>
        /// Runs the check again, since the state can change after CanExecute was evaluated. It then
        /// asks for confirmation and deletes every stored access record in the tree. Standalone
        /// mode deletes the profile and its vku entry and selects the first remaining profile. User
        /// mode deletes the selected user, reloads the user list and rebuilds the tree for the
        /// first user.
        /// </summary>
        private void DoDelete()
        {
            var mainWindowViewModel = IoC.Get<IMainWindowViewModel>();
            string msg = string.Empty;
            if (!CheckCanDelete(out msg))
            { 
                mainWindowViewModel.ShowMessageBox(msg, Captions.Fpr_Msg5, MessageBoxButton.OK, MessageBoxImage.Hand, MessageBoxResult.OK);
                return;
            }
            if (MessageBoxResult.Yes == mainWindowViewModel?.ShowDeleteMessage())
            {
                foreach (Page page in Pages)
                {
                    foreach (Menu child in page.Children)
                    {
                        if (child.ac != null)
                        {
                            accessControlService.delete(child.ac);
                        }
                    }
                }
                if (Standalone)
                {
                    var profile = getUser(CurrentProfile, ProfileType.User);
                    if (profile != null)
                    {
                        userService.Delete(ProfileType.User, profile);
                        // A failed vku deletion shows a database error, but the user record has
                        // already been deleted.
                        if (!vkuService.DeleteUser(profile.UserValue))
                        {
                            IoC.Get<IMainWindowViewModel>().ShowDbUpdateErrorMessage();
                        }
                    }
                    FillProfileBox(getUser());
                    UserId = Profilelist.FirstOrDefault();
                    CurrentProfile = UserId;
                    FillTemplateBox(AccessType.Profile);
                }
                else
                {
                    if (!string.IsNullOrEmpty(CurrentUser?.UserValue))
                    {
                        var user = getUser(CurrentUser.UserValue,ProfileType.User);
                        if (user != null)
                        {
                            userService.Delete(ProfileType.User, user);
                            if (!vkuService.DeleteUser(user.UserValue))
                            {
                                IoC.Get<IMainWindowViewModel>().ShowDbUpdateErrorMessage();
                            }
                        }
                    }
                    var currentUser = userService.GetCurrentUser();
                    Userlist.Clear();
                    Userlist.AddRange(userService.GetUsers(currentUser.FrmNr));
                    CurrentUser = Userlist.FirstOrDefault();
                    UserId = CurrentUser?.UserValue;
                    BuildMenuTree(UserId, Type);
                    FillTemplateBox(AccessType.UserDefinition);
                }
                RaisePropertyChanged(() => Pages);
                IsMenuprofilEditable = true;
            }
        }

        /// <summary>
        /// Returns false when the profile is not editable. Returns true when there are no
        /// non-master dfue entries, or no non-master user of the company uses CurrentProfile.
        /// Otherwise it returns false if a dfue's Firma+User string equals a user's FrmNr+UserValue
        /// string. Example: FrmNr 12 and UserValue "ab" give "12ab".
        /// </summary>
        private bool CheckCanChange()
        {
            var DfueService = IoC.Get<IDfueService>();
            var IUserService = IoC.Get<IUserService>();
            var frmnr = getUser().FrmNr;
            if (!IsMenuprofilEditable)
                return false;

            var dfues = DfueService.GetAll().Where(u => u.User != "master").ToArray();
            if (dfues.Length == 0)
                return true;

            var users = IUserService.GetUsers(frmnr).Where(user => user.Profil_M == CurrentProfile && user.UserValue != "master")
                                  .Select(user => user.FrmNr.ToString() + user.UserValue).ToArray();
            if (users.Length == 0)
                return true;

            foreach(var dfue in dfues)
            {
                string key = dfue.Firma + dfue.User;
                if (users.Contains(key))
                    return false;
            }
            return true;
        }

        public ICommand ChangeCommand
        {
            get { return changeCommand ?? (changeCommand = new DelegateCommand(DoChange, CheckCanChange)); }
        }

        /// <summary>
        /// Asks for a new identifier. The mask allows one alphanumeric character followed by up to
        /// 20 more, so 1 to 21 characters. Validation rejects any name that already has a user
        /// record. In standalone mode it also rejects existing profile names and "master".
        /// </summary>
        private void DoChange()
        {
            var inputDialogViewModel = IoC.Get<IInputDialogViewModel>();
            inputDialogViewModel.Label = Captions.Fpr_ID_eingeben;
            inputDialogViewModel.InputText = "";
            inputDialogViewModel.RegExMask = @"[a-zA-Z0-9][a-zA-Z0-9]{0,20}";
            inputDialogViewModel.ValidateFunc = (id, context) =>
            { 
                bool valid = getUser(id, ProfileType.User) == null;
                if(Standalone)
                {
                    if(valid  && accessControlService.GetProfileNames(Type).Any(x => x == id))
                    {
                        valid = false;
                    }
                    if(valid && id == "master")
                    {
                        valid = false;
                    }
                }
                if(!valid)
                {
                    IoC.Get<INavigationService>().ShowMessageBox(Captions.Fpr_Msg1, Captions.Fpr_Fehler, MessageBoxButton.OK, MessageBoxImage.Hand, MessageBoxResult.OK);
                }
                return valid;
            };
            var okButtonCommand = new DevExpress.Mvvm.UICommand()
            {
                Id = MessageBoxResult.OK,
                Caption = Captions.OkCaption,
                Command = inputDialogViewModel.OkCommand,
                IsDefault = true,
                IsCancel = false,
                AllowCloseWindow = true,
                Placement = Dock.Right,
            };
            var cancelButtonCommand = new DevExpress.Mvvm.UICommand()
            {
                Id = MessageBoxResult.Cancel,
                Caption = Captions.CancelCaption,
                Command = inputDialogViewModel.CancelCommand,
                IsDefault = false,
                IsCancel = true,
                AllowCloseWindow = true,
                Placement = Dock.Right,
            };
            var result = IoC.Get<IMainWindowViewModel>().ShowDialog(new List<DevExpress.Mvvm.UICommand> { okButtonCommand, cancelButtonCommand }, Captions.Fpr_ID_aendern, inputDialogViewModel);
            // Only an OK with a different name has an effect, and only in standalone mode. In user
            // mode the dialog result is not used further.
            if (result == MessageBoxResult.OK && inputDialogViewModel.InputText != CurrentProfile)
            {

                if(Standalone)
                { 
                    // Other listeners are told about the rename from CurrentProfile to the new
                    // name before CheckCanChange is evaluated again.
                    var globalChangeNotifyRegistry = IoC.Get<IGlobalChangeNotifyRegistry>();
                    globalChangeNotifyRegistry.RaisePropertyChanged("item", null, nameof(IAccessControl),
                                                                    CurrentProfile, CurrentProfile, inputDialogViewModel.InputText);
                    if(!CheckCanChange())
                    {
                        var mainWindowViewModel = IoC.Get<IMainWindowViewModel>();
                        mainWindowViewModel.ShowMessageBox(Captions.Fpr_Msg6, Captions.Fpr_Msg7, MessageBoxButton.OK, MessageBoxImage.Hand, MessageBoxResult.OK);
                        return;
                    }
                    foreach (Page page in Pages)
                    {
                        foreach (Menu child in page.Children)
                        {
                            // Each stored record is deleted under its old User_Id and added again
                            // under the new one.
                            if (child.ac != null)
                            {
                                accessControlService.delete(child.ac);
                                child.ac.User_Id = inputDialogViewModel.InputText;
                                accessControlService.add(child.ac);
                            }
                        }
                    }
                    IUser profile = getUser(CurrentProfile, ProfileType.User);
                    IUser[] users = userService.GetAll(ProfileType.User, default(CancellationToken)).ToArray();
                    // Users pointing at the old profile are deleted and written again with
                    // Profil_M set to the new name. The profile record itself is renamed the same
                    // way afterwards.
                    IUser[] UsersToChange = users.Where(u => u.Profil_M == CurrentProfile).ToArray();
                    foreach(IUser user in UsersToChange)
                    {
                        userService.Delete(ProfileType.User, user);
                        user.Profil_M = inputDialogViewModel.InputText;
                        userService.Update(ProfileType.User, user);
                    }
                    userService.Delete(ProfileType.User, profile);
                    profile.UserValue = inputDialogViewModel.InputText;
                    userService.Update(ProfileType.User, profile);
                    if (!vkuService.ChangeUser(CurrentProfile, inputDialogViewModel.InputText))
                    {
                        IoC.Get<IMainWindowViewModel>().ShowDbUpdateErrorMessage();
                    }
                    // The lists are refilled so the new name is present, and selecting it goes
                    // through OnCurrentProfileChanged.
                    FillProfileBox(profile);
                    UserId = inputDialogViewModel.InputText;
                    CurrentProfile = UserId;
                    FillTemplateBox(AccessType.Profile);

                }
            }
        }

        /// <summary>
        /// Saving needs unsaved changes plus a selected profile name (standalone) or a selected
        /// user.
        /// </summary>
        private bool CheckCanSave()
        {
            if (Standalone)
            {
                return IsDirty && !string.IsNullOrEmpty(CurrentProfile);
            }
            return IsDirty && CurrentUser != null;
        }

        public ICommand SaveCommand
        {
            get { return saveCommand ?? (saveCommand = new DelegateCommand(DoSave, CheckCanSave)); }
        }

        /// <summary>
        /// Only a successful save resets the split baseline and the dirty flag. A refused save
        /// leaves the form dirty so it can be retried.
        /// </summary>
        private void DoSave()
        {
            if (SaveData(UserId, Type))
            {
                IsMenuprofilEditable = true;
                splitErlaubtOrg = splitErlaubt;
                IsDirty = false;
            }
        }

        /// <summary>
        /// Cancel closes the view without saving.
        /// </summary>
        protected override void ExecuteCancelCommand()
        {
            Close();
        }

        public override ViewMode ViewMode
        {
            get => base.ViewMode;
            set {
                // Other modes leave the size limits as they are.
                if(value == ViewMode.Dialog)
                {
                    // Dialog mode fixes the window at 600 by 820 before the base class applies
                    // the mode.
                    this.MaxHeight = 600;
                    this.MaxWidth = 820;
                    this.Height = 600;
                    this.Width = 820;
                }
                base.ViewMode = value;
                    }
        }
    }
}
