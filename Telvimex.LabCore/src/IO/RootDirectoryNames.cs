namespace Telvimex.LabCore.IO
{
    /// <summary>
    /// Defines a list of valid root directory names.
    /// </summary>
    public static class RootDirectoryNames
    {
        /// <summary>AppId.</summary>
        public const string AppId = @"AppId";
        /// <summary>TelvimexProgram.</summary>
        public const string TelvimexProgram = @"TelvimexProgram";
        /// <summary>TelvimexData.</summary>
        public const string TelvimexData = @"TelvimexData";
        /// <summary>ApplicationProgram.</summary>
        public const string ApplicationProgram = @"ApplicationProgram";
        /// <summary>ApplicationData.</summary>
        public const string ApplicationData = @"ApplicationData";
        /// <summary>ApplicationUserData.</summary>
        public const string ApplicationUserData = @"ApplicationUserData";
        /// <summary>ApplicationLogs.</summary>
        public const string ApplicationLogs = @"ApplicationLogs";

    }
}
