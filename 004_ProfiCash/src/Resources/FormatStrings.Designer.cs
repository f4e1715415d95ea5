namespace ProfiCash.Common.Resources {
    /// <summary>
    /// Display formats and edit masks of the program's fields (.NET format strings, also used as
    /// numeric and date masks of the editors), and the default lengths of edit fields.
    /// </summary>
    public static class FormatStrings {

        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    resourceMan = new global::System.Resources.ResourceManager("ProfiCash.Common.Resources.FormatStrings", typeof(FormatStrings).Assembly);
                }
                return resourceMan;
            }
        }

        public static string AmountMask {
            get {
                return ResourceManager.GetString("AmountMask");
            }
        }

        public static string AmountEurMask {
            get {
                return ResourceManager.GetString("AmountEurMask");
            }
        }

        public static string ChangedAmountDisplayFormat {
            get {
                return ResourceManager.GetString("ChangedAmountDisplayFormat");
            }
        }

        public static string ChangedPercentageDisplayFormat {
            get {
                return ResourceManager.GetString("ChangedPercentageDisplayFormat");
            }
        }

        public static string ComboboxDefaultLength {
            get {
                return ResourceManager.GetString("ComboboxDefaultLength");
            }
        }

        public static string ComboboxPopUpWidthFactor {
            get {
                return ResourceManager.GetString("ComboboxPopUpWidthFactor");
            }
        }

        public static string DateDefaultLength {
            get {
                return ResourceManager.GetString("DateDefaultLength");
            }
        }

        public static string DateMask {
            get {
                return ResourceManager.GetString("DateMask");
            }
        }

        public static string IntegerMask {
            get {
                return ResourceManager.GetString("IntegerMask");
            }
        }

        public static string Length3 {
            get {
                return ResourceManager.GetString("Length3");
            }
        }

        public static string NoNegativeSignAmountDisplayFormat {
            get {
                return ResourceManager.GetString("NoNegativeSignAmountDisplayFormat");
            }
        }

        public static string PercentageMask {
            get {
                return ResourceManager.GetString("PercentageMask");
            }
        }
    }
}
