/*
 * Builds one Output for each input, in the same order, and links each back to this set.
 * SetMessages spreads an exception over every output's message list. It chooses how by the
 * exception's exact runtime type: a message list is copied whole, a single message is added once,
 * and any other exception becomes an ExceptionThrown entry.
 */
using System;
using Telvimex.DP.CalcPack.Algorithms.Kinetic.ErrorHandling;

namespace Telvimex.DP.CalcPack.Algorithms.Kinetic.Interface
{
	public class OutputSet
	{
		#region Constructors
		public OutputSet(InputSet inputSet)
		{
			// Outputs[i] belongs to Inputs[i]; an empty input array gives an empty output array.
			Outputs = new Output[inputSet.Inputs.Length];
			for(Int32 i = 0; i < inputSet.Inputs.Length; i++)
			{
				Outputs[i] = new Output(inputSet.Inputs[i]);
				Outputs[i].ParentOutputSet = this;
			}
			// The set-level values stay NaN until a calculation assigns them.
			AutoFluorescenceValue = Double.NaN;
			DyeBaselineSignalComponent = Double.NaN;
		}
		#endregion Constructors

		#region Methods
		public void SetMessages(Exception error)
		{
			Type type = error.GetType();

			// The comparison uses exact types, so a subclass of MessageList or Message falls
			// through to the general branch.
			if(type == typeof(MessageList))
			{
				MessageList messageList = (MessageList)error;
				for(Int32 i = 0; i < Outputs.Length; i++)
				{
					// The messages are copied into each output's own list, so earlier messages
					// stay and a later Add to one output shows up in that output only.
					if(Outputs[i] != null)
						Outputs[i].MessageList.AddRange(messageList.ActualMessages);
				}
			}
			else if(type == typeof(Message))
			{
				Message message = (Message)error;
				for(Int32 i = 0; i < Outputs.Length; i++)
				{
					Outputs[i].MessageList.Add(message.ErrorId, message.Text);
				}
			}
			else
			{
				// Produces text such as "Namespace.Type.Method(...)." taken from the method that
				// threw, which is appended after the exception message.
				String name = error.TargetSite.DeclaringType + "." + error.TargetSite.Name + "(...).";
				for(Int32 i = 0; i < Outputs.Length; i++)
				{
					Outputs[i].MessageList.Add(ErrorCode.ExceptionThrown, error.Message + " in " + name);
				}
			}
		}
		#endregion Methods

		#region Properties
		public Output[] Outputs { get; set; }

		public Double SignalProjectionNumber { get; set; }

		public Double AutoFluorescenceValue { get; set; }

		public Double DyeBaselineSignalComponent { get; set; }
		#endregion Properties
	}
}
