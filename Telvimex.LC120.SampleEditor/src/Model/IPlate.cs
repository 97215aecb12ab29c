using Telvimex.LC120.SampleEditor.Configuration;

namespace Telvimex.LC120.SampleEditor.Model
{

    /// <summary>
    /// This interface represents the Plate in the domain
    /// </summary>
    public interface IPlate
    {
        /// <summary>
        /// The plate name is the only plate detail this contract exposes.
        /// </summary>
        string Name { get; set; }
    }

}
