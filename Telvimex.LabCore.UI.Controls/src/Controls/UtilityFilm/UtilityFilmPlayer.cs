using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using Telvimex.LabCore.UI.Controls.Controls.Media;

namespace Telvimex.LabCore.UI.Controls.Controls.UtilityFilm
{
    /// <summary>What a node of a utility film shows.</summary>
    public enum MediaNodeType
    {
        Video,
        Image
    }

    /// <summary>The player of a utility film: the video of the film's active node.</summary>
    public class RscbUtilityPlayer : RscbMediaPlayerBase
    {
        static RscbUtilityPlayer()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(RscbUtilityPlayer), new FrameworkPropertyMetadata(typeof(RscbUtilityPlayer)));
        }

        public RscbUtilityPlayer()
        {
            // The film's view model (the data context) says which node is active.
            SetBinding(SourceProperty, new Binding("ActiveNode.Media.Source"));
            SetBinding(TitleProperty, new Binding("ActiveNode.Name"));
        }
    }

    /// <summary>A utility film embedded in structured content: its player.</summary>
    public class UtilityFilmInlineView : UserControl
    {
        public UtilityFilmInlineView()
        {
            RscbUtilityPlayer = new RscbUtilityPlayer();
            Content = RscbUtilityPlayer;
        }

        public RscbUtilityPlayer RscbUtilityPlayer { get; private set; }
    }
}
