using System.Runtime.Serialization;

namespace Telvimex.LabCore.Filter
{
    /// <summary>
    /// A filter condition: a comparison (<see cref="BinaryOperation" />) or two conditions joined
    /// (<see cref="GroupOperation" />).
    /// </summary>
    [DataContract(Namespace = Contracts.Namespace, Name = "Operation")]
    [KnownType(typeof(BinaryOperation))]
    [KnownType(typeof(GroupOperation))]
    public abstract class Operation
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="Operation" /> class.
        /// </summary>
        /// <param name="operationOperator">The operator.</param>
        protected Operation(Operator operationOperator)
        {
            Guard.ArgumentIsNotNull(operationOperator, "operationOperator");
            Operator = operationOperator;
        }

        /// <summary>
        /// Gets or sets the operator of the operation.
        /// </summary>
        [DataMember(Name = "Operator", IsRequired = true)]
        public Operator Operator { get; set; }
    }

    /// <summary>
    /// Compares a field (left operand) with a value (right operand).
    /// </summary>
    [DataContract(Namespace = Contracts.Namespace, Name = "BinaryOperation")]
    public class BinaryOperation : Operation
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="BinaryOperation" /> class that compares
        /// the field with the value, the value taking the type of the field.
        /// </summary>
        /// <remarks>A value that is an operand already is taken as the right operand.</remarks>
        public BinaryOperation(FieldMetadata fieldMetadata, object value, BinaryOperator binaryOperator)
            : base(binaryOperator)
        {
            Guard.ArgumentIsNotNull(fieldMetadata, "fieldMetadata");
            LeftOperand = fieldMetadata;
            RightOperand = value as Operand ?? new ValueOperand(value, fieldMetadata.FieldTypeQualifiedName);
        }

        /// <summary>
        /// Gets or sets the left operand, as a rule the field.
        /// </summary>
        [DataMember(Name = "LeftOperand", IsRequired = true)]
        public Operand LeftOperand { get; set; }

        /// <summary>
        /// Gets or sets the right operand, as a rule the value.
        /// </summary>
        [DataMember(Name = "RightOperand", IsRequired = true)]
        public Operand RightOperand { get; set; }

        /// <summary>
        /// Gets the operator of the comparison.
        /// </summary>
        public new BinaryOperator Operator
        {
            get { return (BinaryOperator)base.Operator; }
        }
    }

    /// <summary>
    /// Joins two operations with And or Or.
    /// </summary>
    [DataContract(Namespace = Contracts.Namespace, Name = "GroupOperation")]
    public class GroupOperation : Operation
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="GroupOperation" /> class.
        /// </summary>
        public GroupOperation(Operation leftOperation, Operation rightOperation, GroupOperator groupOperator)
            : base(groupOperator)
        {
            Guard.ArgumentIsNotNull(leftOperation, "leftOperation");
            Guard.ArgumentIsNotNull(rightOperation, "rightOperation");
            LeftOperation = leftOperation;
            RightOperation = rightOperation;
        }

        /// <summary>
        /// Gets or sets the left operation.
        /// </summary>
        [DataMember(Name = "LeftOperation", IsRequired = true)]
        public Operation LeftOperation { get; set; }

        /// <summary>
        /// Gets or sets the right operation.
        /// </summary>
        [DataMember(Name = "RightOperation", IsRequired = true)]
        public Operation RightOperation { get; set; }

        /// <summary>
        /// Gets the operator that joins the two operations.
        /// </summary>
        public new GroupOperator Operator
        {
            get { return (GroupOperator)base.Operator; }
        }
    }
}
