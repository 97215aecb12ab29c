/*
 * Describes the media behind an interaction node: its node type, source URI, ratio and the timed
 * text overlays drawn on it.
 */
using System;
using System.Collections.Generic;

namespace Telvimex.LabCore.UI.Controls.Controls.UtilityFilm
{
    public class UtilityFilmMediaModel
    {
        public UtilityFilmMediaModel()
        {
            // The overlay list is created here and has a private setter, so callers fill this list
            // rather than replace it.
            this.Overlays = new List<UtilityFilmOverlayModel>();
        }

        public MediaNodeType MediaNodeType
        {
            get;
            set;
        }

        public Uri Source
        {
            get;
            set;
        }

        public double Ratio
        {
            get;
            set;
        }

        public List<UtilityFilmOverlayModel> Overlays
        {
            get;
            private set;
        }
    }
}
