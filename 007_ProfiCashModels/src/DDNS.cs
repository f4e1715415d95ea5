/*
 * Holds a Name, a Version, eight edit flags defaulting to false, two lead-time bounds and two
 * turnus strings. It has no equality override, so instances compare by reference.
 */
using System;
using ProfiCash.Interfaces.Models;

namespace ProfiCash.Models
{
    public class DDNS : IDDNS
    {
        public string Name { get; set; }
        public int Version { get; set; }
        public bool IsEKtoEditable { get; set; } = false;
        public bool IsENameEditable { get; set; } = false;
        public bool IsBetragEditable { get; set; } = false;
        public bool IsZweckEditable { get; set; } = false;
        public bool IsDayOfExecutionEditable { get; set; } = false;
        public bool IsBeginEditable { get; set; } = false;
        public bool IsTurnusEditable { get; set; } = false;
        public bool IsEndEditable { get; set; } = false;
        /// <summary>
        /// Being ushort, both lead-time bounds range from 0 to 65535 and start at 0. TurnusMonths
        /// and TurnusWeeks stay null until set.
        /// </summary>
        public ushort MinVorlaufzeit { get; set; } = 0;
        public ushort MaxVorlaufzeit { get; set; } = 0;
        public string TurnusMonths { get; set; }
        public string TurnusWeeks { get; set; }
    }
}
