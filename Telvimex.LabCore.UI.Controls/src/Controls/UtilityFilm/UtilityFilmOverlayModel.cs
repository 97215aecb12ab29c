/*
 * Describes one text overlay shown on film media: the text, its X and Y position, the Start and
 * End times, and its color, width and font size.
 */
using System;
using System.Windows.Media;

namespace Telvimex.LabCore.UI.Controls.Controls.UtilityFilm
{
    public class UtilityFilmOverlayModel
    {
        public UtilityFilmOverlayModel()
        {
            // Each overlay gets a fresh Guid when it is constructed. The private setter keeps that
            // value fixed, so two overlays with identical text, position and timing still differ
            // by Identity.
            this.Identity = Guid.NewGuid();
        }

        public Guid Identity
        {
            get;
            private set;
        }

        public string Text
        {
            get;
            set;
        }

        public double PositionX
        {
            get;
            set;
        }

        public double PositionY
        {
            get;
            set;
        }

        /// <summary>
        /// Start and End are plain TimeSpan values; nothing in this class relates them to each
        /// other or to the media's length.
        /// </summary>
        public TimeSpan Start
        {
            get;
            set;
        }

        public TimeSpan End
        {
            get;
            set;
        }

        public Color Color
        {
            get;
            set;
        }

        public double Width
        {
            get;
            set;
        }

        public double FontSize
        {
            get;
            set;
        }
    }
}
