namespace ProfiCash.Common.Enums
{
    using System;
    /// <summary>
    /// Defines the flags for the module licences
    /// </summary>
    [Flags]
    public enum ModuleLicenseFlag : uint
    {
        /// <summary>
        /// gets the Base ModuleLicenseFlag
        /// </summary>
        Base = 0b0,

        /// <summary>
        /// no module licence required
        /// </summary>
        None = Base,
        
        /// <summary>
        /// gets the HBCI ModuleLicenseFlag
        /// </summary>
        HBCI = 0b10,

        /// <summary>
        /// gets the Wp ModuleLicenseFlag
        /// </summary>
        WP = 0b100,
        /// <summary>
        /// gets the Ebics ModuleLicenseFlag
        /// </summary>
        EBICS = 0b1000,

        /// <summary>
        /// gets the AZV ModuleLicenseFlag
        /// </summary>
        AZV = 0b10000,

        /// <summary>
        /// gets the Cmm ModuleLicenseFlag
        /// </summary>
        CMM = 0b100000,

        /// <summary>
        /// gets the banking module ModuleLicenseFlag
        /// </summary>
        IsBankingModuleLicensed = 0b1000000,

        /// <summary>
        /// gets the finance management ModuleLicenseFlag
        /// </summary>
        IsFinanceManagementLicensed = 0b10000000,

        /// <summary>
        /// gets the All ModuleLicenseFlag
        /// </summary>
        All = 0b1111111111111111,
    }
}
