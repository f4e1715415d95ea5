namespace ProfiCash.Properties {
    
    
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "17.5.0.0")]
    [global::System.Configuration.SettingsProviderAttribute(typeof(ProfiCash.Helpers.UserSettingsProvider))]
    internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase {
        
        private int waiting;
        
        private readonly object mutex = new object();

        private int threadCount;

        public bool IsActive => threadCount > 0;

        public override void Save()
        {
            SaveAsync();
        }

        private async void SaveAsync()
        {
            System.Threading.Interlocked.Increment(ref threadCount);
            System.Threading.Interlocked.Increment(ref waiting);

            await System.Threading.Tasks.Task.Run(() =>
            {
                try
                {
                    lock (mutex)
                    {
                        while (waiting > 0)
                        {
                            System.Threading.Thread.Sleep(1000);
                            var count = waiting;
                            base.Save();
                            System.Threading.Interlocked.Add(ref waiting, -count);
                        }
                    }
                }
                catch (System.Exception ex)
                {
                    System.Diagnostics.Trace.TraceError(ex.ToString());
                }
                finally
                {
                    System.Threading.Interlocked.Decrement(ref threadCount);
                }
            });
        }

        public void Reset()
        {
            foreach (System.Configuration.SettingsProperty setting in this.Properties)
            {
                if (setting.Name == "MainWindowState")
                {
                    this[setting.Name] = Settings.Default.MainWindowState;
                }
                else
                {
                    this[setting.Name] = global::System.Convert.ChangeType(setting.DefaultValue, setting.PropertyType);
                }
            }
        }

        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));
        
        public static Settings Default {
            get {
                return defaultInstance;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string DashboardLayout {
            get {
                return ((string)(this["DashboardLayout"]));
            }
            set {
                this["DashboardLayout"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public ProfiCash.Common.Collections.SerializableStringDictionary DashboardItemNames {
            get {
                return ((ProfiCash.Common.Collections.SerializableStringDictionary)(this["DashboardItemNames"]));
            }
            set {
                this["DashboardItemNames"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public ProfiCash.Common.Collections.SerializableStringCollectionDictionary FavoriteItemNames {
            get {
                return ((ProfiCash.Common.Collections.SerializableStringCollectionDictionary)(this["FavoriteItemNames"]));
            }
            set {
                this["FavoriteItemNames"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Office2016White")]
        public string ThemeName {
            get {
                return ((string)(this["ThemeName"]));
            }
            set {
                this["ThemeName"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public ProfiCash.Common.Collections.SerializableStringDictionary GridLayouts {
            get {
                return ((ProfiCash.Common.Collections.SerializableStringDictionary)(this["GridLayouts"]));
            }
            set {
                this["GridLayouts"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public ProfiCash.Common.Collections.SerializableStringCollectionDictionary AccountPreferenceAccountSelections {
            get {
                return ((ProfiCash.Common.Collections.SerializableStringCollectionDictionary)(this["AccountPreferenceAccountSelections"]));
            }
            set {
                this["AccountPreferenceAccountSelections"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public ProfiCash.Common.Collections.SerializableBooleanDictionary DashboardDuePaymentPeriodPreselectionModes {
            get {
                return ((ProfiCash.Common.Collections.SerializableBooleanDictionary)(this["DashboardDuePaymentPeriodPreselectionModes"]));
            }
            set {
                this["DashboardDuePaymentPeriodPreselectionModes"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public ProfiCash.Common.Collections.SerializableIntegerDictionary DashboardDuePaymentPeriodPreselectionValues {
            get {
                return ((ProfiCash.Common.Collections.SerializableIntegerDictionary)(this["DashboardDuePaymentPeriodPreselectionValues"]));
            }
            set {
                this["DashboardDuePaymentPeriodPreselectionValues"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public ProfiCash.Common.Collections.SerializableIntegerDictionary DashboardDuePaymentPeriodOwnSelectionValues {
            get {
                return ((ProfiCash.Common.Collections.SerializableIntegerDictionary)(this["DashboardDuePaymentPeriodOwnSelectionValues"]));
            }
            set {
                this["DashboardDuePaymentPeriodOwnSelectionValues"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string MainWindowLayout {
            get {
                return ((string)(this["MainWindowLayout"]));
            }
            set {
                this["MainWindowLayout"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public ProfiCash.Common.Collections.SerializableStringDictionary MainWindowItemNames {
            get {
                return ((ProfiCash.Common.Collections.SerializableStringDictionary)(this["MainWindowItemNames"]));
            }
            set {
                this["MainWindowItemNames"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public ProfiCash.Common.Collections.SerializableIntegerDictionary AccountPreferenceBalanceTypeSelections {
            get {
                return ((ProfiCash.Common.Collections.SerializableIntegerDictionary)(this["AccountPreferenceBalanceTypeSelections"]));
            }
            set {
                this["AccountPreferenceBalanceTypeSelections"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string LastPrinterUsed {
            get {
                return ((string)(this["LastPrinterUsed"]));
            }
            set {
                this["LastPrinterUsed"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("500")]
        public double PaymentEditorCustomerAndAccountGridPopupWidth {
            get {
                return ((double)(this["PaymentEditorCustomerAndAccountGridPopupWidth"]));
            }
            set {
                this["PaymentEditorCustomerAndAccountGridPopupWidth"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("450")]
        public double PaymentEditorAccountGridPopupWidth {
            get {
                return ((double)(this["PaymentEditorAccountGridPopupWidth"]));
            }
            set {
                this["PaymentEditorAccountGridPopupWidth"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string PrintPageSettings {
            get {
                return ((string)(this["PrintPageSettings"]));
            }
            set {
                this["PrintPageSettings"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string RibbonAndQuickAccessToolbarLayout {
            get {
                return ((string)(this["RibbonAndQuickAccessToolbarLayout"]));
            }
            set {
                this["RibbonAndQuickAccessToolbarLayout"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public int RibbonAndQuickAccessToolbarShowMode {
            get {
                return ((int)(this["RibbonAndQuickAccessToolbarShowMode"]));
            }
            set {
                this["RibbonAndQuickAccessToolbarShowMode"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool SplitEntriesVisibleChecked {
            get {
                return ((bool)(this["SplitEntriesVisibleChecked"]));
            }
            set {
                this["SplitEntriesVisibleChecked"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public ProfiCash.Common.Collections.SerializableStringCollectionDictionaryDictionary GridFilters {
            get {
                return ((ProfiCash.Common.Collections.SerializableStringCollectionDictionaryDictionary)(this["GridFilters"]));
            }
            set {
                this["GridFilters"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool SentPaymentOrderChecked {
            get {
                return ((bool)(this["SentPaymentOrderChecked"]));
            }
            set {
                this["SentPaymentOrderChecked"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool PaymentGridSplitter {
            get {
                return ((bool)(this["PaymentGridSplitter"]));
            }
            set {
                this["PaymentGridSplitter"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("768")]
        public double MainWindowHeight {
            get {
                return ((double)(this["MainWindowHeight"]));
            }
            set {
                this["MainWindowHeight"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("1024")]
        public double MainWindowWidth {
            get {
                return ((double)(this["MainWindowWidth"]));
            }
            set {
                this["MainWindowWidth"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public double MainWindowTop {
            get {
                return ((double)(this["MainWindowTop"]));
            }
            set {
                this["MainWindowTop"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public double MainWindowLeft {
            get {
                return ((double)(this["MainWindowLeft"]));
            }
            set {
                this["MainWindowLeft"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Normal")]
        public global::System.Windows.WindowState MainWindowState {
            get {
                return ((global::System.Windows.WindowState)(this["MainWindowState"]));
            }
            set {
                this["MainWindowState"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public ProfiCash.Common.Collections.SerializableBooleanDictionary DashboardBankAccountsBarChartOptions {
            get {
                return ((ProfiCash.Common.Collections.SerializableBooleanDictionary)(this["DashboardBankAccountsBarChartOptions"]));
            }
            set {
                this["DashboardBankAccountsBarChartOptions"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Office2016White")]
        public string ApplicationThemeName {
            get {
                return ((string)(this["ApplicationThemeName"]));
            }
            set {
                this["ApplicationThemeName"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("1")]
        public float PrintPageScaleSettings {
            get {
                return ((float)(this["PrintPageScaleSettings"]));
            }
            set {
                this["PrintPageScaleSettings"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string PrinterSettingsControlList {
            get {
                return ((string)(this["PrinterSettingsControlList"]));
            }
            set {
                this["PrinterSettingsControlList"] = value;
            }
        }
    }
}
