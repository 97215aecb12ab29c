namespace Telvimex.DP.CalcPack.Algorithms.Kinetic.Interface
{
    /// <summary>
    /// Keeps a set of inputs. Number of members in the Inputs array indicates how many
    /// sets of input are contained in the set.
    /// </summary>
    public class InputSet
    {
        /// <summary>
        /// Gets or sets the array of inputs.
        /// </summary>
        /// <value>The inputs.</value>
        public Input[] Inputs { get; set; }

        /// <summary>
        /// Initializes the set of inputs.
        /// </summary>
        /// <param name="globalParameters">Configuration parameters.</param>
        public void Initialize(GlobalParameters globalParameters)
        {
            // A null array or a null entry is skipped without error.
            if (this.Inputs != null)
            {
                // Loop through the inputs initializing them
                for (int i = 0; i < this.Inputs.Length; i++)
                {
                    if (this.Inputs[i] != null)
                    {
                        // Initialize runs before the shared parameters are assigned. Every input
                        // then refers to the same GlobalParameters object.
                        this.Inputs[i].Initialize();
                        //sets global parameters for each input
                        this.Inputs[i].GlobalParameters = globalParameters;
                    }
                }
            }
        }

        /// <summary>
        /// Has no null checks. Every entry must exist and must have been initialized, because
        /// ResetCurves clones XOriginal and YOriginal.
        /// </summary>
        public void Reinitialize()
        {
            for (int i = 0; i < this.Inputs.Length; i++)
            {
                this.Inputs[i].ResetCurves();
            }
        }
    }
}
