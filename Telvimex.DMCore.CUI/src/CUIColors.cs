namespace Telvimex.DMCore.CUI
{
    /// <summary>
    /// Defines a set of identifier for the colors of applications.
    /// </summary>
    public static class CUIColors
    {
        /// <summary>
        /// The color white (255,255,255).
        /// </summary>
        public const string White = "White";
        /// <summary>
        /// The color black (000000).
        /// </summary>
        public const string Black = "Black";
        /// <summary>
        /// The color gray (D4D0C8).
        /// </summary>
        public const string Gray = "Gray";
        /// <summary>
        /// A color for control borders (B0B0B0).
        /// </summary>
        public const string MiddleGray = "MiddleGray";
        /// <summary>
        /// Color for form backgrounds (F0F0F0).
        /// </summary>
        public const string BackgroundBlue = "BackgroundBlue";
        /// <summary>
        /// A color alternative to <see cref="BackgroundBlue" /> for form backgrounds (E9ECF6). 
        /// </summary>
        public const string BackgroundBlue1 = "BackgroundBlue1"; 
        /// <summary>
        /// A color alternative to <see cref="BackgroundBlue" /> for form backgrounds (E2E7F1).
        /// </summary>
        public const string BackgroundBlue2 = "BackgroundBlue2"; 
        /// <summary>
        /// A color alternative to <see cref="BackgroundBlue" /> for form backgrounds (DBE2EC).
        /// </summary>
        public const string BackgroundBlue3 = "BackgroundBlue3"; 
        /// <summary>
        /// A color alternative to <see cref="BackgroundBlue" /> for form backgrounds (D4DDE7).
        /// </summary>
        public const string BackgroundBlue4 = "BackgroundBlue4";
        /// <summary>
        /// The middle blue color (B0B4CA).
        /// </summary>
        public const string MiddleBlue = "MiddleBlue";
        /// <summary>
        /// The color for selected entries in lists (B7BBCC).
        /// </summary>
        public const string SelectBlue = "SelectBlue";
        /// <summary>
        /// A light blue color for background (CBD1E0).
        /// </summary>
        public const string IceBlue = "IceBlue";
        /// <summary>
        /// A dark blue color (A7AFBE).
        /// </summary>
        public const string DarkBlue = "DarkBlue";
        /// <summary>
        /// A light gray color (DCDCDC).
        /// </summary>
        public const string LightGray = "LightGray";	
        /// <summary>
        /// The color green (465046).
        /// </summary>
        public const string Green = "Green";			
        /// <summary>
        /// The color yellow (989632).
        /// </summary>
        public const string Yellow = "Yellow";			
        /// <summary>
        /// The color red (500000).
        /// </summary>
        public const string Red = "Red";				
        /// <summary>
        /// The color light green (93D571).
        /// </summary>
        public const string LightGreen = "LightGreen";		
        /// <summary>
        /// The color light yellow (EDDD45).
        /// </summary>
        public const string LightYellow = "LightYellow";		
        /// <summary>
        /// The color light red (F73D3D)
        /// </summary>
        public const string LightRed = "LightRed";			
        /// <summary>
        /// Color for date and time in title bar (9B9B9B)
        /// </summary>
        public const string MediumGray = "MediumGray";
        /// <summary>
        /// The color dark green (2A5B2D).
        /// </summary>
        public const string DarkGreen = "DarkGreen";			
        /// <summary>
        /// The color dark yellow (534F00).
        /// </summary>
        public const string DarkYellow = "DarkYellow";		
        /// <summary>
        /// The color dark red (590000).
        /// </summary>
        public const string DarkRed = "DarkRed";				
        /// <summary>
        /// The color lighter green (B4E78C).
        /// </summary>
        public const string LighterGreen = "LighterGreen";	
        /// <summary>
        /// The color lighter yellow (FDFC4A).
        /// </summary>
        public const string LighterYellow = "LighterYellow";	
        /// <summary>
        /// The color lighter red (EC7A64).
        /// </summary>
        public const string LighterRed = "LighterRed";		
        /// <summary>
        /// Color for neutral data (ColorBlue, B6BDCC)
        /// </summary>
        public const string LightBlue = "LightBlue";		
        /// <summary>
        /// The color darkest green (0C491E).
        /// </summary>
        public const string DarkestGreen = "DarkestGreen";
        /// <summary>
        /// Internal, so only this assembly sees this key, and it is not one of the public colours.
        /// The public keys above are compiled into callers, so renaming a value needs them rebuilt.
        /// </summary>
        internal const string Empty = "Empty";
    }
}
