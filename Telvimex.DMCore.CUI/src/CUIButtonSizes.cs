namespace Telvimex.DMCore.CUI
{
    /// <summary>
    /// Defines a set of identifier for the sizes of applications buttons.
    /// </summary>
    public static class CUIButtonSizes
    {
        /// <summary>
        /// A standard button (i.e. 46px height).
        /// </summary>
        public const string Default = "Default";
        /// <summary>
        /// A standard button (i.e. 46px height) in wide format.
        /// </summary>
        public const string DefaultWide = "DefaultWide";
        /// <summary>
        /// A large button (i.e. 103px height).
        /// </summary>
        public const string Large = "Large";
        /// <summary>
        /// A global button (i.e. 92px height).
        /// </summary>
        public const string GlobalButton = "GlobalButton";
        /// <summary>
        /// A standard global button (i.e. 92px height) in "denker" format.
        /// </summary>
        public const string GlobalButton100 = "GlobalButton100";
        /// <summary>
        /// 80px height
        /// </summary>
        public const string GlobalButton80 = "GlobalButton80";
        /// <summary>
        /// 72px height
        /// </summary>
        public const string GlobalButton72 = "GlobalButton72";
        /// <summary>
        /// 64px height
        /// </summary>
        public const string GlobalButton64 = "GlobalButton64";
        /// <summary>
        /// 50px height
        /// </summary>
        public const string GlobalButton50 = "GlobalButton50";
        /// <summary>
        /// 40px height
        /// </summary>
        public const string GlobalButton40 = "GlobalButton40";

        /// <summary>
        /// Internal, so only this assembly sees this key. The public keys above are compile-time
        /// constants that are copied into calling assemblies, so changing any of their values needs
        /// those assemblies rebuilt.
        /// </summary>
        internal const string None = "None";
    }
}
