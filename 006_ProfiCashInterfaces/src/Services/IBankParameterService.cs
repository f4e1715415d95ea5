using ProfiCash.Interfaces.Models;

namespace ProfiCash.Interfaces.Services
{
    /// <summary>
    /// Reads bank parameter segments by bank code; each Has method says whether its segment is
    /// there.
    /// </summary>
    public interface IBankParameterService
    {
        IPPDS ReadHIPPDS(int BLZ);
        bool HasHIPPDS(int BLZ);
        /// <summary>
        /// Reads the institution's credit note parameter data set (HICDNS).
        /// </summary>
        /// <param name="BLZ">Bank code used for filtering.</param>
        /// <returns>The institution's HICDNS or a dummy instance if the query failed.</returns>
        ICDNS ReadHICDNS(int BLZ);

        /// <summary>
        /// Checks whether the institution's credit note parameter data set is set and contains at least one message type.
        /// </summary>
        /// <param name="BLZ">Bank code used for filtering.</param>
        /// <returns>True, if at least one message type is supported</returns>
        bool HasHICDNS(int BLZ);
        /// <summary>
        /// Reads the institution's debit note parameter data set (HIDDNS).
        /// </summary>
        /// <param name="BLZ">Bank code used for filtering.</param>
        /// <returns>The institution's HIDDNS or a dummy instance if the query failed.</returns>
        IDDNS ReadHIDDNS(int BLZ);

        /// <summary>
        /// Checks whether the institution's debit note parameter data set is set and contains at least one message type.
        /// </summary>
        /// <param name="BLZ">Bank code used for filtering.</param>
        /// <returns>True, if at least one message type is supported</returns>
        bool HasHIDDNS(int BLZ);
        /// <summary>
        /// Reads the institution's credit transfer parameter data set (SEPA version) (HICSBS).
        /// </summary>
        /// <param name="BLZ">Bank code used for filtering.</param>
        /// <returns>The institution's HICSBS or a dummy instance if the query failed.</returns>
        ICSBS ReadHICSBS(int BLZ);

        /// <summary>
        /// Checks whether the institution's credit transfer parameter data set (SEPA version) is set and contains at least one message type.
        /// </summary>
        /// <param name="BLZ">Bank code used for filtering.</param>
        /// <returns>True, if at least one message type is supported</returns>
        bool HasHICSBS(int BLZ);
        /// <summary>
        /// Reads the institution's direct debit parameter data set (SEPA version) (HIDBSS).
        /// </summary>
        /// <param name="BLZ">Bank code used for filtering.</param>
        /// <returns>The institution's HIDBSS or a dummy instance if the query failed.</returns>
        IDBSS ReadHIDBSS(int BLZ);

        /// <summary>
        /// Checks whether the institution's direct debit parameter data set (SEPA version) is set and contains at least one message type.
        /// </summary>
        /// <param name="BLZ">Bank code used for filtering.</param>
        /// <returns>True, if at least one message type is supported</returns>
        bool HasHIDBSS(int BLZ);
        /// <summary>
        /// Reads the institution's batch parameter data set for direct debit (SEPA version) (HIBBSS).
        /// </summary>
        /// <param name="BLZ">Bank code used for filtering.</param>
        /// <returns>The institution's HIBBSS or a dummy instance if the query failed.</returns>
        IBBSS ReadHIBBSS(int BLZ);

        /// <summary>
        /// Checks whether the institution's batch parameter data set for direct debit (SEPA version) is set and contains at least one message type.
        /// </summary>
        /// <param name="BLZ">Bank code used for filtering.</param>
        /// <returns>True, if at least one message type is supported</returns>
        bool HasHIBBSS(int BLZ);
        /// <summary>
        /// Reads the institution's collective credit transfer parameter data set (SEPA version) (HICMBS).
        /// </summary>
        /// <param name="BLZ">Bank code used for filtering.</param>
        /// <returns>The institution's HICMBS or a dummy instance if the query failed.</returns>
        ICMBS ReadHICMBS(int BLZ);

        /// <summary>
        /// Checks whether the institution's collective credit transfer parameter data set (SEPA version) is set and contains at least one message type.
        /// </summary>
        /// <param name="BLZ">Bank code used for filtering.</param>
        /// <returns>True, if at least one message type is supported</returns>
        bool HasHICMBS(int BLZ);
        /// <summary>
        /// Reads the institution's collective debit parameter data set (SEPA version) (HIDMBS).
        /// </summary>
        /// <param name="BLZ">Bank code used for filtering.</param>
        /// <returns>The institution's HIDMBS or a dummy instance if the query failed.</returns>
        IDMBS ReadHIDMBS(int BLZ);

        /// <summary>
        /// Checks whether the institution's collective debit parameter data set (SEPA version) is set and contains at least one message type.
        /// </summary>
        /// <param name="BLZ">Bank code used for filtering.</param>
        /// <returns>True, if at least one message type is supported</returns>
        bool HasHIDMBS(int BLZ);
        /// <summary>
        /// Reads the institution's collective batch parameter data set for direct debit (SEPA version) (HIBMBS).
        /// </summary>
        /// <param name="BLZ">Bank code used for filtering.</param>
        /// <returns>The institution's HIBMBS or a dummy instance if the query failed.</returns>
        IBMBS ReadHIBMBS(int BLZ);

        /// <summary>
        /// Checks whether the institution's collective batch parameter data set for direct debit (SEPA version) is set and contains at least one message type.
        /// </summary>
        /// <param name="BLZ">Bank code used for filtering.</param>
        /// <returns>True, if at least one message type is supported</returns>
        bool HasHIBMBS(int BLZ);

        /// <summary>
        /// Read method for the HIVOOS segment; getHIVOOSoptOut below checks its opt-out data.
        /// </summary>
        IVOOS ReadHIVOOS(int BLZ);
        bool HasHIVOOS(int BLZ);

        /// <summary>
        /// Checks whether the institution's bank parameter data (BPD) makes use of the VOP process (HIVPPS).
        /// </summary>
        /// <param name="BLZ">Bank code used for filtering.</param>
        /// <returns>True, if the segment exists and contains data.</returns>
        bool HasHIVPPS(int BLZ);

        /// <summary>
        /// Gets the 'opt-out' information for the specified trade type from the BDP of the specified bank.
        /// </summary>
        /// <param name="BLZ">Bank code used for filtering.</param>
        /// <param name="gvType">The trade type to check 'opt-out' for: 0 = SEPA transfer, 1 = SEPA collective transfer, 2 = foreign trade transfer, 3 = SEPA direct debit, 4 = SEPA collective direct debit</param>
        /// <returns>-1: information not available, 0: opt-out not possible, 1: opt-out possible</returns>
        int getHIVOOSoptOut(int BLZ, int gvType);

        /// <summary>
        /// PIN admin and communication address data, read by bank code.
        /// </summary>
        IPINadmin ReadPINadmin(int BLZ);
        IKOM ReadKomAdr(int BLZ);

        /// <summary>
        /// Checks whether the VOP process is mandatory for the specified order type.
        /// </summary>
        /// <param name="orderType">SEPA / DS</param>
        bool isVOPMandatoryForType(int blz, string orderType);

        /// <summary>
        /// Checks whether a bank offers the possibility to opt-out of the VOP process for a specific order type.
        /// </summary>
        /// <param name="orderType">SEPA / DS</param>
        bool isOptOutPermittedForOrderType(int blz, string orderType);
    }
}
