using System.Runtime.Serialization;

namespace Telvimex.LabCore.Filter
{
    /// <summary>
    /// One side of a <see cref="BinaryOperation" />: a field or a value.
    /// </summary>
    [DataContract(Namespace = Contracts.Namespace, Name = "Operand")]
    [KnownType(typeof(FieldMetadata))]
    [KnownType(typeof(ValueOperand))]
    public abstract class Operand
    {
    }
}
