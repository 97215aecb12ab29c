/*
 * Holds one interaction node of a film: its name, description, poster image URI and the media it
 * plays, all freely settable with no checks.
 */
using System;

namespace Telvimex.LabCore.UI.Controls.Controls.UtilityFilm
{
    public class UtilityFilmInteractionModel
    {
        public string Name
        {
            get;
            set;
        }

        public string Description
        {
            get;
            set;
        }

        public Uri Poster
        {
            get;
            set;
        }

        public UtilityFilmMediaModel Media
        {
            get;
            set;
        }
    }
}
