using System;

namespace ProfiCash.Interfaces.Models
{
    /// <summary>
    /// Holds a named, versioned set of flags saying which fields are editable. It also stores a
    /// MinVorlaufzeit to MaxVorlaufzeit pair as ushort, so each value ranges from 0 to 65535, and
    /// TurnusMonths and TurnusWeeks as strings. IDDNS has the same members.
    /// </summary>
    public interface ICDNS
    {
        string Name { get; set; }
        int Version { get; set; }
        bool IsEKtoEditable { get; set; }
        bool IsENameEditable { get; set; }
        bool IsBetragEditable { get; set; }
        bool IsZweckEditable { get; set; }
        bool IsDayOfExecutionEditable { get; set; }
        bool IsBeginEditable { get; set; }
        bool IsTurnusEditable { get; set; }
        bool IsEndEditable { get; set; }
        /// <summary>
        /// Nothing here keeps MinVorlaufzeit at or below MaxVorlaufzeit.
        /// </summary>
        ushort MinVorlaufzeit { get; set; }
        ushort MaxVorlaufzeit { get; set; }
        string TurnusMonths { get; set; }
        string TurnusWeeks { get; set; }

    }
}
