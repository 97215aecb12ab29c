/*
 * Top-level film model made of descriptive text fields (name, description, version, release and
 * author) plus the list of interaction nodes the film consists of.
 */
using System.Collections.Generic;

namespace Telvimex.LabCore.UI.Controls.Controls.UtilityFilm
{
    public class UtilityFilmModel
    {
        public UtilityFilmModel()
        {
            // Created empty here and kept behind a private setter, so within this class the list
            // is never null and callers add nodes to it rather than assign a new one.
            this.InteractionNodes = new List<UtilityFilmInteractionModel>();
        }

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

        public string Version
        {
            get;
            set;
        }

        public string Release
        {
            get;
            set;
        }

        public string Author
        {
            get;
            set;
        }

        public IList<UtilityFilmInteractionModel> InteractionNodes
        {
            get;
            private set;
        }
    }
}
