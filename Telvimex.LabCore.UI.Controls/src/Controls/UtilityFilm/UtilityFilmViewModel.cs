using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;
using Telvimex.LabCore.ComponentModel;

namespace Telvimex.LabCore.UI.Controls.Controls.UtilityFilm
{
    /// <summary>
    /// The ViewModel class for the <see cref="UtilityFilmView"/>.
    /// </summary>
    /// <seealso cref="Telvimex.LabCore.ComponentModel.ObservableObject" />
    public class UtilityFilmViewModel
       : ObservableObject
    {
        #region Private fields

        private UtilityFilmInteractionModel activeNode;
        private ICommand nextVideoCommand;
        private ICommand contentActionCommand;
        private ICommand resolveResourceCommand;
        private string name;
        private bool isPosterVisible;
        private bool autoPlayWhenActiveNodeChanges;

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="UtilityFilmViewModel" /> class.
        /// </summary>
        /// <param name="nodes">The nodes.</param>
        /// <param name="title">The title.</param>
        public UtilityFilmViewModel(IEnumerable<UtilityFilmInteractionModel> nodes, string title)
        {
            // The nodes are copied into a new collection, so later changes to the source sequence
            // are not seen here.
            Steps = new ObservableCollection<UtilityFilmInteractionModel>(nodes);
            Name = title;

            // With no nodes, ActiveNode stays null and the next command cannot execute.
            if (Steps.Any())
            {
                // The backing field is set directly, so the first step does not raise change
                // notification and does not turn on AutoPlayWhenActiveNodeChanges.
                activeNode = Steps[0];
            }

            NextVideoCommand = new DelegateCommand(
                () =>
                {
                    // IndexOf uses list equality. A null or foreign ActiveNode gives -1, which
                    // moves to the first step. With duplicate entries the first match wins.
                    var index = Steps.IndexOf(ActiveNode);
                    if (Steps.Count - 1 > index)
                    {
                        ActiveNode = Steps[index + 1];
                    }
                },
                () =>
                {
                    var index = Steps.IndexOf(ActiveNode);
                    // CanExecute is true while a later step exists. Example: with 3 steps it is
                    // true at index 0 and 1 and false at 2.
                    return Steps.Count - 1 > index;
                });

            // Each new instance starts by showing the poster rather than the film.
            IsPosterVisible = true;
        }

        #endregion

        #region Public properties

        /// <summary>
        /// Gets or sets the name of the utility film.
        /// </summary>
        /// <value>
        /// The name.
        /// </value>
        public string Name
        {
            get
            {
                return name;
            }

            set
            {
                name = value;
                OnPropertyChanged(() => Name);
            }
        }

        /// <summary>
        /// Gets the collection of steps.
        /// </summary>
        /// <value>
        /// The collection with steps.
        /// </value>
        public ObservableCollection<UtilityFilmInteractionModel> Steps
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets or sets a value indicating whether this <see cref="UtilityFilmViewModel"/> auto plays the content of an node immediately after setting the new item.
        /// </summary>
        /// <value>
        ///   <c>true</c> if auto play should be applied; otherwise, <c>false</c>.
        /// </value>
        public bool AutoPlayWhenActiveNodeChanges
        {
            get
            {
                return autoPlayWhenActiveNodeChanges;
            }

            set
            {
                if (value != AutoPlayWhenActiveNodeChanges)
                {
                    autoPlayWhenActiveNodeChanges = value;
                    OnPropertyChanged(() => AutoPlayWhenActiveNodeChanges);
                }
            }
        }

        /// <summary>
        /// Gets or sets the active node.
        /// </summary>
        /// <value>
        /// The active node.
        /// </value>
        public UtilityFilmInteractionModel ActiveNode
        {
            get
            {
                return activeNode;
            }

            set
            {
                if (activeNode != value)
                {
                    // Any real change of the active node turns auto play on, and nothing here
                    // turns it back off.
                    AutoPlayWhenActiveNodeChanges = true;

                    // AutoPlayWhenActiveNodeChanges is raised before ActiveNode, so listeners see
                    // the flag already set when the node changes.
                    activeNode = value;
                    OnPropertyChanged(() => ActiveNode);
                }
            }
        }

        /// <summary>
        /// Gets or sets a property indicating whether the user can view the poster of an interaction node. If this boolean is set to <c>true</c> the user can view the poster, <c>false</c> the user see the film itself.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is poster visible; otherwise, <c>false</c>.
        /// </value>
        public bool IsPosterVisible
        {
            get
            {
                return isPosterVisible;
            }

            set
            {
                // The setter raises change notification even when the value is the same.
                isPosterVisible = value;
                OnPropertyChanged(() => IsPosterVisible);
            }
        }

        /// <summary>
        /// Gets or sets the next video command.
        /// </summary>
        /// <value>
        /// The next video command.
        /// </value>
        public ICommand NextVideoCommand
        {
            get
            {
                return nextVideoCommand;
            }

            set
            {
                if (nextVideoCommand != value)
                {
                    nextVideoCommand = value;
                    OnPropertyChanged(() => NextVideoCommand);
                }
            }
        }

        /// <summary>
        /// Gets or sets the content action command.
        /// </summary>
        /// <value>
        /// The content action command.
        /// </value>
        public ICommand ContentActionCommand
        {
            get
            {
                return contentActionCommand;
            }

            set
            {
                if (value != ContentActionCommand)
                {
                    contentActionCommand = value;
                    OnPropertyChanged(() => ContentActionCommand);
                }
            }
        }

        /// <summary>
        /// Gets or sets the resolve resource command.
        /// </summary>
        /// <value>
        /// The resolve resource command.
        /// </value>
        public ICommand ResolveResourceCommand
        {
            get
            {
                return resolveResourceCommand;
            }

            set
            {
                if (value != ResolveResourceCommand)
                {
                    resolveResourceCommand = value;
                    OnPropertyChanged(() => ResolveResourceCommand);
                }
            }
        }

        #endregion
    }
}
