namespace ProfiCash.Common.Resources {
    /// <summary>
    /// Texts of the errors shown to the user.
    /// </summary>
    public static class Exceptions {

        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    resourceMan = new global::System.Resources.ResourceManager("ProfiCash.Common.Resources.Exceptions", typeof(Exceptions).Assembly);
                }
                return resourceMan;
            }
        }

        public static string Por_EmptyApplAccounts {
            get {
                return ResourceManager.GetString("Por_EmptyApplAccounts");
            }
        }
    }
}
